/*
 * uint-backed and numbered 0 to 9 in order, so reordering the members changes the stored values.
 */
namespace BravaZa.GeoCAD.Types;

public enum WebMapType : uint
{
    GoogleRoad,
    GoogleSatellite,
    GoogleTerrain,
    GoogleHybridSatellite,
    BingRoad,
    BingSatellite,
    BingHybrid,
    YandexRoad,
    YandexSatellite,
    YandexHybrid
}
