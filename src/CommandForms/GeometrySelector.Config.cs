/*
 * Turns the selection dialog's boxes and fields into the settings of the running selector command.
 * ApplyConfig ORs one ObjectQuery flag per checked type box and one GeometryLocation flag per
 * checked location, collects the layers checked in the tree, then writes mode, types, location,
 * text and criteria to the command and its native filter. Each advanced criterion is set only
 * while its box is checked and is otherwise cleared to null, or -1 for colour.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.CommandForms
{
    public partial class GeometrySelector
    {
        /// <summary>
        /// Copies the dialog into the selector: the mode, the checked types, the checked layers, the location, the
        /// text filter and the advanced criteria. With "save settings" checked the criteria go to the INI file.
        /// </summary>
        internal unsafe void ApplyConfig(SelectionType selectionType)
        {
            var selector = (Commands.GeometrySelector)Command;
            var query = ObjectQuery.None;
            // With only Line and Polygon checked the query is Line | Polygon; with no box checked
            // it stays ObjectQuery.None.
            foreach (var (check, flag) in new[]
                     {
                         (cePoint3D, ObjectQuery.Point), (ceSymbol3D, ObjectQuery.Symbol), (ceLine3D, ObjectQuery.Line),
                         (cePolyline3D, ObjectQuery.Polyline), (cePolygon3D, ObjectQuery.Polygon), (ceCurve3D, ObjectQuery.Curve),
                         (ceText3D, ObjectQuery.Text), (ceArc3D, ObjectQuery.Arc), (ceCircle3D, ObjectQuery.Circle),
                         (ceTriangle3D, ObjectQuery.Triangle), (ceMapSheet, ObjectQuery.MapSheet), (ceSpiral, ObjectQuery.Spiral),
                         (ceRaster, ObjectQuery.Raster), (ceBlockGeometry, ObjectQuery.Block), (ceSmartObject, ObjectQuery.SmartObject)
                     })
                if (check.Checked) query |= flag;
            var location = (ceIn.Checked ? Types.GeometryLocation.In : 0) | (ceOut.Checked ? Types.GeometryLocation.Out : 0) |
                           (ceIntersect.Checked ? Types.GeometryLocation.Intersect : 0);
            // A node counts as checked when column 1 holds a boxed true, and its Tag carries the
            // layer.
            var layers = layerTree.NodesIterator.All.Where(n => n.GetValue(1) is true).Select(n => (ILayer)n.Tag).ToList();

            selector.SelectionType = selectionType;
            selector.SelectObject = query;
            selector.nativeSelector->Location = location;
            selector.SetFilterText(teText.Text);
            var filter = selector.Filter;
            // Checking every layer stores null instead of a full list: with 5 entries in
            // _layerToNode and 5 checked Layers is null, with 3 checked it is those 3.
            filter.Layers = layers.Count == _layerToNode.Count ? null : layers;
            filter.Height = Range(ceHeight, seHeightF, seHeightL);
            filter.Angle = Range(ceAngle, seAngleF, seAngleL);
            filter.Stroke = Range(ceStroke, seStrokeF, seStrokeL);
            filter.Area = Range(ceArea, seAreaF, seAreaL);
            filter.Radius = Range(ceRadius, seRadiusF, seRadiusL);
            filter.Z = Range(ceZ, seZF, seZL);
            filter.Perimeter = Range(cePerimeter, sePerimeterF, sePerimeterL);
            filter.LineType = ceLineType.Checked ? beLineType.Text : null;
            filter.Symbol = ceSymbol.Checked ? beSymbol.Text : null;
            // Colour applies only when its box is checked and the text parses as an integer.
            filter.Color = ceColor.Checked && int.TryParse(beColor.Text, out var color) ? color : -1;
            filter.Fonts = ceFont.Checked ? new HashSet<string>(cbFonts.Properties.Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked).Select(i => i.ToString())) : null;
            filter.PointCode = cePointCode.Checked ? tePointCode.Text : null;

            if (ceSaveSetting.Checked)
            {
                Write("GeometryLocation", (int)location);
                Write("ObjectQuery", (int)query);
                Write("FilterText", teText.Text);
                // Layer names are joined with commas, so checked layers A and B are stored as
                // "A,B".
                Write("Layers", string.Join(",", layers.Select(l => l.Name)));
            }
        }

        /// <summary>
        /// Returns {from, to} as doubles in the order entered when the box is checked, and null
        /// otherwise.
        /// </summary>
        private static double[] Range(CheckEdit check, SpinEdit from, SpinEdit to) =>
            check.Checked ? new[] { (double)from.Value, (double)to.Value } : null;
    }
}
