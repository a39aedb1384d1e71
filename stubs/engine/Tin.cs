// Engine stand-in (stubs/engine): terrain tools of TriangulationOpNew (Delaunay with heights, conforming to break lines, Voronoi, footprint, prismatic cut/fill, input analysis) on NetTopologySuite.
// NTS coordinates are (x = Y east, y = X north, z = height), as in the engine's other NTS conversions.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.Index.Strtree;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Triangulate;
using BravaZa.GeoCAD.Modules.Halihazir.Delaunay;
using BravaZa.GeoCAD.Modules.Halihazir.Triangle;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;
using Nts = NetTopologySuite.Geometries;
using ObjectType = BravaZa.GeoCAD.Types.ObjectType;

internal static unsafe partial class Module1
{
	#region input
	static List<nint> ListItems(G.Geometries* list)
	{
		var r = new List<nint>();
		int n = list == null ? 0 : list->Count();
		for (int i = 0; i < n; i++) r.Add((nint)(*list->GetGeometry((uint)i)));
		return r;
	}

	/// <summary>Every vertex of the geometries (with its height), and their linear parts as break lines.</summary>
	static List<Coordinate> TinPoints(G.Geometries* list, List<LineString> lines)
	{
		var pts = new List<Coordinate>();
		foreach (nint item in ListItems(list))
		{
			var g = (G.Geometry*)item;
			if (g == null) continue;
			var geom = ToNts(g);
			float z = g->Type == ObjectType.Curve ? ((G.Curve3D*)g)->Z : 0;
			foreach (var c in geom.Coordinates) pts.Add(new CoordinateZ(c.X, c.Y, double.IsNaN(c.Z) ? z : c.Z));
			if (lines != null && (g->Type == ObjectType.Line || g->Type == ObjectType.Polyline) && geom is LineString ls && ls.NumPoints > 1) lines.Add(ls);
		}
		return pts;
	}

	static bool InZ(Coordinate c, float minZ, float maxZ) => minZ >= maxZ || c.Z >= minZ && c.Z <= maxZ;

	static Polygon TriangleToNts(G.Triangle3D* t) => Nf.CreatePolygon(new Coordinate[] {
		new CoordinateZ(t->First.Y, t->First.X, t->First.Z), new CoordinateZ(t->Second.Y, t->Second.X, t->Second.Z),
		new CoordinateZ(t->Third.Y, t->Third.X, t->Third.Z), new CoordinateZ(t->First.Y, t->First.X, t->First.Z) });

	static List<Polygon> TinTriangles(G.Geometries* list) =>
		ListItems(list).Where(p => p != 0 && ((G.Geometry*)p)->Type == ObjectType.Triangle).Select(p => TriangleToNts((G.Triangle3D*)p)).ToList();
	#endregion

	#region output
	static T.Vertex3D V3(Coordinate c) => new T.Vertex3D { Y = c.X, X = c.Y, Z = (float)(double.IsNaN(c.Z) ? 0 : c.Z) };

	/// <summary>A triangle record: in layer (and its list), or free-standing when layer is null.</summary>
	static G.Triangle3D* NewTriangle(G.Layer* layer, Coordinate a, Coordinate b, Coordinate c)
	{
		var t = layer != null ? BravaZa.GeoCAD.Models.HostApplication.geoTriangle3D_CreateInLayer(layer, 1) : (G.Triangle3D*)GeometryNew(ObjectType.Triangle, null);
		if (layer == null) t->Base.Flags |= 1;
		t->First = V3(a); t->Second = V3(b); t->Third = V3(c);
		return t;
	}

	/// <summary>A free-standing polygon record from NTS polygons: outer rings clockwise, holes counter-clockwise.</summary>
	static G.Polygon3D* PolygonFromNts(Nts.Geometry geom)
	{
		var p = (G.Polygon3D*)GeometryNew(ObjectType.Polygon, null);
		p->Base.Flags |= 1;
		for (int i = 0; i < geom.NumGeometries; i++)
		{
			if (!(geom.GetGeometryN(i) is Polygon poly) || poly.IsEmpty) continue;
			AddRing(p, poly.Shell, false);
			foreach (var h in poly.Holes) AddRing(p, h, true);
		}
		return p;
	}

