/*
 * Rectangle contract giving the corners, center, width, height and edge values, a vertex-inside
 * test with or without tolerance, an overlap test with another extent, and Inflate and Deflate
 * that return an IExtent. Each bool result crosses as one byte.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IExtent
    {
        IVertex2D BottomLeft { get; }
        IVertex2D TopRight { get; }
        IVertex2D Center { get; }
        double Width { get; }
        double Height { get; }
        double Bottom { get; }
        double Left { get; }
        double Top { get; }
        double Right { get; }

        [return: MarshalAs(UnmanagedType.U1)]
        bool VertexIn(IVertex2D vertex, double tolerance);

        [return: MarshalAs(UnmanagedType.U1)]
        bool VertexIn(IVertex2D vertex);

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsIntersect(IExtent ext);

        /// <summary>
        /// Inflate and Deflate take separate width and height amounts and return an extent instead
        /// of void.
        /// </summary>
        IExtent Inflate(double w, double h);
        IExtent Deflate(double w, double h);

        bool IsValid { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}
