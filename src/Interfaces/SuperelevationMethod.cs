/*
 * Aashto2018 is 0 and therefore the default method.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum SuperelevationMethod
{
    Aashto2018 = 0,
    KgmLegacy = 1,
    Manual = 2
}
