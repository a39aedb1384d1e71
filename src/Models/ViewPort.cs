/*
 * Exposes a native viewport's bounds, size, pixel size and screen size as read-only properties,
 * reading each value from the native struct on every call. The corner and center properties
 * allocate a new native vertex on each access and hand it to a Vertex2D wrapper. Inflate, Deflate
 * and IsValid build an Extent from the four bounds and delegate to it, while IsIntersect compares
 * the bounds directly.
 */
using System;
using System.Drawing;
using BravaZa.GeoCAD.Interfaces;
using static Module1;

namespace BravaZa.GeoCAD.Models;

class ViewPort : IViewPort
{
    /// <summary>
    /// Not owned here: nothing in this class frees it.
    /// </summary>
    internal unsafe Types.ViewPort* nativeWrapper;
    internal unsafe ViewPort(Types.ViewPort* wrapper)
    {
        nativeWrapper = wrapper;
    }

    public unsafe IVertex2D BottomLeft
    {
        get
        {
            // Sixteen bytes are allocated for the native vertex. If grk throws, that memory is
            // freed before the exception is rethrown, and a null allocation leaves the wrapper
            // holding null.
            var vertex = (Types.Vertex2D*)@new(16u);
            Types.Vertex2D* native = null;
            if (vertex is not null)
            {
                try
                {
                    native = grk(vertex, nativeWrapper->Left, nativeWrapper->Bottom);
                }
                catch
                {
                    delete(vertex, 16u);
                    throw;
                }
            }
            var result = new Vertex2D(native);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe IVertex2D TopRight
    {
        get
        {
            // Built the same way as BottomLeft, here from Right and Top.
            var vertex = (Types.Vertex2D*)@new(16u);
            Types.Vertex2D* native = null;
            if (vertex is not null)
            {
                try
                {
                    native = grk(vertex, nativeWrapper->Right, nativeWrapper->Top);
                }
                catch
                {
                    delete(vertex, 16u);
                    throw;
                }
            }
            var result = new Vertex2D(native);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe virtual IVertex2D Center
    {
        get
        {
            // Width and Height are read from the native struct, not computed from the bounds. With
            // Left 10 and Width 20, X is 20; with Bottom 5 and Height 10, Y is 10.
            double X() => Left + Width / 2;
            double Y() => Bottom + Height / 2;
            var vertex = (Types.Vertex2D*)@new(16u);
            Types.Vertex2D* native = null;
            if (vertex is not null)
            {
                try
                {
                    native = grk(vertex, X(), Y());
                }
                catch
                {
                    delete(vertex, 16u);
                    throw;
                }
            }
            var result = new Vertex2D(native);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double Bottom
    {
        get
        {
            var result = nativeWrapper->Bottom;
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double Left
    {
        get
        {
            var result = nativeWrapper->Left;
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double Top
    {
        get
        {
            var result = nativeWrapper->Top;
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double Right
    {
        get
        {
            var result = nativeWrapper->Right;
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe double Width
    {
        get
        {
            var result = nativeWrapper->Width;
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe double Height
    {
        get
        {
            var result = nativeWrapper->Height;
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe double PixelSize
    {
        get
        {
            var result = nativeWrapper->PixelSize;
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe Size Screen
    {
        get
        {
            // Both dimensions come from the native integer screen fields.
            var result = new Size(nativeWrapper->ScreenWidth, nativeWrapper->ScreenHeight);
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual bool VertexIn(IVertex2D vertex, double tolerance)
    {
        return !(Left - tolerance > vertex.Y
                 || Top + tolerance < vertex.X
                 || Right + tolerance < vertex.Y
                 || Bottom - tolerance > vertex.X);
    }

    public virtual bool VertexIn(IVertex2D vertex)
    {
        return !(Left > vertex.Y || Top < vertex.X || Right < vertex.Y || Bottom > vertex.X);
    }

    /// <summary>
    /// Extent takes Bottom, Left, Top and Right in that order. The result is a new extent, and this
    /// code leaves the viewport's own bounds untouched.
    /// </summary>
    public IExtent Inflate(double w, double h) => new Extent(Bottom, Left, Top, Right).Inflate(w, h);

    /// <summary>
    /// Deflate(2, 3) is the same as Inflate(-2, -3).
    /// </summary>
    public IExtent Deflate(double w, double h) => Inflate(-w, -h);

    public bool IsValid => new Extent(Bottom, Left, Top, Right).IsValid;

    public virtual bool IsIntersect(IExtent other)
    {
        // The boxes are disjoint only when one lies wholly past the other on some side. The
        // comparisons are strict, so boxes that share an edge, such as Right 10 and other.Left 10,
        // count as intersecting.
        return !(Right < other.Left
                    || Bottom > other.Top
                    || Left > other.Right
                    || Top < other.Bottom);
    }

}
