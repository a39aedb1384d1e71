// Engine stand-in (stubs/engine): native arrays, vertex maths, Vertex3DArray, PolyVertexArray and ring functions of the engine.
// Planar maths treats Y as the horizontal (east) axis and X as the vertical (north) axis.
using System;
using BravaZa.GeoCAD.Interfaces;
using T = BravaZa.GeoCAD.Types;

internal static unsafe partial class Module1
{
	#region native array block: { int count; int capacity; items }
	internal static int ArrCount(byte** slot) => *slot == null ? 0 : *(int*)*slot;
	internal static byte* ArrData(byte** slot) => *slot == null ? null : *slot + 8;
	internal static byte* ArrEnd(byte** slot, int size) => *slot == null ? null : *slot + 8 + ArrCount(slot) * size;

	internal static byte* ArrAt(byte** slot, uint index, int size)
	{
		if (index >= (uint)ArrCount(slot)) throw new ArgumentOutOfRangeException(nameof(index));
		return *slot + 8 + index * size;
	}

	internal static void ArrReserve(byte** slot, int n, int size)
	{
		int cap = *slot == null ? 0 : ((int*)*slot)[1];
		if (n <= cap) return;
		int newCap = Math.Max(n, Math.Max(4, cap * 2));
		byte* block = (byte*)@new((uint)(8 + newCap * size));
		int count = ArrCount(slot);
		if (*slot != null)
		{
			Buffer.MemoryCopy(*slot + 8, block + 8, (long)count * size, (long)count * size);
			delete(*slot);
		}
		((int*)block)[0] = count;
		((int*)block)[1] = newCap;
		*slot = block;
	}

	/// <summary>Resizes to n items; new items are zeroed.</summary>
	internal static void ArrResize(byte** slot, uint n, int size)
	{
		if (n == 0 && *slot == null) return;
		ArrReserve(slot, (int)n, size);
		int count = ArrCount(slot);
		for (byte* b = *slot + 8 + count * size, e = *slot + 8 + n * size; b < e; b++) *b = 0;
		*(int*)*slot = (int)n;
	}

	internal static void ArrInsert(byte** slot, uint index, void* item, int size)
	{
		int count = ArrCount(slot);
		if (index > (uint)count) throw new ArgumentOutOfRangeException(nameof(index));
		byte* copy = stackalloc byte[size];
		Buffer.MemoryCopy(item, copy, size, size);
		ArrReserve(slot, count + 1, size);
		byte* at = *slot + 8 + index * size;
		for (byte* p = *slot + 8 + (long)count * size - 1; p >= at; p--) p[size] = *p;
		Buffer.MemoryCopy(copy, at, size, size);
		*(int*)*slot = count + 1;
	}

	internal static void ArrErase(byte** slot, uint index, uint n, int size)
	{
		int count = ArrCount(slot);
		if (index > (uint)count || n > count - index) throw new ArgumentOutOfRangeException(nameof(index));
		byte* at = *slot + 8 + index * size;
		long rest = (long)(count - index - n) * size;
		Buffer.MemoryCopy(at + n * size, at, rest, rest);
		if (*slot != null) *(int*)*slot = count - (int)n;
	}

	internal static void ArrFree(byte** slot)
	{
		if (*slot != null) delete(*slot);
		*slot = null;
	}

	/// <summary>dst becomes a copy of src (dst must be empty or freed).</summary>
	internal static void ArrCopy(byte** dst, byte** src, int size)
	{
		*dst = null;
		int n = ArrCount(src);
		if (n == 0) return;
		ArrResize(dst, (uint)n, size);
		Buffer.MemoryCopy(*src + 8, *dst + 8, (long)n * size, (long)n * size);
	}

	internal static void ArrReverse(byte* first, byte* last, int size)
	{
		byte* tmp = stackalloc byte[size];
		for (last -= size; first < last; first += size, last -= size)
		{
			Buffer.MemoryCopy(first, tmp, size, size);
			Buffer.MemoryCopy(last, first, size, size);
			Buffer.MemoryCopy(tmp, last, size, size);
		}
	}
	#endregion

