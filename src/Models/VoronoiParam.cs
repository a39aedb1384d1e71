/*
 * A managed view of native Voronoi parameters, where each property maps onto one native field.
 * VoronoiLayer only takes effect through its setter. ClipOuter can be read back: a null native
 * pointer reads as null, and anything else is wrapped in a new Polygon3D on each read.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules;
using BravaZa.GeoCAD.Modules.Halihazir.Triangle;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public class VoronoiParam : IVoronoiParam
    {
        #region Internals
        /// <summary>
        /// Keeps the given pointer as it is. The properties read and write through it.
        /// </summary>
        internal unsafe VoronoiParam(Modules.Halihazir.Triangle.VoronoiParam* wrapper)
        {
            nativeWrapper = wrapper;
        }
        #endregion

        #region Other
        public unsafe IntPtr Handle
        {
            get { return new IntPtr(nativeWrapper); }
        }

        /// <summary>
        /// Native parameter block behind every property. It is set only by the constructor.
        /// </summary>
        internal unsafe Modules.Halihazir.Triangle.VoronoiParam* nativeWrapper;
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

        /// <summary>
        /// The getter always returns null. A null value stores a null layer pointer, and any other
        /// value stores its Handle.
        /// </summary>
        public unsafe ILayer VoronoiLayer
        {
            get { return null; }
            set { nativeWrapper->_voronoiLayer = (GeoCAD.Layer*)(value == null ? null : value.Handle.ToPointer()); }
        }

        public unsafe IPolygon3D ClipOuter
        {
            get {
                // The pointer is read once and checked for null before it is wrapped.
                var _clip = nativeWrapper->_polyClip;
                if (_clip == null) return null;
                return new Polygon3D(_clip);
            }
            // Stores the polygon's raw pointer, or null for a null value. Each later read builds a
            // new wrapper around that pointer.
            set { nativeWrapper->_polyClip = (GeoCAD.Polygon3D*)(value == null ? null : value.Handle.ToPointer()); }
        }

        public unsafe bool UseBBoxIfNoOuter
        {
            // The bool crosses the boundary as one byte, as with IncludeHullRays below.
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_useBBoxIfNoOuter; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_useBBoxIfNoOuter = value; }
        }

        public unsafe double BBoxExpandRatio
        {
            get { return nativeWrapper->_bboxExpandRatio; }
            set { nativeWrapper->_bboxExpandRatio = value; }
        }

        public unsafe bool IncludeHullRays
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return nativeWrapper->_includeHullRays; }
            [param: MarshalAs(UnmanagedType.U1)] set { nativeWrapper->_includeHullRays = value; }
        }

        public unsafe double Eps
        {
            get { return nativeWrapper->_eps; }
            set { nativeWrapper->_eps = value; }
        }

        public unsafe double MinSegmentLengthSq
        {
            get { return nativeWrapper->_minSegmentLengthSq; }
            set { nativeWrapper->_minSegmentLengthSq = value; }
        }
        #endregion
    }
}
