/*
 * Wraps a native circle record through nativeWrapper and exposes it in two ways: as a fillable
 * shape, via HelperShape, and as an IBaseArc that spans a full turn. The vertex, radius and
 * pixelRadius flag are read and written in place in native memory. Vertex arithmetic goes through
 * Module1 and is returned through freeze_ wrappers, as in HelperArc.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Commands {
    public unsafe class HelperCircle : HelperShape, IHelperCircle, IBaseArc {

        public HelperCircle(AbstractCommand command) : base(command, HelperKind.Circle, sizeof(GeoCAD.HelperCircle)) { }

        public IntPtr VertexHandle => new IntPtr(&((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex);
        /// <summary>
        /// Fixed at 0 with a setter that ignores its value, so code treating this as an arc sees
        /// the whole circle starting from zero.
        /// </summary>
        public double StartAngle {
            get => 0;
            set { }
        }

        /// <summary>
        /// Fixed at 400 grads, one full turn; assignments are discarded.
        /// </summary>
        public double SweepAngle {
            get => 400;
            set { }
        }

        public double Y {
            get => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.y;
            set => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.y = value;
        }

        public double X {
            get => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.x;
            set => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.x = value;
        }

        public float Z {
            get => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.z;
            set => ((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex.z = value;
        }

        /// <summary>
        /// Stored on the native circle itself rather than in its data record.
        /// </summary>
        public bool PixelRadius {
            get => ((GeoCAD.HelperCircle*)nativeWrapper)->pixelRadius;
            set => ((GeoCAD.HelperCircle*)nativeWrapper)->pixelRadius = value;
        }

    
        public double Radius {
            get => ((GeoCAD.HelperCircle*)nativeWrapper)->data.radius;
            set => ((GeoCAD.HelperCircle*)nativeWrapper)->data.radius = value;
        }
        
        public double Distance(IVertex2D other) {
            return Module1.hmu((Types.Vertex2D*)&((GeoCAD.HelperCircle*)nativeWrapper)->data.vertex,
            (Types.Vertex2D*)other.VertexHandle.ToPointer());
        }
        /// <summary>
        /// Unlike HelperArc's overload, this one also copies Z.
        /// </summary>
        public void set(IVertex3D other) {
            X = other.X;
            Y = other.Y;
            Z = other.Z;
        }
        public void set(IVertex2D other) {
            X = other.X;
            Y = other.Y;
        }
        
        public virtual long IsPointOnCoord(IVertex2D vertex, double tolerance) {
            // Only the radius is tested, with no angle range, and the comparison is strict. Radius
            // 10, tolerance 0.5 and distance 10.5 give d = 0.5, which returns -1, while HelperArc
            // would accept the same point.
            var d = Math.Abs(Distance(vertex) - Radius);
            return d < tolerance ? 1 : -1;
        }

        public virtual int Hash => (int) Module1.hmv((Types.Vertex2D*)&((GeoCAD.HelperCircle*) nativeWrapper)->data.vertex);

#pragma warning disable 1591

        public virtual double Perimeter => 0;

        public double Magnitude() {
            double z = Z;
            return Math.Sqrt(X * X + Y * Y + Z * z);
        }

        public IVertex3D Cross(IVertex3D other) {
            // As in the other helpers, release() supplies the returned vertex and the using block
            // then disposes the freeze wrapper.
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

        public virtual IVertex3D Add(IVertex3D other) {
            using (var ret = Module1.freeze_Vertex3D(Module1.gsc(
            Y + other.Y, X + other.X, Z + other.Z)))
                return ret.release();
        }


        public virtual IVertex3D Subtract(IVertex3D other) {
            using (var ret = Module1.freeze_Vertex3D(Module1.gsc(Y - other.Y, X - other.X, Z - other.Z)))
                return ret.release();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Both branches forward the flag to HelperObject's Dispose; the empty try with a
            // finally guarantees that the base release runs when disposing.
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
