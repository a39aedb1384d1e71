/*
 * Wraps a native triangulation operation object and forwards each method to a Module1 function. It
 * passes the native pointers obtained from the Handle of the managed list, polygon and parameter
 * arguments. Cut/fill and analysis results come back as new wrappers created with isOwner true, so
 * the caller must Dispose them to free the native blocks. The constructor marks this instance as a
 * non-owner, so disposal leaves its own native object in place unless _isOwner is set to true.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using BravaZa.GeoCAD.Interfaces;
    using std;

    public unsafe class TriangleOpNew : ITriangleOpNew, IDisposable
    {
        internal BravaZa.GeoCAD.Modules.Halihazir.Triangle.TriangulationOpNew* nativeWrapper;
        [MarshalAs(UnmanagedType.U1)]
        internal bool _isOwner;
        /// <summary>
        /// Every method passes nativeWrapper on without a null check.
        /// </summary>
        internal  TriangleOpNew(BravaZa.GeoCAD.Modules.Halihazir.Triangle.TriangulationOpNew* wrapper
        )
        {
            nativeWrapper = wrapper;
            _isOwner = false;
        }

        private void Dispose_()
        {
            Dispose_(true);
        }

        private  void Dispose_(bool disposing )
        {
            // Only an owner deletes, and the pointer is cleared only in that case, so a non-owner
            // keeps its Handle after Dispose.
            if (_isOwner)
            {
                var wrapper = nativeWrapper;
                if (wrapper != null)
                {
                    global::Module1.@delete((void*)wrapper, 1u);
                    nativeWrapper = null;
                }
            }

            GC.KeepAlive(this);
        }

        public nint Handle
        {
            get
            {
                return (nint)nativeWrapper;
            }
        }
        public virtual IPolygon3D GetFootPrintsForTriangleModels( INativeList<ITriangle3D> TriangleList)
        {
            // The returned native polygon is wrapped without a null check; a null TriangleList
            // throws NullReferenceException before the native call.
            var result = new Polygon3D( global::Module1.hrt(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)TriangleList.Handle.ToPointer()));
            GC.KeepAlive(this);
            return result;
        }
        public virtual void Test()
        {
            global::Module1.gvo();
            GC.KeepAlive(this);
        }
        public virtual PrismaticCutFillResult ComputeCutFillOverlayTriangleModels( INativeList<ITriangle3D> model1Triangles,  INativeList<ITriangle3D> model2Triangles,  IPolygon3D userBoundary,  bool buildMesh)
        {
            // A null userBoundary becomes a null native pointer, while both triangle lists are
            // required.
            var result = new PrismaticCutFillResult( global::Module1.hru(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)model1Triangles.Handle.ToPointer(),  (BravaZa.GeoCAD.Geometries*)model2Triangles.Handle.ToPointer(),  userBoundary is null?(BravaZa.GeoCAD.Polygon3D*)null:(BravaZa.GeoCAD.Polygon3D*)userBoundary.Handle.ToPointer(), buildMesh), true);
            GC.KeepAlive(this);
            return result;
        }
        public virtual PrismaticCutFillResult ComputeCutFillOverlayTriangleModelConstZ( INativeList<ITriangle3D> model1Triangles,  double constZ,  IPolygon3D userBoundary,  bool buildMesh)
        {
            // Same call shape as the overlay variant, but with constZ in place of the second
            // triangle list; the returned block is wrapped as owned.
            var result = global::Module1.hrv(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)model1Triangles.Handle.ToPointer(), constZ,  userBoundary is null?(BravaZa.GeoCAD.Polygon3D*)null:(BravaZa.GeoCAD.Polygon3D*)userBoundary.Handle.ToPointer(), buildMesh);
            GC.KeepAlive(this);
            return new PrismaticCutFillResult( result, true);
        }
        public virtual TinAnalyzeStats AnalyzeTINInput( INativeList<IGeometry> Geoms, float MinZ, float MaxZ,  bool onlyCalcZ)
        {
            // MinZ, MaxZ and onlyCalcZ pass straight to the native call; the returned statistics
            // block is wrapped as owned.
            var result = global::Module1.hry(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)Geoms.Handle.ToPointer(), MinZ, MaxZ, onlyCalcZ);
            GC.KeepAlive(this);
            return new TinAnalyzeStats( result, true);
        }
        public virtual void DelaunayTriangulation( INativeList<IGeometry> Geoms,  ITriangleParamNew Prm)
        {
            // Returns nothing, so any result stays in native memory; a null Geoms or Prm throws
            // before the call.
            global::Module1.hrx(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)Geoms.Handle.ToPointer(),  (BravaZa.GeoCAD.Modules.Halihazir.Triangle.TriangulationParamNew*)Prm.Handle.ToPointer());
            GC.KeepAlive(this);
        }
        public virtual void VoronoiDiagram( INativeList<IGeometry> Geoms,  IVoronoiParam Prm)
        {
            global::Module1.hrw(this.nativeWrapper,  (BravaZa.GeoCAD.Geometries*)Geoms.Handle.ToPointer(),  (BravaZa.GeoCAD.Modules.Halihazir.Triangle.VoronoiParam*)Prm.Handle.ToPointer());
            GC.KeepAlive(this);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_(disposing);
            }
            else
            {
                Dispose_(disposing);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
