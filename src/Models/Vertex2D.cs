/*
 * Owning wrapper for a native 2D vertex: the public constructors allocate and construct a 16-byte
 * block, the internal one adopts a pointer produced elsewhere, and Dispose frees it. Coordinates
 * go straight through the pointer; distance, comparison, difference and hash are native calls.
 * This class declares no finalizer, so its native memory is released only through Dispose.
 */
using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Models
{
	public unsafe class Vertex2D : IVertex2D
	{
		internal Types.Vertex2D* nativeWrapper = null;

		/// <summary>
		/// If copying throws, the freshly allocated native vertex is freed before rethrowing.
		/// </summary>
		public Vertex2D(IVertex2D other) : this()
		{
			try
			{
				X = other.X;
				Y = other.Y;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public Vertex2D()
		{
			var memory = (Types.Vertex2D*) Module1.@new(16u);
			try
			{
				nativeWrapper = memory != null ? Module1.ConstructVertex2D(memory) : null;
			}
			catch
			{
				// Frees the block if the native constructor throws, so it is not left allocated.
				Module1.delete(memory, 16u);
				throw;
			}
		}

		/// <summary>
		/// Arguments come y first, then x.
		/// </summary>
		public Vertex2D(double y, double x) : this()
		{
			Y = y;
			X = x;
		}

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

		public void set(IVertex2D other)
		{
			X = other.X;
			Y = other.Y;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Nulling the pointer after delete means later access hits a null pointer rather than
		/// freed memory.
		/// </summary>
		private void Release()
		{
			Module1.delete(nativeWrapper, 16u);
			nativeWrapper = null;
		}

		public double Distance(IVertex2D other)
		{
			return Module1.Vertex2DDistance(nativeWrapper, (Types.Vertex2D*) other.VertexHandle);
		}

		public virtual bool IsSame(IVertex2D other, double tolerance)
		{
			return Module1.Vertex2DIsSame(nativeWrapper, (Types.Vertex2D*) other.VertexHandle, tolerance);
		}

		public virtual bool IsSame(IVertex2D other)
		{
			return Module1.Vertex2DIsSame(nativeWrapper, (Types.Vertex2D*) other.VertexHandle, 0.0);
		}

		/// <summary>
		/// The result is freshly allocated and owned by the returned vertex; dispose it when done.
		/// </summary>
		public virtual IVertex2D Delta(IVertex2D other)
		{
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
			return new Vertex2D(delta);
		}

		public virtual int Hash => (int) Module1.Vertex2DHash(nativeWrapper);
	}
}
