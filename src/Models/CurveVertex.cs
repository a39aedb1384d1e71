/*
 * Owning curve vertex allocated natively on construction, combining 2D coordinates with a
 * visibility flag.
 */
using BravaZa.GeoCAD.Enumerations;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models
{
	public unsafe class CurveVertex : Vertex2D, ICurveVertex
	{
		public CurveVertex() : base((Types.Vertex2D*) Module1.@new(20u))
		{
		}

		/// <summary>
		/// Builds a new native vertex first, then copies only X and Y from other.
		/// </summary>
		public CurveVertex(IVertex2D other, bool visible) : this()
		{
			set(other);
			Visible = visible;
		}

		public bool Visible
		{
			get => ((Types.CurveVertex*) nativeWrapper)->Flags == CurveVertexFlags.Visible;
			set => ((Types.CurveVertex*) nativeWrapper)->Flags = value ? CurveVertexFlags.Visible : default(CurveVertexFlags);
		}
	}
}
