/*
 * Holds the list of default layers, stored as an XML file with a Layers root and one Layer element
 * per entry. FromFile loads the list. LayerFromCode resolves a layer code to a live project layer
 * through DefaultLayer.GetLayer. Save writes the list back to Data/DefaultLayers.xml beside the
 * running assembly.
 */
namespace BravaZa.GeoCAD.Models
{
    using BravaZa.GeoCAD.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    [Serializable, XmlRoot("Layers")]
    public class DefaultLayers
    {
        private List<DefaultLayer> _layers;

        internal static DefaultLayers FromFile(string fileName)
        {
            System.IO.FileStream stream;
            DefaultLayers layers;
            var info = new System.IO.FileInfo(fileName);
            // A missing file yields an instance with an empty list rather than a null one, so
            // LayerFromCode can still read its Count and fall back to the active layer.
            if (!info.Exists)
            {
                layers = new DefaultLayers();
                layers._layers = new List<DefaultLayer>();
                return layers;
            }

            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(DefaultLayers));
            using ( stream=File.OpenRead(info.FullName))
            {
                 layers = (DefaultLayers)ser.Deserialize(stream);
                
                return layers;
            }
        }

        internal void SaveToFile(string fileName)
        {
            FileStream stream;
            var info = new System.IO.FileInfo(fileName);
            if (info.Exists)
            {
                // The old file is removed first. The empty using block below closes the stream
                // once serialization has finished.
                System.IO.File.Delete(info.FullName);
            }
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DefaultLayers));
            stream = File.Create(info.FullName);
            serializer.Serialize(stream, this);
            using (stream)
            {
            }
        }

        [XmlElement(ElementName="Layer")]
        public List<DefaultLayer> Layer
        {
            get
            {
                return this._layers;
            }
            set
            {
                this._layers = value;
            }
        }

        public ILayer LayerFromCode(IProject project, DefaultLayerCode code)
        {
            DefaultLayer layer = null;
            // The loop has no break, so when several entries share a code the last one in the list
            // wins. When nothing matches, the project's active layer is returned.
            for (var i = 0; i < (_layers.Count); i++ )
            {
                if (_layers[i].Code == code)
                {
                    layer = _layers[i];
                }
            }
            if (layer == null)
            {
                return project.ActiveLayer;
            }
            return layer.GetLayer(project);
        }

        
        public void Save()
        {
            var directoryName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // File.Create does not create directories, so the Data folder must already exist next
            // to the assembly.
            directoryName = System.IO.Path.Combine(directoryName, "Data", "DefaultLayers.xml");
            SaveToFile(directoryName);
        }
    }

}
