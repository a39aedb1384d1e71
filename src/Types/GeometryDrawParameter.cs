/*
 * Carries the options for drawing a geometry, plus four shared presets built once by the static
 * constructor. The defaults leave every flag off, the stroke width at 0, the scale rate at 1.0 and
 * both vertices null.
 */
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Types
{
    public class GeometryDrawParameter
    {
        public bool DrawSelected { get; set; }
        public bool DrawVertex { get; set; }
        public bool DrawHatch { get; set; }
        public bool HidePointNo { get; set; }
        public bool DrawZ { get; set; }
        public float StrokeWidth { get; set; }
        public IVertex2D MoveDelta { get; set; }
        public IVertex2D ScaleReference { get; set; }
        public double ScaleRate { get; set; }

        public GeometryDrawParameter()
        {
            DrawSelected = false;
            DrawVertex = false;
            DrawHatch = false;
            ScaleRate = 1.0;
            StrokeWidth = 0;
        }

        /// <summary>
        /// Each preset is a single shared instance, so changing a property on one changes it for
        /// every caller that uses that preset.
        /// </summary>
        private static GeometryDrawParameter _drawSelected = new GeometryDrawParameter();
        private static GeometryDrawParameter _drawVertex = new GeometryDrawParameter();
        private static GeometryDrawParameter _drawHatch = new GeometryDrawParameter();
        private static GeometryDrawParameter _default = new GeometryDrawParameter();

        static GeometryDrawParameter()
        {
            _drawSelected.DrawSelected = true;
            _drawVertex.DrawVertex = true;
            // The hatch preset also turns on DrawSelected, so hatched drawing implies selected
            // drawing.
            _drawHatch.DrawSelected = true;
            _drawHatch.DrawHatch = true;
        }
        public static GeometryDrawParameter Selected { get { return _drawSelected; } }
        public static GeometryDrawParameter Hatch { get { return _drawHatch; } }
        public static GeometryDrawParameter Vertex { get { return _drawVertex; } }
        public static GeometryDrawParameter Default { get { return _default; } }
    }
}
