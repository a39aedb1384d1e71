/*
 * Reversible curve contract whose vertex list holds 2D vertices with a visible flag, with one
 * float Z for the whole curve, a stroke direction and a perimeter.
 */
using BravaZa.GeoCAD.Types;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    [DefaultMember("Item")]
    public interface ICurve3D : IReversibleGeometry, ICurveVertexArray
    {
        float Z { get; set; }
        StrokeDirection StrokeDirection { get; set; }

        /// <summary>
        /// This Perimeter has the same signature as ICurveVertexArray.Perimeter and hides it.
        /// </summary>
        double Perimeter { get; }
    }

    public interface ICurveVertex : IVertex2D
    {
        bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
