/*
 * A cross-section line behind a native handle, with a text tag, an int role, and an ordered list
 * of points that can be counted, read, set at an index, added and removed.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionLine
    {
        System.IntPtr Handle { get; }
        string Tag { get; set; }
        int Role { get; set; }

        int GetPointCount();
        ISectionPoint GetPoint(int index);
        ISectionPoint[] GetAllPoints();
        void AddPoint(ISectionPoint item);
        void SetPoint(int index, ISectionPoint item);
        void RemovePointAt(int index);
        /// <summary>
        /// Removal by item returns a one-byte bool, while RemovePointAt removes by position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RemovePoint(ISectionPoint item);
    }
}
