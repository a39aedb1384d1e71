/*
 * Non-owning wrapper over a native 2D vertex: coordinates are read and written straight through
 * the pointer, while distance, comparison, difference and hashing are delegated to native
 * routines. Dispose frees nothing here, so the native vertex is not released by this wrapper.
 */
using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Internals
{
	unsafe class Vertex2D : IVertex2D
	{
		internal Types.Vertex2D* nativeWrapper = null;

		internal Vertex2D(Types.Vertex2D* wrapper)
		{
			nativeWrapper = wrapper;
		}
		public IntPtr VertexHandle => new IntPtr(nativeWrapper);
		public double Y 
		{
			get => nativeWrapper->Y; 
			set => nativeWrapper->Y = value;
		}

		public double X
		{
			get => nativeWrapper->X;
			set => nativeWrapper->X = value;
		}

		public double Distance(IVertex2D other)
		{
			// other must expose a native vertex through VertexHandle, since that pointer is passed
			// on directly.
			return Module1.Vertex2DDistance(nativeWrapper, (Types.Vertex2D*) other.VertexHandle);
		}

		public void set(IVertex2D other)
		{
			X = other.X;
			Y = other.Y;
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual bool IsSame(IVertex2D other, double tolerance)
		{
			return Module1.Vertex2DIsSame(nativeWrapper, (Types.Vertex2D*) other.VertexHandle, tolerance);
		}

		public virtual bool IsSame(IVertex2D other)
		{
			return Module1.Vertex2DIsSame(nativeWrapper, (Types.Vertex2D*) other.VertexHandle, 0.0);
		}

		public virtual IVertex2D Delta(IVertex2D other)
		{
			// Allocates a 16-byte native vertex for the result and frees it only if the native
			// call throws; on success the returned Models.Vertex2D owns it and must be disposed.
			var memory = (Types.Vertex2D*) Module1.@new(16u);
			Types.Vertex2D* delta;
			try
			{
				delta = memory != null
					? Module1.Vertex2DDelta(nativeWrapper, memory, (Types.Vertex2D*) other.VertexHandle)
					: null;
			}
			catch
			{
				Module1.delete(memory, 16u);
				throw;
			}
			return new Models.Vertex2D(delta);
		}

		public virtual int Hash => (int) Module1.Vertex2DHash(nativeWrapper);
	}
}
