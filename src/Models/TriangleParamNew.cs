/*
 * A managed view of a native triangulation parameter block. Each scalar property reads or writes
 * one native field directly, and bools are marshalled as single bytes. The two layer properties
 * only take effect through their setters, which store the layer's raw pointer. The Get methods
 * wrap elements of three native pointer arrays (outer polygons, holes and break lines) in new
 * managed objects. The GetAll variants size their result from each array's span and fill it
 * through the single-index getters.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules;
using BravaZa.GeoCAD.Modules.Halihazir;
using BravaZa.GeoCAD.Modules.Halihazir.Triangle;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public partial class TriangleParamNew : ITriangleParamNew
    {
        #region Internals
        /// <summary>
        /// Keeps the given pointer as it is. Every property and method reads and writes through it.
        /// </summary>
        internal unsafe TriangleParamNew(TriangulationParamNew* wrapper)
        {
            nativeWrapper = wrapper;
        }
        #endregion

        #region Other
        /// <summary>
        /// Exposes the native pointer value unchanged.
        /// </summary>
        public unsafe IntPtr Handle
        {
            get { return new IntPtr(nativeWrapper); }
        }

        /// <summary>
        /// Native block that all properties and getters work on. It is set only by the constructor.
        /// </summary>
        internal unsafe TriangulationParamNew* nativeWrapper;
        #endregion

        #region Properties
        public unsafe float minZ
        {
            get { return nativeWrapper->_minZ; }
            set { nativeWrapper->_minZ = value; }
        }

        public unsafe float maxZ
        {
            get { return nativeWrapper->_maxZ; }
            set { nativeWrapper->_maxZ = value; }
        }

        public unsafe double maxEdge
        {
            get { return nativeWrapper->_maxEdge; }
            set { nativeWrapper->_maxEdge = value; }
        }

        public unsafe bool useMaxEdge
        {
            // U1 marshalling makes the bool cross the boundary as one byte. The other bool
            // properties here follow the same pattern.
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_useMaxEdge; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_useMaxEdge = value; }
        }

        public unsafe double minEdge
        {
            get { return nativeWrapper->_minEdge; }
            set { nativeWrapper->_minEdge = value; }
        }

        public unsafe bool useMinEdge
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_useMinEdge; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_useMinEdge = value; }
        }

        public unsafe bool deleteMinEdge
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_deleteMinEdge; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_deleteMinEdge = value; }
        }

        public unsafe double maxShortEdgeDz
        {
            get { return nativeWrapper->_maxShortEdgeDz; }
            set { nativeWrapper->_maxShortEdgeDz = value; }
        }

        public unsafe bool conformToEdges
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_conformToEdges; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_conformToEdges = value; }
        }

        /// <summary>
        /// The getter always returns null, so the layer can be set but not read back. A null value
        /// stores a null layer pointer.
        /// </summary>
        public unsafe ILayer BzkLayer
        {
            get { return null; }
            // A null layer clears the native pointer. A non-null layer stores its Handle.
            set { nativeWrapper->_bzkLayer = (GeoCAD.Layer*)(value == null ? null : value.Handle.ToPointer()); }
        }

        public unsafe ILayer DuzLayer
        {
            // Behaves like BzkLayer: the getter returns null and the setter stores a raw layer
            // pointer or null.
            get { return null; }
            set { nativeWrapper->_duzLayer = (GeoCAD.Layer*)(value == null ? null : value.Handle.ToPointer()); }
        }
        #endregion

        #region Methods
        public unsafe IPolygon3D[] GetAllOuters()
        {
            // Each entry is one polygon pointer, so the count is the pointer span.
            var _result = new IPolygon3D[nativeWrapper->_allOuters._Finish-nativeWrapper->_allOuters._Start];
            // For a span of 3, the loop calls GetOuter with 0, 1 and 2. An empty span gives a
            // zero-length array and no calls.
            var i = 0;
            while(i < _result.Length) {
                var _item = GetOuter(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// Works like GetAllOuters, but uses the hole array and GetHole.
        /// </summary>
        public unsafe IPolygon3D[] GetAllHoles()
        {
            var _result = new IPolygon3D[nativeWrapper->_allHoles._Finish-nativeWrapper->_allHoles._Start];
            var i = 0;
            while(i < _result.Length) {
                var _item = GetHole(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// Works like GetAllOuters, but uses the break-line array and wraps each element as a
        /// Line3D.
        /// </summary>
        public unsafe ILine3D[] GetAllBreakLine()
        {
            var _result = new ILine3D[nativeWrapper->_allBreakLines._Finish-nativeWrapper->_allBreakLines._Start];
            var i = 0;
            while(i < _result.Length) {
                var _item = GetBreakLine(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe IPolygon3D GetOuter(int index)
        {
            // The index goes to Module1.VecAt unchanged. The GetAll methods only pass indices
            // below the array span.
            var _result = new Polygon3D((GeoCAD.Polygon3D*)Module1.VecAt(&nativeWrapper->_allOuters, index));
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe IPolygon3D GetHole(int index)
        {
            // Wraps the hole at index in a new Polygon3D, in the same way GetOuter does.
            var _result = new Polygon3D((GeoCAD.Polygon3D*)Module1.VecAt(&nativeWrapper->_allHoles, index));
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe ILine3D GetBreakLine(int index)
        {
            // Wraps the break line at index in a new Line3D.
            var _result = new Line3D((GeoCAD.Line3D*)Module1.VecAt(&nativeWrapper->_allBreakLines, index));
            GC.KeepAlive(this);
            return _result;
        }
        #endregion
    }
}
