/*
 * Fixed layer codes, each carrying a DataAnnotations Display name that supplies its label while
 * the member name stays the code. There are 17 members, numbered implicitly from 0 to 16.
 */
using System.ComponentModel.DataAnnotations;

namespace BravaZa.GeoCAD.Models;

/// <summary>
/// Numbering follows declaration order, so inserting a member shifts every later value. For
/// example, IFRAZ_ALAN is 16 only while all sixteen earlier members stay in place.
/// </summary>
public enum DefaultLayerCode
{
    [Display(Name = "Yazıcı Çizpen")]
    YAZICI_CIZPEN,
    [Display(Name = "Alan Adı Yaz")]
    ALAN_ADI_YAZI,
    [Display(Name = "Alan m² Yaz")]
    M2_YAZI,
    [Display(Name = "Tapu Alan m² Yaz")]
    TAPU_ALAN_YAZI,
    [Display(Name = "Cephe Yaz")]
    ROL_CEPHE,
    [Display(Name = "Cephe Hat")]
    ROL_HAT,
    [Display(Name = "Cepheye Dik")]
    ROL_DIK,
    [Display(Name = "Nokta No Yaz")]
    NOKTA_NO_YAZI,
    [Display(Name = "Nokta Kot Yaz")]
    NOKTA_KOT_YAZI,
    [Display(Name = "Nokta Kod Yaz")]
    NOKTA_KOD_YAZI,
    [Display(Name = "Nokta Koordinat Yaz")]
    NOKTA_KOOR_YAZI,
    [Display(Name = "Grid Tablo")]
    GRID_TABLO,
    [Display(Name = "Grid Sembol")]
    GRID_SEMBOL,
    [Display(Name = "Grid Koordinat")]
    GRID_KOOR,
    [Display(Name = "Poligon Noktası")]
    POINT_POLYGON,
    [Display(Name = "Nirengi Noktası")]
    POINT_NIRENGI,
    [Display(Name = "İfraz Alan")]
    IFRAZ_ALAN
}
