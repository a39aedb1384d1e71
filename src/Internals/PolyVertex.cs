/*
 * Non-owning view of a native poly vertex with a style packed into its flags and a stroke width
 * handled by native helpers.
 */
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Internals
{
	unsafe partial class PolyVertex : Vertex3D, IPolyVertex
	{
		internal PolyVertex(Types.PolyVertex* wrapper) : base((Types.Vertex3D*) wrapper)
		{
		}

		private const int StyleMask = 0x3FFF;

		public short Style
		{
			// Style lives in the low 14 bits; e.g. Flags 0xC005 reads 5, and setting 0x4001 keeps
			// 0xC000 and writes 1, giving 0xC001.
			get => (short) ((int) ((Types.PolyVertex*) nativeWrapper)->Flags & StyleMask);
			set => ((Types.PolyVertex*) nativeWrapper)->Flags = (Enumerations.PolyVertexFlags) 
				(((int) ((Types.PolyVertex*) nativeWrapper)->Flags & ~StyleMask) | (value & StyleMask));
		}

		public float StrokeWidth
		{
			get => Module1.PolyVertexGetStrokeWidth((Types.PolyVertex*) nativeWrapper);
			set => Module1.PolyVertexSetStrokeWidth((Types.PolyVertex*) nativeWrapper, value);
		}

		/// <summary>
		/// This overload also copies Z, unlike the inherited two-dimensional Assign.
		/// </summary>
		public void Assign(IVertex3D vertex)
		{
			X = vertex.X;
			Y = vertex.Y;
			Z = vertex.Z;
		}
	}
}
