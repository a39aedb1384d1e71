/*
 * Wraps a native spiral geometry. Scalar properties and the start and helper coordinates map
 * straight onto native fields, and the Get methods forward to native calculations. The class is
 * also a mutable list of 3D vertices held in the native vert_container. List writes copy each
 * vertex value out of the item's VertexHandle. List reads return Internals.Vertex3D wrappers that
 * point into the container. GetLineSegments adds one segment for each pair of neighbouring
 * vertices. Calls that touch native memory end with GC.KeepAlive(this).
 */
using System;
using BravaZa.GeoCAD.Types;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD.Internals;

namespace BravaZa.GeoCAD.Models
{
    public partial class Spiral : Geometry, ISpiral
    {
        #region Properties
        public sealed override string DisplayType
        {
            get { return "Spiral"; }
        }
        public unsafe int Sign
        {
            get { return nativeWrapper->Sign; }
            set { nativeWrapper->Sign = value; }
        }
        public unsafe double Axis
        {
            get { return nativeWrapper->Axis; }
            set { nativeWrapper->Axis = value; }
        }
        public unsafe double Perimeter
        {
            get { return nativeWrapper->Perimeter; }
            set { nativeWrapper->Perimeter = value; }
        }
        public unsafe double OveStart
        {
            get { return nativeWrapper->OveStart; }
            set { nativeWrapper->OveStart = value; }
        }
        /// <summary>
        /// The getter wraps a pointer to the native StartCoord field, so writing through the
        /// returned vertex changes the spiral itself. The setter copies the vertex value into that
        /// field.
        /// </summary>
        public unsafe IVertex3D StartCoord
        {
            get { return new Internals.Vertex3D(&(&nativeWrapper->StartCoord)[0]); }
            set
            {
                var _p = value.VertexHandle;
                nativeWrapper->StartCoord = *(Types.Vertex3D*)_p.ToPointer();
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// This public property only has a getter. The explicit ISpiral implementation further down
        /// adds a setter that copies a value in.
        /// </summary>
        public unsafe IVertex2D CoordForCalculate
        {
            get { return new Internals.Vertex2D(&nativeWrapper->CoordForCalculate); }
        }
        public unsafe IVertex2D CoordForArcCenter
        {
            get { return new Internals.Vertex2D(&nativeWrapper->CoordForArcCenter); }
        }
        #endregion

        #region Methods
        public unsafe void CreatePolyLine()
        {
            nativeWrapper->CreatePolyLine();
            GC.KeepAlive(this);
        }
        public unsafe double GetSpiralAngle()
        {
            var _result = nativeWrapper->GetSpiralAngle();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetFlatness()
        {
            var _result = nativeWrapper->GetFlatness();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetLastDeltaX()
        {
            var _result = nativeWrapper->GetLastDeltaX();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetLastDeltaY()
        {
            var _result = nativeWrapper->GetLastDeltaY();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetShiftOfCurve()
        {
            var _result = nativeWrapper->GetShiftOfCurve();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetTK()
        {
            var _result = nativeWrapper->GetTK();
            GC.KeepAlive(this);
            return _result;
        }
        public unsafe double GetTU()
        {
            var _result = nativeWrapper->GetTU();
            GC.KeepAlive(this);
            return _result;
        }
        public virtual unsafe IVertex3D First()
        {
            // Returns null when the container is empty. Otherwise it wraps element 0.
            var _result = nativeWrapper->vert_container.Size is var __expr && (__expr <= 0) ? null : new Internals.Vertex3D(nativeWrapper->vert_container.At(0));
            GC.KeepAlive(this);
            return _result;
        }
        public virtual unsafe IVertex3D Last()
        {
            // An empty container returns null; Size - 1 on a Size of zero gives -1 and takes the null branch.
            var _result = (nativeWrapper->vert_container.Size - 1) is var __expr && (__expr < 0) ? null : new Internals.Vertex3D(nativeWrapper->vert_container.At(__expr));
            GC.KeepAlive(this);
            return _result;
        }
        public override unsafe IGeometry Clone()
        {
            // Wraps the native clone in a new Spiral.
            var _result = new Spiral(nativeWrapper->Clone());
            GC.KeepAlive(this);
            return _result;
        }
        public IEnumerator GetEnumerator()
        {
            // Uses the same Enumerator<IVertex3D> over this list as the generic enumerator.
            return GetEnumeratorT();
        }
        public virtual unsafe int Count
        {
            get
            {
                var _result = nativeWrapper->vert_container.Size;
                GC.KeepAlive(this);
                return (int)_result;
            }
        }
        public virtual bool IsReadOnly
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }
        /// <summary>
        /// Appends a copy of the vertex value, so later changes to item do not reach the container.
        /// </summary>
        public virtual unsafe void Add(IVertex3D item)
        {
            var _p = item.VertexHandle;
            nativeWrapper->vert_container.PushBack(*(Types.Vertex3D*)_p.ToPointer());
            GC.KeepAlive(this);
        }
        public virtual unsafe void Clear()
        {
            nativeWrapper->vert_container.Clear();
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Compares by vertex value through the native Contains, not by wrapper identity.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool Contains(IVertex3D item)
        {
            var _result = nativeWrapper->vert_container.Contains(*(Types.Vertex3D*)item.VertexHandle.ToPointer());
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// Reads through the indexer, so each array entry is a new wrapper that points into the
        /// container rather than a copy. The array must have Count free slots from arrayIndex
        /// onward.
        /// </summary>
        public virtual void CopyTo(IVertex3D[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }
        /// <summary>
        /// Removes only the first match that IndexOf finds. It returns false, and changes nothing,
        /// when IndexOf gives a negative result.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual bool Remove(IVertex3D item)
        {
            int index = IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
            return index >= 0;
        }
        public virtual unsafe int IndexOf(IVertex3D item)
        {
            // Looks up the vertex by value. Remove treats a negative result as not found.
            var _result = nativeWrapper->vert_container.IndexOf(*(Types.Vertex3D*)item.VertexHandle.ToPointer());
            GC.KeepAlive(this);
            return _result;
        }
        public virtual unsafe void Insert(int index, IVertex3D item)
        {
            // The insert goes through a Module1 helper that works on the container's underlying
            // array. A negative index becomes a large unsigned value after the cast.
            Module1.Vertex3DArrayInsert(&nativeWrapper->vert_container.Array, (uint)index, (Types.Vertex3D*)item.VertexHandle.ToPointer());
            GC.KeepAlive(this);
        }
        public virtual unsafe void RemoveAt(int index)
        {
            // The index is cast to uint before the native call, just as in Insert.
            nativeWrapper->vert_container.RemoveAt((uint)index);
            GC.KeepAlive(this);
        }
        public unsafe IVertex3D this[int index]
        {
            get
            {
                // Wraps a pointer to the stored element, so writes through the result change the
                // container.
                var _result = new Internals.Vertex3D(nativeWrapper->vert_container.At(index));
                GC.KeepAlive(this);
                return _result;
            }
            set
            {
                var _p = value.VertexHandle;
                // Copies the vertex value into the slot at index.
                nativeWrapper->vert_container[index] = *(Types.Vertex3D*)_p.ToPointer();
                GC.KeepAlive(this);
            }
        }
        public sealed override void Transform(ITransform transform)
        {
            // Hands the whole vertex list to the transform, so every stored vertex is passed to
            // it.
            transform.Transform<IVertex3D>(this);
        }
        public virtual unsafe void Reverse()
        {
            // Reverses the vertex order in place inside the native container.
            var _end = nativeWrapper->vert_container.end();
            std.algorithm.reverse(nativeWrapper->vert_container.begin(), _end);
            GC.KeepAlive(this);
        }
        [return:MarshalAs(UnmanagedType.U1)]
        public sealed override unsafe bool GetLineSegments(IList<ILineSegment> list)
        {
            {
                // N vertices give N - 1 segments. For example, 4 vertices give segments with start
                // indices 0, 1 and 2. A single vertex adds nothing.
                var _endIx = nativeWrapper->vert_container.Size - 1;
                for (var ix = 0; ix < _endIx; ix++)
                {
                    // Each segment refers to the native spiral and a start index, not to copied
                    // coordinates.
                    list.Add((ILineSegment)new Types.LineSegment((BravaZa.GeoCAD.Geometry*)nativeWrapper, ix));
                }
            }
            // True only when at least one segment could be formed, which means more than one
            // vertex.
            var _result = nativeWrapper->vert_container.Size > 1;
            GC.KeepAlive(this);
            return _result;
        }
        #endregion

        #region Native part
        /// <summary>
        /// Stores the native spiral pointer through the Geometry base. The property below reads it
        /// back as the spiral type.
        /// </summary>
        internal unsafe Spiral(BravaZa.GeoCAD.Spiral* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper) { }
        internal new unsafe BravaZa.GeoCAD.Spiral* nativeWrapper => (BravaZa.GeoCAD.Spiral*)base.nativeWrapper;
        /// <summary>
        /// The explicit setters copy the vertex value into the native field. The getters return the
        /// public properties' wrappers, which point into that field.
        /// </summary>
        unsafe IVertex2D ISpiral.CoordForCalculate { get => CoordForCalculate; set => nativeWrapper->CoordForCalculate = *(Types.Vertex2D*)value.VertexHandle.ToPointer(); }
        unsafe IVertex2D ISpiral.CoordForArcCenter { get => CoordForArcCenter; set => nativeWrapper->CoordForArcCenter = *(Types.Vertex2D*)value.VertexHandle.ToPointer(); }
        /// <summary>The point the given distance along the spiral from its start, as a new vertex.</summary>
        public unsafe IVertex3D CoordByDistance(double distance)
        {
            var _result = new Models.Vertex3D(Module1.SpiralCoordByDistance(nativeWrapper, distance));
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>Centre of the circle that the spiral joins at its end, as a new vertex.</summary>
        public unsafe IVertex3D GetArcCentroid()
        {
            var _result = new Models.Vertex3D(Module1.SpiralArcCentre(nativeWrapper));
            GC.KeepAlive(this);
            return _result;
        }
        /// <summary>
        /// Both the generic and non-generic enumerators use this Enumerator&lt;IVertex3D&gt; over
        /// the list.
        /// </summary>
        IEnumerator<IVertex3D> GetEnumeratorT() => new Enumerator<IVertex3D>(this);
        IEnumerator<IVertex3D> IEnumerable<IVertex3D>.GetEnumerator() => GetEnumeratorT();
        #endregion
    }
}
