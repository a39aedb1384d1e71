/*
 * ushort-backed; UseAlpha is the only non-zero bit.
 */
namespace BravaZa.GeoCAD.Types;

public enum LayerFlags: ushort
{
    None = 0,
    UseAlpha = 1
}
