// Engine stand-in (stubs/engine): the NativeMethods names of the engine's allocator, vertex, PolyVertexArray, LinearRingArray and Vertex3DArray functions.
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	public static unsafe partial class NativeMethods
	{
		internal static void* @new(uint size) => global::Module1.@new(size);
		internal static T.Vertex2D* new_v2(T.Vertex2D* mem, double y, double x) => global::Module1.grk(mem, y, x);

		internal static uint PolyVertexArray_get_Count(T.PolyVertexArray* a) => global::Module1.grp(a);
		internal static uint PolyVertexArraySize(T.PolyVertexArray* a) => global::Module1.grp(a);
		internal static T.PolyVertex* PolyVertexArray_get_DataStart(T.PolyVertexArray* a) => global::Module1.grq(a);
		internal static T.PolyVertex* PolyVertexArrayGetReference(T.PolyVertexArray* a) => global::Module1.grq(a);
		internal static T.PolyVertex* PolyVertexArray_get_DataEnd(T.PolyVertexArray* a) => global::Module1.hmg(a);
		internal static T.PolyVertex* PolyVertexArray_GetElement(T.PolyVertexArray* a, int i) => global::Module1.hme(a, (uint)i);
		internal static void PolyVertexArray_Set_Size(T.PolyVertexArray* a, uint n) => global::Module1.hmm(a, n);
		internal static void PolyVertexArray_Reverse(T.PolyVertex* first, T.PolyVertex* last) => global::Module1.ebz(first, last);
		internal static bool PolyVertexArray_IsClockwise(T.PolyVertex* data, uint count) => global::Module1.hps(data, count);
		internal static bool isClockWise(T.PolyVertex* data, uint count) => global::Module1.hps(data, count);
		internal static T.Vertex2D* PolyVertex_Centroid(T.Vertex2D* mem, T.PolyVertex* data, uint count) => global::Module1.Centroid((byte*)data, (int)count, 24, mem);

		internal static uint LinearRingArray_get_Count(T.LinearRingArray* a) => (uint)global::Module1.ArrCount(&a->Block);
		internal static T.LinearRing* LinearRingArray_get_DataStart(T.LinearRingArray* a) => (T.LinearRing*)global::Module1.ArrData(&a->Block);
		internal static T.LinearRing* LinearRingArray_get_DataEnd(T.LinearRingArray* a) => (T.LinearRing*)global::Module1.ArrEnd(&a->Block, 12);
		internal static T.LinearRing* LinearRingArray_get_Item(T.LinearRingArray* a, uint i) => (T.LinearRing*)global::Module1.ArrAt(&a->Block, i, 12);
		internal static T.LinearRing* LinearRingArray_get_LastElement(T.LinearRingArray* a) => LinearRingArray_get_Item(a, LinearRingArray_get_Count(a) - 1);
		/// <summary>Appends a copy of the ring (its own vertex block).</summary>
		internal static void LinearRingArray_Add(T.LinearRingArray* a, T.LinearRing* ring) => LinearRingArray_Insert(a, LinearRingArray_get_Count(a), ring);
		/// <summary>Inserts a copy of the ring at index.</summary>
		internal static void LinearRingArray_Insert(T.LinearRingArray* a, uint index, T.LinearRing* ring)
		{
			T.LinearRing copy = *ring;
			global::Module1.ArrCopy(&copy.Vertices.Block, &ring->Vertices.Block, 24);
			global::Module1.ArrInsert(&a->Block, index, &copy, 12);
		}
		/// <summary>Ring index becomes a copy of the ring.</summary>
		internal static void LinearRingArray_Set(T.LinearRingArray* a, uint index, T.LinearRing* ring)
		{
			T.LinearRing* target = LinearRingArray_get_Item(a, index);
			if (target == ring) return;
			T.LinearRing copy = *ring;
			global::Module1.ArrCopy(&copy.Vertices.Block, &ring->Vertices.Block, 24);
			global::Module1.gsi(target);
			*target = copy;
		}
		internal static void LinearRingArray_RemoveAt(T.LinearRingArray* a, uint i)
		{
			global::Module1.gsi(LinearRingArray_get_Item(a, i));
			global::Module1.ArrErase(&a->Block, i, 1, 12);
		}
		/// <summary>Removes the ring when it is an element of the array.</summary>
		internal static bool LinearRingArray_Remove(T.LinearRingArray* a, T.LinearRing* ring)
		{
			T.LinearRing* d = LinearRingArray_get_DataStart(a);
			if (ring < d || ring >= LinearRingArray_get_DataEnd(a)) return false;
			LinearRingArray_RemoveAt(a, (uint)(((byte*)ring - (byte*)d) / 12));
			return true;
		}
		internal static void LinearRingArray_Clear(T.LinearRingArray* a)
		{
			while (LinearRingArray_get_Count(a) > 0) LinearRingArray_RemoveAt(a, LinearRingArray_get_Count(a) - 1);
		}
		/// <summary>Frees every ring and the array block.</summary>
		internal static void LinearRingArray_Free(T.LinearRingArray* a)
		{
			LinearRingArray_Clear(a);
			global::Module1.ArrFree(&a->Block);
		}
		/// <summary>dst becomes a deep copy of src.</summary>
		internal static void LinearRingArray_Copy(T.LinearRingArray* dst, T.LinearRingArray* src)
		{
			dst->Block = null;
			for (uint i = 0; i < LinearRingArray_get_Count(src); i++) LinearRingArray_Add(dst, LinearRingArray_get_Item(src, i));
		}

		internal static uint Vertex3DArray_get_Count(T.Vertex3DArray* a) => global::Module1.Vertex3DArrayCount(a);
		internal static T.Vertex3D* Vertex3DArray_GetAt(T.Vertex3DArray* a, int i) => global::Module1.Vertex3DArrayAt(a, (uint)i);
		internal static T.Vertex3D* Vertex3DArray_GetData(T.Vertex3DArray* a, uint i) => global::Module1.Vertex3DArrayAt(a, i);
		internal static void Vertex3DArray_SetData(T.Vertex3DArray* a, uint i, T.Vertex3D* v) => global::Module1.Vertex3DArraySetAt(a, i, v);
		internal static void Vertex3DArray_Add(T.Vertex3DArray* a, T.Vertex3D v) => global::Module1.Vertex3DArrayAdd(a, &v);
		internal static bool Vertex3DArray_Contains(T.Vertex3DArray* a, T.Vertex3D* v) => global::Module1.Vertex3DArrayContains(a, v);
		internal static int Vertex3DArray_IndexOf(T.Vertex3DArray* a, T.Vertex3D* v) => global::Module1.Vertex3DArrayIndexOf(a, v);
		internal static void Vertex3DArray_RemoveAll(T.Vertex3DArray* a) => global::Module1.Vertex3DArrayClear(a);
		internal static void Vertex3DArray_RemoveAt(T.Vertex3DArray* a, uint i) => global::Module1.Vertex3DArrayEraseAt(a, i);
		internal static T.Vertex3D* Vertex3DArray_get_DataStart(T.Vertex3DArray* a) => global::Module1.Vertex3DArrayFirst(a);
		internal static T.Vertex3D* Vertex3DArray_get_DataEnd(T.Vertex3DArray* a) => (T.Vertex3D*)global::Module1.ArrEnd(&a->Block, 20);
		internal static void Vertex3DArray_Reverse(T.Vertex3D* first, T.Vertex3D* last) => global::Module1.ArrReverse((byte*)first, (byte*)last, 20);
	}
}
