/*
 * Center is 0 and therefore the default.
 */
namespace BravaZa.GeoCAD.Types;

public enum StrokeDirection
{
    Center = 0,
    Right = 1,
    Left = 2
}
