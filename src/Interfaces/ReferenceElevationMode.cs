/*
 * Fixed is 0 and so is the default mode.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum ReferenceElevationMode
{
    Fixed = 0,
    BelowVisibleMinimum = 1
}
