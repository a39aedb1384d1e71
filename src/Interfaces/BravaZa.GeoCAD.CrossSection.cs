/*
 * Contract for one cross section behind a native handle: a station, left and right widths, and an
 * ordered list of section lines that can be counted, read by index or as an array, added to, and
 * removed from.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSection
    {
        System.IntPtr Handle { get; }

        double Sta { get; set; }
        double LeftWidth { get; set; }
        double RightWidth { get; set; }

        int GetLineCount();
        ICrossSectionLine GetLine(int index);
        ICrossSectionLine[] GetAllLines();
        void AddLine(ICrossSectionLine item);
        void RemoveLineAt(int index);
        /// <summary>
        /// Removal by item returns its result as a one-byte bool, while RemoveLineAt removes by
        /// position and returns nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RemoveLine(ICrossSectionLine item);
    }
}
