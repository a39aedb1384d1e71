/*
 * Ways to select: all, a single object, a rectangle, a polygon, a circle, a line, or the last
 * selection.
 */
namespace BravaZa.GeoCAD
{
    public enum SelectionType
    {
        SelectAll,
        SingleObject,
        DrawRect,
        SelectPolygon,
        DrawPolygon,
        DrawCircle,
        DrawLine,
        LastSelect
    }
}
