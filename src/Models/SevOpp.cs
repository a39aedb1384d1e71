/*
 * A thin managed handle over a native SevOppNtv object. Each of its three methods unwraps its
 * interface arguments to raw pointers and passes them, with any numeric arguments, to the native
 * routine of the same name. It then keeps the wrapper alive until that call has returned.
 */
using System;
using BravaZa.GeoCAD.Modules;
using BravaZa.GeoCAD.Modules.Halihazir;
using BravaZa.GeoCAD.Interfaces;
using msclr.interop;

namespace BravaZa.GeoCAD.Models
{
    public class SevOpp : ISevOpp
    {
        /// <summary>
        /// Set once by the constructor. No method shown here frees it.
        /// </summary>
        internal unsafe SevOppNtv* nativeWrapper;
        internal unsafe SevOpp(SevOppNtv* wrapper)
        {
            this.nativeWrapper = wrapper;
        }
        /// <summary>
        /// Exposes the native pointer value unchanged.
        /// </summary>
        public unsafe IntPtr Handle
        {
            get
            {
                var _result = new IntPtr(nativeWrapper);
                return _result;
            }
        }
        public unsafe void SevTara_Normal(IPolyline3D SevAlt, IPolyline3D SevUst, double ADa, double AShortLine, ILayer Ly, INativeList<IGeometry> HatchObjects)
        {
            // Each argument is cast to its interface and unwrapped through Handle. A null argument
            // throws NullReferenceException before the native call is made.
            this.nativeWrapper->SevTara_Normal(((IPolyline3D)SevAlt).Handle.ToPointer(), ((IPolyline3D)SevUst).Handle.ToPointer(), ADa, AShortLine, ((ILayer)Ly).Handle.ToPointer(), ((INativeList<IGeometry>)HatchObjects).Handle.ToPointer());
            GC.KeepAlive(this);
        }
        public unsafe void SevTara_Tumsek(IPolyline3D SevBorder, IVertex2D Center, ILayer Ly, INativeList<IGeometry> HatchObjects)
        {
            // Center is unwrapped through VertexHandle rather than Handle. SevTara_Cukur below
            // takes the same arguments and differs only in the native routine it calls.
            this.nativeWrapper->SevTara_Tumsek(((IPolyline3D)SevBorder).Handle.ToPointer(), ((IVertex2D)Center).VertexHandle.ToPointer(), ((ILayer)Ly).Handle.ToPointer(), ((INativeList<IGeometry>)HatchObjects).Handle.ToPointer());
            GC.KeepAlive(this);
        }
        public unsafe void SevTara_Cukur(IPolyline3D SevBorder, IVertex2D Center, ILayer Ly, INativeList<IGeometry> HatchObjects)
        {
            this.nativeWrapper->SevTara_Cukur(((IPolyline3D)SevBorder).Handle.ToPointer(), ((IVertex2D)Center).VertexHandle.ToPointer(), ((ILayer)Ly).Handle.ToPointer(), ((INativeList<IGeometry>)HatchObjects).Handle.ToPointer());
            GC.KeepAlive(this);
        }
    }
}
