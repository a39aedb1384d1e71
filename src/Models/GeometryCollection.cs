/*
 * A managed wrapper over a native geometry collection. It reads the collection through the native
 * pointer held by the Geometry base class. Native elements become managed IGeometry objects
 * through ObjectFactory.Default, and methods that touch native memory end with GC.KeepAlive(this).
 * Enumeration and CopyTo both work from a list that is filled completely before the first item is
 * returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using Object = SpatialLite.Object;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public partial class GeometryCollection : Geometry, IGeometryCollection
    {
        /// <summary>
        /// Reinterprets the base pointer as the native collection type. This is valid because the
        /// constructor always receives a collection pointer.
        /// </summary>
        private unsafe new BravaZa.GeoCAD.GeometryCollection* nativeWrapper => (BravaZa.GeoCAD.GeometryCollection*)base.nativeWrapper;

        /// <summary>
        /// Hands the pointer to the Geometry base after casting it up to a plain geometry pointer.
        /// The base class stores it.
        /// </summary>
        internal unsafe GeometryCollection(BravaZa.GeoCAD.GeometryCollection* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
        {
        }

        /// <summary>
        /// Wraps every element through ObjectFactory.Default into a new list before returning that
        /// list's enumerator. Changes to the native collection after this call do not reach an
        /// enumeration already in progress. Count is read again on each loop pass.
        /// </summary>
        private unsafe IEnumerator<IGeometry> GetEnumeratorT()
        {
            var items = new List<IGeometry>();
            for (int i = 0; i < Count; i++)
                items.Add(ObjectFactory.Default.Invoke((Object*)*nativeWrapper->geometries.GetGeometry((uint)i)));
            return items.GetEnumerator();
        }

        IEnumerator<IGeometry> IEnumerable<IGeometry>.GetEnumerator() => GetEnumeratorT();

        #region Properties
        public sealed override string DisplayType
        {
            get { return "Geometri Koleksiyonu"; }
        }
        #endregion
        #region IGeometryCollection implementation
        /// <summary>
        /// Returns null for an empty collection instead of throwing. Otherwise it returns a newly
        /// built wrapper for the front element.
        /// </summary>
        public virtual unsafe IGeometry First()
        {
            // The empty check runs first, so Front is only read when an element exists.
            if (nativeWrapper->geometries.Empty())
            {
                // Keeps this wrapper reachable until the native access above has finished, on this
                // early return as well as the normal one.
                GC.KeepAlive(this);
                return null;
            }
            var _f = ObjectFactory.Default;
            // The front element is read as a pointer and passed to ObjectFactory.Default to build the
            // wrapper.
            var _i = *(Object**)nativeWrapper->geometries.Front().ToPointer();
            var _result = _f.Invoke(_i);
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// Mirrors First, but reads Back instead of Front. An empty collection also gives null.
        /// </summary>
        public virtual unsafe IGeometry Last()
        {
            if (nativeWrapper->geometries.Empty())
            {
                GC.KeepAlive(this);
                return null;
            }
            var _f = ObjectFactory.Default;
            var _i = *(Object**)nativeWrapper->geometries.Back().ToPointer();
            var _result = _f.Invoke(_i);
            GC.KeepAlive(this);
            return _result;
        }
        public override unsafe IGeometry Clone()
        {
            // Wraps the native clone in a new GeometryCollection, so the result is a different
            // object from this one.
            var _result = new GeometryCollection(nativeWrapper->Clone());
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// The non-generic enumerator uses the same pre-filled list as the generic one.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }
        public unsafe int Count
        {
            get
            {
                // The native size is cast to int before it is returned.
                var _result = nativeWrapper->geometries.Size;
                GC.KeepAlive(this);
                return (int)_result;
            }
        }
        public virtual bool IsReadOnly
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }
        public unsafe void Clear()
        {
            nativeWrapper->Clear();
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Writes items in enumeration order starting at arrayIndex. There is no bounds check of
        /// its own, so an array that is too short throws IndexOutOfRangeException on the write that
        /// overruns.
        /// </summary>
        public virtual void CopyTo(IGeometry[] array, int arrayIndex)
        {
            int i = arrayIndex;
            foreach (var item in (IEnumerable<IGeometry>)this)
                array[i++] = item;
        }
        #endregion
    }
}
