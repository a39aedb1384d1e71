// Engine stand-in (stubs/engine): the engine's shared native records (object root, geometry base, lists, vertices, vertex arrays, rings, extents).
// 64-bit layouts. Coordinates are Y before X. Native arrays (PolyVertexArray, LinearRingArray, Vertex3DArray,
// Geometries) hold one pointer to a block from Module1.@new: { int count @0; int capacity @4; items @8 }; a null
// pointer is an empty array, so zeroed memory is a valid empty array.
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace SpatialLite
{
	/// <summary>Root of every native object: the type tag the factory dispatches on, and the object id.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public struct Object
	{
		[FieldOffset(0)] public ObjectType Type;
		[FieldOffset(4)] public int ObjectId;
	}
}

namespace BravaZa.GeoCAD.Enumerations
{
	[System.Flags]
	public enum PolyVertexFlags : ushort { None = 0 }

	[System.Flags]
	public enum CurveVertexFlags { None = 0, Visible = 1 }
}

namespace BravaZa.GeoCAD
{
	/// <summary>Side of the stroke width (native enum holder).</summary>
	public static class WidthDirection
	{
		public enum Type { Center, Right, Left }
	}

	/// <summary>Common part of every geometry record (72 bytes); the data of each kind starts at +72.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 72)]
	public unsafe struct Geometry
	{
		[FieldOffset(0)] public SpatialLite.Object Object;
		[FieldOffset(0)] public ObjectType Type;
		[FieldOffset(4)] public int ObjectId;
		[FieldOffset(8)] public int Id;
		[FieldOffset(12)] public int Index;
		[FieldOffset(16)] public Layer* TheLayer;
		[FieldOffset(24)] public byte StyleColor;
		[FieldOffset(25)] public sbyte StyleFile;
		[FieldOffset(26)] public short StyleIndex;
		[FieldOffset(28)] public float StyleSize;
		/// <summary>Selection slot: non-zero while the geometry is selected.</summary>
		[FieldOffset(32)] public int DGNHandle;
		/// <summary>Engine flags: bit 0 = free-standing record (a clone in no list), freed when its wrapper is disposed.</summary>
		[FieldOffset(36)] public int Flags;
		/// <summary>Attached file names: std::string entries (24 bytes each) from Mypnextnode to Mynextnode.</summary>
		[FieldOffset(40)] public std.afn FileReferences;
		[FieldOffset(64)] public void* Command;

		/// <summary>Visible unless flag bit 1 (hidden) is set.</summary>
		public bool Visible => (Flags & 2) == 0;
	}

	/// <summary>Native list of geometry pointers (16 bytes; Layer keeps one per object type at 0xCC + type*16).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct Geometries
	{
		[FieldOffset(0)] public byte* Block;
		/// <summary>Non-zero: the list owns its items (set by grr).</summary>
		[FieldOffset(8)] public int Owns;

		public int Count() { fixed (Geometries* p = &this) return global::Module1.ArrCount(&p->Block); }
		public Geometry** GetGeometry(uint index) { fixed (Geometries* p = &this) return (Geometry**)global::Module1.ArrAt(&p->Block, index, 8); }
		public void Add(Geometry* g) => Insert((uint)Count(), g);
		/// <summary>A record put into a list is no longer free-standing.</summary>
		public void Insert(uint index, Geometry* g)
		{
			if (g != null) g->Flags &= ~1;
			fixed (Geometries* p = &this) global::Module1.ArrInsert(&p->Block, index, &g, 8);
		}
		public int IndexOf(Geometry* g)
		{
			int n = Count();
			for (int i = 0; i < n; i++) if (*GetGeometry((uint)i) == g) return i;
			return -1;
		}
		public bool Contains(Geometry* g) => IndexOf(g) >= 0;
		public bool Remove(Geometry* g)
		{
			int i = IndexOf(g);
			if (i < 0) return false;
			RemoveRange((uint)i, 1);
			return true;
		}
		public Geometry* PopBack()
		{
			int n = Count();
			if (n == 0) return null;
			Geometry* g = *GetGeometry((uint)(n - 1));
			RemoveRange((uint)(n - 1), 1);
			return g;
		}
		/// <summary>Removes the first count items.</summary>
		public void RemoveRange(uint count) => RemoveRange(0, count);
		public void RemoveRange(uint index, uint count) { fixed (Geometries* p = &this) global::Module1.ArrErase(&p->Block, index, count, 8); }
		public void Clear() { fixed (Geometries* p = &this) global::Module1.ArrResize(&p->Block, 0, 8); }
		/// <summary>Destructor: frees the pointer block, not the geometries.</summary>
		public void Destruct() { fixed (Geometries* p = &this) global::Module1.grs(p); }
		public bool Empty() => Count() == 0;
		public System.IntPtr Front() => (System.IntPtr)GetGeometry(0);
		public System.IntPtr Back() => (System.IntPtr)GetGeometry((uint)Count() - 1);
		public uint Size => (uint)Count();
	}
}

