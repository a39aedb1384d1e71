/*
 * Wraps a native polyline record holding a vertex array, a label and a stroke direction, and
 * exposes the array as an editable list of vertices. List operations such as add, insert, remove,
 * lookup and resize forward to native functions on the embedded array, and each indexer read wraps
 * the returned native vertex in a new managed object. Perimeter, area and both centroids are
 * computed natively. ToRing and CreatePolygon build new native geometries from the current
 * vertices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Internals;
using static Module1;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
    public unsafe partial class Polyline3D : LinearGeometry, IPolyline3D
    {
        private new BravaZa.GeoCAD.Polyline3D* nativeWrapper => (BravaZa.GeoCAD.Polyline3D*)base.nativeWrapper;

        internal Polyline3D(BravaZa.GeoCAD.Polyline3D* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
        {
        }

        public sealed override string DisplayType
        {
            get { return "Çokludoğru"; }
        }

        public sealed override string DisplayText
        {
            // DisplayText and Text are the same value, the label stored in the native record.
            get { return Text; }
            set { Text = value; }
        }

        public double Perimeter
        {
            get 
            {
                return geo_Polyline3D_Perimeter(&nativeWrapper->mArray);
            }
        } 

        public double Area
        {
            get 
            {
                return geo_Polyline3D_Area(&nativeWrapper->mArray);
            }
        }

        public IVertex2D DistCentroid
        {
            get 
            {
                // The vertex is allocated before the native call so the call has somewhere to
                // write; on success it is not freed here and the wrapper is built over the call's
                // result, while on failure it is deleted and the exception rethrown.
                var ptr = geo_Vertex2D_New();
                try
                {
                    var result = geo_Polyline3D_DistCentroid(nativeWrapper, ptr);
                    return new Vertex2D(result);
                }
                catch
                {
                    geo_Vertex2D_Delete(ptr);
                    throw;
                }
            }
        }

        public virtual IPolyVertex First()
        {
            // Reads element 0 directly, whereas Last checks for an empty list first.
            return new Internals.PolyVertex(geo_Polyline3D_Get_Array_Index(&nativeWrapper->mArray, 0u));
        }

        public string Text
        {
            get
            {
                IntPtr ptr = new IntPtr(geo_Polyline3D_GetLabel(&nativeWrapper->mLabel));
                // PtrToStringAnsi reads the native label as ANSI text up to its first zero byte; a
                // null label pointer yields null.
                var text = Marshal.PtrToStringAnsi(ptr);
                return text;
            }
            set { StringAssign(&nativeWrapper->mLabel, value); }
        }

        public StrokeDirection StrokeDirection
        {
            // The two enum types are converted by underlying value, so their members must line up
            // numerically.
            get { return (StrokeDirection)nativeWrapper->mStrokeDirection; }
            set { nativeWrapper->mStrokeDirection = (WidthDirection.Type)value; }
        }

        public virtual ILinearRing ToRing()
        {
            var ring = geo_LinearRing_New();
            try
            {
                // The ring gets one more slot than the polyline has vertices so the first vertex
                // can be repeated at the end to close it; four vertices give a five-vertex ring
                // whose last entry copies vertex 0.
                var result = geo_LinearRing_Copy_Count(ring, (uint)(Count + 1));
                for (int i = 0; i < Count; i++)
                {
                    var v = geo_Polyline3D_Get_Array_Index(&nativeWrapper->mArray, i);
                    geo_Vertex3D_Copy(geo_PolyVertexArray_Get_Index(result, i), v);
                }

                var p = geo_Polyline3D_Get_Array_Index(&nativeWrapper->mArray, 0);
                geo_Vertex3D_Copy(geo_PolyVertexArray_Get_Index(result, Count), p);
                return new LinearRing(result);
            }
            catch
            {
                // The half-built ring is deleted only on failure; on success the returned
                // LinearRing is built over the copied result.
                geo_LinearRing_Delete(ring);
                throw;
            }
        }

        public override string ToString()
        {
            return string.Format("Çokludoğru [{0}]", Count);
        }

        public virtual void Resize(int size)
        {
            geo_Polyline3D_Array_Resize(&nativeWrapper->mArray, (uint)size);
        }

        public virtual IPolyVertex Last()
        {
            int last = Count - 1;
            // An empty list gives last = -1 and returns null instead of indexing.
            return last == -1 ? null : this[last];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        private IEnumerator<IPolyVertex> GetEnumeratorT() => new Internals.Enumerator<IPolyVertex>(this);

        IEnumerator<IPolyVertex> IEnumerable<IPolyVertex>.GetEnumerator() => GetEnumeratorT();

        public int Count => (int)geo_Polyline3D_Get_Count(&nativeWrapper->mArray);

        public bool IsReadOnly => false;

        public virtual void Add(IPolyVertex item)
        {
            geo_Polyline3D_Add(&nativeWrapper->mArray, item.VertexHandle.ToPointer());
        }

        public void Add(IVertex3D other)
        {
            // Copies the coordinates into a stack-local vertex and passes its address to the
            // native add.
            var v = new Types.PolyVertex { Y = other.Y, X = other.X, Z = other.Z };
            geo_Polyline3D_Add(&nativeWrapper->mArray, &v);
        }

        public void Add(IVertex2D other)
        {
            // Only X and Y are set; Z is left at whatever the vertex type defaults to.
            var v = new Types.PolyVertex { Y = other.Y, X = other.X };
            geo_Polyline3D_Add(&nativeWrapper->mArray, &v);
        }

        public virtual void Clear()
        {
            geo_Polyline3D_Array_Resize(&nativeWrapper->mArray, 0);
        }

        [return:MarshalAs(UnmanagedType.I1)]
        public bool Contains(IPolyVertex item)
        {
            return geo_Polyline3D_Contains(&nativeWrapper->mArray, item.VertexHandle.ToPointer());
        }

        public virtual void CopyTo(IPolyVertex[] array, int arrayIndex)
        {
            // The target array needs Count free slots from arrayIndex on; otherwise indexing
            // throws partway through, after some slots have already been written.
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public virtual bool Remove(IPolyVertex item)
        {
            // Lookup and removal are two separate native calls; a negative index means not found,
            // and the method then returns false without removing anything.
            int index = IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
            return index >= 0;
        }

        public IPolyVertex this[int index] 
        { 
            get 
            {
                // Negative indexes are cast to uint and become very large, so -1 becomes
                // 4294967295 and range handling is left to the native call.
                return new Internals.PolyVertex(geo_Polyline3D_Get_Array_Index(&nativeWrapper->mArray, (uint)index));
            } 

            set 
            {
                geo_Polyline3D_Put_Array_Index(&nativeWrapper->mArray, (uint)index, value.VertexHandle.ToPointer());
            } 
        }

        public int IndexOf(IPolyVertex item)
        {
            return geo_Polyline3D_IndexOf(&nativeWrapper->mArray, item.VertexHandle.ToPointer());
        }

        public virtual void Insert(int index, IPolyVertex item)
        {
            geo_Polyline3D_Insert(&nativeWrapper->mArray, (uint)index, item.VertexHandle.ToPointer());
        }

        public void RemoveAt(int index)
        {
            geo_Polyline3D_Erase(&nativeWrapper->mArray, (uint)index);
        }

        /// <summary>
        /// Points into the wrapped native record itself, not to a copy of the array.
        /// </summary>
        public virtual IntPtr ArrayHandle => new IntPtr(&nativeWrapper->mArray);

        public sealed override IGeometry Clone()
        {
            return new Polyline3D(geo_Polyline3D_Clone(nativeWrapper));
        }

        public ILineSegment GetSegment(int index)
        {
            // The segment is built from the native pointer and index, with no range check here.
            return new Types.LineSegment((BravaZa.GeoCAD.Geometry*)nativeWrapper, index);
        }

        public virtual IVertex2D Centroid
        {
            get 
            { 
                var ptr = geo_Vertex2D_New();
                try
                {
                    var count = geo_Polyline3D_Get_Count(&nativeWrapper->mArray);
                    var item = geo_Polyline3D_Get_Array(&nativeWrapper->mArray);
                    var result = geo_Polyline3D_Centroid(ptr, item, count);
                    return new Vertex2D(result);
                }
                catch
                {
                    geo_Vertex2D_Delete(ptr);
                    throw;
                }
            }
        }

        public sealed override void Transform(ITransform transform)
        {
            transform.Transform((IEnumerable<IPolyVertex>)this);
        }

        public virtual void Reverse()
        {
            var array = &nativeWrapper->mArray;
            var result = geo_Polyline3D_Array_Reverse(array);
            geo_PolyVertexArray_Delete(geo_Polyline3D_Get_Array(array), result);
        }

        public virtual void GetPoints(INativeList<IPoint3D> list, double tolerance)
        {
            geo_Polyline3D_GetPoints(nativeWrapper, list.Handle.ToPointer(), tolerance);
        }

        public IPolygon3D CreatePolygon(double offset)
        {
            var ptr = geo_Polyline3D_CreatePolygon(nativeWrapper, offset);
            // A null pointer from the native call yields null; otherwise the object factory wraps
            // the new polygon.
            return ptr == null ? null : ObjectFactory.Default.Polygon3D((Object*)ptr);
        }
    }
}
