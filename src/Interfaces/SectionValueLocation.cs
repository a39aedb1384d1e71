/*
 * None is 0, so an unset value means no placement.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum SectionValueLocation
{
    None = 0,
    OnSection = 1,
    OnReferenceLine = 2,
    InBox = 3
}