	static void AddRing(G.Polygon3D* p, Nts.LinearRing ring, bool hole)
	{
		var c = ring.Coordinates;
		bool ccw = NetTopologySuite.Algorithm.Orientation.IsCCW(c);
		T.LinearRing r = default;
		r.State = (int)(hole ? T.RingState.Negative : T.RingState.Positive);
		ArrResize(&r.Vertices.Block, (uint)c.Length, 24);
		var d = grq(&r.Vertices);
		for (int i = 0; i < c.Length; i++)
		{
			var q = c[ccw != hole ? c.Length - 1 - i : i];
			d[i].Y = q.X; d[i].X = q.Y; d[i].Z = (float)(double.IsNaN(q.Z) ? 0 : q.Z);
		}
		ArrInsert(&p->Rings.Block, (uint)ArrCount(&p->Rings.Block), &r, sizeof(T.LinearRing));
	}
	#endregion

	#region Delaunay
	/// <summary>Height of a point that the conforming triangulation inserted: from the break line it lies on, else from the nearest site.</summary>
	static double SteinerZ(Coordinate c, List<LineString> lines, List<Coordinate> sites)
	{
		foreach (var l in lines)
			for (int i = 0; i + 1 < l.NumPoints; i++)
			{
				Coordinate a = l.GetCoordinateN(i), b = l.GetCoordinateN(i + 1);
				double len = a.Distance(b);
				if (len > 0 && NetTopologySuite.Algorithm.DistanceComputer.PointToSegment(c, a, b) <= 1e-7 * Math.Max(1, len))
					return a.Z + (b.Z - a.Z) * Math.Min(1, a.Distance(c) / len);
			}
		return sites.OrderBy(s => s.Distance(c)).Select(s => s.Z).FirstOrDefault();
	}

	static Nts.Geometry Triangulate(List<Coordinate> sites, List<LineString> constraints, double tolerance)
	{
		var mp = Nf.CreateMultiPointFromCoords(sites.ToArray());
		if (constraints != null && constraints.Count > 0)
		{
			var b = new ConformingDelaunayTriangulationBuilder { Tolerance = tolerance };
			b.SetSites(mp);
			b.Constraints = Nf.CreateMultiLineString(constraints.ToArray());
			var tris = b.GetTriangles(Nf);
			return Nf.CreateGeometryCollection(Enumerable.Range(0, tris.NumGeometries).Select(i => (Nts.Geometry)Nf.CreatePolygon(tris.GetGeometryN(i).Coordinates
				.Select(c => (Coordinate)new CoordinateZ(c.X, c.Y, double.IsNaN(c.Z) ? SteinerZ(c, constraints, sites) : c.Z)).ToArray())).ToArray());
		}
		var d = new DelaunayTriangulationBuilder { Tolerance = tolerance };
		d.SetSites(mp);
		return d.GetTriangles(Nf);
	}

	static IEnumerable<double> Edges(Polygon t)
	{
		var c = t.Coordinates;
		for (int i = 0; i < 3; i++) yield return c[i].Distance(c[i + 1]);
	}

