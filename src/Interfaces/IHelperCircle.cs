/*
 * A fillable helper circle that is also a 2D vertex; PixelRadius is a one-byte flag kept next to
 * Radius.
 */
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperCircle : IHelperShape, IVertex2D
    {
        bool PixelRadius { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        double Radius { get; set; }
    }
}
