/*
 * Non-owning view of a native curve vertex that adds a visibility flag.
 */
using BravaZa.GeoCAD.Enumerations;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Internals
{
	unsafe partial class CurveVertex : Vertex2D, ICurveVertex
	{
		internal CurveVertex(Types.Vertex3D* wrapper) : base((Types.Vertex2D*) wrapper)
		{
		}

		public bool Visible
		{
			// True only when Flags equals Visible exactly; writing false clears Flags to zero.
			get => ((Types.CurveVertex*) nativeWrapper)->Flags == CurveVertexFlags.Visible;
			set => ((Types.CurveVertex*) nativeWrapper)->Flags = value ? CurveVertexFlags.Visible : default(CurveVertexFlags);
		}
	}
}
