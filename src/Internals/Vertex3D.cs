/*
 * Non-owning view of a native 3D vertex that adds a float Z to the 2D view and builds new vertices
 * for cross product, sum and difference. Each result is allocated natively and handed to a
 * Models.Vertex3D, which owns it and must be disposed.
 */
using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Internals
{
	unsafe partial class Vertex3D : Vertex2D, IVertex3D
	{
		internal Vertex3D(Types.Vertex3D* wrapper) : base((Types.Vertex2D*) wrapper)
		{
		}

		/// <summary>
		/// Copies only X and Y; Z keeps its current value.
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
			// Z is widened to double before squaring; e.g. (3, 4, 0) gives 5.
			return Math.Sqrt(X*X + Y*Y + (double) Z*Z);
		}

		public IVertex3D Cross(IVertex3D other)
		{
			var memory = (Types.Vertex3D*) Module1.@new(20u);
			Types.Vertex3D* result;
			try
			{
				// ConstructVertex3D takes y, x, z in that order; e.g. (1,0,0) cross (0,1,0) yields
				// y 0, x 0, z 1.
				result = memory != null
					? Module1.ConstructVertex3D(memory,
						Z*other.X - X*other.Z,
						Y*other.Z - Z*other.Y, (float) (X*other.Y - Y*other.X))
					: null;
			}
			catch
			{
				Module1.delete(memory, 20u);
				throw;
			}
			return new Models.Vertex3D(result);
		}

		public virtual IVertex3D Add(IVertex3D other)
		{
			var memory = (Types.Vertex3D*) Module1.@new(20u);
			Types.Vertex3D* result;
			try
			{
				result = memory != null
					? Module1.ConstructVertex3D(memory, other.Y + Y, other.X + X, (float) ((double) Z + other.Z))
					: null;
			}
			catch
			{
				Module1.delete(memory, 20u);
				throw;
			}
			return new Models.Vertex3D(result);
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
			return new Models.Vertex3D(result);
		}
	}
}
