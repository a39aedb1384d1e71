using BravaZa.GeoCAD.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BravaZa.GeoCAD.Models
{
    public partial class RasterList : IRasterList
    {
        internal unsafe std.dn* nativeWrapper;
        internal unsafe RasterList(std.dn* wrapper)
        {
            nativeWrapper = wrapper;
        }

        public unsafe IntPtr Handle => (IntPtr)nativeWrapper;

        public unsafe int Count
        {
            get
            {
                var vector = (std.aeq*)nativeWrapper;
                // The word at offset 4 minus the word at offset 0 is a byte span, and shifting
                // right by 2 counts 4-byte entries, so 0x1010 - 0x1000 = 16 bytes gives 4.
                var num = *(int*)((byte*)vector + 4) - *(int*)vector >> 2;
                // Keeps this object reachable until the native read above has finished.
                GC.KeepAlive(this);
                return num;
            }
        }

        public bool IsReadOnly => false;

        public virtual unsafe void Clear()
        {
            // Copying the word at offset 0 into offset 4 empties the span, so Count becomes 0; no
            // memory is freed here.
            var vector = (std.aeq*)nativeWrapper;
            *(int*)((byte*)vector + 4) = *(int*)vector;
            GC.KeepAlive(this);
        }

        public void CopyTo(IRaster[] array, int arrayIndex)
        {
            for (int index = arrayIndex; index < Count; ++index)
            {
                IRaster raster = this[index];
                array[index] = raster;
            }
        }

        public IEnumerator GetEnumerator() => GetEnumeratorT();
    }
}
