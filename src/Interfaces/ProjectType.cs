/*
 * CAD is 0, so an unset value reads as CAD.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum ProjectType
{
    CAD,
    GIS
}
