using System;
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public partial class GeometryCollection : Geometry, IGeometryCollection
    {
        #region Properties
        public sealed override string DisplayType
        {
            get { return "Geometri Koleksiyonu"; }
        }
        #endregion
        #region IGeometryCollection implementation
        /// <summary>
        /// Returns null when the collection is empty; otherwise the object factory turns the front
        /// element into a managed geometry.
        /// </summary>
        public virtual unsafe IGeometry First()
        {
            if (nativeWrapper->geometries.Empty())
            {
                GC.KeepAlive(this);
                return null;
            }
            var _f = ObjectFactory.Default;
            // The front element is read as an int and passed to ObjectFactory.Default to build the
            // wrapper.
            var _i = *(int*)nativeWrapper->geometries.Front().ToPointer();
            var _result = _f.Invoke(_i);
            GC.KeepAlive(this);
            return _result;
        }
        public virtual unsafe IGeometry Last()
        {
            if (nativeWrapper->geometries.Empty())
            {
                GC.KeepAlive(this);
                return null;
            }
            var _f = ObjectFactory.Default;
            var _i = *(int*)nativeWrapper->geometries.Back().ToPointer();
            var _result = _f.Invoke(_i);
            GC.KeepAlive(this);
            return _result;
        }
        public override unsafe IGeometry Clone()
        {
            var _result = new GeometryCollection(nativeWrapper->Clone());
            GC.KeepAlive(this);
            return _result;
        }
        public IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }
        public unsafe int Count
        {
            get
            {
                var _result = nativeWrapper->geometries.Size;
                GC.KeepAlive(this);
                return (int)_result;
            }
        }
        /// <summary>
        /// Reports read-only even though Clear empties the native collection.
        /// </summary>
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
        /// Copies nothing; the target array is left as it was.
        /// </summary>
        public virtual void CopyTo(IGeometry[] array, int arrayIndex)
        {
        }
        #endregion
    }
}
