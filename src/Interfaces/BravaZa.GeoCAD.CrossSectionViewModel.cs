/*
 * Display settings for one cross-section model in a CAD view: name, visibility, color index, line
 * weight, a line-drawing switch, and four value-label settings for elevation, offset, coordinate
 * and code. The bool members cross the native boundary as one-byte values.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionCadViewModel
    {
        string Name { get; set; }
        bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int ColorIndex { get; set; }
        double LineWeight { get; set; }
        bool DrawLines { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// SourceFile and SourceIndex have getters only, so callers cannot change them through this
        /// interface.
        /// </summary>
        string SourceFile { get; }
        int SourceIndex { get; }

        ICrossSectionValueLabelSettings ElevationLabel { get; }
        ICrossSectionValueLabelSettings OffsetLabel { get; }
        ICrossSectionValueLabelSettings CoordinateLabel { get; }
        ICrossSectionValueLabelSettings CodeLabel { get; }
    }
}
