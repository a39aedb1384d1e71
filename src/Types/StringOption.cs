/*
 * Powers of two from 0x100 upward, but the enum has no [Flags].
 */
namespace BravaZa.GeoCAD.Types;

public enum StringOption
{
    StartWidth = 0x100,
    EndWidth = 0x200,
    Contains = 0x400,
    Equal = 0x800
}
