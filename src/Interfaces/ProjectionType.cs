/*
 * Values are explicit and unordered, uint-backed, and default(ProjectionType) is Local.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum ProjectionType : uint
{
    TM3 = 3,
    UTM6 = 6,
    Geographic = 1,
    Local = 0
}
