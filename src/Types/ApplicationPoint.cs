/*
 * One-byte anchor codes forming a five-by-five grid: horizontal positions ExtLeft, Left, Center,
 * Right and ExtRight, crossed with vertical positions ExtTop, Top, Center, Bottom and ExtBottom.
 * The middle cell is named Center.
 */
namespace BravaZa.GeoCAD.Types;

/// <summary>
/// All 25 values are distinct but follow no positional order, so never derive one anchor from
/// another by arithmetic or compare them as ranges.
/// </summary>
public enum ApplicationPoint : byte
{
    ExtLeftExtTop  = 0x41,
    ExtLeftTop     = 0x42,
    ExtLeftCenter  = 0x50,
    ExtLeftBottom  = 0x44,
    ExtLeftExtBottom = 0x45,

    LeftExtTop     = 0x46,
    LeftTop        = 0x32,
    LeftCenter     = 0x31,
    LeftBottom     = 0x4C,
    LeftExtBottom  = 0x36,

    CenterExtTop   = 0x55,
    CenterTop      = 0x33,
    Center         = 0x4D,
    CenterBottom   = 0x43,
    CenterExtBottom =0x37,
    
    RightExtTop    = 0x47,
    RightTop       = 0x34,
    RightCenter    = 0x35,
    RightBottom    = 0x52,
    RightExtBottom = 0x38,
    
    ExtRightExtTop   = 0x48,
    ExtRightTop      = 0x4A,
    ExtRightCenter   = 0x51,
    ExtRightBottom   = 0x4B,
    ExtRightExtBottom= 0x4F
}
