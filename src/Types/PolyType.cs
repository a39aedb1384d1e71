/*
 * Subject is 0 and Clip is 1.
 */
namespace BravaZa.GeoCAD.Types;

public enum PolyType
{
    Subject,
    Clip
}
