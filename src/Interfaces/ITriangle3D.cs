/*
 * Triangle geometry that is also a list of 3D vertices. It exposes its three corners, indexed edge
 * segments, a point-in-triangle test, area, perimeter and surface area, height interpolation and
 * conversion to a polygon.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

/// <summary>
/// Makes the vertex indexer the default member, named Item.
/// </summary>
[DefaultMember("Item")]

public interface ITriangle3D : IGeometry, IList<IVertex3D>
{
    ILineSegment GetSegment(int index);

    [return: MarshalAs(UnmanagedType.U1)] bool IsCoordIn(IVertex2D vertex);

    IVertex3D First { get; set; }

    IVertex3D Second { get; set; }

    IVertex3D Third { get; set; }

    double Area { get; }

    double Perimeter { get; }

    double SurfaceArea { get; }

    /// <summary>
    /// Returns a one-byte bool, and outZ is passed by ref, so the caller's variable receives the
    /// height.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool TryZInterpolation(IVertex2D vertex, ref double outZ, double tolerance);

    IPolygon3D ToPolygon();
}
