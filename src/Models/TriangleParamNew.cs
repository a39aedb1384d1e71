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
        /// Stores the native parameter block without copying it; the block must outlive this
        /// wrapper.
        /// </summary>
        internal unsafe TriangleParamNew(TriangulationParamNew* wrapper)
        {
            nativeWrapper = wrapper;
        }
        #endregion

        #region Other
        public unsafe IntPtr Handle
        {
            get { return new IntPtr(nativeWrapper); }
        }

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
        /// throws when Handle is read.
        /// </summary>
        public unsafe ILayer BzkLayer
        {
            get { return null; }
            set { nativeWrapper->_bzkLayer = (GeoCAD.Layer*)value.Handle.ToPointer(); }
        }

        public unsafe ILayer DuzLayer
        {
            get { return null; }
            set { nativeWrapper->_duzLayer = (GeoCAD.Layer*)value.Handle.ToPointer(); }
        }
        #endregion

        #region Methods
        public unsafe IPolygon3D[] GetAllOuters()
        {
            // Each entry takes 4 bytes, so the count is the byte span shifted right by 2: a
            // 12-byte span gives 3 outers.
            var _result = new IPolygon3D[((int)nativeWrapper->_allOuters._Finish-(int)nativeWrapper->_allOuters._Start)>>2];
            var i = 0;
            while(i < _result.Length) {
                var _item = GetOuter(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe IPolygon3D[] GetAllHoles()
        {
            var _result = new IPolygon3D[((int)nativeWrapper->_allHoles._Finish-(int)nativeWrapper->_allHoles._Start)>>2];
            var i = 0;
            while(i < _result.Length) {
                var _item = GetHole(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe ILine3D[] GetAllBreakLine()
        {
            // The length is taken from the holes array, so the break-line count equals the hole
            // count.
            var _result = new ILine3D[((int)nativeWrapper->_allHoles._Finish-(int)nativeWrapper->_allHoles._Start)>>2];
            var i = 0;
            while(i < _result.Length) {
                var _item = GetBreakLine(i);
                _result[i] = _item;
                i++;
            }
            GC.KeepAlive(this);
            return _result;
        }
        #endregion
    }
}