	#region Vertex2D / Vertex3D
	internal static T.Vertex2D* ConstructVertex2D(T.Vertex2D* mem) { mem->Y = 0; mem->X = 0; return mem; }
	internal static T.Vertex2D* grk(T.Vertex2D* mem, double y, double x) { mem->Y = y; mem->X = x; return mem; }
	internal static T.Vertex2D* grk(T.Vertex2D* mem) => ConstructVertex2D(mem);
	internal static T.Vertex3D* gsc(T.Vertex3D* mem) => ConstructVertex3D(mem, 0, 0, 0f);
	internal static T.Vertex2D grk(double y, double x) => new T.Vertex2D { Y = y, X = x };

	internal static T.Vertex3D* ConstructVertex3D(T.Vertex3D* mem, double y, double x, float z) { mem->Y = y; mem->X = x; mem->Z = z; return mem; }
	internal static T.Vertex3D* gsc(T.Vertex3D* mem, double y, double x, float z) => ConstructVertex3D(mem, y, x, z);
	internal static T.Vertex3D gsc(double y, double x, double z) => new T.Vertex3D { Y = y, X = x, Z = (float)z };

	internal static double Vertex2DDistance(T.Vertex2D* a, T.Vertex2D* b) => Math.Sqrt((a->Y - b->Y) * (a->Y - b->Y) + (a->X - b->X) * (a->X - b->X));
	internal static double hmu(T.Vertex2D* a, T.Vertex2D* b) => Vertex2DDistance(a, b);

	internal static uint Vertex2DHash(T.Vertex2D* v) => (uint)(v->Y.GetHashCode() * 397 ^ v->X.GetHashCode());
	internal static uint hmv(T.Vertex2D* v) => Vertex2DHash(v);

	/// <summary>Same point when the distance is at most tol (tol 0: equal coordinates).</summary>
	internal static bool Vertex2DIsSame(T.Vertex2D* a, T.Vertex2D* b, double tol) =>
		tol <= 0 ? a->Y == b->Y && a->X == b->X : Vertex2DDistance(a, b) <= tol;

	/// <summary>mem = a - b.</summary>
	internal static T.Vertex2D* Vertex2DDelta(T.Vertex2D* a, T.Vertex2D* mem, T.Vertex2D* b) => grk(mem, a->Y - b->Y, a->X - b->X);

	internal static T.Vertex2D* Vertex2D_assign_op(T.Vertex2D* dst, T.Vertex2D* src) { *dst = *src; return dst; }
	internal static T.Vertex3D* Vertex3D_assign_op(T.Vertex3D* dst, T.Vertex3D* src) { *dst = *src; return dst; }
	internal static void set_First(T.Vertex3D* dst, T.Vertex3D* src) => *dst = *src;
	internal static void imq(T.Vertex3D* dst, T.Vertex3D* src) => *dst = *src;

	/// <summary>Stroke width of a polyline vertex, kept in hundredths.</summary>
	internal static float PolyVertexGetStrokeWidth(T.PolyVertex* v) => v->StrokeWidth / 100f;
	internal static void PolyVertexSetStrokeWidth(T.PolyVertex* v, float w) => v->StrokeWidth = (ushort)Math.Max(0, Math.Min(65535, Math.Round(w * 100f)));

	/// <summary>Holds a vertex value; release() hands out a managed vertex that owns a native copy.</summary>
	internal sealed class FrozenVertex2D : IDisposable
	{
		readonly T.Vertex2D value;
		internal FrozenVertex2D(T.Vertex2D v) => value = v;
		public IVertex2D release() { var m = (T.Vertex2D*)@new(16u); *m = value; return new BravaZa.GeoCAD.Models.Vertex2D(m); }
		public void Dispose() { }
	}
	internal sealed class FrozenVertex3D : IDisposable
	{
		readonly T.Vertex3D value;
		internal FrozenVertex3D(T.Vertex3D v) => value = v;
		public IVertex3D release() { var m = (T.Vertex3D*)@new(20u); *m = value; return new BravaZa.GeoCAD.Models.Vertex3D(m); }
		public void Dispose() { }
	}
	internal static FrozenVertex2D freeze_Vertex2D(T.Vertex2D v) => new FrozenVertex2D(v);
	internal static FrozenVertex3D freeze_Vertex3D(T.Vertex3D v) => new FrozenVertex3D(v);
	#endregion

