// Engine stand-in (stubs/engine): the engine's geometry operations: extents, edits (move, scale, rotate, round, mirror), hit tests,
// locations, intersections, cropping, exploding, WKB, polygon clip/offset (Clipper2) and spatial predicates (NetTopologySuite).
// NetTopologySuite and Clipper2 get x = Y (east) and y = X (north).
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using NetTopologySuite.Geometries;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Types;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;
using Nts = NetTopologySuite.Geometries;

internal static unsafe partial class Module1
{
	internal delegate void VertexVisitor(T.Vertex2D* v, float* z);

	#region vertices of a record
	/// <summary>Calls visit for every coordinate a record holds (z is null where the vertex has no own Z).</summary>
	internal static void ForEachVertex(G.Geometry* g, VertexVisitor visit)
	{
		switch (g->Type)
		{
			case ObjectType.Point: case ObjectType.Symbol: case ObjectType.Arc: case ObjectType.Circle: case ObjectType.SmartObject:
				var v = (T.Vertex3D*)((byte*)g + 72);
				visit((T.Vertex2D*)v, &v->Z);
				break;
			case ObjectType.Text:
				var t = (G.Text3D*)g;
				visit((T.Vertex2D*)&t->Vertex, &t->Vertex.Z);
				for (int i = 0; i < 4; i++) visit((T.Vertex2D*)&t->Frame + i, null);
				visit(&t->ApplicationPoint, null);
				break;
			case ObjectType.Line:
				visit((T.Vertex2D*)&((G.Line3D*)g)->mPoint1, &((G.Line3D*)g)->mPoint1.Z);
				visit((T.Vertex2D*)&((G.Line3D*)g)->mPoint2, &((G.Line3D*)g)->mPoint2.Z);
				break;
			case ObjectType.Triangle:
				for (int i = 0; i < 3; i++) visit((T.Vertex2D*)(&((G.Triangle3D*)g)->First + i), &(&((G.Triangle3D*)g)->First + i)->Z);
				break;
			case ObjectType.Polyline:
				var pa = &((G.Polyline3D*)g)->mArray;
				for (uint i = 0; i < grp(pa); i++) visit((T.Vertex2D*)hme(pa, i), &hme(pa, i)->Z);
				break;
			case ObjectType.Polygon:
				var pg = (G.Polygon3D*)g;
				for (uint r = 0; r < NativeMethods.LinearRingArray_get_Count(&pg->Rings); r++)
				{
					var ring = GetRing(pg, r);
					for (uint i = 0; i < grp(ring); i++) visit((T.Vertex2D*)hme(ring, i), &hme(ring, i)->Z);
				}
				break;
			case ObjectType.Curve:
				var ca = &((G.Curve3D*)g)->Vertices;
				for (uint i = 0; i < Vertex3DArrayCount(ca); i++) visit((T.Vertex2D*)Vertex3DArrayAt(ca, i), null);
				break;
			case ObjectType.Spiral:
				var sp = (G.Spiral*)g;
				for (int i = 0; i < sp->vert_container.Size; i++) visit((T.Vertex2D*)sp->vert_container.At(i), &sp->vert_container.At(i)->Z);
				visit((T.Vertex2D*)&sp->StartCoord, &sp->StartCoord.Z);
				visit(&sp->CoordForCalculate, null);
				visit(&sp->CoordForArcCenter, null);
				break;
			case ObjectType.Block:
				var b = (G.BlockGeometry*)g;
				visit((T.Vertex2D*)&b->Vertex, &b->Vertex.Z);
				for (uint i = 0; i < BravaZa_IntVector_Size(&b->Parts); i++) ForEachVertex(*(G.Geometry**)BravaZa_IntVector_At(&b->Parts, i), visit);
				break;
			case ObjectType.Collection:
				var c = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < c->Count(); i++) ForEachVertex(*c->GetGeometry((uint)i), visit);
				break;
			case ObjectType.MapSheet: case ObjectType.Raster: for (int i = 0; i < 5; i++) visit((T.Vertex2D*)((T.Vertex3D*)((byte*)g + 72) + i), &((T.Vertex3D*)((byte*)g + 72) + i)->Z); break;
			default: throw new NotSupportedException("vertices of " + g->Type);
		}
	}
	#endregion

	#region extent
	internal static T.Extent EmptyExtent() => new T.Extent { Bottom = double.PositiveInfinity, Left = double.PositiveInfinity, Top = double.NegativeInfinity, Right = double.NegativeInfinity };
	internal static void ExtentAdd(T.Extent* e, double y, double x)
	{
		if (y < e->Left) e->Left = y;
		if (y > e->Right) e->Right = y;
		if (x < e->Bottom) e->Bottom = x;
		if (x > e->Top) e->Top = x;
	}

	/// <summary>Bounding box of a record (Left/Right on Y, Bottom/Top on X); arcs and circles by their curve.</summary>
	internal static T.Extent GeometryExtent(G.Geometry* g)
	{
		var e = EmptyExtent();
		switch (g->Type)
		{
			case ObjectType.Circle:
				var c = (G.Circle3D*)g;
				ExtentAdd(&e, c->Vertex.Y - c->Radius, c->Vertex.X - c->Radius);
				ExtentAdd(&e, c->Vertex.Y + c->Radius, c->Vertex.X + c->Radius);
				return e;
			case ObjectType.Arc:
				var a = (G.Arc3D*)g;
				foreach (var p in ArcPoints(a, 0)) ExtentAdd(&e, p.Y, p.X);
				for (int k = -4; k <= 8; k++)
					if (AngleWithin(k * 100.0, a->StartAngle, a->SweepAngle))
						ExtentAdd(&e, a->Vertex.Y + a->Radius * Math.Sin(k * 100 * Grad), a->Vertex.X + a->Radius * Math.Cos(k * 100 * Grad));
				return e;
			case ObjectType.Symbol:
				var s = (G.Symbol3D*)g;
				double h = Math.Abs(s->Height) / 2;
				ExtentAdd(&e, s->Vertex.Y - h, s->Vertex.X - h);
				ExtentAdd(&e, s->Vertex.Y + h, s->Vertex.X + h);
				return e;
			case ObjectType.Spiral:
				var sv = &((G.Spiral*)g)->vert_container;
				for (int i = 0; i < sv->Size; i++) ExtentAdd(&e, sv->At(i)->Y, sv->At(i)->X);
				return e;
			case ObjectType.Block:
				var b = (G.BlockGeometry*)g;
				ExtentAdd(&e, b->Vertex.Y, b->Vertex.X);
				for (uint i = 0; i < BravaZa_IntVector_Size(&b->Parts); i++) ExtentJoin(&e, GeometryExtent(*(G.Geometry**)BravaZa_IntVector_At(&b->Parts, i)));
				return e;
			case ObjectType.Collection:
				var gc = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < gc->Count(); i++) ExtentJoin(&e, GeometryExtent(*gc->GetGeometry((uint)i)));
				return e;
		}
		T.Extent* pe = &e;
		ForEachVertex(g, (v, z) => ExtentAdd(pe, v->Y, v->X));
		return e;
	}

	static void ExtentJoin(T.Extent* e, T.Extent part)
	{
		if (part.Left > part.Right) return;
		ExtentAdd(e, part.Left, part.Bottom);
		ExtentAdd(e, part.Right, part.Top);
	}

	static bool AngleWithin(double a, double start, double sweep)
	{
		double d = sweep >= 0 ? a - start : start - a;
		d %= 400; if (d < 0) d += 400;
		return d <= Math.Abs(sweep);
	}
	#endregion

	#region edits
	internal static void GeometryMove(G.Geometry* g, double dy, double dx, float dz)
	{
		ForEachVertex(g, (v, z) => { v->Y += dy; v->X += dx; if (z != null) *z += dz; });
		if (g->Type == ObjectType.Curve) ((G.Curve3D*)g)->Z += dz;
		AfterEdit(g);
	}

	/// <summary>Scales about r; radii, text and symbol heights and block scales follow.</summary>
	internal static void GeometryScale(G.Geometry* g, double ry, double rx, double s)
	{
		ForEachVertex(g, (v, z) => { v->Y = ry + (v->Y - ry) * s; v->X = rx + (v->X - rx) * s; });
		ForEachRecord(g, r =>
		{
			switch (r->Type)
			{
				case ObjectType.Arc: ((G.Arc3D*)r)->Radius *= Math.Abs(s); break;
				case ObjectType.Circle: ((G.Circle3D*)r)->Radius *= Math.Abs(s); break;
				case ObjectType.Text: ((G.Text3D*)r)->Height *= (float)Math.Abs(s); break;
				case ObjectType.Symbol: ((G.Symbol3D*)r)->Height *= (float)Math.Abs(s); break;
				case ObjectType.SmartObject: ((G.SmartObject*)r)->ScaleFactor *= Math.Abs(s); break;
				case ObjectType.Block: ((G.BlockGeometry*)r)->ScaleFactorX *= s; ((G.BlockGeometry*)r)->ScaleFactorY *= s; break;
				case ObjectType.Spiral: ((G.Spiral*)r)->Axis *= Math.Abs(s); ((G.Spiral*)r)->Perimeter *= Math.Abs(s); ((G.Spiral*)r)->OveStart *= Math.Abs(s); break;
			}
		});
		AfterEdit(g);
	}

	/// <summary>Rotates about r by angle grads (clockwise, as bearings grow); angles of arcs, texts, symbols and blocks follow.</summary>
	internal static void GeometryRotate(G.Geometry* g, double ry, double rx, double angle)
	{
		double sin = Math.Sin(angle * Grad), cos = Math.Cos(angle * Grad);
		ForEachVertex(g, (v, z) =>
		{
			double dy = v->Y - ry, dx = v->X - rx;
			v->Y = ry + dy * cos + dx * sin;
			v->X = rx + dx * cos - dy * sin;
		});
		ForEachRecord(g, r =>
		{
			switch (r->Type)
			{
				case ObjectType.Arc: ((G.Arc3D*)r)->StartAngle = NormalGrad(((G.Arc3D*)r)->StartAngle + angle); break;
				case ObjectType.Text: ((G.Text3D*)r)->Angle = (float)NormalGrad(((G.Text3D*)r)->Angle + angle); break;
				case ObjectType.Symbol: ((G.Symbol3D*)r)->Angle = (float)NormalGrad(((G.Symbol3D*)r)->Angle + angle); break;
				case ObjectType.SmartObject: ((G.SmartObject*)r)->Angle = (float)NormalGrad(((G.SmartObject*)r)->Angle + angle); break;
				case ObjectType.Block: ((G.BlockGeometry*)r)->Angle = NormalGrad(((G.BlockGeometry*)r)->Angle + angle); break;
			}
		});
		AfterEdit(g);
	}

	/// <summary>Mirrors across the line a-b; arcs keep their shape (start and sweep mirrored).</summary>
	internal static void GeometryMirror(G.Geometry* g, T.Vertex2D* a, T.Vertex2D* b)
	{
		double ly = b->Y - a->Y, lx = b->X - a->X, l2 = ly * ly + lx * lx;
		if (l2 == 0) throw new ArgumentException("mirror line has no direction");
		double ay = a->Y, ax = a->X, theta = Bearing(a->Y, a->X, b->Y, b->X);
		ForEachVertex(g, (v, z) =>
		{
			double t = ((v->Y - ay) * ly + (v->X - ax) * lx) / l2, py = ay + t * ly, px = ax + t * lx;
			v->Y = 2 * py - v->Y; v->X = 2 * px - v->X;
		});
		ForEachRecord(g, r =>
		{
			switch (r->Type)
			{
				case ObjectType.Arc:
					var arc = (G.Arc3D*)r;
					arc->StartAngle = NormalGrad(2 * theta - arc->StartAngle); arc->SweepAngle = -arc->SweepAngle;
					break;
				case ObjectType.Text: ((G.Text3D*)r)->Angle = (float)NormalGrad(2 * theta - 200 - ((G.Text3D*)r)->Angle); break;
				case ObjectType.Symbol: ((G.Symbol3D*)r)->Angle = (float)NormalGrad(2 * theta - ((G.Symbol3D*)r)->Angle); break;
				case ObjectType.Block: ((G.BlockGeometry*)r)->Angle = NormalGrad(2 * theta - ((G.BlockGeometry*)r)->Angle); break;
				case ObjectType.Spiral: ((G.Spiral*)r)->Sign = ((G.Spiral*)r)->Sign < 0 ? 1 : -1; break;
			}
		});
		AfterEdit(g);
	}

	/// <summary>Rounds Y and X to precision decimals.</summary>
	internal static void GeometryRound(G.Geometry* g, int precision)
	{
		int d = Math.Max(0, Math.Min(15, precision));
		ForEachVertex(g, (v, z) => { v->Y = Math.Round(v->Y, d); v->X = Math.Round(v->X, d); });
		AfterEdit(g);
	}

	static double NormalGrad(double a) { a %= 400; return a < 0 ? a + 400 : a; }

	static void ForEachRecord(G.Geometry* g, RecordVisitor visit)
	{
		visit(g);
		if (g->Type == ObjectType.Block)
			for (uint i = 0; i < BravaZa_IntVector_Size(&((G.BlockGeometry*)g)->Parts); i++) ForEachRecord(*(G.Geometry**)BravaZa_IntVector_At(&((G.BlockGeometry*)g)->Parts, i), visit);
		if (g->Type == ObjectType.Collection)
			for (int i = 0; i < ((G.GeometryCollection*)g)->geometries.Count(); i++) ForEachRecord(*((G.GeometryCollection*)g)->geometries.GetGeometry((uint)i), visit);
	}
	internal delegate void RecordVisitor(G.Geometry* g);

	/// <summary>Keeps cached data (polygon extent and centroid, curve extent) in step after an edit.</summary>
	static void AfterEdit(G.Geometry* g) => ForEachRecord(g, r =>
	{
		if (r->Type == ObjectType.Polygon) Polygon3D_Update((G.Polygon3D*)r);
		else if (r->Type == ObjectType.Curve) ((G.Curve3D*)r)->Extent = GeometryExtent(r);
		else if (r->Type == ObjectType.Raster) ((G.Raster*)r)->FitCorners();
	});

	/// <summary>Recomputes the derived data of a record (polygon extent/centroid, text layout, curve extent, block parts).</summary>
	internal static void GeometryUpdate(G.Geometry* g)
	{
		switch (g->Type)
		{
			case ObjectType.Polygon: Polygon3D_Update((G.Polygon3D*)g); break;
			case ObjectType.Text: Update_handle((G.Text3D*)g); Update_handle2((G.Text3D*)g); break;
			case ObjectType.Curve: ((G.Curve3D*)g)->Extent = GeometryExtent(g); break;
			case ObjectType.Block: UpdateBlock((G.BlockGeometry*)g); break;
			case ObjectType.Collection:
				for (int i = 0; i < ((G.GeometryCollection*)g)->geometries.Count(); i++) GeometryUpdate(*((G.GeometryCollection*)g)->geometries.GetGeometry((uint)i));
				break;
		}
	}
	#endregion

	#region hit test: bits 0-31 vertex index, bits 32-35 set on an edge, bits 36-63 ring index; -1 = no hit
	internal const long OnEdge = 0xF00000000L;
	static long Hit(int ring, int index, bool edge) => ((long)ring << 36) | (edge ? OnEdge : 0) | (uint)index;

	static long ChainHit(byte* d, int n, int stride, double py, double px, double tol, bool onlyVertex, int ring)
	{
		var p = new T.Vertex2D { Y = py, X = px };
		for (int i = 0; i < n; i++) if (Dist(py, px, Yat(d, i, stride), Xat(d, i, stride)) <= tol) return Hit(ring, i, false);
		if (!onlyVertex) { int k = ciz(d, n, stride, &p, tol, 0); if (k >= 0) return Hit(ring, k, true); }
		return -1;
	}

	internal static long SegmentPointOn(T.Vertex3D* a, T.Vertex3D* b, double py, double px, double tol)
	{
		var two = stackalloc T.Vertex3D[2];
		two[0] = *a; two[1] = *b;
		return ChainHit((byte*)two, 2, 20, py, px, tol, false, 0);
	}

	internal static long GeometryPointOn(G.Geometry* g, double py, double px, double tol, bool onlyVertex)
	{
		switch (g->Type)
		{
			case ObjectType.Point: case ObjectType.Symbol: case ObjectType.SmartObject: case ObjectType.Block:
				var v = (T.Vertex3D*)((byte*)g + 72);
				if (Dist(py, px, v->Y, v->X) <= tol) return 0;
				if (g->Type != ObjectType.Block || onlyVertex) return -1;
				var parts = &((G.BlockGeometry*)g)->Parts;
				for (uint i = 0; i < BravaZa_IntVector_Size(parts); i++)
					if (GeometryPointOn(*(G.Geometry**)BravaZa_IntVector_At(parts, i), py, px, tol, false) != -1) return Hit(0, 0, true);
				return -1;
			case ObjectType.Text:
				var t = (G.Text3D*)g;
				if (Dist(py, px, t->Vertex.Y, t->Vertex.X) <= tol) return 0;
				if (onlyVertex) return -1;
				var frame = stackalloc T.PolyVertex[5];
				for (int i = 0; i < 5; i++) { var c = (T.Vertex2D*)&t->Frame + i % 4; frame[i].Y = c->Y; frame[i].X = c->X; }
				var q = new T.Vertex2D { Y = py, X = px };
				return eby(frame, 5, &q) || ChainHit((byte*)frame, 5, 24, py, px, tol, false, 0) != -1 ? Hit(0, 0, true) : -1;
			case ObjectType.Arc: case ObjectType.Circle:
				var cv = (T.Vertex3D*)((byte*)g + 72);
				double r = *(double*)((byte*)g + 92), d = Dist(py, px, cv->Y, cv->X);
				if (d <= tol) return 0;
				if (onlyVertex || Math.Abs(d - r) > tol) return -1;
				if (g->Type == ObjectType.Arc && !AngleWithin(Bearing(cv->Y, cv->X, py, px), ((G.Arc3D*)g)->StartAngle, ((G.Arc3D*)g)->SweepAngle)) return -1;
				return Hit(0, 0, true);
			case ObjectType.Line:
				return ChainHit((byte*)&((G.Line3D*)g)->mPoint1, 2, 20, py, px, tol, onlyVertex, 0);
			case ObjectType.Triangle:
				var tri = stackalloc T.Vertex3D[4];
				for (int i = 0; i < 4; i++) tri[i] = (&((G.Triangle3D*)g)->First)[i % 3];
				return ChainHit((byte*)tri, 4, 20, py, px, tol, onlyVertex, 0);
			case ObjectType.Polyline:
				var pa = &((G.Polyline3D*)g)->mArray;
				return ChainHit((byte*)grq(pa), (int)grp(pa), 24, py, px, tol, onlyVertex, 0);
			case ObjectType.Curve:
				var ca = &((G.Curve3D*)g)->Vertices;
				return ChainHit((byte*)Vertex3DArrayFirst(ca), (int)Vertex3DArrayCount(ca), 20, py, px, tol, onlyVertex, 0);
			case ObjectType.Spiral:
				var sv = &((G.Spiral*)g)->vert_container;
				return ChainHit((byte*)sv->begin(), sv->Size, 20, py, px, tol, onlyVertex, 0);
			case ObjectType.Polygon:
				var pg = (G.Polygon3D*)g;
				for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&pg->Rings); i++)
				{
					var ring = GetRing(pg, i);
					long h = ChainHit((byte*)grq(ring), (int)grp(ring), 24, py, px, tol, onlyVertex, (int)i);
					if (h != -1) return h;
				}
				return -1;
			case ObjectType.Collection:
				var col = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < col->Count(); i++)
					if (GeometryPointOn(*col->GetGeometry((uint)i), py, px, tol, onlyVertex) != -1) return Hit(0, i, false);
				return -1;
			default: throw new NotSupportedException("hit test of " + g->Type);
		}
	}

	/// <summary>Point inside an areal record (polygon, circle, triangle, text frame) or on a linear one.</summary>
	internal static bool GeometryVertexIn(G.Geometry* g, double py, double px)
	{
		var q = new T.Vertex2D { Y = py, X = px };
		switch (g->Type)
		{
			case ObjectType.Polygon: return PolygonContains((G.Polygon3D*)g, &q);
			case ObjectType.Circle: return Dist(py, px, ((G.Circle3D*)g)->Vertex.Y, ((G.Circle3D*)g)->Vertex.X) <= ((G.Circle3D*)g)->Radius;
			case ObjectType.Triangle: return IsCoordIn_handle2((G.Triangle3D*)g, &q, 0);
			default: return GeometryPointOn(g, py, px, 1e-9, false) != -1;
		}
	}

	/// <summary>Inside the outer rings and outside the holes (by winding number).</summary>
	internal static bool PolygonContains(G.Polygon3D* p, T.Vertex2D* q)
	{
		bool inOuter = false;
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++)
		{
			var r = GetRing(p, i);
			if (!eby(grq(r), (int)grp(r), q) && !ClosedRingHas(r, q)) continue;
			if (((T.LinearRing*)r)->State == (int)RingState.Negative) return false;
			inOuter = true;
		}
		return inOuter;
	}

	/// <summary>eby counts stored segments only; an unclosed ring is tested with its closing segment too.</summary>
	static bool ClosedRingHas(T.PolyVertexArray* r, T.Vertex2D* q)
	{
		int n = (int)grp(r);
		if (n < 3 || (grq(r)[0].Y == grq(r)[n - 1].Y && grq(r)[0].X == grq(r)[n - 1].X)) return false;
		var c = stackalloc T.PolyVertex[n + 1];
		Buffer.MemoryCopy(grq(r), c, n * 24, n * 24);
		c[n] = c[0];
		return eby(c, n + 1, q);
	}
	#endregion

	#region NetTopologySuite conversions
	static readonly GeometryFactory Nf = new GeometryFactory(new PrecisionModel(), 0);

	static Coordinate[] Coords(byte* d, int n, int stride, bool hasZ, bool close)
	{
		var list = new List<Coordinate>(n + 1);
		for (int i = 0; i < n; i++)
			list.Add(hasZ ? new CoordinateZ(Yat(d, i, stride), Xat(d, i, stride), *(float*)(d + i * stride + 16)) : new Coordinate(Yat(d, i, stride), Xat(d, i, stride)));
		if (close && n > 0 && !list[0].Equals2D(list[n - 1])) list.Add(list[0].Copy());
		return list.ToArray();
	}

	static Nts.Geometry Line(Coordinate[] c) => c.Length == 1 ? (Nts.Geometry)Nf.CreatePoint(c[0]) : c.Length == 0 ? Nf.CreateLineString() : Nf.CreateLineString(c);

	static List<T.Vertex2D> ArcPoints(G.Arc3D* a, int segments)
	{
		int n = segments > 0 ? segments : Math.Max(2, (int)Math.Ceiling(Math.Abs(a->SweepAngle) / 4));
		var r = new List<T.Vertex2D>(n + 1);
		for (int i = 0; i <= n; i++)
		{
			double b = (a->StartAngle + a->SweepAngle * i / n) * Grad;
			r.Add(new T.Vertex2D { Y = a->Vertex.Y + a->Radius * Math.Sin(b), X = a->Vertex.X + a->Radius * Math.Cos(b) });
		}
		return r;
	}

	/// <summary>Outer rings with their holes (a hole goes to the outer ring that contains it) as NTS polygons.</summary>
	internal static Nts.Geometry PolygonToNts(G.Polygon3D* p)
	{
		var shells = new List<Nts.LinearRing>(); var holes = new List<Nts.LinearRing>();
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++)
		{
			var r = GetRing(p, i);
			var c = Coords((byte*)grq(r), (int)grp(r), 24, true, true);
			if (c.Length < 4) continue;
			(((T.LinearRing*)r)->State == (int)RingState.Negative ? holes : shells).Add(Nf.CreateLinearRing(c));
		}
		var polys = shells.Select(s =>
		{
			var sp = Nf.CreatePolygon(s);
			return Nf.CreatePolygon(s, holes.Where(h => sp.Contains(h.InteriorPoint)).ToArray());
		}).ToArray();
		return polys.Length == 1 ? (Nts.Geometry)polys[0] : Nf.CreateMultiPolygon(polys);
	}

	internal static Nts.Geometry RingToNts(T.LinearRing* r) =>
		Nf.CreatePolygon(Nf.CreateLinearRing(Coords((byte*)grq(&r->Vertices), (int)grp(&r->Vertices), 24, true, true)));

	/// <summary>The record as an NTS geometry: points, lines, polygons (circles, triangles and text frames as areas).</summary>
	internal static Nts.Geometry ToNts(G.Geometry* g)
	{
		switch (g->Type)
		{
			case ObjectType.Point: case ObjectType.Symbol: case ObjectType.SmartObject:
				var v = (T.Vertex3D*)((byte*)g + 72);
				return Nf.CreatePoint(new CoordinateZ(v->Y, v->X, v->Z));
			case ObjectType.Line: return Line(Coords((byte*)&((G.Line3D*)g)->mPoint1, 2, 20, true, false));
			case ObjectType.Polyline: return Line(Coords((byte*)grq(&((G.Polyline3D*)g)->mArray), (int)grp(&((G.Polyline3D*)g)->mArray), 24, true, false));
			case ObjectType.Curve:
				var ca = &((G.Curve3D*)g)->Vertices;
				return Line(Coords((byte*)Vertex3DArrayFirst(ca), (int)Vertex3DArrayCount(ca), 20, false, false));
			case ObjectType.Spiral:
				var sv = &((G.Spiral*)g)->vert_container;
				return Line(Coords((byte*)sv->begin(), sv->Size, 20, true, false));
			case ObjectType.Polygon: return PolygonToNts((G.Polygon3D*)g);
			case ObjectType.Triangle: return Nf.CreatePolygon(Coords((byte*)&((G.Triangle3D*)g)->First, 3, 20, true, true));
			case ObjectType.Arc:
				var a = (G.Arc3D*)g;
				return Nf.CreateLineString(ArcPoints(a, 0).Select(p => new CoordinateZ(p.Y, p.X, a->Vertex.Z)).ToArray());
			case ObjectType.Circle:
				var c = (G.Circle3D*)g;
				return Nf.CreatePoint(new Coordinate(c->Vertex.Y, c->Vertex.X)).Buffer(c->Radius, 64);
			case ObjectType.Text:
				return Nf.CreatePolygon(Coords((byte*)&((G.Text3D*)g)->Frame, 4, 16, false, true));
			case ObjectType.Block:
				var b = (G.BlockGeometry*)g;
				var parts = new List<Nts.Geometry>();
				for (uint i = 0; i < BravaZa_IntVector_Size(&b->Parts); i++) parts.Add(ToNts(*(G.Geometry**)BravaZa_IntVector_At(&b->Parts, i)));
				return parts.Count == 0 ? (Nts.Geometry)Nf.CreatePoint(new CoordinateZ(b->Vertex.Y, b->Vertex.X, b->Vertex.Z)) : Nf.CreateGeometryCollection(parts.ToArray());
			case ObjectType.Collection:
				var col = &((G.GeometryCollection*)g)->geometries;
				var members = new List<Nts.Geometry>();
				for (int i = 0; i < col->Count(); i++) members.Add(ToNts(*col->GetGeometry((uint)i)));
				return Nf.CreateGeometryCollection(members.ToArray());
			default: throw new NotSupportedException("geometry of " + g->Type);
		}
	}

	internal static Nts.Geometry ExtentToNts(double bottom, double left, double top, double right) =>
		Nf.ToGeometry(new Envelope(left, right, bottom, top));

	/// <summary>Where the geometry lies against an area: In (inside), On (on its boundary only), Intersect (partly in and out), Out.</summary>
	internal static GeometryLocation Location(Nts.Geometry geometry, Nts.Geometry area)
	{
		if (!geometry.Intersects(area)) return GeometryLocation.Out;
		if (geometry.Within(area)) return GeometryLocation.In;
		if (area.Boundary.Covers(geometry)) return GeometryLocation.On;
		if (area.Covers(geometry)) return GeometryLocation.In;
		return GeometryLocation.Intersect;
	}

	internal static bool GeometryLocationFor(G.Geometry* g, Nts.Geometry area, GeometryLocation wanted) => (Location(ToNts(g), area) & wanted) != 0;

	/// <summary>hnj: the geometry's location against a polygon matches the wanted flags.</summary>
	internal static bool hnj(G.Geometry* g, G.Polygon3D* polygon, GeometryLocation wanted) => GeometryLocationFor(g, PolygonToNts(polygon), wanted);

	/// <summary>Points where the two geometries' lines meet (or shared points).</summary>
	internal static List<Coordinate> GeometryIntersections(G.Geometry* a, G.Geometry* b)
	{
		Nts.Geometry ga = ToNts(a), gb = ToNts(b);
		Nts.Geometry la = ga.Dimension == Dimension.Surface ? ga.Boundary : ga, lb = gb.Dimension == Dimension.Surface ? gb.Boundary : gb;
		var x = la.Intersection(lb);
		var result = new List<Coordinate>();
		for (int i = 0; i < x.NumGeometries; i++)
		{
			var part = x.GetGeometryN(i);
			if (part is Nts.Point pt) result.Add(pt.Coordinate);
			else foreach (var c in part.Coordinates) if (!result.Any(r => r.Equals2D(c))) result.Add(c);
		}
		return result;
	}
	#endregion

	#region WKB and buffer
	/// <summary>OGC WKB (little endian, with Z), x = Y and y = X; arcs and circles as their curves.</summary>
	internal static byte[] GeometryToWkb(G.Geometry* g)
	{
		var geometry = g->Type == ObjectType.Circle ? ((Nts.Polygon)ToNts(g)).ExteriorRing : ToNts(g);
		return new NetTopologySuite.IO.WKBWriter(NetTopologySuite.IO.ByteOrder.LittleEndian, false, true).Write(geometry);
	}

	/// <summary>The engine's byte image of the record.</summary>
	internal static byte[] GeometryToBuffer(G.Geometry* g)
	{
		var bytes = new byte[GeometrySize(g->Type)];
		System.Runtime.InteropServices.Marshal.Copy((IntPtr)g, bytes, 0, bytes.Length);
		return bytes;
	}
	#endregion

	#region Clipper2
	static PathD ToPath(byte* d, int n, int stride)
	{
		var p = new PathD(n);
		for (int i = 0; i < n; i++) p.Add(new PointD(Yat(d, i, stride), Xat(d, i, stride)));
		return p;
	}

	internal static PathsD PolygonPaths(G.Polygon3D* p)
	{
		var paths = new PathsD();
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++)
		{
			var r = GetRing(p, i);
			var path = ToPath((byte*)grq(r), (int)grp(r), 24);
			if ((Clipper.Area(path) < 0) != (((T.LinearRing*)r)->State == (int)RingState.Negative)) path.Reverse();
			paths.Add(path);
		}
		return paths;
	}

	internal static PathsD RingPaths(T.LinearRing* r) => new PathsD { ToPath((byte*)grq(&r->Vertices), (int)grp(&r->Vertices), 24) };

	/// <summary>Decimal places for a tolerance (Clipper2 works on a grid of that size).</summary>
	static int Precision(double tol) => tol <= 0 ? 8 : Math.Max(0, Math.Min(8, (int)Math.Ceiling(-Math.Log10(tol))));

	static Clipper2Lib.ClipType ToClipType(int op) => op == 0 ? Clipper2Lib.ClipType.Difference : op == 1 ? Clipper2Lib.ClipType.Intersection : op == 2 ? Clipper2Lib.ClipType.Xor : Clipper2Lib.ClipType.Union;

	/// <summary>Fills one ring from a path: closed (first vertex repeated), outer rings clockwise, holes counter-clockwise, Z = z
	/// (Clipper2 gives outer paths counter-clockwise and holes clockwise, so every path is reversed).</summary>
	internal static void RingFromPath(T.LinearRing* ring, PathD path, float z)
	{
		bool hole = Clipper.Area(path) < 0;
		ring->State = (int)(hole ? RingState.Negative : RingState.Positive);
		ArrResize(&ring->Vertices.Block, (uint)path.Count + 1, 24);
		var d = grq(&ring->Vertices);
		for (int i = 0; i < path.Count; i++)
		{
			var pt = path[path.Count - 1 - i];
			d[i].Y = pt.x; d[i].X = pt.y; d[i].Z = z;
		}
		d[path.Count] = d[0];
	}

	/// <summary>A new polygon record (same layer and style as src, not in a list) from Clipper paths; null when empty.</summary>
	internal static G.Polygon3D* PolygonFromPaths(G.Geometry* src, PathsD paths, float z)
	{
		paths = new PathsD(paths.Where(p => p.Count >= 3 && Math.Abs(Clipper.Area(p)) > 0));
		if (paths.Count == 0) return null;
		var p = (G.Polygon3D*)GeometryNew(ObjectType.Polygon, src == null ? null : src->TheLayer);
		if (src != null) { p->Base.StyleColor = src->StyleColor; p->Base.StyleFile = src->StyleFile; p->Base.StyleIndex = src->StyleIndex; p->Base.StyleSize = src->StyleSize; }
		p->Base.Flags |= 1;
		p->Elevation = z;
		foreach (var path in paths.OrderByDescending(q => Clipper.Area(q)))
		{
			T.LinearRing ring = default;
			RingFromPath(&ring, path, z);
			ArrInsert(&p->Rings.Block, NativeMethods.LinearRingArray_get_Count(&p->Rings), &ring, 12);
		}
		Polygon3D_Update(p);
		return p;
	}

	internal static PathsD Clip(PathsD subject, PathsD clip, int op, double tol) =>
		Clipper.BooleanOp(ToClipType(op), subject, clip, FillRule.EvenOdd, Precision(tol));

	static Clipper2Lib.JoinType ToJoin(int j) => j == 1 ? Clipper2Lib.JoinType.Round : j == 2 ? Clipper2Lib.JoinType.Miter : Clipper2Lib.JoinType.Square;
	static Clipper2Lib.EndType ToEnd(int e) => e == 0 ? Clipper2Lib.EndType.Polygon : e == 1 ? Clipper2Lib.EndType.Joined : e == 2 ? Clipper2Lib.EndType.Butt : e == 3 ? Clipper2Lib.EndType.Square : Clipper2Lib.EndType.Round;

	internal static PathsD Offset(PathsD paths, double delta, int join, int end) =>
		Clipper.InflatePaths(paths, delta, ToJoin(join), ToEnd(end), 2.0, 8);
	#endregion
	#region crop and explode
	/// <summary>A new record of a kind with the layer and style of src (free-standing until it goes into a list).</summary>
	static G.Geometry* NewLike(G.Geometry* src, ObjectType type)
	{
		var g = GeometryNew(type, src->TheLayer);
		g->StyleColor = src->StyleColor; g->StyleFile = src->StyleFile; g->StyleIndex = src->StyleIndex; g->StyleSize = src->StyleSize;
		g->Flags |= 1;
		return g;
	}

	static G.Geometry* NewPolyline(G.Geometry* src, IList<T.Vertex3D> pts)
	{
		var p = (G.Polyline3D*)NewLike(src, ObjectType.Polyline);
		hmm(&p->mArray, (uint)pts.Count);
		for (int i = 0; i < pts.Count; i++) { var v = hme(&p->mArray, (uint)i); v->Y = pts[i].Y; v->X = pts[i].X; v->Z = pts[i].Z; }
		return (G.Geometry*)p;
	}

	static G.Geometry* NewLine(G.Geometry* src, T.Vertex3D a, T.Vertex3D b)
	{
		var l = (G.Line3D*)NewLike(src, ObjectType.Line);
		l->mPoint1 = a; l->mPoint2 = b;
		return (G.Geometry*)l;
	}

	static List<T.Vertex3D> Chain(byte* d, int n, int stride, float z, bool ownZ)
	{
		var list = new List<T.Vertex3D>(n);
		for (int i = 0; i < n; i++) list.Add(new T.Vertex3D { Y = Yat(d, i, stride), X = Xat(d, i, stride), Z = ownZ ? *(float*)(d + i * stride + 16) : z });
		return list;
	}

	/// <summary>The vertex chain of a linear record (arcs and circles divided by the method: 0 = value segments, else segments of at most value long).</summary>
	static List<T.Vertex3D> LinearChain(G.Geometry* g, int method, double value)
	{
		switch (g->Type)
		{
			case ObjectType.Line: return Chain((byte*)&((G.Line3D*)g)->mPoint1, 2, 20, 0, true);
			case ObjectType.Polyline: return Chain((byte*)grq(&((G.Polyline3D*)g)->mArray), (int)grp(&((G.Polyline3D*)g)->mArray), 24, 0, true);
			case ObjectType.Curve:
				var c = (G.Curve3D*)g;
				return Chain((byte*)Vertex3DArrayFirst(&c->Vertices), (int)Vertex3DArrayCount(&c->Vertices), 20, c->Z, false);
			case ObjectType.Arc: case ObjectType.Circle:
				G.Arc3D arc = default;
				if (g->Type == ObjectType.Arc) arc = *(G.Arc3D*)g;
				else { arc.Vertex = ((G.Circle3D*)g)->Vertex; arc.Radius = ((G.Circle3D*)g)->Radius; arc.SweepAngle = 400; }
				double length = arc.Radius * Math.Abs(arc.SweepAngle) * Grad;
				int n = method == 0 ? Math.Max(1, (int)value) : value > 0 ? Math.Max(1, (int)Math.Ceiling(length / value)) : 32;
				float az = arc.Vertex.Z;
				return ArcPoints(&arc, n).Select(p => new T.Vertex3D { Y = p.Y, X = p.X, Z = az }).ToList();
			default: return null;
		}
	}

	static float ZAt(List<T.Vertex3D> chain, double y, double x)
	{
		for (int i = 0; i + 1 < chain.Count; i++)
		{
			T.Vertex3D a = chain[i], b = chain[i + 1];
			if (SegmentDistance(y, x, a.Y, a.X, b.Y, b.X) > 1e-6) continue;
			double l = Dist(a.Y, a.X, b.Y, b.X), t = l == 0 ? 0 : Dist(a.Y, a.X, y, x) / l;
			return (float)(a.Z + (b.Z - a.Z) * t);
		}
		return chain.Count > 0 ? chain[0].Z : 0;
	}

	/// <summary>Adds to list the parts of the record inside the ring: clipped areas as polygons, clipped lines as lines/polylines, inside points as copies.</summary>
	internal static void GeometryCropByRing(G.Geometry* g, T.LinearRing* ring, G.Geometries* list)
	{
		var clip = RingPaths(ring);
		switch (g->Type)
		{
			case ObjectType.Polygon: case ObjectType.Triangle: case ObjectType.Circle:
				PathsD subject;
				float z;
				if (g->Type == ObjectType.Polygon) { subject = PolygonPaths((G.Polygon3D*)g); z = ((G.Polygon3D*)g)->Elevation; }
				else
				{
					var chain = g->Type == ObjectType.Triangle ? Chain((byte*)&((G.Triangle3D*)g)->First, 3, 20, 0, true) : LinearChain(g, 1, ((G.Circle3D*)g)->Radius * 0.05);
					subject = new PathsD { new PathD(chain.Select(v => new PointD(v.Y, v.X))) };
					z = chain[0].Z;
				}
				var pg = PolygonFromPaths(g, Clip(subject, clip, 1, 1e-8), z);
				if (pg != null) list->Add((G.Geometry*)pg);
				break;
			case ObjectType.Line: case ObjectType.Polyline: case ObjectType.Curve: case ObjectType.Arc:
				var src = LinearChain(g, 1, g->Type == ObjectType.Arc ? ((G.Arc3D*)g)->Radius * 0.05 : 0);
				var cd = new ClipperD(8);
				cd.AddOpenSubject(new PathD(src.Select(v => new PointD(v.Y, v.X))));
				cd.AddClip(clip);
				PathsD closed = new PathsD(), open = new PathsD();
				cd.Execute(Clipper2Lib.ClipType.Intersection, FillRule.EvenOdd, closed, open);
				foreach (var path in open)
				{
					var pts = path.Select(p => new T.Vertex3D { Y = p.x, X = p.y, Z = ZAt(src, p.x, p.y) }).ToList();
					list->Add(g->Type == ObjectType.Line && pts.Count == 2 ? NewLine(g, pts[0], pts[1]) : NewPolyline(g, pts));
				}
				break;
			case ObjectType.Collection:
				var members = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < members->Count(); i++) GeometryCropByRing(*members->GetGeometry((uint)i), ring, list);
				break;
			default:
				var v0 = (T.Vertex2D*)((byte*)g + 72);
				if (eby(grq(&ring->Vertices), (int)grp(&ring->Vertices), v0) || ClosedRingHas(&ring->Vertices, v0)) list->Add(GeometryClone(g));
				break;
		}
	}

	/// <summary>The primitives a record breaks into (null when it is a primitive itself).</summary>
	static List<IntPtr> ExplodeOnce(G.Geometry* g, int method, double value, bool text2GeoFont)
	{
		var r = new List<IntPtr>();
		switch (g->Type)
		{
			case ObjectType.Polyline:
				var chain = LinearChain(g, 0, 0);
				for (int i = 0; i + 1 < chain.Count; i++) r.Add((IntPtr)NewLine(g, chain[i], chain[i + 1]));
				break;
			case ObjectType.Triangle:
				var t = &((G.Triangle3D*)g)->First;
				for (int i = 0; i < 3; i++) r.Add((IntPtr)NewLine(g, t[i], t[(i + 1) % 3]));
				break;
			case ObjectType.Polygon:
				var pg = (G.Polygon3D*)g;
				for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&pg->Rings); i++)
				{
					var ring = GetRing(pg, i);
					r.Add((IntPtr)NewPolyline(g, Chain((byte*)grq(ring), (int)grp(ring), 24, 0, true)));
				}
				break;
			case ObjectType.Curve: case ObjectType.Arc: case ObjectType.Circle:
				r.Add((IntPtr)NewPolyline(g, LinearChain(g, method, value)));
				break;
			case ObjectType.Text:
				if (!text2GeoFont) return null;
				float z = ((G.Text3D*)g)->Vertex.Z;
				foreach (var outline in TextOutlines((G.Text3D*)g))
					r.Add((IntPtr)NewPolyline(g, outline.Select(v => new T.Vertex3D { Y = v.Y, X = v.X, Z = z }).ToList()));
				break;
			case ObjectType.Block:
				var parts = &((G.BlockGeometry*)g)->Parts;
				for (uint i = 0; i < BravaZa_IntVector_Size(parts); i++) r.Add((IntPtr)GeometryClone(*(G.Geometry**)BravaZa_IntVector_At(parts, i)));
				break;
			case ObjectType.Collection:
				var members = &((G.GeometryCollection*)g)->geometries;
				for (int i = 0; i < members->Count(); i++) r.Add((IntPtr)GeometryClone(*members->GetGeometry((uint)i)));
				break;
			default: return null;
		}
		return r;
	}

	/// <summary>Breaks the record into primitives put into list (exploded further while explodeAgain; added to the layer on request).</summary>
	internal static bool GeometryExplode(G.Geometry* g, G.Geometries* list, int method, double value, bool text2GeoFont, bool explodeAgain, bool addToLayer)
	{
		var parts = ExplodeOnce(g, method, value, text2GeoFont);
		if (parts == null) return false;
		foreach (var p in parts)
		{
			var part = (G.Geometry*)p;
			if (explodeAgain && GeometryExplode(part, list, method, value, text2GeoFont, true, addToLayer)) { GeometryDelete(part); continue; }
			list->Add(part);
			if (addToLayer) GeometryAddToLayer(part);
		}
		return parts.Count > 0;
	}
	#endregion
}
