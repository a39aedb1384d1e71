/*
 * Wraps a native arc record reached through nativeWrapper, and every property reads or writes its
 * fields in place. Angles are in grads, 400 to a turn, and X and Y name the stored vertex that
 * Radius and the angles are measured from. Vertex helpers build their results through Module1 and
 * hand them out through freeze_ wrappers. IsPointOnCoord combines a radius test with an
 * angle-range test.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Commands {
    public unsafe class HelperArc : HelperObject, IHelperArc, IBaseArc {

        public HelperArc(AbstractCommand command) : base(command, HelperKind.Arc, sizeof(GeoCAD.HelperArc)) { }

        /// <summary>
        /// Address of the vertex inside the native arc; Distance and IsSame pass such addresses to
        /// Module1 as Vertex2D pointers.
        /// </summary>
        public IntPtr VertexHandle => new IntPtr(&((GeoCAD.HelperArc*)nativeWrapper)->data.vertex);

        public double Y {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.y;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.y = value;
        }

        public double X {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.x;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.x = value;
        }

        public float Z {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.z;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.vertex.z = value;
        }

        public double Radius {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.radius;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.radius = value;
        }

        public double StartAngle {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.startAngle;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.startAngle = value;
        }


        public double SweepAngle {
            get => ((GeoCAD.HelperArc*)nativeWrapper)->data.sweepAngle;
            set => ((GeoCAD.HelperArc*)nativeWrapper)->data.sweepAngle = value;
        }

        public double Distance(IVertex2D other) {
            return Module1.hmu((Types.Vertex2D*)&((GeoCAD.HelperArc*)nativeWrapper)->data.vertex,
            (Types.Vertex2D*)other.VertexHandle.ToPointer());
        }

        /// <summary>
        /// Copies only X and Y, so the arc's Z keeps its old value, unlike HelperCircle's overload.
        /// </summary>
        public void set(IVertex3D vertex) {
            X = vertex.X;
            Y = vertex.Y;
        }
        public void set(IVertex2D other) {
            X = other.X;
            Y = other.Y;
        }
#pragma warning disable 1591

        public virtual int Hash => (int) Module1.hmv((Types.Vertex2D*)&((GeoCAD.HelperArc*) nativeWrapper)->data.vertex);

        public virtual double Perimeter => 0;

        public double Magnitude() {
            double z = Z;
            return Math.Sqrt(X * X + Y * Y + Z * z);
        }

        public IVertex3D Cross(IVertex3D other) {
            // The value from release() is what the caller receives; the using block still disposes
            // the freeze wrapper afterwards.
            using (var ret = Module1.freeze_Vertex3D(Module1.gsc(
            Z * other.X - X * other.Z, Y * other.Z - Z * other.Y, X * other.Y - Y * other.X)))
                return ret.release();
        }

        public IVertex2D Delta(IVertex2D other) {
            using (var ret = Module1.freeze_Vertex2D(Module1.grk(Y - other.Y, X - other.X)))
                return ret.release();
        }

        public bool IsSame(IVertex2D other, double tolerance) =>
            Module1.Vertex2DIsSame((Types.Vertex2D*)VertexHandle, (Types.Vertex2D*)other.VertexHandle, tolerance);

        public bool IsSame(IVertex2D other) => IsSame(other, 0.0);

        /// <summary>The middle of the arc: centre plus Radius in the direction StartAngle + SweepAngle / 2 (grads).</summary>
        public IVertex2D ArcCenter() {
            // Example: StartAngle 0 and SweepAngle 200 give a = 100 grads, which is π/2 radians,
            // so the point is Y + Radius with X unchanged.
            double a = (StartAngle + SweepAngle * 0.5) * Math.PI / 200.0;
            using (var ret = Module1.freeze_Vertex2D(Module1.grk(Y + Radius * Math.Sin(a), X + Radius * Math.Cos(a))))
                return ret.release();
        }

        /// <summary>1 when the vertex lies within tolerance of the arc (radius and angle range), else -1.</summary>
        public virtual long IsPointOnCoord(IVertex2D vertex, double tolerance) {
            // The radius test comes first. With Radius 10 and tolerance 0.5, a distance of 10.4
            // passes on to the angle test, while 10.6 returns -1 at once.
            if (Math.Abs(Distance(vertex) - Radius) > tolerance) return -1;
            // The code treats Azimuth's result as grads; the offset from StartAngle is wrapped
            // once, by adding 400 when it is negative.
            double a = Module1.Azimuth(vertex.Y - Y, vertex.X - X) - StartAngle;
            a = a < 0 ? a + 400.0 : a;
            // A positive sweep accepts offsets up to SweepAngle: start 350, sweep 100 and azimuth
            // 20 give -330 + 400 = 70, which is inside. A negative sweep runs backwards, so the
            // offset is first shifted down by 400: start 50, sweep -100 and azimuth 10 give -40,
            // then 360, then -40, which is ≥ -100.
            return SweepAngle >= 0 ? (a <= SweepAngle ? 1 : -1) : (a - 400.0 >= SweepAngle ? 1 : -1);
        }

        public virtual IVertex3D Add(IVertex3D other) {
            using (var ret = Module1.freeze_Vertex3D(Module1.gsc(
            Y + other.Y, X + other.X, Z + other.Z)))
                return ret.release();
        }


        public virtual IVertex3D Subtract(IVertex3D other) {
            using (var ret = Module1.freeze_Vertex3D(Module1.gsc(Y - other.Y, X - other.X, Z - other.Z)))
                return ret.release();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Both branches forward the flag to HelperObject; the try/finally makes sure the base
            // release runs when disposing.
            if (A_0) {
                try {
                    
                } finally {
                    base.Dispose(true);
                }
            } else
                base.Dispose(false);
        }
#pragma warning restore 1591
    }
}
