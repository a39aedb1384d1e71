/*
 * Values start at 1, so the default of 0 is neither side.
 */
namespace BravaZa.GeoCAD.Types;

public enum EdgeSide
{
    Left = 1,
    Right = 2
}
