/*
 * Keeps a rectangle as four raw native values written by the First and Last setters. Every read
 * normalises them with Math.Min and Math.Max, so the corners may be set in either order. X drives
 * bottom and top, and Y drives left and right; the vertex tests compare coordinates the same way.
 * Extent queries, inflation, validity and overlap all read the normalised edges, while Width and
 * Height come from Module1 on the raw record.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Commands {
    public unsafe partial class HelperRect : HelperShape, IHelperRect {

        public HelperRect(AbstractCommand command) : base(command, HelperKind.Rect, sizeof(GeoCAD.HelperRect)) { }
        IVertex2D IExtent.BottomLeft {
            get {
                using (var ret = Module1.freeze_Vertex2D(Module1.grk(getLeft(), getBottom())))
                    return ret.release();
            }
        }
        IVertex2D IExtent.TopRight {
            get {
                using (var ret = Module1.freeze_Vertex2D(Module1.grk(getRight(), getTop())))
                    return ret.release();
            }
        }
        /// <summary>
        /// The explicit IExtent edges are taken from First and Last, which already return
        /// normalised corners.
        /// </summary>
        double IExtent.Bottom => Math.Min(First.X, Last.X);
        public virtual IVertex2D Center {
            get {
                using (var ret = Module1.freeze_Vertex2D(Module1.grk(getLeft() + Width * 0.5, getBottom() + Height * 0.5)))
                    return ret.release();
            }
        }
        double IExtent.Left => Math.Min(First.Y, Last.Y);
        double IExtent.Top => Math.Max(First.X, Last.X);
        double IExtent.Right => Math.Max(First.Y, Last.Y);
        
        /// <summary>
        /// First and Last set the two opposite corners (bottom/top from X, left/right from Y); the
        /// getters read the normalised corners, so a rubber band may move either way.
        /// </summary>
        public IVertex2D First {
            get => getBottomLeft();
            // Writes raw values without sorting. Example: First (X 10, Y 5) then Last (X 2, Y 8)
            // store bottom 10 and top 2, yet getBottom gives 2, getTop 10, getLeft 5 and getRight
            // 8.
            set {
                var e=(GeoCAD.HelperRect*) nativeWrapper;
                e->data.bottom = value.X;
                e->data.left = value.Y;
            }
        }

        public IVertex2D Last {
            get => getTopRight();
            set
            {
                var e=(GeoCAD.HelperRect*) nativeWrapper;
                e->data.top = value.X;
                e->data.right = value.Y;
            }
        }

        double getBottom() => Math.Min(((GeoCAD.HelperRect*)nativeWrapper)->data.bottom, ((GeoCAD.HelperRect*)nativeWrapper)->data.top);
        double getTop() => Math.Max(((GeoCAD.HelperRect*)nativeWrapper)->data.bottom, ((GeoCAD.HelperRect*)nativeWrapper)->data.top);
        double getLeft() => Math.Min(((GeoCAD.HelperRect*)nativeWrapper)->data.left, ((GeoCAD.HelperRect*)nativeWrapper)->data.right);
        double getRight() => Math.Max(((GeoCAD.HelperRect*)nativeWrapper)->data.left, ((GeoCAD.HelperRect*)nativeWrapper)->data.right);

        /// <summary>
        /// Passes the left edge first and the bottom edge second, the same Y-then-X argument order
        /// that Delta and ArcCenter use for grk.
        /// </summary>
        IVertex2D getBottomLeft() {
            using (var ret = Module1.freeze_Vertex2D(Module1.grk(getLeft(), getBottom())))
                return ret.release();
        }

        IVertex2D getTopRight() {
            using (var ret = Module1.freeze_Vertex2D(Module1.grk(getRight(), getTop())))
                return ret.release();
        }

        /// <summary>A new extent grown by w on the left and right and by h at the bottom and top.</summary>
        public IExtent Inflate(double w, double h) => new Models.Extent(getBottom() - h, getLeft() - w, getTop() + h, getRight() + w);

        public IExtent Deflate(double w, double h) => Inflate(-w, -h);

        /// <summary>
        /// The comparisons are strict, so a rectangle of zero width or height counts as invalid,
        /// for instance one whose First and Last were set to the same point.
        /// </summary>
        public bool IsValid => getLeft() < getRight() && getBottom() < getTop();

        public virtual double Width {
            get {
                return Module1.hjp(&((GeoCAD.HelperRect*)nativeWrapper)->data);
            }
        }

        public virtual double Height {
            get {
                return Module1.hjq(&((GeoCAD.HelperRect*)nativeWrapper)->data);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool VertexIn(IVertex2D vertex, double tolerance) {
            // Every bound is widened by tolerance and is inclusive; vertex.Y is checked against
            // left and right, and vertex.X against bottom and top.
            return getLeft() - tolerance <= vertex.Y &&
                    getTop() + tolerance >= vertex.X &&
                    getRight() + tolerance >= vertex.Y &&
                    getBottom() - tolerance <= vertex.X;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool VertexIn(IVertex2D vertex) {
            return getLeft() <= vertex.Y &&
                    getTop() >= vertex.X &&
                    getRight() >= vertex.Y &&
                    getBottom() <= vertex.X;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsIntersect(IExtent other) {
            // The rectangles are disjoint only when one lies wholly past the other; because the
            // comparisons are strict, rectangles that merely share an edge count as intersecting.
            return !(getRight() < other.Left ||
                     getBottom() > other.Top ||
                     getLeft() > other.Right ||
                     getTop() < other.Bottom);
        }
    }
}
