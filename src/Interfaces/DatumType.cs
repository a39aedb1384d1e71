/*
 * Datum names held as uint values: WGS84 = 0, ED50 = 1, GRS80 = 2 and ITRF = 3; IDatum.Name uses
 * this type.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum DatumType : uint
    {
        WGS84,
        ED50,
        GRS80,
        ITRF
    }
}
