/*
 * Groups the settings used to select geometry: an object query, a selection type and a list of
 * layers.
 */
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
    public class GeometrySelectorConfig
    {
        public ObjectQuery SelectObject;
        public SelectionType SelectionType;
        public readonly List<ILayer> Layers;

        public GeometrySelectorConfig()
        {
            Layers = new List<ILayer>();
        }
    }
}
