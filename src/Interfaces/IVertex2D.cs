/*
 * Disposable 2D vertex over a native VertexHandle. It offers double X and Y, copying from another
 * vertex, distance, delta, and sameness with or without tolerance, plus an int Hash.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public interface IVertex2D : IDisposable
{
    IntPtr VertexHandle { get; }

    double Y { get; set; }

    double X { get; set; }

    void @set(IVertex2D other);

    double Distance(IVertex2D other);

    IVertex2D Delta(IVertex2D other);

    /// <summary>
    /// Both IsSame overloads return their bool as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool IsSame(IVertex2D other, double tolerance);
    [return: MarshalAs(UnmanagedType.U1)]
    bool IsSame(IVertex2D other);

    int Hash { get; }
}
