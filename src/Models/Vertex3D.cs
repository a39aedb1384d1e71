/*
 * Owning 3D vertex: constructors allocate a 20-byte native block and construct it with y, x and z
 * in that order, while the internal constructor adopts an existing block. Cross, Add and Subtract
 * each allocate a new block, free it only if construction throws, and return a new owning
 * Vertex3D.
 */
using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Models
{
	public unsafe partial class Vertex3D : Vertex2D, IVertex3D
	{
		public Vertex3D() : this(Module1.ConstructVertex3D((Types.Vertex3D*) Module1.@new(20u), 0, 0, 0f))
		{
		}

		public Vertex3D(double y, double x, float z) : this(Module1.ConstructVertex3D((Types.Vertex3D*) Module1.@new(20u), y, x, z))
		{
		}

		/// <summary>
		/// Passes other's coordinates in y, x, z order to match ConstructVertex3D.
		/// </summary>
		public Vertex3D(IVertex3D other) : this(other.Y, other.X, other.Z)
		{
		}

		/// <summary>
		/// Takes ownership of the native vertex.
		/// </summary>
		internal Vertex3D(Types.Vertex3D* wrapper) : base((Types.Vertex2D*) wrapper)
		{
		}

		/// <summary>
		/// Sets only X and Y from a 2D vertex; Z is left unchanged.
		/// </summary>
		public void Assign(IVertex2D vertex)
		{
			X = vertex.X;
			Y = vertex.Y;
		}

		public void set(IVertex3D other)
		{
			X = other.X;
			Y = other.Y;
			Z = other.Z;
		}

		public float Z
		{
			get => ((Types.Vertex3D*) nativeWrapper)->Z;
			set => ((Types.Vertex3D*) nativeWrapper)->Z = value;
		}

		public double Magnitude()
		{
			// e.g. (1, 2, 2) gives sqrt(9) = 3; Z is widened before squaring.
			return Math.Sqrt(X*X + Y*Y + (double) Z*Z);
		}

		public IVertex3D Cross(IVertex3D other)
		{
			var memory = (Types.Vertex3D*) Module1.@new(20u);
			Types.Vertex3D* result;
			try
			{
				// Components are the standard cross product placed in y, x, z order; e.g. (0,1,0)
				// cross (0,0,1) gives x 1, y 0, z 0.
				result = memory != null
					? Module1.ConstructVertex3D(memory,
						Z*other.X - X*other.Z,
						Y*other.Z - Z*other.Y,
						(float) (X*other.Y - Y*other.X))
					: null;
			}
			catch
			{
				Module1.delete(memory, 20u);
				throw;
			}
			return new Vertex3D(result);
		}

		public virtual IVertex3D Add(IVertex3D other)
		{
			var memory = (Types.Vertex3D*) Module1.@new(20u);
			Types.Vertex3D* result;
			try
			{
				// Z is summed in double then narrowed to float; e.g. 1.5f plus 2.25 stores 3.75.
				result = memory != null
					? Module1.ConstructVertex3D(memory, other.Y + Y, other.X + X, (float) ((double) Z + other.Z))
					: null;
			}
			catch
			{
				Module1.delete(memory, 20u);
				throw;
			}
			return new Vertex3D(result);
		}

		public virtual IVertex3D Subtract(IVertex3D other)
		{
			var memory = (Types.Vertex3D*) Module1.@new(20u);
			Types.Vertex3D* result;
			try
			{
				result = memory != null
					? Module1.ConstructVertex3D(memory, Y - other.Y, X - other.X, (float) ((double) Z - other.Z))
					: null;
			}
			catch
			{
				Module1.delete(memory, 20u);
				throw;
			}
			return new Vertex3D(result);
		}
	}
}
