/*
 * Eight kinds numbered 0 to 7, read back through ISmartObject.SmartType.
 */
namespace BravaZa.GeoCAD.Types;

public enum SmartObject
{
    Yerlesim,
    YolGenisligi,
    Yapilasma,
    Yogunluk,
    Insaat,
    Fonksiyon,
    Rtf,
    EmbeddedImage
}
