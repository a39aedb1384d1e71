/*
 * Wraps a native line record with two endpoints and presents it both as a linear geometry and as
 * its own single line segment. Angle, perimeter, slopes and angular distance come from native
 * calls on the wrapped pointer, while Middle and Reverse read and write the two endpoint fields
 * directly. Setters write straight into the native record rather than into managed copies.
 */
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using static Module1;

namespace BravaZa.GeoCAD.Models
{
    public unsafe partial class Line3D : LinearGeometry, ILine3D
    {
        /// <summary>
        /// Reinterprets the base class pointer as a line pointer; this holds because the only
        /// constructor accepts a line pointer and hands it to the base.
        /// </summary>
        private new BravaZa.GeoCAD.Line3D* nativeWrapper => (BravaZa.GeoCAD.Line3D*)base.nativeWrapper;

        internal Line3D(BravaZa.GeoCAD.Line3D* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
        {
        }

        /// <summary>
        /// A standalone line belongs to no parent geometry, so the segment index and ring index
        /// report -1 and Parent reports null.
        /// </summary>
        int ILineSegment.Index => -1;

        public IGeometry Parent => null;

        public int RingIndex => -1;

        public int FirstVertexIndex => 0;

        public sealed override Boolean GetLineSegments(IList<ILineSegment> list)
        {
            // The line is its own and only segment; the method adds it and always reports success.
            list.Add(this);
            return true;
        }

        public sealed override string DisplayType
        {
            get { return "Hat"; }
        }

        public double Angle
        {
            get { return geo_Line3D_Angle(nativeWrapper); }
        }

        public double Perimeter
        {
            get { return geo_Line3D_Perimeter(nativeWrapper); }
            // Passes the addresses of both endpoint fields, not copies, to SegmentSetLength
            // together with the requested length.
            set { SegmentSetLength(&nativeWrapper->mPoint1, &nativeWrapper->mPoint2, value); }
        }

        public double AngularDistance
        {
            get { return geo_Line3D_AngularDistance(nativeWrapper); }
        }

        public Types.StrokeDirection StrokeDirection 
        { 
            get { return (Types.StrokeDirection)geo_Line3D_Get_StrokeDirection(nativeWrapper);  }
            set { geo_Line3D_Set_StrokeDirection(nativeWrapper, (WidthDirection.Type)value); }
        }

        public IVertex3D First
        {
            get { return new Internals.Vertex3D(geo_Line3D_Get_First(nativeWrapper)); }
            set { geo_Line3D_Set_First(nativeWrapper, value.VertexHandle.ToPointer()); }
        }

        public IVertex3D Last
        {
            get { return new Internals.Vertex3D(geo_Line3D_Get_Last(nativeWrapper)); }
            set { geo_Line3D_Set_Last(nativeWrapper, value.VertexHandle.ToPointer()); }
        }

        public sealed override IGeometry Clone()
        {
            return new Line3D(geo_Line3D_Clone(nativeWrapper));
        }

        public virtual IVertex2D Middle 
        { 
            get 
            {
                var v = new Vertex2D();
                // Averages only X and Y and ignores height; endpoints (0,0) and (4,2) give a
                // middle of (2,1).
                v.Y = (nativeWrapper->mPoint1.y + nativeWrapper->mPoint2.y) / 2;
                v.X = (nativeWrapper->mPoint1.x + nativeWrapper->mPoint2.x) / 2;
                return v;
            } 
        }

        public double HorizontalSlope
        {
            get { return geo_Line3D_HorizontalSlope(nativeWrapper); }
        }

        public double VerticalSlope
        {
            get { return geo_Line3D_VerticalSlope(nativeWrapper); }
        }

        public void Reverse()
        {
            // The first point is saved before it is overwritten, so the swap exchanges the
            // endpoints with nothing lost.
            var first = nativeWrapper->mPoint1;
            nativeWrapper->mPoint1 = nativeWrapper->mPoint2;
            nativeWrapper->mPoint2 = first;
        }

        public sealed override void Transform(ITransform transform)
        {
            transform.Transform((IVertex2D)First);
            transform.Transform((IVertex2D)Last);
        }
    }
}
