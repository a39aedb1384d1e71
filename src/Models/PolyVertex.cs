/*
 * Owning poly vertex allocated as a 24-byte native block, with a style in the flags' low 14 bits
 * and a natively handled stroke width.
 */
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models
{
	public unsafe class PolyVertex : Vertex3D, IPolyVertex
	{
		public PolyVertex() : base((Types.Vertex3D*) Module1.@new(24u))
		{
		}

		public PolyVertex(IVertex3D other) : this()
		{
			// Resolves to the Assign(IVertex3D) overload below, so Z is copied too.
			Assign(other);
		}

		private const int StyleMask = 0x3FFF;

		public short Style
		{
			// Reads never exceed 16383; setting a negative short such as -1 keeps only its low 14
			// bits, 0x3FFF.
			get => (short) ((int) ((Types.PolyVertex*) nativeWrapper)->Flags & StyleMask);
			set => ((Types.PolyVertex*) nativeWrapper)->Flags = (Enumerations.PolyVertexFlags) 
				(((int) ((Types.PolyVertex*) nativeWrapper)->Flags & ~StyleMask) | (value & StyleMask));
		}

		public float StrokeWidth
		{
			get => Module1.PolyVertexGetStrokeWidth((Types.PolyVertex*) nativeWrapper);
			set => Module1.PolyVertexSetStrokeWidth((Types.PolyVertex*) nativeWrapper, value);
		}

		public void Assign(IVertex3D vertex)
		{
			X = vertex.X;
			Y = vertex.Y;
			Z = vertex.Z;
		}
	}
}
