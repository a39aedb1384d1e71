/*
 * Drawing-surface contract that clears the canvas, rotates or resets the transform about a
 * reference vertex, and draws projects, geometry lists, single geometries, helper objects and the
 * article. It also measures helper text. As an IDisposable, it holds resources that are released
 * by Dispose.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces;

public interface IRendererContext : IDisposable
{
    void ClearCanvas();

    void RotateTransform(IVertex2D @ref, double angle);

    void ResetTransform();

    void Draw(IProject project, IVertex2D delta);

    void Draw(INativeList<IGeometry> list, GeometryDrawParameter drawParameter);

    void Draw(IGeometry geometry, GeometryDrawParameter drawParameter);

    void Draw(IHelperObject @object);

    void DrawArticle();

    /// <summary>
    /// The update flag crosses interop as one byte.
    /// </summary>
    void End([MarshalAs(UnmanagedType.U1)] bool update);

    IExtent MeasureHelperText(IHelperText @object);
}