	/// <summary>
	/// Delaunay triangulation of the heights in geoms (within minZ..maxZ when minZ &lt; maxZ), conforming to the
	/// break lines (linear geometries of geoms and the parameter's break lines) when asked. Points nearer than minEdge
	/// merge (useMinEdge); triangles longer than maxEdge, with an edge below minEdge (deleteMinEdge), or whose
	/// shortest edge climbs more than maxShortEdgeDz are rejected; only triangles inside the outers and outside
	/// the holes are kept. Kept triangles go to the duz layer, rejected ones to the bzk layer.
	/// </summary>
	internal static void hrx(TriangulationOpNew* op, G.Geometries* geoms, TriangulationParamNew* prm)
	{
		var lines = new List<LineString>();
		var sites = TinPoints(geoms, lines).Where(c => InZ(c, prm->_minZ, prm->_maxZ)).ToList();
		for (nint* l = prm->_allBreakLines._Myfirst; l < prm->_allBreakLines._Mylast; l++)
			if (*l != 0 && ToNts((G.Geometry*)*l) is LineString ls) { lines.Add(ls); sites.AddRange(ls.Coordinates); }
		if (sites.Count < 3) return;
		var outers = new List<IPreparedGeometry>();
		var holes = new List<IPreparedGeometry>();
		for (nint* p = prm->_allOuters._Myfirst; p < prm->_allOuters._Mylast; p++) if (*p != 0) outers.Add(PreparedGeometryFactory.Prepare(PolygonToNts((G.Polygon3D*)*p)));
		for (nint* p = prm->_allHoles._Myfirst; p < prm->_allHoles._Mylast; p++) if (*p != 0) holes.Add(PreparedGeometryFactory.Prepare(PolygonToNts((G.Polygon3D*)*p)));
		var tris = Triangulate(sites, prm->_conformToEdges ? lines : null, prm->_useMinEdge ? prm->_minEdge : 0);
		for (int i = 0; i < tris.NumGeometries; i++)
		{
			var t = (Polygon)tris.GetGeometryN(i);
			var centre = t.Centroid;
			if (outers.Count > 0 && !outers.Any(o => o.Contains(centre)) || holes.Any(h => h.Contains(centre))) continue;
			var e = Edges(t).ToArray();
			var c = t.Coordinates;
			int shortest = Array.IndexOf(e, e.Min());
			bool reject = prm->_useMaxEdge && e.Max() > prm->_maxEdge || prm->_deleteMinEdge && e.Min() < prm->_minEdge
				|| prm->_maxShortEdgeDz > 0 && Math.Abs(c[shortest + 1].Z - c[shortest].Z) > prm->_maxShortEdgeDz;
			var layer = reject ? prm->_bzkLayer : prm->_duzLayer;
			if (layer != null) NewTriangle(layer, c[0], c[1], c[2]);
		}
	}

	/// <summary>Statistics of TIN input: points (within minZ..maxZ), distinct points, heights and, unless onlyCalcZ, triangle count and edge lengths.</summary>
	internal static TinAnalyzeStats* hry(TriangulationOpNew* op, G.Geometries* geoms, float minZ, float maxZ, bool onlyCalcZ)
	{
		var s = (TinAnalyzeStats*)@new((uint)sizeof(TinAnalyzeStats));
		var raw = TinPoints(geoms, null);
		var pts = raw.Where(c => InZ(c, minZ, maxZ)).ToList();
		s->rawPointCount = raw.Count;
		s->dedupPointCount = pts.Select(c => (c.X, c.Y)).Distinct().Count();
		if (pts.Count == 0) return s;
		s->hasData = 1;
		s->minZ = (float)pts.Min(c => c.Z);
		s->maxZ = (float)pts.Max(c => c.Z);
		if (onlyCalcZ || s->dedupPointCount < 3) return s;
		var tris = Triangulate(pts, null, 0);
		var edges = new Dictionary<(double, double, double, double), double>();
		for (int i = 0; i < tris.NumGeometries; i++)
		{
			var c = tris.GetGeometryN(i).Coordinates;
			for (int k = 0; k < 3; k++)
			{
				Coordinate a = c[k], b = c[k + 1];
				var key = a.CompareTo(b) < 0 ? (a.X, a.Y, b.X, b.Y) : (b.X, b.Y, a.X, a.Y);
				edges[key] = a.Distance(b);
			}
		}
		s->triangleCount = tris.NumGeometries;
		if (edges.Count == 0) return s;
		s->minEdge = edges.Values.Min();
		s->maxEdge = edges.Values.Max();
		s->avgEdge = edges.Values.Average();
		return s;
	}

