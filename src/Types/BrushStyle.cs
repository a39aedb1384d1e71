/*
 * Non-negative values equal the same-named HatchStyle values; the negative ones lie below every
 * hatch value.
 */
namespace BravaZa.GeoCAD.Types;

public enum BrushStyle
{
    None = -3,
    Texture = -2,
    Solid = -1,
    Horizontal = 0,
    Vertical = 1,
    ForwardDiagonal = 2,
    BackwardDiagonal = 3,
    LargeGrid = 4,
    DiagonalCross = 5,
    Percent50 = 12
}
