/*
 * Base contract for helper overlays: the Command, a visibility flag, the stroke width and a GDI+
 * DashStyle are exposed, and StrokeColor is read-only.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperObject : INativeWrapper
    {
        ICommand Command { get; }
        bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int StrokeWidth { get; set; }
        int StrokeColor { get; }
        DashStyle PenStyle { get; set; }
    }
}