	/// <summary>Self-check of the triangulation: the four corners of a unit square give two triangles of total area 1.</summary>
	internal static void gvo()
	{
		var sq = new List<Coordinate> { new CoordinateZ(0, 0, 1), new CoordinateZ(1, 0, 2), new CoordinateZ(1, 1, 3), new CoordinateZ(0, 1, 4) };
		var t = Triangulate(sq, null, 0);
		if (t.NumGeometries != 2 || Math.Abs(t.Area - 1) > 1e-12) throw new InvalidOperationException("Triangulation self-check failed.");
	}
	#endregion

	#region Voronoi and footprint
	/// <summary>
	/// Voronoi edges of the points of geoms (within minZ..maxZ) as lines in the Voronoi layer, clipped to the clip
	/// polygon, else (useBBoxIfNoOuter) to the points' box grown by BBoxExpandRatio. Edges shorter than
	/// √MinSegmentLengthSq are dropped, shared edges are written once (Eps), and without IncludeHullRays the edges
	/// of unbounded cells that run into the clip border are dropped.
	/// </summary>
	internal static void hrw(TriangulationOpNew* op, G.Geometries* geoms, BravaZa.GeoCAD.Modules.Halihazir.Triangle.VoronoiParam* prm)
	{
		var sites = TinPoints(geoms, null).Where(c => InZ(c, prm->_minZ, prm->_maxZ)).ToList();
		if (sites.Count < 2 || prm->_voronoiLayer == null) return;
		var env = new Envelope();
		foreach (var c in sites) env.ExpandToInclude(c);
		Nts.Geometry clip = prm->_polyClip != null ? PolygonToNts(prm->_polyClip) : null;
		var box = new Envelope(env);
		box.ExpandBy(Math.Max(env.Width, env.Height) * Math.Max(0, prm->_bboxExpandRatio) + 1e-9);
		if (clip == null && prm->_useBBoxIfNoOuter) clip = Nf.ToGeometry(box);
		var vb = new VoronoiDiagramBuilder { Tolerance = prm->_eps };
		vb.SetSites(sites);
		var clipEnv = new Envelope(box);
		if (clip != null) clipEnv.ExpandToInclude(clip.EnvelopeInternal);
		vb.ClipEnvelope = clipEnv;
		var cells = vb.GetDiagram(Nf);
		var border = (clip ?? Nf.ToGeometry(box)).Boundary;
		var seen = new HashSet<(long, long, long, long)>();
		double q = prm->_eps > 0 ? prm->_eps : 1e-9;
		for (int i = 0; i < cells.NumGeometries; i++)
		{
			var cell = clip != null ? cells.GetGeometryN(i).Intersection(clip) : cells.GetGeometryN(i);
			var z = ((Coordinate)cells.GetGeometryN(i).UserData)?.Z ?? 0;
			foreach (var ring in cell.Boundary is MultiLineString m ? m.Geometries : new[] { cell.Boundary })
			{
				var c = ring.Coordinates;
				for (int k = 0; k + 1 < c.Length; k++)
				{
					Coordinate a = c[k], b = c[k + 1];
					if (a.Distance(b) * a.Distance(b) < prm->_minSegmentLengthSq || a.Equals2D(b)) continue;
					if (!prm->_includeHullRays && (border.Distance(Nf.CreatePoint(a)) <= q && border.Distance(Nf.CreatePoint(b)) <= q)) continue;
					long ax = (long)Math.Round(a.X / q), ay = (long)Math.Round(a.Y / q), bx = (long)Math.Round(b.X / q), by = (long)Math.Round(b.Y / q);
					if (!seen.Add((ax, ay) .CompareTo((bx, by)) < 0 ? (ax, ay, bx, by) : (bx, by, ax, ay))) continue;
					var l = BravaZa.GeoCAD.Models.HostApplication.geoLine3D_CreateInLayer(prm->_voronoiLayer, 1);
					l->mPoint1 = new T.Vertex3D { Y = a.X, X = a.Y, Z = (float)z };
					l->mPoint2 = new T.Vertex3D { Y = b.X, X = b.Y, Z = (float)z };
				}
			}
		}
	}

