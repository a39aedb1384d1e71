/*
 * This numbering differs from ClipType, so casting ClipType.Union (1) yields ClipOp.Int.
 */
namespace BravaZa.GeoCAD.Types;

public enum ClipOp
{
    Diff = 0,
    Int = 1,
    Xor = 2,
    Union = 3
}
