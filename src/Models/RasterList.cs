/*
 * Presents a native vector of raster pointers as a mutable list of IRaster. The stored pointer is
 * cast to different vector layouts: std.aeq to read its first and last pointers, and RawVector for
 * insert, erase and search helpers. Reads wrap each stored pointer in a Raster, and writes store a
 * raster's Handle pointer. Add, Contains and Remove build on Insert, IndexOf and the vector's
 * pointer helpers.
 */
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
                // The last pointer minus the first counts the raster pointers.
                var count = (int)(vector->_Mylast - vector->_Myfirst);
                // Keeps this wrapper reachable until after the raw pointer read.
                GC.KeepAlive(this);
                return count;
            }
        }

        public bool IsReadOnly => false;

        public virtual unsafe void Clear()
        {
            // Copying the first pointer into the last empties the span, so Count becomes 0; no
            // memory is freed here.
            var vector = (std.aeq*)nativeWrapper;
            vector->_Mylast = vector->_Myfirst;
            GC.KeepAlive(this);
        }

        public void CopyTo(IRaster[] array, int arrayIndex)
        {
            // For Count 3 and arrayIndex 2, array slots 2 to 4 receive the rasters in order.
            for (int index = 0; index < Count; ++index)
            {
                array[arrayIndex + index] = this[index];
            }
        }

        public IEnumerator GetEnumerator() => GetEnumeratorT();

        public IEnumerator<IRaster> GetEnumeratorT() => new RasterEnumerator(this);

        IEnumerator<IRaster> IEnumerable<IRaster>.GetEnumerator() => GetEnumeratorT();

        private unsafe GeoCAD.RawVector* Vector => (GeoCAD.RawVector*)nativeWrapper;

        public unsafe IRaster this[int index]
        {
            get
            {
                // The uint cast turns a negative index into a huge value, so -1 becomes 4294967295
                // and fails the same single comparison as index >= Count.
                if ((uint)index >= (uint)Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                // Each read creates a new Raster object, so two reads of one index give distinct
                // wrappers over the same pointer.
                return new Raster(((GeoCAD.Raster**)nativeWrapper->_Myfirst)[index]);
            }
            set
            {
                if ((uint)index >= (uint)Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                nativeWrapper->_Myfirst[index] = value.Handle.ToPointer();
            }
        }

        /// <summary>
        /// A null item returns -1 without touching the vector; otherwise the search compares the
        /// item's Handle pointer.
        /// </summary>
        public unsafe int IndexOf(IRaster item) => item == null ? -1 : Vector->IndexOfPointer(item.Handle.ToPointer());

        public bool Contains(IRaster item) => IndexOf(item) >= 0;

        /// <summary>
        /// Inserting at Count appends.
        /// </summary>
        public void Add(IRaster item) => Insert(Count, item);

        /// <summary>
        /// Insert opens a pointer-sized slot at index and returns its address, which then receives
        /// the item's handle.
        /// </summary>
        public unsafe void Insert(int index, IRaster item) => *(void**)Vector->Insert(index, sizeof(void*)) = item.Handle.ToPointer();

        public unsafe void RemoveAt(int index) => Vector->Erase(index, 1, sizeof(void*));

        public unsafe bool Remove(IRaster item) => item != null && Vector->RemovePointer(item.Handle.ToPointer());
    }
}