	/// <summary>Footprint of triangle models: the union of their triangles (holes kept), as a free-standing polygon.</summary>
	internal static G.Polygon3D* hrt(TriangulationOpNew* op, G.Geometries* triangles)
	{
		var tris = TinTriangles(triangles);
		return PolygonFromNts(tris.Count == 0 ? Nf.CreatePolygon() : CascadedPolygonUnion.Union(tris.Cast<Nts.Geometry>().ToList()));
	}
	#endregion

	#region cut and fill
	/// <summary>Plane z = a + b·x + c·y through a triangle (false when it is degenerate).</summary>
	static bool Plane(Polygon t, out double a, out double b, out double c)
	{
		var p = t.Coordinates;
		double x1 = p[1].X - p[0].X, y1 = p[1].Y - p[0].Y, z1 = p[1].Z - p[0].Z, x2 = p[2].X - p[0].X, y2 = p[2].Y - p[0].Y, z2 = p[2].Z - p[0].Z;
		double det = x1 * y2 - x2 * y1;
		if (Math.Abs(det) < 1e-15) { a = b = c = 0; return false; }
		b = (z1 * y2 - z2 * y1) / det;
		c = (x1 * z2 - x2 * z1) / det;
		a = p[0].Z - b * p[0].X - c * p[0].Y;
		return true;
	}

