using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public partial class Geometries<T> : INativeList<T>, IDisposable
        where T : IGeometry
    {
        #region ** fields

        /// <summary>
        /// Raw pointer to the native list; every member dereferences it, so it must stay valid for
        /// the wrapper's lifetime.
        /// </summary>
        protected unsafe BravaZa.GeoCAD.Geometries* nativeWrapper;

        protected readonly IObjectFactory<T> GeometryFactory;

        #endregion

        #region ** properties

        public unsafe IntPtr Handle => (IntPtr)nativeWrapper;

        public unsafe int Count
        {
            get
            {
                // Counts the native list on every call, with nothing cached, so the count follows
                // any native change at once.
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
                // The native slot holds a geometry pointer; the factory turns it into the managed
                // type T.
                var result = dummy.Invoke(*nativeWrapper->GetGeometry((uint)index));
                GC.KeepAlive(this);
                return result;
            }
            // Overwrites the native slot with the item's raw handle, so the list then refers to
            // that item's native geometry.
            set
            {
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

        internal unsafe Geometries(Geometries* nWrapper, IObjectFactory<T> factory)
        {
            nativeWrapper = nWrapper;
            GeometryFactory = factory;
        }

        public unsafe Geometries(IntPtr handle, IObjectFactory<T> factory)
        {
            nativeWrapper = (Geometries*)handle.ToPointer();
            GeometryFactory = factory;
        }

        /// <summary>
        /// Shares the same native list under the general IGeometry type; both wrappers see the same
        /// contents.
        /// </summary>
        public INativeList<IGeometry> ToGeometryList()
        {
            unsafe
            {
                // ObjectFactory.Default maps each native geometry to its managed form when items
                // are read through this view.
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
                // Removes the last native element and wraps it with the factory.
                result = dummy.Invoke(nativeWrapper->PopBack());
                GC.KeepAlive(this);
            }

            return result;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Starts reading at arrayIndex and writes to array[i] at the same index, so item i
            // always goes to slot i.
            for (int i = arrayIndex; i < Count; i++)
            {
                var item = this[i];
                array[i] = item;
            }
        }

        public int IndexOf(T item)
        {
            int result;
            unsafe
            {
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
                // Reads the pointer at that index, then removes by pointer; with duplicate
                // pointers, which occurrence goes is up to the native Remove.
                var x = *nativeWrapper->GetGeometry((uint)index);
                nativeWrapper->Remove(x);
                GC.KeepAlive(this);
            }
        }

        public void Add(T item)
        {
            unsafe
            {
                nativeWrapper->Add((GeoCAD.Geometry*)((INativeWrapper)item).Handle.ToPointer());
                GC.KeepAlive(this);
            }
        }

        public void Clear()
        {
            unsafe
            {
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
            return GetEnumeratorT();
        }

        /// <summary>
        /// Forwards the count as unsigned, so a negative count becomes a very large value.
        /// </summary>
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

        /// <summary>
        /// Empty body: the collection passed in is ignored and nothing is inserted.
        /// </summary>
        public virtual void InsertRange(int index, IEnumerable<T> collection)
        {
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                Add(item);
            }
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Empty body: the native list is neither freed nor detached here.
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
