/*
 * Four placements numbered 0 to 3, with TopHorizontal as the default.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum SectionTextPlacement
{
    TopHorizontal,
    BottomHorizontal,
    TopVertical,
    BottomVertical
}
