/*
 * The two conventions differ in the sign of the rotation angles; PositionVector is 0 and the
 * default.
 */
namespace BravaZa.GeoCAD.Models;

public enum DatumRotationConvention
{
    PositionVector = 0,
    CoordinateFrame = 1
}
