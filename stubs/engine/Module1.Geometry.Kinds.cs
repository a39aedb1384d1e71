// Engine stand-in (stubs/engine): creation, copy, destruction, derived data and per-kind functions of the engine's geometry records.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Types;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;

internal static unsafe partial class Module1
{
	static int lastObjectId;

	/// <summary>Size of the record of a geometry kind (0 for kinds this file does not lay out).</summary>
	internal static uint GeometrySize(ObjectType type)
	{
		switch (type)
		{
			case ObjectType.Point: return (uint)sizeof(G.Point3D);
			case ObjectType.Symbol: return (uint)sizeof(G.Symbol3D);
			case ObjectType.Line: return (uint)sizeof(G.Line3D);
			case ObjectType.Polyline: return (uint)sizeof(G.Polyline3D);
			case ObjectType.Polygon: return (uint)sizeof(G.Polygon3D);
			case ObjectType.Curve: return (uint)sizeof(G.Curve3D);
			case ObjectType.Text: return (uint)sizeof(G.Text3D);
			case ObjectType.Arc: return (uint)sizeof(G.Arc3D);
			case ObjectType.Circle: return (uint)sizeof(G.Circle3D);
			case ObjectType.Triangle: return (uint)sizeof(G.Triangle3D);
			case ObjectType.Spiral: return (uint)sizeof(G.Spiral);
			case ObjectType.Collection: return (uint)sizeof(G.GeometryCollection);
			case ObjectType.SmartObject: return (uint)sizeof(G.SmartObject);
			case ObjectType.Block: return (uint)sizeof(G.BlockGeometry);
			default: return 0;
		}
	}

	/// <summary>Creates an empty record of a geometry kind for a layer (not added to it), with its defaults.</summary>
	internal static G.Geometry* GeometryNew(ObjectType type, G.Layer* layer)
	{
		uint size = GeometrySize(type);
		if (size == 0) throw new ArgumentException("no record layout for " + type, nameof(type));
		var g = (G.Geometry*)@new(size);
		g->Type = type;
		g->ObjectId = Interlocked.Increment(ref lastObjectId);
		g->TheLayer = layer;
		g->Index = -1;
		switch (type)
		{
			case ObjectType.Symbol: ((G.Symbol3D*)g)->Height = 1; break;
			case ObjectType.Text:
				var t = (G.Text3D*)g;
				t->Height = 1; t->ScaleWidth = 1; t->ApplicationType = ApplicationPoint.LeftBottom;
				break;
			case ObjectType.Polygon: ((G.Polygon3D*)g)->Filled = 1; break;
			case ObjectType.SmartObject: ((G.SmartObject*)g)->ScaleFactor = 1; break;
			case ObjectType.Block:
				((G.BlockGeometry*)g)->ScaleFactorX = 1; ((G.BlockGeometry*)g)->ScaleFactorY = 1;
				break;
		}
		return g;
	}

	/// <summary>Gives a new record a fresh object id (used by the records other files lay out).</summary>
	internal static int NewObjectId() => Interlocked.Increment(ref lastObjectId);

	/// <summary>The layer's native list of a kind (Layer keeps one 16-byte list per type at 0xCC + type*16).</summary>
	internal static G.Geometries* LayerList(G.Layer* layer, ObjectType type) =>
		layer == null || (int)type < 0 || (int)type > (int)ObjectType.Block ? null : (G.Geometries*)((byte*)layer + 0xCC + (int)type * 16);

	/// <summary>Adds the record to its layer's list of its kind.</summary>
	internal static void GeometryAddToLayer(G.Geometry* g)
	{
		var list = LayerList(g->TheLayer, g->Type);
		if (list != null && !list->Contains(g)) list->Add(g);
	}

	/// <summary>Moves a record to another layer (out of the old layer's list, into the new one's when it was held).</summary>
	internal static void GeometrySetLayer(G.Geometry* g, G.Layer* layer)
	{
		var old = LayerList(g->TheLayer, g->Type);
		bool held = old != null && old->Remove(g);
		g->TheLayer = layer;
		if (held || old == null) GeometryAddToLayer(g);
	}

