using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Commands {


    public unsafe class HelperText : HelperObject, IHelperText {

        /// <summary>
        /// Unlike the other helpers, this handle is the wrapper pointer itself, not the address of
        /// the vertex field.
        /// </summary>
        public IntPtr VertexHandle => new IntPtr(nativeWrapper);

        /// <summary>
        /// Decoded as ANSI from native memory on every read, so each access builds a new string.
        /// </summary>
        public string Text => Marshal.PtrToStringAnsi(new IntPtr(Module1.gsl(&((GeoCAD.HelperText*)nativeWrapper)->data.text)));

        public double Y {
            get => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.y;
            set => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.y = value;
        }

        public double X {
            get => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.x;
            set => ((GeoCAD.HelperText*)nativeWrapper)->data.vertex.x = value;
        }

        /// <summary>
        /// The other object's VertexHandle must point at memory laid out as Vertex2D.
        /// </summary>
        public double Distance(IVertex2D other) {
            return Module1.hmu((Types.Vertex2D*)&((GeoCAD.HelperText*)nativeWrapper)->data.vertex,
            (Types.Vertex2D*)other.VertexHandle.ToPointer());
        }

        public void set(IVertex2D other) {
            X = other.X;
            Y = other.Y;
        }
#pragma warning disable 1591

        /// <summary>
        /// The native hash of the vertex is narrowed to int by the cast.
        /// </summary>
        public virtual int Hash => (int) Module1.hmv(&((GeoCAD.HelperText*) nativeWrapper)->data.vertex);

        /// <summary>
        /// Base cleanup runs in finally so it happens even if the disposing block throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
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
