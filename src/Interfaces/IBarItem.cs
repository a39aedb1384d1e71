/*
 * Toolbar or ribbon item contract on DevExpress XtraBars types: action id, enabled state, tag,
 * caption, image given by index, glyph or URI, shortcut, visibility and ribbon style.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IBarItem
    {
        int ActionId { get; set; }
        /// <summary>
        /// Enabled crosses the interop boundary as a one-byte value in both directions.
        /// </summary>
        bool Enabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        object Tag { get; set; }

        string Caption { get; set; }
        int ImageIndex { get; set; }
        int LargeImageIndex { get; set; }
        Image Glyph { get; set; }
        Image LargeGlyph { get; set; }
        DxImageUri ImageUri { get; set; }
        BarShortcut ItemShortcut { get; set; }
        BarItemVisibility Visibility { get; set; }
        RibbonItemStyles RibbonStyle { get; set; }
    }
}
