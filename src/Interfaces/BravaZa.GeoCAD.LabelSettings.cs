/*
 * Settings for one kind of cross-section value label: an on/off switch, location and placement,
 * text height, digit count, gap, caption, and box order and height.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionValueLabelSettings
    {
        bool Enabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        SectionValueLocation Location { get; set; }
        SectionTextPlacement Placement { get; set; }
        double TextHeight { get; set; }
        int Digits { get; set; }
        double Gap { get; set; }
        string Caption { get; set; }
        int BoxOrder { get; set; }
        double BoxHeight { get; set; }
        /// <summary>
        /// The excluded offsets are read and assigned as one whole array, since the interface has
        /// no per-item add or remove for them.
        /// </summary>
        double[] ExcludedOffsets { get; set; }
    }
}
