/*
 * Wraps a native geometry list in a managed INativeList<T> and forwards every operation through
 * the stored native pointer. Reads hand the stored native pointer to the object factory, which
 * builds the managed T. Writes cast each item to INativeWrapper and pass its Handle pointer into
 * the list. After each native call, GC.KeepAlive(this) keeps the wrapper reachable until the call
 * has returned. ToGeometryList shows that more than one wrapper can view the same native list.
 */
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
    public partial class Geometries<T> : INativeList<T>, IDisposable
        where T : IGeometry
    {
        #region ** fields

        /// <summary>
        /// Pointer to the native list that every member dereferences; this class only receives it
        /// from a constructor and never allocates it.
        /// </summary>
        protected unsafe BravaZa.GeoCAD.Geometries* nativeWrapper;

        /// <summary>
        /// Turns a native object pointer into a managed T; it is used for reads (the indexer and
        /// PopBack), never for writes.
        /// </summary>
        protected readonly IObjectFactory<T> GeometryFactory;

        #endregion

        #region ** properties

        /// <summary>
        /// Raw address of the native list, which lets the list be passed to native functions, as
        /// PolygonHelper does when it hands lists to NativeMethods.
        /// </summary>
        public unsafe IntPtr Handle => (IntPtr)nativeWrapper;

        /// <summary>
        /// Queried from the native list on each access, so loops that test Count on each pass see
        /// removals made inside the loop.
        /// </summary>
        public unsafe int Count
        {
            get
            {
                var result = nativeWrapper->Count();
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsReadOnly => false;

        public unsafe T this[int index]
        {
            get
            {
                var dummy = GeometryFactory;
                // GetGeometry returns the address of the slot at index; dereferencing it gives the
                // stored geometry pointer, which the factory wraps. A negative index becomes a
                // large unsigned value after the uint cast, for example -1 becomes 4294967295.
                var result = dummy.Invoke((Object*)*nativeWrapper->GetGeometry((uint)index));
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // Overwrites the slot in place with the item's native pointer, and the geometry
                // that was in that slot is not deleted here. The value must implement
                // INativeWrapper or the cast throws InvalidCastException.
                unsafe
                {
                    *nativeWrapper->GetGeometry((uint)index) =
                        (GeoCAD.Geometry*)((INativeWrapper)value).Handle.ToPointer();
                    GC.KeepAlive(this);
                }
            }
        }

        #endregion

        #region ** construstors

        /// <summary>
        /// Adopts an existing native pointer without copying it or changing the list.
        /// </summary>
        internal unsafe Geometries(Geometries* nWrapper, IObjectFactory<T> factory)
        {
            nativeWrapper = nWrapper;
            GeometryFactory = factory;
        }

        /// <summary>
        /// Same as the internal constructor but takes the address as an IntPtr, so code outside the
        /// assembly can wrap a handle it got elsewhere.
        /// </summary>
        public unsafe Geometries(IntPtr handle, IObjectFactory<T> factory)
        {
            nativeWrapper = (Geometries*)handle.ToPointer();
            GeometryFactory = factory;
        }

        /// <summary>
        /// The command's own geometry list (held in the native command at offset 76).
        /// </summary>
        public unsafe Geometries(ICommand command, IObjectFactory<T> factory)
            : this((IntPtr)((byte*)command.Handle.ToPointer() + 76), factory)
        {
        }

        public INativeList<IGeometry> ToGeometryList()
        {
            unsafe
            {
                // Returns a second wrapper over the same native pointer with the default factory,
                // so changes made through either view show in the other.
                return new Geometries<IGeometry>(nativeWrapper, ObjectFactory.Default);
            }
        }

        #endregion

        #region ** methods

        public virtual T PopBack()
        {
            T result;
            unsafe
            {
                var dummy = GeometryFactory;
                // The native PopBack gives back the pointer of the removed last element, which the
                // factory wraps; this method does not delete that geometry.
                result = dummy.Invoke((Object*)nativeWrapper->PopBack());
                GC.KeepAlive(this);
            }

            return result;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Count is read from native code on every pass; the array needs room for Count
            // elements from arrayIndex, or the array write throws IndexOutOfRangeException.
            for (int i = 0; i < Count; i++)
            {
                var item = this[i];
                array[arrayIndex + i] = item;
            }
        }

        public int IndexOf(T item)
        {
            int result;
            unsafe
            {
                // The item is passed as the native pointer it wraps, so the lookup depends on that
                // pointer rather than on the managed object.
                result = nativeWrapper->IndexOf(
                    (GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }

            return result;
        }

        public void Insert(int index, T item)
        {
            unsafe
            {
                nativeWrapper->Insert((uint)index,
                    (GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }
        }

        public void RemoveAt(int index)
        {
            unsafe
            {
                // Reads the pointer stored at index first, then asks the native list to remove
                // that pointer, the same native path that Remove(T) uses.
                var x = *nativeWrapper->GetGeometry((uint)index);
                nativeWrapper->Remove(x);
                GC.KeepAlive(this);
            }
        }

        public void Add(T item)
        {
            unsafe
            {
                // Hands the item's native pointer to the list, so the list and the managed item
                // refer to the same native geometry.
                nativeWrapper->Add((GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }
        }

        public void Clear()
        {
            unsafe
            {
                // Compare RemoveAll, which can delete each geometry explicitly as it empties the
                // list.
                nativeWrapper->Clear();
                GC.KeepAlive(this);
            }
        }

        public bool Contains(T item)
        {
            bool result;
            unsafe
            {
                result = nativeWrapper->Contains((GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }

            return result;
        }

        public bool Remove(T item)
        {
            bool result;
            unsafe
            {
                result = nativeWrapper->Remove((GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }

            return result;
        }

        public IEnumerator GetEnumerator()
        {
            // The non-generic and generic enumerators both come from GetEnumeratorT, so foreach
            // yields T either way.
            return GetEnumeratorT();
        }

        private IEnumerator<T> GetEnumeratorT() => new Internals.Enumerator<T>(this);

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => GetEnumeratorT();

        /// <summary>
        /// Bounding extent of all items.
        /// </summary>
        public unsafe IExtent Extent()
        {
            // Starts from the library's empty extent and grows it by adding two corners per item.
            Types.Extent e = Module1.EmptyExtent();
            for (int i = 0; i < Count; i++)
            {
                Types.Extent item = Module1.GeometryExtent(*nativeWrapper->GetGeometry((uint)i));
                // An item extent with Left greater than Right counts as empty and is skipped, so
                // it adds nothing to the union.
                if (item.Left > item.Right)
                    continue;
                // Adding both corners forms the union: items spanning (0,0)-(10,5) and
                // (-2,3)-(4,8) give (-2,0)-(10,8).
                Module1.ExtentAdd(&e, item.Left, item.Bottom);
                Module1.ExtentAdd(&e, item.Right, item.Top);
            }
            GC.KeepAlive(this);
            return new Models.Extent(&e);
        }

        /// <summary>
        /// Empties the list; with disposeItems the removed geometries are also freed.
        /// </summary>
        public unsafe void RemoveAll(bool disposeItems)
        {
            // Pops from the back until the native Count reaches zero; when disposeItems is false,
            // the popped pointers are removed from the list but not deleted.
            while (Count > 0)
            {
                var item = nativeWrapper->PopBack();
                if (disposeItems)
                    Module1.GeometryDelete(item);
            }
            GC.KeepAlive(this);
        }

        public virtual void RemoveRange(int count)
        {
            unsafe
            {
                nativeWrapper->RemoveRange((uint)count);
                GC.KeepAlive(this);
            }
        }

        public virtual void RemoveRange(int index, int count)
        {
            unsafe
            {
                nativeWrapper->RemoveRange((uint)index, (uint)count);
                GC.KeepAlive(this);
            }
        }

        public virtual void InsertRange(int index, IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                // The index++ step keeps the collection's order: inserting [a, b] at 2 into [x, y,
                // z] puts a at 2 and b at 3, which gives [x, y, a, b, z].
                Insert(index++, item);
            }
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                // Each item goes through Add, so each one must implement INativeWrapper.
                Add(item);
            }
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Has no body here, so disposing releases nothing unless a subclass overrides it, and this
        /// class never frees the native list.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