	#region planar helpers on vertex sequences (stride in bytes, Y @0, X @8)
	static double Yat(byte* d, int i, int stride) => *(double*)(d + i * stride);
	static double Xat(byte* d, int i, int stride) => *(double*)(d + i * stride + 8);

	/// <summary>Signed area (positive: counter-clockwise with Y east and X north); the ring closes itself.</summary>
	internal static double SignedArea(byte* d, int n, int stride)
	{
		double s = 0;
		for (int i = 0; i < n; i++)
		{
			int j = (i + 1) % n;
			s += Yat(d, i, stride) * Xat(d, j, stride) - Yat(d, j, stride) * Xat(d, i, stride);
		}
		return s / 2;
	}

	internal static double ChainLength(byte* d, int n, int stride, bool closed)
	{
		double s = 0;
		for (int i = 0; i + 1 < n; i++) s += Dist(Yat(d, i, stride), Xat(d, i, stride), Yat(d, i + 1, stride), Xat(d, i + 1, stride));
		if (closed && n > 2) s += Dist(Yat(d, n - 1, stride), Xat(d, n - 1, stride), Yat(d, 0, stride), Xat(d, 0, stride));
		return s;
	}

	internal static double Dist(double y1, double x1, double y2, double x2) => Math.Sqrt((y1 - y2) * (y1 - y2) + (x1 - x2) * (x1 - x2));