namespace BravaZa.GeoCAD.Types
{
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct Vertex2D
	{
		[FieldOffset(0)] public double Y;
		[FieldOffset(0)] public double y;
		[FieldOffset(8)] public double X;
		[FieldOffset(8)] public double x;
	}

	[StructLayout(LayoutKind.Explicit, Size = 20, Pack = 4)]
	public unsafe struct Vertex3D
	{
		/// <summary>Within tol (3D distance) of the other vertex; false for null.</summary>
		public bool TestEquals_3D(Vertex3D* other, double tol) =>
			other != null && (Y - other->Y) * (Y - other->Y) + (X - other->X) * (X - other->X) + (Z - other->Z) * (Z - other->Z) <= tol * tol;
		[FieldOffset(0)] public double Y;
		[FieldOffset(0)] public double y;
		[FieldOffset(8)] public double X;
		[FieldOffset(8)] public double x;
		[FieldOffset(16)] public float Z;
		[FieldOffset(16)] public float z;
	}

	/// <summary>Vertex of polylines and rings: Vertex3D, style flags (bits 0-13), stroke width in hundredths.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24, Pack = 4)]
	public unsafe struct PolyVertex
	{
		public bool TestEquals_3D(PolyVertex* other, double tol) =>
			other != null && (Y - other->Y) * (Y - other->Y) + (X - other->X) * (X - other->X) + (Z - other->Z) * (Z - other->Z) <= tol * tol;
		[FieldOffset(0)] public double Y;
		[FieldOffset(8)] public double X;
		[FieldOffset(16)] public float Z;
		[FieldOffset(20)] public Enumerations.PolyVertexFlags Flags;
		[FieldOffset(22)] public ushort StrokeWidth;
	}

	/// <summary>Vertex of a curve: the Z slot of a Vertex3D holds the flags (the curve has one Z).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 20, Pack = 4)]
	public struct CurveVertex
	{
		[FieldOffset(0)] public double Y;
		[FieldOffset(8)] public double X;
		[FieldOffset(16)] public Enumerations.CurveVertexFlags Flags;
	}

	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct PolyVertexArray { [FieldOffset(0)] public byte* Block; }

	[StructLayout(LayoutKind.Explicit, Size = 12, Pack = 4)]
	public unsafe struct LinearRing
	{
		[FieldOffset(0)] public PolyVertexArray Vertices;
		[FieldOffset(8)] public int State;

		public int Count => Vertices.Block == null ? 0 : *(int*)Vertices.Block;
		public PolyVertex* First => Vertices.Block == null ? null : (PolyVertex*)(Vertices.Block + 8);
		/// <summary>One past the last vertex.</summary>
		public PolyVertex* Last => First + Count;
	}

	/// <summary>Array of 12-byte LinearRing records.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct LinearRingArray
	{
		[FieldOffset(0)] public byte* Block;

		public int Count => Block == null ? 0 : *(int*)Block;
		public LinearRing* First => Block == null ? null : (LinearRing*)(Block + 8);
		/// <summary>One past the last ring.</summary>
		public LinearRing* Last => First + Count;
	}

	/// <summary>Array of 20-byte Vertex3D records.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct Vertex3DArray { [FieldOffset(0)] public byte* Block; }

	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public unsafe struct Extent
	{
		public bool Equals(Extent* other) => other != null && Bottom == other->Bottom && Left == other->Left && Top == other->Top && Right == other->Right;
		[FieldOffset(0)] public double Bottom;
		[FieldOffset(8)] public double Left;
		[FieldOffset(16)] public double Top;
		[FieldOffset(24)] public double Right;
	}

	/// <summary>Extent followed by the size of the view in map units and in pixels.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct ViewPort
	{
		[FieldOffset(0)] public Extent Extent;
		[FieldOffset(0)] public double Bottom;
		[FieldOffset(8)] public double Left;
		[FieldOffset(16)] public double Top;
		[FieldOffset(24)] public double Right;
		[FieldOffset(32)] public double Width;
		[FieldOffset(40)] public double Height;
		[FieldOffset(48)] public double PixelSize;
		[FieldOffset(56)] public int ScreenWidth;
		[FieldOffset(60)] public int ScreenHeight;
	}
}
