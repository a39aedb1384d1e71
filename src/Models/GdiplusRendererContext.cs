/*
 * Wraps a native GDI+ renderer and its graphics context for one drawing pass, and each drawing,
 * transform and measuring method passes the two stored pointers to a native routine. Transform and
 * clear calls store a failed GDI+ status in the Graphics object's lastResult instead of throwing.
 * End(true) and Dispose both free the context and null the field, so whichever runs second skips
 * the free. Only End also calls hif on the renderer.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using static Module1;

namespace BravaZa.GeoCAD.Models;

public class GdiplusRendererContext : IRendererContext
{
    /// <summary>
    /// This object owns the context: End(true) or Dispose frees it and leaves the field null.
    /// Nothing in this class frees the renderer.
    /// </summary>
    internal unsafe GraphicsContext* context;
    internal unsafe GeoCAD.GdiplusRenderer* renderer;
    internal unsafe GdiplusRendererContext(GraphicsContext* ctx, GeoCAD.GdiplusRenderer* ren)
    {
        context = ctx;
        renderer = ren;
    }

    public unsafe void DrawArticle()
    {
        guv(renderer);
        // Keeps this object reachable until the native call returns, so it is not collected while
        // its pointers are still in use; every method here ends this way.
        GC.KeepAlive(this);
    }

    public unsafe void Draw(IProject project, IVertex2D delta)
    {
        hig(renderer, (GeoCAD.Project*)project.Handle.ToPointer(), context, (Types.Vertex2D*)delta.VertexHandle.ToPointer());
        GC.KeepAlive(this);
    }

    /// <summary>
    /// With update false nothing is released, and the context stays usable for further drawing.
    /// </summary>
    public unsafe void End(bool update)
    {
        if (update)
        {
            var ctx = context;
            if (ctx is not null)
            {
                // cia runs on the context before its memory is returned with the size of
                // GraphicsContext.
                cia(ctx);
                delete(ctx, (uint)sizeof(GraphicsContext));
            }

            context = null;
            hif(renderer);
        }
        GC.KeepAlive(this);
    }

    public unsafe void ResetTransform()
    {
        // The first field of the context holds the pointer to the GDI+ Graphics object.
        var gr = *(Gdiplus.Graphics**)context;
        var st = GdipResetWorldTransform(gr->nativeGraphics);
        // A failed status is recorded on the Graphics object rather than thrown, so callers must
        // check lastResult to see it.
        if (st != Gdiplus.Status.Ok)
            gr->lastResult = st;
        GC.KeepAlive(this);
    }

    public unsafe void ClearCanvas()
    {
        var gr = *(Gdiplus.Graphics**)context;
        var st = GdipGraphicsClear(gr->nativeGraphics, 0u);
        if (st != Gdiplus.Status.Ok)
            gr->lastResult = st;
        GC.KeepAlive(this);
    }

    public unsafe void RotateTransform(IVertex2D @ref, double angle)
    {
        // The rotation itself is done natively, and a failure is recorded through the context's
        // Graphics property.
        var st = RendererContextRotate(renderer, context, (Types.Vertex2D*)@ref.VertexHandle.ToPointer(), angle);
        if (st != Gdiplus.Status.Ok)
            context->Graphics->lastResult = st;
        GC.KeepAlive(this);
    }

    public unsafe void Draw(INativeList<IGeometry> list, Types.GeometryDrawParameter drawParameter)
    {
        foreach (var geometry in list)
            RendererContextDraw(renderer, context, geometry, drawParameter);
        GC.KeepAlive(this);
    }

    public unsafe void Draw(IGeometry geometry, Types.GeometryDrawParameter drawParameter)
    {
        RendererContextDraw(renderer, context, geometry, drawParameter);
        GC.KeepAlive(this);
    }

    public unsafe void Draw(IHelperObject @object)
    {
        RendererContextDraw(renderer, context, @object);
        GC.KeepAlive(this);
    }

    public unsafe IExtent MeasureHelperText(IHelperText @object)
    {
        var extent = RendererMeasureText(renderer, context, @object);
        GC.KeepAlive(this);
        // The measured extent comes back by value and is wrapped through its address.
        return new Extent(&extent);
    }

    #region IDisposable Pattern

    /// <summary>
    /// Frees the context the same way as End(true) but without calling hif, and the null check lets
    /// repeated calls skip the free.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing)
    {
        if (disposing)
        {
            var ctx = context;
            if (ctx is not null)
            {
                cia(ctx);
                delete(ctx, (uint)sizeof(GraphicsContext));
            }

            context = null;
        }
        GC.KeepAlive(this);
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
