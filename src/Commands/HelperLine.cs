/*
 * Exposes a native two-point helper line to managed code: HelperObject allocates the native block,
 * and every member reads or writes it through nativeWrapper, either at fixed offsets or through
 * native calls. First and Last are reached at offsets 24 and 44, while Middle, IsPointOnCoord and
 * Reverse read the same points through the First and Last fields of the native HelperLine struct.
 * The line stands alone, so the IGeometry position members report no parent, ring or index.
 * Accessors need a helper that has not been disposed, because Dispose leaves nativeWrapper null.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Commands
{
    public class HelperLine: HelperObject, IHelperLine
    {
        /// <summary>
        /// The native block is sized by sizeof the native HelperLine struct; subclasses use the
        /// internal constructor to pass their own kind and a larger size.
        /// </summary>
        public unsafe HelperLine(AbstractCommand command) : base(command, HelperKind.Line, sizeof(GeoCAD.HelperLine)) { }

        internal HelperLine(AbstractCommand command, HelperKind kind, int size) : base(command, kind, size) { }

        #region Implementation of IGeometry

        public IGeometry? Parent => null;

        public int RingIndex => -1;

        public int FirstVertexIndex => 0;

        public int Index => -1;

        public unsafe IVertex3D First
        {
            // Wraps the address of the First slot at offset 24 instead of reading a value out;
            // Last sits 20 bytes further on, at 44.
            get => new Internals.Vertex3D((Types.Vertex3D*)((IntPtr)nativeWrapper + 24));
            set
            {
                // Passes the First slot and the native address of the given vertex to
                // BravaZa_Vertex3D_Assign; GC.KeepAlive keeps this wrapper reachable until that
                // call has used nativeWrapper.
                BravaZa_Vertex3D_Assign((Types.Vertex3D*)((IntPtr)nativeWrapper + 24), (Types.Vertex3D*)value.VertexHandle.ToPointer());
                GC.KeepAlive(this);
            }
        }

        public unsafe IVertex3D Last
        {
            get => new Internals.Vertex3D((Types.Vertex3D*)((IntPtr)nativeWrapper + 44));
            set
            {
                BravaZa_Vertex3D_Assign((Types.Vertex3D*)((IntPtr)nativeWrapper + 44), (Types.Vertex3D*)value.VertexHandle.ToPointer());
                GC.KeepAlive(this);
            }
        }

        public unsafe double Angle
        {
            get
            {
                var ret = Angle_GET((GeoCAD.HelperLine*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe double Perimeter
        {
            get
            {
                var ret = Perimeter_GET((GeoCAD.HelperLine*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
            set { }
        }

        public unsafe double AngularDistance
        {
            get
            {
                var ret = HelperLine_AngularDistance_GET((GeoCAD.HelperLine*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe double HorizontalSlope
        {
            get
            {
                var ret = HelperLine_HorizontalSlope_GET((GeoCAD.HelperLine*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe double VerticalSlope
        {
            get
            {
                var ret = HelperLine_VerticalSlope_GET((GeoCAD.HelperLine*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe IVertex2D Middle
        {
            get
            {
                var l = (GeoCAD.HelperLine*)nativeWrapper;
                // Averages the ends on each axis and passes Y before X to grk; for First (0, 0)
                // and Last (10, 4) the middle is X 5, Y 2.
                using (var ret = Module1.freeze_Vertex2D(Module1.grk((l->First.Y + l->Last.Y) * 0.5, (l->First.X + l->Last.X) * 0.5)))
                    return ret.release();
            }
        }

        /// <summary>Vertex index 0 or 1 when within tolerance of First or Last, the on-line mark of segment 0 when on the segment between, else -1.</summary>
        public unsafe long IsPointOnCoord(IVertex2D vertex, double tolerance)
        {
            var l = (GeoCAD.HelperLine*)nativeWrapper;
            // First is tested before Last, so a point within tolerance of both ends, as on a line
            // shorter than twice the tolerance, gets 0.
            if (Module1.Dist(vertex.Y, vertex.X, l->First.Y, l->First.X) <= tolerance) return 0;
            if (Module1.Dist(vertex.Y, vertex.X, l->Last.Y, l->Last.X) <= tolerance) return 1;
            // Reached only when neither end matched, so this distance to the whole segment decides
            // between an interior hit and -1.
            return Module1.SegmentDistance(vertex.Y, vertex.X, l->First.Y, l->First.X, l->Last.Y, l->Last.X) <= tolerance ? 0xF00000000L : -1;
        }

        public unsafe void Reverse()
        {
            var l = (GeoCAD.HelperLine*)nativeWrapper;
            // The local copy keeps First's old value after the next line overwrites First with
            // Last.
            var first = l->First;
            l->First = l->Last;
            l->Last = first;
        }

        #endregion

        #region Destructors and dispose pattern
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) { base.Dispose(false); return; }
            // The try body does no work; the finally ensures base.Dispose(true) runs, which frees
            // the native helper.
            try
            {
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }

        #endregion
    }
}
