/*
 * Managed view of a native block placement: it wraps an existing native pointer and reads the
 * rotation, the X and Y scale factors, the definition name and the placed parts from fixed
 * offsets. Clone asks native code for a copy and wraps it in a new BlockGeometry. GetGeometry
 * turns a stored native pointer into a managed geometry through ObjectFactory.Default, and Update
 * hands the block to UpdateBlock.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using static Module1;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
    public partial class BlockGeometry : SingleVertexGeometry, IBlockGeometry
    {
        internal unsafe BlockGeometry(GeoCAD.BlockGeometry* wrapper) : base((GeoCAD.Geometry*)wrapper)
        {
        }

        #region Implementation of IGeometry

        public sealed override string DisplayType => "Blok";
        
        public sealed override unsafe IGeometry Clone()
        {
            var ret = new BlockGeometry(CallMethod_BlockGeometry_Clone((GeoCAD.BlockGeometry*)nativeWrapper));
            GC.KeepAlive(this);
            return ret;
        }

        #endregion
        
        #region Implementation of IBlockGeometry

        public unsafe double Angle {
            // Angle at 136, ScaleFactorY at 144 and ScaleFactorX at 152 are raw doubles read and
            // written without any native call, so setting them does not itself run Update.
            get => *(double*)((IntPtr)nativeWrapper + 136);
            set => *(double*)((IntPtr)nativeWrapper + 136) = value;
        }

        public unsafe double ScaleFactorY {
            get => *(double*)((IntPtr)nativeWrapper + 144);
            set => *(double*)((IntPtr)nativeWrapper + 144) = value;
        }

        public unsafe double ScaleFactorX {
            get => *(double*)((IntPtr)nativeWrapper + 152);
            set => *(double*)((IntPtr)nativeWrapper + 152) = value;
        }

        public unsafe string Definition {
            get
            {
                // Read-only; the native string at offset 160 is converted as ANSI text.
                var ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(new IntPtr(((BravaZa.String*)((IntPtr)nativeWrapper + 160))->GetChars()));
                GC.KeepAlive(this);
                return ret;
            }
        }

        /// <summary>
        /// The placed parts are a native vector of geometry pointers at offset 92.
        /// </summary>
        public virtual unsafe int Count
        {
            get
            {
                var ret = BravaZa_IntVector_Size((std.IntVector*)((IntPtr)nativeWrapper + 92));
                GC.KeepAlive(this);
                return (int)ret;
            }
        }

        // ReSharper disable once UnusedMember.Global
        public virtual unsafe IGeometry? GetGeometry(int index)
        {
            // Indices below 0 or at or above Count return null without touching the vector's
            // elements; with 3 parts, index 3 gives null.
            if (index >= 0 && index < (int)BravaZa_IntVector_Size((std.IntVector*)((IntPtr)nativeWrapper + 92)))
            {
                // The vector holds geometry pointers; the factory builds the managed geometry for each.
                var ret = ObjectFactory.Default.Invoke(*(Object**)BravaZa_IntVector_At((std.IntVector*)((IntPtr)nativeWrapper + 92), (uint)index));
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return null;
        }

        public override unsafe void Update()
        {
            UpdateBlock((GeoCAD.BlockGeometry*)nativeWrapper);
            GC.KeepAlive(this);
        }

        #endregion
    }
}
