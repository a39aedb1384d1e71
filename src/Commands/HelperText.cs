/*
 * Wraps a native text label through nativeWrapper: an anchor vertex with X and Y only, plus a
 * string, all read and written in place. Vertex comparisons and deltas go through Module1, as in
 * the other helpers.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Commands {


    public unsafe class HelperText : HelperObject, IHelperText {

        public HelperText(AbstractCommand command) : base(command, HelperKind.Text, sizeof(GeoCAD.HelperText)) { }

        public IntPtr VertexHandle => new IntPtr(&((GeoCAD.HelperText*)nativeWrapper)->data.vertex);

        public string Text {
            // The getter takes the pointer from Module1.gsl and copies it into a new managed
            // string with PtrToStringAnsi, so a zero pointer yields null. Writes go through
            // Module1.StringAssign rather than touching that pointer.
            get => Marshal.PtrToStringAnsi(new IntPtr(Module1.gsl(&((GeoCAD.HelperText*)nativeWrapper)->data.text)));
            set => Module1.StringAssign(&((GeoCAD.HelperText*)nativeWrapper)->data.text, value);
        }

        public double Y {
            get => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.y;
            set => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.y = value;
        }

        public double X {
            get => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.x;
            set => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.x = value;
        }

        public double Distance(IVertex2D other) {
            return Module1.hmu((Types.Vertex2D*)&((GeoCAD.HelperText*)nativeWrapper)->data.vertex,
            (Types.Vertex2D*)other.VertexHandle.ToPointer());
        }

        /// <summary>
        /// Copies only X and Y, since the text vertex has no Z.
        /// </summary>
        public void set(IVertex2D other) {
            X = other.X;
            Y = other.Y;
        }

        public IVertex2D Delta(IVertex2D other) {
            using (var ret = Module1.freeze_Vertex2D(Module1.grk(Y - other.Y, X - other.X)))
                return ret.release();
        }

        public bool IsSame(IVertex2D other, double tolerance) =>
            Module1.Vertex2DIsSame((Types.Vertex2D*)VertexHandle, (Types.Vertex2D*)other.VertexHandle, tolerance);

        public bool IsSame(IVertex2D other) => IsSame(other, 0.0);
#pragma warning disable 1591

        public virtual int Hash => (int) Module1.hmv(&((GeoCAD.HelperText*) nativeWrapper)->data.vertex);

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Forwards the flag to HelperObject; the finally makes the base release run when
            // disposing.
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