	#region copy and destroy
	/// <summary>A deep copy: own strings, arrays and parts, a new object id, not selected, free-standing.</summary>
	internal static G.Geometry* GeometryClone(G.Geometry* src)
	{
		if (src == null) return null;
		uint size = GeometrySize(src->Type);
		var g = (G.Geometry*)@new(size);
		Buffer.MemoryCopy(src, g, size, size);
		g->ObjectId = NewObjectId();
		g->DGNHandle = 0;
		g->Flags |= 1;
		g->Command = null;
		FileReferencesCopy(&g->FileReferences, &src->FileReferences);
		switch (src->Type)
		{
			case ObjectType.Point:
				var p = (G.Point3D*)g;
				p->No.Handle = 0; p->Kod.Handle = 0;
				StringCopy(&p->No, &((G.Point3D*)src)->No); StringCopy(&p->Kod, &((G.Point3D*)src)->Kod);
				break;
			case ObjectType.Polyline:
				var pl = (G.Polyline3D*)g;
				ArrCopy(&pl->mArray.Block, &((G.Polyline3D*)src)->mArray.Block, 24);
				pl->mLabel.Handle = 0; StringCopy(&pl->mLabel, &((G.Polyline3D*)src)->mLabel);
				break;
			case ObjectType.Polygon:
				var pg = (G.Polygon3D*)g;
				NativeMethods.LinearRingArray_Copy(&pg->Rings, &((G.Polygon3D*)src)->Rings);
				pg->Text.Handle = 0; pg->Data.Handle = 0;
				StringCopy(&pg->Text, &((G.Polygon3D*)src)->Text); StringCopy(&pg->Data, &((G.Polygon3D*)src)->Data);
				break;
			case ObjectType.Curve:
				ArrCopy(&((G.Curve3D*)g)->Vertices.Block, &((G.Curve3D*)src)->Vertices.Block, 20);
				break;
			case ObjectType.Spiral: ArrCopy(&((G.Spiral*)g)->vert_container.Array.Block, &((G.Spiral*)src)->vert_container.Array.Block, 20); break;
			case ObjectType.Text:
				var t = (G.Text3D*)g;
				t->Text.Handle = 0; t->FontFamily.Handle = 0;
				StringCopy(&t->Text, &((G.Text3D*)src)->Text); StringCopy(&t->FontFamily, &((G.Text3D*)src)->FontFamily);
				break;
			case ObjectType.SmartObject:
				var so = (G.SmartObject*)g;
				long bytes = (byte*)so->Features._Finish - (byte*)so->Features._Start;
				so->Features._Start = so->Features._Finish = null;
				if (bytes > 0)
				{
					so->Features._Start = (G.SmartObjectFeature*)@new((uint)bytes);
					Buffer.MemoryCopy(((G.SmartObject*)src)->Features._Start, so->Features._Start, bytes, bytes);
					so->Features._Finish = (G.SmartObjectFeature*)((byte*)so->Features._Start + bytes);
				}
				break;
			case ObjectType.Collection:
				var c = (G.GeometryCollection*)g;
				var from = &((G.GeometryCollection*)src)->geometries;
				c->geometries.Block = null;
				for (int i = 0; i < from->Count(); i++) c->geometries.Add(GeometryClone(*from->GetGeometry((uint)i)));
				break;
			case ObjectType.Block:
				var b = (G.BlockGeometry*)g;
				b->Parts = default;
				b->Name.Handle = 0; StringCopy(&b->Name, &((G.BlockGeometry*)src)->Name);
				var sp = &((G.BlockGeometry*)src)->Parts;
				for (uint i = 0; i < BravaZa_IntVector_Size(sp); i++) IntVectorPush(&b->Parts, GeometryClone(*(G.Geometry**)BravaZa_IntVector_At(sp, i)));
				break;
		}
		return g;
	}

