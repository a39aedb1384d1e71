/*
 * Exposes the native IntPtr array handle and a Centroid vertex.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BravaZa.GeoCAD.Interfaces;

public interface IVertexArray
{
    IntPtr ArrayHandle { get; }

    IVertex2D Centroid { get; }
}
