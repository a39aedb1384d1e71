/*
 * Wraps a native vertex array: the constructor allocates a 12-byte header and builds the array
 * with an initial count, and the IList-style members forward to native routines, passing each
 * item's native handle. Elements are read back as non-owning Internals.Vertex3D views, while
 * Centroid returns a newly allocated owning Models.Vertex2D.
 */
using BravaZa.GeoCAD.Interfaces;
using System;
using System.Collections;

namespace BravaZa.GeoCAD.Models
{
	public unsafe partial class Vertex3DArray : IVertex3DArray
	{
		private Types.Vertex3DArray* nativeWrapper;
		public Vertex3DArray(int count)
		{
			var memory = (Types.Vertex3DArray*) Module1.@new(12u);
			try
			{
				nativeWrapper = memory != null ? Module1.ConstructVertex3DArray(memory, (uint) count) : null;
			}
			catch
			{
				Module1.delete(memory, 12u);
				throw;
			}
		}

		public IntPtr ArrayHandle => new IntPtr(nativeWrapper);
		/// <summary>
		/// hlc fills a fresh 16-byte vertex; the returned Vertex2D owns it and should be disposed.
		/// </summary>
		public IVertex2D Centroid => new Vertex2D(Module1.hlc(nativeWrapper, (Types.Vertex2D*) Module1.@new(16u)));

		public double Perimeter => Module1.Vertex3DArrayPerimeter(nativeWrapper);

		public double Area => Module1.Vertex3DArrayArea(nativeWrapper);

		public IVertex3D First()
		{
			// Returns a view over the array's own first element, so writes through it change the
			// array.
			return new Internals.Vertex3D(Module1.Vertex3DArrayFirst(nativeWrapper));
		}

		public IVertex3D Last()
		{
			return new Internals.Vertex3D(Module1.Vertex3DArrayLast(nativeWrapper));
		}

		public int Count => (int) Module1.Vertex3DArrayCount(nativeWrapper);

		public bool IsReadOnly => false;

		public void Add(IVertex3D item)
		{
			Module1.Vertex3DArrayAdd(nativeWrapper, (Types.Vertex3D*) item.VertexHandle);
		}

		public void Clear()
		{
			Module1.Vertex3DArrayClear(nativeWrapper);
		}

		public bool Contains(IVertex3D item)
		{
			return Module1.Vertex3DArrayContains(nativeWrapper, (Types.Vertex3D*) item.VertexHandle);
		}

		public void CopyTo(IVertex3D[] array, int arrayIndex)
		{
			// Each copied entry is a view from the indexer, not an independent vertex; a target
			// array that is too small throws IndexOutOfRangeException.
			for (int i = 0; i < Count; i++)
				array[arrayIndex + i] = this[i];
		}

		public bool Remove(IVertex3D item)
		{
			return Module1.Vertex3DArrayRemove(nativeWrapper, (Types.Vertex3D*) item.VertexHandle);
		}

		public virtual int IndexOf(IVertex3D item)
		{
			return Module1.Vertex3DArrayIndexOf(nativeWrapper, (Types.Vertex3D*) item.VertexHandle);
		}

		public virtual void Insert(int index, IVertex3D item)
		{
			Module1.Vertex3DArrayInsert(nativeWrapper, (uint) index, (Types.Vertex3D*) item.VertexHandle);
		}

		public void RemoveAt(int index)
		{
			// Elements sit 20 bytes apart starting at First, so index 2 addresses First plus 40
			// bytes; that element pointer is then passed to the native remove.
			Module1.Vertex3DArrayRemove(nativeWrapper, (Types.Vertex3D*) ((byte*) Module1.Vertex3DArrayFirst(nativeWrapper) + index * 20));
		}

		public IVertex3D this[int index]
		{
			get => new Internals.Vertex3D(Module1.Vertex3DArrayAt(nativeWrapper, (uint) index));
			set => Module1.Vertex3DArraySetAt(nativeWrapper, (uint) index, (Types.Vertex3D*) value.VertexHandle);
		}

		public IEnumerator GetEnumerator()
		{
			// Both enumerator entry points return the same index-based Enumerator, which reads
			// elements through this[i].
			return GetEnumeratorT();
		}

		private System.Collections.Generic.IEnumerator<IVertex3D> GetEnumeratorT() => new Internals.Enumerator<IVertex3D>(this);

		System.Collections.Generic.IEnumerator<IVertex3D> System.Collections.Generic.IEnumerable<IVertex3D>.GetEnumerator() => GetEnumeratorT();
	}
}
