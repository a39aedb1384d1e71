/*
 * Five end styles numbered 0 to 4, with ClosedPolygon as the default.
 */
namespace BravaZa.GeoCAD.Types;

public enum EndType
{
    ClosedPolygon,
    ClosedLine,
    OpenButt,
    OpenSquare,
    OpenRound
}
