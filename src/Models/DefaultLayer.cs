/*
 * Describes one default layer as an XML Layer element and turns it into a live project layer when
 * asked. Each property maps onto one XML attribute. The color is carried as a packed ARGB integer
 * because Color itself is excluded from serialization. GetLayer does one of three things: it falls
 * back to the project's active layer, reuses a layer of the same name, or creates a new one. A new
 * layer (and, when one is named, a missing parent) is styled from the stored printable flag,
 * stroke width and color, and the main form then refreshes its layer inspector.
 */
namespace BravaZa.GeoCAD.Models
{
    using BravaZa.GeoCAD.Interfaces;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [XmlRoot("Layer")]
    public class DefaultLayer
    {
        private bool _printable;

        private bool _active;
        private DefaultLayerCode _code;

        private string _parent;

        private string _name;

        private Color _color;
        private float _strokeWidth;

        [XmlAttribute(AttributeName="Printable")]
        public bool Printable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._printable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this._printable = value;
            }
        }

        [XmlAttribute(AttributeName="Active")]
        public bool Active
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._active;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this._active = value;
            }
        }

        [XmlAttribute(AttributeName="Code")]
        public DefaultLayerCode Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        [XmlAttribute(AttributeName="Parent")]
        public string Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = value;
            }
        }

        [XmlAttribute(AttributeName="Name")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Excluded from XML. The Argb property below exposes the same value, and both read and
        /// write the single _color field.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get
            {
                return this._color;
            }
            set
            {
                this._color = value;
            }
        }

        /// <summary>
        /// Serializes the color as its 32-bit ARGB value, so opaque red is written as -65536
        /// (0xFFFF0000 read as a signed int). Reading it back goes through Color.FromArgb, which
        /// yields an unnamed color with the same components.
        /// </summary>
        [XmlAttribute(AttributeName="Color")]
        public int Argb
        {
            get
            {
                return this._color.ToArgb();
            }
            set
            {
                this._color = Color.FromArgb(value);
            }
        }

        [XmlAttribute(AttributeName="StrokeWidth")]
        public float StrokeWidth
        {
            get
            {
                return this._strokeWidth;
            }
            set
            {
                this._strokeWidth = value;
            }
        }

        public ILayer GetLayer(IProject project)
        {
            // An inactive default ignores its name and all styling and returns whatever layer is
            // currently active.
            if (!this._active)
            {
                return project.ActiveLayer;
            }
            // An existing layer with this name is returned as it is, without reapplying the stored
            // printable flag, stroke width or color.
            var layer = project.FindLayer(_name);
            if (layer != null)
            {
                return layer;
            }
            layer = project.CreateLayer(_name);
            layer.Printable = _printable;
            layer.StrokeWidth = _strokeWidth;
            layer.ColorValue = _color;
            if (!string.IsNullOrEmpty(_parent))
            {
                // A missing parent is created with the child's own printable, stroke and color
                // values. An existing parent whose ParentHandle is nonzero makes the method return
                // the new layer unattached, without the inspector refresh.
                var parent = project.FindLayer(_parent);
                if (parent == null)
                {
                    parent = project.CreateLayer(_parent);
                    parent.Printable = _printable;
                    parent.StrokeWidth = _strokeWidth;
                    parent.ColorValue = _color;
                }
                else if (parent.ParentHandle != IntPtr.Zero)
                {
                    return layer;
                }
                layer.Parent = parent;
            }
            HostApplication.MainForm.RefreshLayerInspector();
            return layer;
        }
    }
}
