/*
 * Adds fill to helper objects: Filled is a settable one-byte bool, while FillColor is read-only.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperShape : IHelperObject
    {
        bool Filled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int FillColor { get; }
    }
}
