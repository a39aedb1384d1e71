/*
 * Numbered 0 to 3 in declared order, which differs from ClipOp's numbering.
 */
namespace BravaZa.GeoCAD.Types;

public enum ClipType
{
    Intersection,
    Union,
    Difference,
    Xor
}