	/// <summary>Frees a record with everything it owns.</summary>
	internal static void GeometryDelete(G.Geometry* g)
	{
		if (g == null) return;
		dec((std.nj*)&g->FileReferences);
		switch (g->Type)
		{
			case ObjectType.Raster: G.Raster.Delete((G.Raster*)g); return;
			case ObjectType.MapSheet: ((G.MapSheet*)g)->Destroy(); break;
			case ObjectType.Point: DestroyString(&((G.Point3D*)g)->No); DestroyString(&((G.Point3D*)g)->Kod); break;
			case ObjectType.Polyline: ArrFree(&((G.Polyline3D*)g)->mArray.Block); DestroyString(&((G.Polyline3D*)g)->mLabel); break;
			case ObjectType.Polygon:
				NativeMethods.LinearRingArray_Free(&((G.Polygon3D*)g)->Rings);
				DestroyString(&((G.Polygon3D*)g)->Text); DestroyString(&((G.Polygon3D*)g)->Data);
				break;
			case ObjectType.Curve: ArrFree(&((G.Curve3D*)g)->Vertices.Block); break;
			case ObjectType.Spiral: ArrFree(&((G.Spiral*)g)->vert_container.Array.Block); break;
			case ObjectType.Text: DestroyString(&((G.Text3D*)g)->Text); DestroyString(&((G.Text3D*)g)->FontFamily); break;
			case ObjectType.SmartObject:
				if (((G.SmartObject*)g)->Features._Start != null) delete(((G.SmartObject*)g)->Features._Start);
				break;
			case ObjectType.Collection:
				var list = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < list->Count(); i++) GeometryDelete(*list->GetGeometry((uint)i));
				ArrFree(&list->Block);
				break;
			case ObjectType.Block:
				var b = (G.BlockGeometry*)g;
				BlockPartsClear(b);
				if (b->Parts._Myfirst != null) delete(b->Parts._Myfirst);
				DestroyString(&b->Name);
				break;
		}
		delete(g);
	}

	/// <summary>Destructor of a geometry wrapper: a free-standing record (a clone in no list) is freed with it.</summary>
	internal static void GeometryRelease(G.Geometry* g)
	{
		if (g != null && (g->Flags & 1) != 0) GeometryDelete(g);
	}

	/// <summary>Begin and end of a polygon's ring array.</summary>
	internal static T.LinearRing* hjg(T.LinearRingArray* a) => NativeMethods.LinearRingArray_get_DataStart(a);
	internal static T.LinearRing* hjh(T.LinearRingArray* a) => NativeMethods.LinearRingArray_get_DataEnd(a);

	/// <summary>Destructor of a symbol: its name and parts.</summary>
	internal static void fup(G.LineType.Symbol* s)
	{
		DestroyString(&s->Name);
		for (int i = 0; i < s->Parts.Count(); i++) GeometryDelete(*s->Parts.GetGeometry((uint)i));
		grs(&s->Parts);
	}

	/// <summary>Copy-assign of a symbol (own copies of the name and parts).</summary>
	internal static G.LineType.Symbol* gjl(G.LineType.Symbol* dst, G.LineType.Symbol* src)
	{
		if (dst == src) return dst;
		fup(dst);
		StringCopy(&dst->Name, &src->Name);
		for (int i = 0; i < src->Parts.Count(); i++) dst->Parts.Add(GeometryClone(*src->Parts.GetGeometry((uint)i)));
		return dst;
	}

	/// <summary>Destructor of a block definition: its geometries and name.</summary>
	internal static void gud(G.BlockGeometryDef* d)
	{
		for (int i = 0; i < d->Geometries.Count(); i++) GeometryDelete(*d->Geometries.GetGeometry((uint)i));
		grs(&d->Geometries);
		DestroyString(&d->Name);
	}

	internal static Point3D* hse(Point3D* p) => (Point3D*)GeometryClone((G.Geometry*)p);
	internal static G.Arc3D* Clone_handle(G.Arc3D* a) => (G.Arc3D*)GeometryClone((G.Geometry*)a);
	internal static G.Circle3D* Clone_handle(G.Circle3D* a) => (G.Circle3D*)GeometryClone((G.Geometry*)a);
	internal static G.Text3D* Clone_handle(G.Text3D* a) => (G.Text3D*)GeometryClone((G.Geometry*)a);
	internal static G.Triangle3D* Clone_handle(G.Triangle3D* a) => (G.Triangle3D*)GeometryClone((G.Geometry*)a);
	internal static G.SmartObject* SmartObject_Clone(G.SmartObject* a) => (G.SmartObject*)GeometryClone((G.Geometry*)a);
	internal static G.GeometryCollection* GeometryCollection_Clone(G.GeometryCollection* a) => (G.GeometryCollection*)GeometryClone((G.Geometry*)a);
	internal static G.Geometry* ToGeometryPointer(void* handle) => (G.Geometry*)handle;

	/// <summary>Attaches the command that owns the geometry (null detaches).</summary>
	internal static void grf(G.Geometry* g, void* command) => g->Command = command;
	#endregion

	#region file references (std::vector of std::string)
	static std.eg* FileRefAt(std.afn* v, int i) => (std.eg*)(v->Mypnextnode + i * 24);
	internal static int FileReferenceCount(std.afn* v) => (int)((v->Mynextnode - v->Mypnextnode) / 24);
	static sbyte* EgChars(std.eg* s) => s->_Myres < 16 ? s->_Buf : s->_Ptr;
	internal static string FileReferenceAt(std.afn* v, int i) => Marshal.PtrToStringAnsi((IntPtr)EgChars(FileRefAt(v, i)));

	internal static void FileReferenceAdd(std.afn* v, string name)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name ?? "");
		int n = FileReferenceCount(v);
		if (v->Mynextnode == v->_Myend)
		{
			// Capacity doubles here, from at least 4. MSVC's std::vector instead grows to one and
			// a half times its old capacity.
			int cap = Math.Max(4, n * 2);
			var block = (byte*)@new((uint)(cap * 24));
			if (v->Mypnextnode != 0) { Buffer.MemoryCopy((void*)v->Mypnextnode, block, n * 24, n * 24); delete((void*)v->Mypnextnode); }
			v->Mypnextnode = (nint)block; v->Mynextnode = (nint)(block + n * 24); v->_Myend = (nint)(block + cap * 24);
		}
		var s = (std.eg*)v->Mynextnode;
		*s = default;
		sbyte* chars = s->_Buf;
		// A long name gets a capacity of exactly its length here. MSVC's std::string rounds a
		// grown capacity up to one less than a multiple of 16, so a length of 20 gives 31 there.
		if (bytes.Length >= 16) { s->_Ptr = chars = (sbyte*)@new((uint)bytes.Length + 1); s->_Myres = (uint)bytes.Length; }
		else s->_Myres = 15;
		Marshal.Copy(bytes, 0, (IntPtr)chars, bytes.Length);
		s->_Mysize = bytes.Length;
		v->Mynextnode += 24;
	}

	internal static void FileReferenceRemoveAt(std.afn* v, int i)
	{
		int n = FileReferenceCount(v);
		if (i < 0 || i >= n) throw new ArgumentOutOfRangeException("index");
		var s = FileRefAt(v, i);
		if (s->_Myres >= 16) delete(s->_Ptr);
		Buffer.MemoryCopy(s + 1, s, (n - i - 1) * 24, (n - i - 1) * 24);
		v->Mynextnode -= 24;
	}

	/// <summary>Clears a geometry's file reference list and frees its storage.</summary>
	internal static void dec(std.nj* list)
	{
		var v = (std.afn*)list;
		for (int i = 0; i < FileReferenceCount(v); i++) if (FileRefAt(v, i)->_Myres >= 16) delete(FileRefAt(v, i)->_Ptr);
		if (v->Mypnextnode != 0) delete((void*)v->Mypnextnode);
		*v = default;
	}

	static void FileReferencesCopy(std.afn* dst, std.afn* src)
	{
		var names = new string[FileReferenceCount(src)];
		for (int i = 0; i < names.Length; i++) names[i] = FileReferenceAt(src, i);
		*dst = default;
		foreach (var n in names) FileReferenceAdd(dst, n);
	}

	/// <summary>Destructor of a vector: frees its storage.</summary>
	internal static void dow(std.cg* v)
	{
		if (v->_Myfirst != null) delete(v->_Myfirst);
		*v = default;
	}
	#endregion

	#region pointer vectors (std.IntVector holding geometry pointers)
	internal static uint BravaZa_IntVector_Size(std.IntVector* v) => (uint)(((byte*)v->_Mylast - (byte*)v->_Myfirst) / 8);
	internal static int* BravaZa_IntVector_At(std.IntVector* v, uint i)
	{
		if (i >= BravaZa_IntVector_Size(v)) throw new ArgumentOutOfRangeException(nameof(i));
		return (int*)((byte*)v->_Myfirst + i * 8);
	}
	internal static void IntVectorPush(std.IntVector* v, void* item)
	{
		uint n = BravaZa_IntVector_Size(v);
		if (v->_Mylast == v->_Myend)
		{
			uint cap = Math.Max(4u, n * 2);
			var block = (byte*)@new(cap * 8);
			if (v->_Myfirst != null) { Buffer.MemoryCopy(v->_Myfirst, block, n * 8, n * 8); delete(v->_Myfirst); }
			v->_Myfirst = (int*)block; v->_Mylast = (int*)(block + n * 8); v->_Myend = (int*)(block + cap * 8);
		}
		*(void**)v->_Mylast = item;
		v->_Mylast = (int*)((byte*)v->_Mylast + 8);
	}
	#endregion

	#region Point3D
	static readonly BravaZa.String* displayNo = (BravaZa.String*)@new(4);
	/// <summary>Display number: the point number, or "#id" when it has none.</summary>
	internal static sbyte* hsd(Point3D* p)
	{
		if (!gym(&p->No)) return gsl(&p->No);
		StringAssign(displayNo, "#" + p->Base.Id);
		return gsl(displayNo);
	}
	#endregion

	#region Arc3D / Circle3D (angles in grads, bearings clockwise from the X axis)
	internal const double Grad = Math.PI / 200;
	internal static double get_TotalAngle(G.Arc3D* a) => Math.Abs(a->SweepAngle);
	internal static double get_Perimeter(G.Arc3D* a) => a->Radius * Math.Abs(a->SweepAngle) * Grad;
	/// <summary>Arc length of one grad of the arc's circle.</summary>
	internal static double get_Perimeter1Degree(G.Arc3D* a) => a->Radius * Grad;
	internal static WidthDirection.Type get_StrokeDirection(G.Arc3D* a) => a->StrokeDirection;
	internal static void set_StrokeDirection(G.Arc3D* a, WidthDirection.Type d) => a->StrokeDirection = d;
	internal static WidthDirection.Type get_StrokeDirection(G.Circle3D* a) => a->StrokeDirection;
	internal static void set_StrokeDirection(G.Circle3D* a, WidthDirection.Type d) => a->StrokeDirection = d;

	/// <summary>Bearing (grads, 0..400) from c to p.</summary>
	internal static double Bearing(double cy, double cx, double py, double px)
	{
		double a = Math.Atan2(py - cy, px - cx) / Grad;
		return a < 0 ? a + 400 : a;
	}

	/// <summary>
	/// Fits the arc tangent to the lines first-middle and middle-last: the fillet of the arc's radius (or, when the radius
	/// is 0, the one that touches the shorter leg at its end).
	/// </summary>
	internal static void CalculateFor2Tangent_handle(G.Arc3D* a, T.Vertex2D* first, T.Vertex2D* middle, T.Vertex2D* last)
	{
		double d1y = first->Y - middle->Y, d1x = first->X - middle->X, d2y = last->Y - middle->Y, d2x = last->X - middle->X;
		double l1 = Math.Sqrt(d1y * d1y + d1x * d1x), l2 = Math.Sqrt(d2y * d2y + d2x * d2x);
		if (l1 == 0 || l2 == 0) return;
		d1y /= l1; d1x /= l1; d2y /= l2; d2x /= l2;
		double cos = Math.Max(-1, Math.Min(1, d1y * d2y + d1x * d2x)), half = Math.Acos(cos) / 2;
		if (Math.Abs(cos) > 1 - 1e-12) return;
		double r = a->Radius > 0 ? a->Radius : Math.Min(l1, l2) * Math.Tan(half);
		double t = r / Math.Tan(half), c = r / Math.Sin(half);
		double by = d1y + d2y, bx = d1x + d2x, bl = Math.Sqrt(by * by + bx * bx);
		double cy = middle->Y + by / bl * c, cx = middle->X + bx / bl * c;
		double t1y = middle->Y + d1y * t, t1x = middle->X + d1x * t, t2y = middle->Y + d2y * t, t2x = middle->X + d2x * t;
		a->Vertex.Y = cy; a->Vertex.X = cx; a->Radius = r;
		double s = Bearing(cy, cx, t1y, t1x), e = Bearing(cy, cx, t2y, t2x), sweep = e - s;
		if (sweep > 200) sweep -= 400; else if (sweep < -200) sweep += 400;
		a->StartAngle = s; a->SweepAngle = sweep;
	}
	#endregion

	#region Triangle3D
	internal static double get_Area(G.Triangle3D* t) =>
		Math.Abs((t->Second.Y - t->First.Y) * (t->Third.X - t->First.X) - (t->Third.Y - t->First.Y) * (t->Second.X - t->First.X)) / 2;
	internal static double get_SurfaceArea(G.Triangle3D* t)
	{
		double ay = t->Second.Y - t->First.Y, ax = t->Second.X - t->First.X, az = t->Second.Z - t->First.Z;
		double by = t->Third.Y - t->First.Y, bx = t->Third.X - t->First.X, bz = t->Third.Z - t->First.Z;
		double cy = ax * bz - az * bx, cx = az * by - ay * bz, cz = ay * bx - ax * by;
		return Math.Sqrt(cy * cy + cx * cx + cz * cz) / 2;
	}
	internal static double get_Perimeter(G.Triangle3D* t) =>
		Dist(t->First.Y, t->First.X, t->Second.Y, t->Second.X) + Dist(t->Second.Y, t->Second.X, t->Third.Y, t->Third.X) + Dist(t->Third.Y, t->Third.X, t->First.Y, t->First.X);
	/// <summary>Point inside the triangle or within tol of its edges.</summary>
	internal static bool IsCoordIn_handle2(G.Triangle3D* t, T.Vertex2D* p, double tol)
	{
		var v = (T.Vertex3D*)&t->First;
		bool neg = false, pos = false;
		for (int i = 0; i < 3; i++)
		{
			var a = v + i; var b = v + (i + 1) % 3;
			if (SegmentDistance(p->Y, p->X, a->Y, a->X, b->Y, b->X) <= tol) return true;
			double c = (b->Y - a->Y) * (p->X - a->X) - (b->X - a->X) * (p->Y - a->Y);
			if (c < 0) neg = true; else if (c > 0) pos = true;
		}
		return !(neg && pos);
	}
	#endregion

	#region Polygon3D
	internal static T.PolyVertexArray* GetRing(G.Polygon3D* p, uint i) => (T.PolyVertexArray*)NativeMethods.Polygon_get_Ring(p, i);

	/// <summary>A new polygon of a layer with one ring of n vertices; added to the layer when add is set.</summary>
	internal static G.Polygon3D* Polygon3D_new(G.Layer* layer, uint n, bool add)
	{
		var p = (G.Polygon3D*)GeometryNew(ObjectType.Polygon, layer);
		T.LinearRing ring = default;
		ring.State = (int)RingState.Positive;
		ArrInsert(&p->Rings.Block, 0, &ring, 12);
		grv(GetRing(p, 0), n);
		if (add) GeometryAddToLayer((G.Geometry*)p);
		else p->Base.Flags |= 1;
		return p;
	}

	/// <summary>Recomputes the polygon's extent and centroid (the outer rings' area centroid, holes subtracted).</summary>
	internal static void Polygon3D_Update(G.Polygon3D* p)
	{
		p->Extent = EmptyExtent();
		double a = 0, cy = 0, cx = 0;
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++)
		{
			var r = GetRing(p, i);
			int n = (int)grp(r);
			for (int k = 0; k < n; k++) ExtentAdd(&p->Extent, grq(r)[k].Y, grq(r)[k].X);
			double ra = Math.Abs(SignedArea((byte*)grq(r), n, 24));
			if (ra == 0) continue;
			T.Vertex2D c;
			Centroid((byte*)grq(r), n, 24, &c);
			double w = ((T.LinearRing*)r)->State == (int)RingState.Negative ? -ra : ra;
			a += w; cy += c.Y * w; cx += c.X * w;
		}
		if (a != 0) grk(&p->Centroid, cy / a, cx / a);
		else grk(&p->Centroid, (p->Extent.Left + p->Extent.Right) / 2, (p->Extent.Bottom + p->Extent.Top) / 2);
	}
	#endregion

	#region Text3D
	internal static sbyte* get_Text(G.Text3D* t) => gsl(&t->Text);
	/// <summary>Copies the text from UTF-8 characters.</summary>
	internal static void set_Text(G.Text3D* t, void* chars) => StringAssign(&t->Text, (sbyte*)chars);
	internal static float get_Angle(G.Text3D* t) => t->Angle;
	internal static void set_Angle(G.Text3D* t, float v) => t->Angle = v;
	internal static float get_Height(G.Text3D* t) => t->Height;
	internal static void set_Height(G.Text3D* t, float v) => t->Height = v;
	internal static sbyte* get_FontFamily(G.Text3D* t) => gsl(&t->FontFamily);
	internal static void set_FontFamily(G.Text3D* t, sbyte* chars) => StringAssign(&t->FontFamily, chars);
	internal static bool GeoFont_handle(FontStyle* s) => s->GeoFont != 0;
	internal static void set_GeoFont(FontStyle* s, bool v) => s->GeoFont = (byte)(v ? 1 : 0);
	internal static bool get_Bold(FontStyle* s) => s->Bold != 0;
	internal static void set_Bold(FontStyle* s, bool v) => s->Bold = (byte)(v ? 1 : 0);
	internal static bool get_Italic(FontStyle* s) => s->Italic != 0;
	internal static void set_Italic(FontStyle* s, bool v) => s->Italic = (byte)(v ? 1 : 0);
	internal static bool get_Underline(FontStyle* s) => s->Underline != 0;
	internal static void set_Underline(FontStyle* s, bool v) => s->Underline = (byte)(v ? 1 : 0);
	internal static bool get_Strikethrough(FontStyle* s) => s->Strikethrough != 0;
	internal static void set_Strikethrough(FontStyle* s, bool v) => s->Strikethrough = (byte)(v ? 1 : 0);
	internal static bool get_Onlyframe(FontStyle* s) => s->Onlyframe != 0;
	internal static void set_Onlyframe(FontStyle* s, bool v) => s->Onlyframe = (byte)(v ? 1 : 0);
	internal static bool get_Box(FontStyle* s) => s->Box != 0;
	internal static void set_Box(FontStyle* s, bool v) => s->Box = (byte)(v ? 1 : 0);
	internal static bool get_DotDash(FontStyle* s) => s->DotDash != 0;
	internal static void set_DotDash(FontStyle* s, bool v) => s->DotDash = (byte)(v ? 1 : 0);
	internal static T.Vertex2D* get_Frame(T.Frame* f, int i)
	{
		if ((uint)i > 3) throw new ArgumentOutOfRangeException("index");
		return (T.Vertex2D*)f + i;
	}
	internal static double TextHeight_handle(G.Text3D* t) => t->TextHeight;
	internal static double TextWidth_handle(G.Text3D* t) => t->Width;

	/// <summary>Moves the text so that its application point lies at p (the anchor follows).</summary>
	internal static void set_ApplicationPoint(G.Text3D* t, T.Vertex2D* p)
	{
		double dy = p->Y - t->ApplicationPoint.Y, dx = p->X - t->ApplicationPoint.X;
		t->Vertex.Y += dy; t->Vertex.X += dx;
		Update_handle2(t);
	}
	#endregion

	#region LineSegment
	/// <summary>Segment vertex of a polygon ring and the next one.</summary>
	internal static G.LineSegment* hsh(G.LineSegment* mem, G.Polygon3D* polygon, int ring, int vertex)
	{
		*mem = default;
		mem->Parent = (G.Geometry*)polygon;
		mem->RingIndex = ring;
		mem->FirstVertexIndex = vertex;
		if (polygon != null)
		{
			var r = GetRing(polygon, (uint)ring);
			mem->First = (T.Vertex3D*)hme(r, (uint)vertex);
			mem->Last = (T.Vertex3D*)hme(r, (uint)vertex + 1);
		}
		return mem;
	}

	/// <summary>Segment index of a line (0), polyline (vertex index) or triangle (edge 0..2).</summary>
	internal static G.LineSegment* hsh(G.LineSegment* mem, G.Geometry* g, int index)
	{
		*mem = default;
		mem->Parent = g;
		mem->RingIndex = -1;
		mem->FirstVertexIndex = index;
		switch (g->Type)
		{
			case ObjectType.Line:
				if (index != 0) throw new ArgumentOutOfRangeException(nameof(index));
				mem->First = &((G.Line3D*)g)->mPoint1; mem->Last = &((G.Line3D*)g)->mPoint2;
				break;
			case ObjectType.Polyline:
				var a = &((G.Polyline3D*)g)->mArray;
				mem->First = (T.Vertex3D*)hme(a, (uint)index); mem->Last = (T.Vertex3D*)hme(a, (uint)index + 1);
				break;
			case ObjectType.Triangle:
				if ((uint)index > 2) throw new ArgumentOutOfRangeException(nameof(index));
				var v = &((G.Triangle3D*)g)->First;
				mem->First = v + index; mem->Last = v + (index + 1) % 3;
				break;
			case ObjectType.Spiral: mem->First = ((G.Spiral*)g)->vert_container.At(index); mem->Last = ((G.Spiral*)g)->vert_container.At(index + 1); break;
			case ObjectType.MapSheet:
				if ((uint)index > 3) throw new ArgumentOutOfRangeException(nameof(index));
				mem->First = ((G.MapSheet*)g)->GetVertex(index); mem->Last = ((G.MapSheet*)g)->GetVertex(index + 1);
				break;
			default: throw new ArgumentException("no segments in " + g->Type);
		}
		return mem;
	}

	static double Dh(G.LineSegment* s) => Dist(s->First->Y, s->First->X, s->Last->Y, s->Last->X);
	/// <summary>Bearing of the segment (grads).</summary>
	internal static double hsi(G.LineSegment* s) => Bearing(s->First->Y, s->First->X, s->Last->Y, s->Last->X);
	/// <summary>Horizontal length.</summary>
	internal static double gts(G.LineSegment* s) => Dh(s);
	/// <summary>Slope length (3D).</summary>
	internal static double gtt(G.LineSegment* s) { double dz = s->Last->Z - s->First->Z, h = Dh(s); return Math.Sqrt(h * h + dz * dz); }
	/// <summary>Grade: height difference over horizontal length.</summary>
	internal static double gtu(G.LineSegment* s) { double h = Dh(s); return h == 0 ? 0 : (s->Last->Z - s->First->Z) / h; }
	/// <summary>Vertical angle (grads) above the horizontal.</summary>
	internal static double gtv(G.LineSegment* s) => Math.Atan2(s->Last->Z - s->First->Z, Dh(s)) / Grad;

	/// <summary>Sets the horizontal length by moving the end vertex along the segment.</summary>
	internal static void SegmentSetLength(T.Vertex3D* first, T.Vertex3D* last, double length)
	{
		double h = Dist(first->Y, first->X, last->Y, last->X);
		if (h == 0) throw new InvalidOperationException("zero-length segment has no direction");
		last->Y = first->Y + (last->Y - first->Y) * length / h;
		last->X = first->X + (last->X - first->X) * length / h;
	}
	#endregion

	#region SmartObject
	/// <summary>Length of the text held inline in a feature (up to its 12 value bytes).</summary>
	internal static int got_Text(G.SmartObjectFeature* f)
	{
		int n = 0;
		while (n < 12 && ((byte*)f)[n] != 0) n++;
		return n;
	}
	#endregion

	#region Datum
	/// <summary>Map sheet slice (zone) number of the datum: the zone of a 6° projection, or the 3° zone number.</summary>
	internal static int DatumSlice(G.Datum* d) =>
		d->Projection == BravaZa.GeoCAD.Interfaces.ProjectionType.UTM6 ? d->Zone
		: d->Projection == BravaZa.GeoCAD.Interfaces.ProjectionType.TM3 ? d->DOM / 3 : 0;
	#endregion
}