	/// <summary>Area and ∫dz over the part of a ring where sign·dz &gt; 0 (dz = a + b·x + c·y), by clipping at dz = 0.</summary>
	static void HalfIntegral(Coordinate[] ring, double a, double b, double c, int sign, out double area, out double volume)
	{
		var o = new List<(double x, double y)>();
		int n = ring.Length - 1;
		for (int i = 0; i < n; i++)
		{
			Coordinate p = ring[i], q = ring[i + 1];
			double dp = sign * (a + b * p.X + c * p.Y), dq = sign * (a + b * q.X + c * q.Y);
			if (dp > 0) o.Add((p.X, p.Y));
			if (dp > 0 != dq > 0) { double t = dp / (dp - dq); o.Add((p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y))); }
		}
		double s = 0, cx = 0, cy = 0;
		for (int i = 0; i < o.Count; i++)
		{
			var p = o[i]; var q = o[(i + 1) % o.Count];
			double f = p.x * q.y - q.x * p.y;
			s += f; cx += (p.x + q.x) * f; cy += (p.y + q.y) * f;
		}
		area = Math.Abs(s / 2);
		volume = Math.Abs(s) < 1e-300 ? 0 : area * Math.Abs(a + b * cx / (3 * s) + c * cy / (3 * s));
	}

	/// <summary>Adds the cut (dz &lt; 0) and fill (dz &gt; 0) volumes and areas of a polygonal piece; holes count negative.</summary>
	static void AddPiece(Polygon piece, double a, double b, double c, PrismaticCutFillResultOut* r)
	{
		foreach (var (ring, w) in new[] { (piece.Shell, 1) }.Concat(piece.Holes.Select(h => (h, -1))))
		{
			HalfIntegral(ring.Coordinates, a, b, c, 1, out var fa, out var fv);
			HalfIntegral(ring.Coordinates, a, b, c, -1, out var ca, out var cv);
			r->fillArea += w * fa; r->fillVol += w * fv; r->cutArea += w * ca; r->cutVol += w * cv;
		}
	}

	static IEnumerable<Polygon> Polygons(Nts.Geometry g)
	{
		for (int i = 0; i < g.NumGeometries; i++)
		{
			var p = g.GetGeometryN(i);
			if (p is Polygon poly && !poly.IsEmpty) yield return poly;
			else if (p is GeometryCollection gc && !(p is Polygon)) foreach (var q in Polygons(gc)) yield return q;
		}
	}

	const double MicroArea = 1e-6;

	/// <summary>
	/// Prismatic cut/fill between a reference TIN and a new surface (a TIN, or the level constZ when m2 is null):
	/// every overlap of a reference triangle with a new triangle (and the boundary) is a prism between two planes,
	/// split where they cross. Fill is where the new surface lies above. Pieces under 1e-6 in area are counted as
	/// micro triangles and skipped. buildMesh keeps the pieces as free-standing triangles (height = new − reference)
	/// in a list at +60.
	/// </summary>
	static PrismaticCutFillResultOut* CutFill(G.Geometries* m1, G.Geometries* m2, double constZ, G.Polygon3D* boundary, bool buildMesh)
	{
		var r = (PrismaticCutFillResultOut*)@new((uint)sizeof(PrismaticCutFillResultOut));
		var refs = TinTriangles(m1);
		var news = m2 != null ? TinTriangles(m2) : null;
		var border = boundary != null ? PolygonToNts(boundary) : null;
		var prepared = border != null ? PreparedGeometryFactory.Prepare(border) : null;
		if (buildMesh) r->mesh = grr((G.Geometries*)@new((uint)sizeof(G.Geometries)), 1);
		r->countRefTotal = refs.Count;
		r->countNewTotal = news?.Count ?? 0;
		var tree = new STRtree<int>();
		if (news != null) { for (int j = 0; j < news.Count; j++) tree.Insert(news[j].EnvelopeInternal, j); tree.Build(); }
		var newCovered = new double[news?.Count ?? 0];
		foreach (var t in refs)
		{
			if (!Plane(t, out var ra, out var rb, out var rc)) continue;
			double covered = 0;
			var partners = news == null ? new List<int> { -1 } : tree.Query(t.EnvelopeInternal).ToList();
			foreach (int j in partners)
			{
				double na = constZ, nb = 0, nc = 0;
				if (j >= 0 && !Plane(news[j], out na, out nb, out nc)) continue;
				Nts.Geometry overlap = j >= 0 ? t.Intersection(news[j]) : t;
				if (prepared != null && !prepared.Covers(overlap)) overlap = overlap.Intersection(border);
				foreach (var piece in Polygons(overlap))
				{
					if (piece.Area < MicroArea) { r->microTriangles++; continue; }
					covered += piece.Area;
					if (j >= 0) newCovered[j] += piece.Area;
					AddPiece(piece, na - ra, nb - rb, nc - rc, r);
					if (buildMesh) AddMesh(r->mesh, piece, na - ra, nb - rb, nc - rc);
				}
			}
			if (covered > 0) { if (covered >= t.Area * (1 - 1e-9)) r->countRefInside++; else r->countRefIntersect++; }
		}
		for (int j = 0; j < newCovered.Length; j++)
			if (newCovered[j] > 0) { if (newCovered[j] >= news[j].Area * (1 - 1e-9)) r->countNewInside++; else r->countNewIntersect++; }
		return r;
	}

	static void AddMesh(G.Geometries* mesh, Polygon piece, double a, double b, double c)
	{
		var tris = NetTopologySuite.Triangulate.Polygon.ConstrainedDelaunayTriangulator.Triangulate(piece);
		for (int i = 0; i < tris.NumGeometries; i++)
		{
			var p = tris.GetGeometryN(i).Coordinates.Select(q => (Coordinate)new CoordinateZ(q.X, q.Y, a + b * q.X + c * q.Y)).ToArray();
			mesh->Add((G.Geometry*)NewTriangle(null, p[0], p[1], p[2]));
		}
	}

	internal static PrismaticCutFillResultOut* hru(TriangulationOpNew* op, G.Geometries* m1, G.Geometries* m2, G.Polygon3D* boundary, bool buildMesh) =>
		CutFill(m1, m2, 0, boundary, buildMesh);

	internal static PrismaticCutFillResultOut* hrv(TriangulationOpNew* op, G.Geometries* m1, double constZ, G.Polygon3D* boundary, bool buildMesh) =>
		CutFill(m1, null, constZ, boundary, buildMesh);
	#endregion
}