	/// <summary>Distance from (py, px) to the segment (y1, x1)-(y2, x2).</summary>
	internal static double SegmentDistance(double py, double px, double y1, double x1, double y2, double x2)
	{
		double dy = y2 - y1, dx = x2 - x1, l = dy * dy + dx * dx;
		double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((py - y1) * dy + (px - x1) * dx) / l));
		return Dist(py, px, y1 + t * dy, x1 + t * dx);
	}

	/// <summary>Area centroid of the closed sequence; the mean of the vertices when the area is zero.</summary>
	internal static T.Vertex2D* Centroid(byte* d, int n, int stride, T.Vertex2D* mem)
	{
		double a = 0, cy = 0, cx = 0;
		for (int i = 0; i < n; i++)
		{
			int j = (i + 1) % n;
			double f = Yat(d, i, stride) * Xat(d, j, stride) - Yat(d, j, stride) * Xat(d, i, stride);
			a += f;
			cy += (Yat(d, i, stride) + Yat(d, j, stride)) * f;
			cx += (Xat(d, i, stride) + Xat(d, j, stride)) * f;
		}
		if (Math.Abs(a) > 1e-12) return grk(mem, cy / (3 * a), cx / (3 * a));
		cy = cx = 0;
		for (int i = 0; i < n; i++) { cy += Yat(d, i, stride); cx += Xat(d, i, stride); }
		return n == 0 ? grk(mem, 0, 0) : grk(mem, cy / n, cx / n);
	}

	/// <summary>Index of the vertex within tol of p, else (unless onlyVertex) of the first vertex of the segment within tol; -1 if none.</summary>
	internal static int ciz(void* data, int count, int stride, T.Vertex2D* p, double tol, int onlyVertex)
	{
		byte* d = (byte*)data;
		for (int i = 0; i < count; i++)
			if (Dist(p->Y, p->X, Yat(d, i, stride), Xat(d, i, stride)) <= tol) return i;
		if (onlyVertex == 0)
			for (int i = 0; i + 1 < count; i++)
				if (SegmentDistance(p->Y, p->X, Yat(d, i, stride), Xat(d, i, stride), Yat(d, i + 1, stride), Xat(d, i + 1, stride)) <= tol) return i;
		return -1;
	}

	/// <summary>Segment a1-a2 against b1-b2: IntersectResult bits, the crossing point of the two lines in output.</summary>
	internal static int hpk(T.Vertex2D* a1, T.Vertex2D* a2, T.Vertex2D* b1, T.Vertex2D* b2, T.Vertex2D* output)
	{
		const double eps = 1e-9;
		double ry = a2->Y - a1->Y, rx = a2->X - a1->X, sy = b2->Y - b1->Y, sx = b2->X - b1->X;
		double den = ry * sx - rx * sy;
		double qy = b1->Y - a1->Y, qx = b1->X - a1->X;
		if (Math.Abs(den) < eps * Math.Max(1, Math.Sqrt((ry * ry + rx * rx) * (sy * sy + sx * sx))))
			return Math.Abs(qy * rx - qx * ry) < eps * Math.Max(1, Math.Sqrt(ry * ry + rx * rx)) ? 64 : 32;
		double t = (qy * sx - qx * sy) / den, u = (qy * rx - qx * ry) / den;
		if (output != null) grk(output, a1->Y + t * ry, a1->X + t * rx);
		bool inA = t > -eps && t < 1 + eps, inB = u > -eps && u < 1 + eps;
		if (!inA || !inB) return 1;
		bool endA = Math.Abs(t) <= eps || Math.Abs(t - 1) <= eps, endB = Math.Abs(u) <= eps || Math.Abs(u - 1) <= eps;
		int r = 0;
		if (Math.Abs(t) <= eps || Math.Abs(u) <= eps) r |= 4;
		if (Math.Abs(t - 1) <= eps || Math.Abs(u - 1) <= eps) r |= 2;
		if (endA && endB) r |= 16;
		return r == 0 ? 8 : r;
	}

	/// <summary>True when a segment of the first vertex chain meets one of the second with a result in request.</summary>
	internal static bool hpk(void* dataA, int strideA, int countA, void* dataB, int strideB, int countB, BravaZa.GeoCAD.IntersectLine request)
	{
		T.Vertex2D p;
		for (int i = 0; i + 1 < countA; i++)
			for (int j = 0; j + 1 < countB; j++)
				if ((hpk((T.Vertex2D*)((byte*)dataA + i * strideA), (T.Vertex2D*)((byte*)dataA + (i + 1) * strideA),
					(T.Vertex2D*)((byte*)dataB + j * strideB), (T.Vertex2D*)((byte*)dataB + (j + 1) * strideB), &p) & (int)request) != 0)
					return true;
		return false;
	}

	/// <summary>Clockwise on the map (negative signed area).</summary>
	internal static bool hps(T.PolyVertex* data, uint count) => SignedArea((byte*)data, (int)count, 24) < 0;
	#endregion

	#region PolyVertexArray / LinearRing (Module1 names)
	internal static uint grp(T.PolyVertexArray* a) => (uint)ArrCount(&a->Block);
	internal static T.PolyVertex* grq(T.PolyVertexArray* a) => (T.PolyVertex*)ArrData(&a->Block);
	internal static T.PolyVertex* hmg(T.PolyVertexArray* a) => (T.PolyVertex*)ArrEnd(&a->Block, 24);
	internal static void grv(T.PolyVertexArray* a, uint n) => ArrResize(&a->Block, n, 24);
	internal static T.LinearRing* gsg(T.LinearRing* mem) { mem->Vertices.Block = null; mem->State = 0; return mem; }
	internal static void gsi(T.LinearRing* r) => ArrFree(&r->Vertices.Block);
	internal static T.PolyVertex* hme(T.PolyVertexArray* a, uint i) => (T.PolyVertex*)ArrAt(&a->Block, i, 24);
	internal static T.PolyVertex* hmi(T.PolyVertexArray* a, int i) => hme(a, (uint)i);
	internal static T.Vertex2D* PolyVertexArray_get_Item(T.PolyVertexArray* a, int i) => (T.Vertex2D*)hme(a, (uint)i);
	internal static void hmf(T.PolyVertexArray* a, uint i, T.PolyVertex* v) => *hme(a, i) = *v;
	internal static void hmj(T.PolyVertexArray* a, T.PolyVertex* v) => ArrInsert(&a->Block, grp(a), v, 24);
	internal static void hmk(T.PolyVertexArray* a, uint i, T.PolyVertex* v) => ArrInsert(&a->Block, i, v, 24);
	internal static void hml(T.PolyVertexArray* a, uint i) => ArrErase(&a->Block, i, 1, 24);
	internal static void hmm(T.PolyVertexArray* a, uint n) => ArrResize(&a->Block, n, 24);
	internal static T.Vertex2D* hmn(T.PolyVertexArray* a, T.Vertex2D* mem) => Centroid((byte*)grq(a), (int)grp(a), 24, mem);
	internal static double hmo(T.PolyVertexArray* a) => ChainLength((byte*)grq(a), (int)grp(a), 24, true);
	internal static double hmp(T.PolyVertexArray* a) => Math.Abs(SignedArea((byte*)grq(a), (int)grp(a), 24));
	internal static bool hmq(T.PolyVertexArray* a, T.PolyVertex* v) => hmr(a, v) >= 0;
	/// <summary>Index of the first vertex with the same Y, X and Z, or -1.</summary>
	internal static int hmr(T.PolyVertexArray* a, T.PolyVertex* v)
	{
		uint n = grp(a);
		T.PolyVertex* d = grq(a);
		for (int i = 0; i < n; i++) if (d[i].Y == v->Y && d[i].X == v->X && d[i].Z == v->Z) return i;
		return -1;
	}
	internal static void ebz(T.PolyVertex* first, T.PolyVertex* last) => ArrReverse((byte*)first, (byte*)last, 24);
	#endregion

	#region Vertex3DArray (both name sets)
	internal static T.Vertex3DArray* ConstructVertex3DArray(T.Vertex3DArray* mem, uint count) { mem->Block = null; ArrResize(&mem->Block, count, 20); return mem; }
	internal static uint Vertex3DArrayCount(T.Vertex3DArray* a) => (uint)ArrCount(&a->Block);
	internal static T.Vertex3D* Vertex3DArrayAt(T.Vertex3DArray* a, uint i) => (T.Vertex3D*)ArrAt(&a->Block, i, 20);
	internal static void Vertex3DArraySetAt(T.Vertex3DArray* a, uint i, T.Vertex3D* v) => *Vertex3DArrayAt(a, i) = *v;
	internal static T.Vertex3D* Vertex3DArrayFirst(T.Vertex3DArray* a) => (T.Vertex3D*)ArrData(&a->Block);
	internal static T.Vertex3D* Vertex3DArrayLast(T.Vertex3DArray* a) => Vertex3DArrayCount(a) == 0 ? null : Vertex3DArrayAt(a, Vertex3DArrayCount(a) - 1);
	internal static void Vertex3DArrayAdd(T.Vertex3DArray* a, T.Vertex3D* v) => ArrInsert(&a->Block, Vertex3DArrayCount(a), v, 20);
	internal static void Vertex3DArrayInsert(T.Vertex3DArray* a, uint i, T.Vertex3D* v) => ArrInsert(&a->Block, i, v, 20);
	internal static void Vertex3DArrayEraseAt(T.Vertex3DArray* a, uint i) => ArrErase(&a->Block, i, 1, 20);
	internal static void Vertex3DArrayResize(T.Vertex3DArray* a, uint n) => ArrResize(&a->Block, n, 20);
	internal static void Vertex3DArrayClear(T.Vertex3DArray* a) => ArrResize(&a->Block, 0, 20);
	internal static int Vertex3DArrayIndexOf(T.Vertex3DArray* a, T.Vertex3D* v)
	{
		uint n = Vertex3DArrayCount(a);
		T.Vertex3D* d = Vertex3DArrayFirst(a);
		for (int i = 0; i < n; i++) if (d[i].Y == v->Y && d[i].X == v->X && d[i].Z == v->Z) return i;
		return -1;
	}
	internal static bool Vertex3DArrayContains(T.Vertex3DArray* a, T.Vertex3D* v) => Vertex3DArrayIndexOf(a, v) >= 0;
	/// <summary>Removes the element v points at, or else the first element equal to v.</summary>
	internal static bool Vertex3DArrayRemove(T.Vertex3DArray* a, T.Vertex3D* v)
	{
		T.Vertex3D* d = Vertex3DArrayFirst(a);
		long i = v >= d && v < d + Vertex3DArrayCount(a) && ((byte*)v - (byte*)d) % 20 == 0 ? v - d : Vertex3DArrayIndexOf(a, v);
		if (i < 0) return false;
		Vertex3DArrayEraseAt(a, (uint)i);
		return true;
	}
	internal static double Vertex3DArrayPerimeter(T.Vertex3DArray* a) => ChainLength((byte*)Vertex3DArrayFirst(a), (int)Vertex3DArrayCount(a), 20, false);
	internal static double Vertex3DArrayArea(T.Vertex3DArray* a) => Math.Abs(SignedArea((byte*)Vertex3DArrayFirst(a), (int)Vertex3DArrayCount(a), 20));
	internal static T.Vertex2D* Vertex3DArrayCentroid(T.Vertex3DArray* a, T.Vertex2D* mem) => Centroid((byte*)Vertex3DArrayFirst(a), (int)Vertex3DArrayCount(a), 20, mem);

	internal static T.Vertex3D* hkr(T.Vertex3DArray* a, uint i) => Vertex3DArrayAt(a, i);
	internal static void hks(T.Vertex3DArray* a, uint i, T.Vertex3D* v) => Vertex3DArraySetAt(a, i, v);
	internal static uint hkt(T.Vertex3DArray* a) => Vertex3DArrayCount(a);
	internal static T.Vertex3D* hkw(T.Vertex3DArray* a) => Vertex3DArrayLast(a);
	internal static void hky(T.Vertex3DArray* a, T.Vertex3D v) => Vertex3DArrayAdd(a, &v);
	internal static void hkz(T.Vertex3DArray* a, uint i, T.Vertex3D* v) => Vertex3DArrayInsert(a, i, v);
	internal static void hla(T.Vertex3DArray* a, uint i) => Vertex3DArrayEraseAt(a, i);
	internal static void hlb(T.Vertex3DArray* a, uint n) => Vertex3DArrayResize(a, n);
	internal static T.Vertex2D* hlc(T.Vertex3DArray* a, T.Vertex2D* mem) => Vertex3DArrayCentroid(a, mem);
	internal static double hld(T.Vertex3DArray* a) => Vertex3DArrayPerimeter(a);
	internal static double hle(T.Vertex3DArray* a) => Vertex3DArrayArea(a);
	internal static bool hlf(T.Vertex3DArray* a, T.Vertex3D* v) => Vertex3DArrayRemove(a, v);
	internal static int hlg(T.Vertex3DArray* a, T.Vertex3D* v) => Vertex3DArrayIndexOf(a, v);
	internal static bool hlh(T.Vertex3DArray* a, T.Vertex3D* v) => Vertex3DArrayContains(a, v);
	internal static void hli(T.Vertex3DArray* a) => Vertex3DArrayClear(a);
	#endregion

	#region Geometries (native list)
	/// <summary>Constructor of a native list; owns != 0 makes it own its items.</summary>
	internal static BravaZa.GeoCAD.Geometries* grr(BravaZa.GeoCAD.Geometries* mem, int owns = 0) { mem->Block = null; mem->Owns = owns; return mem; }
	/// <summary>Destructor of a native list (frees the pointer block, not the items).</summary>
	internal static void grs(BravaZa.GeoCAD.Geometries* list) => ArrFree(&list->Block);
	#endregion
}

namespace BravaZa.GeoCAD
{
	/// <summary>The IntersectResult bits that the vertex-chain intersection test looks for.</summary>
	[Flags]
	public enum IntersectLine { Outline = 1, LastVertex = 2, FirstVertex = 4, Inline = 8, Vertex = 16, Parallel = 32, Collinear = 64, All = 127 }
}
