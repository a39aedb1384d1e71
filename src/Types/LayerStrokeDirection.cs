/*
 * GeoCAD2015 is 0, making it the default direction.
 */
namespace BravaZa.GeoCAD.Types;

public enum LayerStrokeDirection
{
    GeoCAD2015 = 0,
    Center = 1,
    Sign = 2
}
