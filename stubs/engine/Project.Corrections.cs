// Engine stand-in (stubs/engine): the plug-in geometry helpers behind NativeMethods: object/point corrections,
// length texts along lines and building hatch strips (NetTopologySuite clips the hatch).
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Types;
using NetTopologySuite.Geometries;
using G = BravaZa.GeoCAD;

internal static unsafe partial class Module1
{
	static double Dist(G.Types.Vertex3D a, G.Types.Vertex3D b) => Math.Sqrt((a.Y - b.Y) * (a.Y - b.Y) + (a.X - b.X) * (a.X - b.X));

	static List<G.Types.Vertex3D> PointsOf(G.Geometries* list)
	{
		var points = new List<G.Types.Vertex3D>();
		foreach (IntPtr g in ProjectEngine.Items(list))
			if (((G.Geometry*)g)->Type == ObjectType.Point) points.Add(*ProjectEngine.Anchor((G.Geometry*)g));
		return points;
	}

	/// <summary>
	/// Moves each vertex of the listed lines, polylines and polygons onto a listed point within tolerance; with
	/// isBreak a point lying on a segment (and near no vertex) also becomes a new vertex there.
	/// </summary>
	internal static bool ObjectCorrectionByPoint(G.Geometries* list, double tolerance, bool isBreak)
	{
		var points = PointsOf(list);
		bool changed = false;
		foreach (IntPtr item in ProjectEngine.Items(list))
		{
			var g = (G.Geometry*)item;
			foreach (var chain in ProjectEngine.Chains(g))
				foreach (IntPtr p in chain.Points)
				{
					var v = (G.Types.Vertex3D*)p;
					foreach (var point in points)
						if (Dist(*v, point) <= tolerance && Dist(*v, point) > 0)
						{
							v->Y = point.Y;
							v->X = point.X;
							changed = true;
							break;
						}
				}
			if (isBreak && (g->Type == ObjectType.Polyline || g->Type == ObjectType.Polygon))
				foreach (var point in points) changed |= BreakAt(g, point, tolerance);
		}
		return changed;
	}

	internal static bool ObjectCorrectionByPoint(G.Geometries* list, double tolerance) => ObjectCorrectionByPoint(list, tolerance, false);

	/// <summary>Inserts the point as a vertex into the first segment of a polyline or ring it lies on.</summary>
	static bool BreakAt(G.Geometry* g, G.Types.Vertex3D point, double tolerance)
	{
		var arrays = new List<IntPtr>();
		if (g->Type == ObjectType.Polyline) arrays.Add((IntPtr)(&((G.Polyline3D*)g)->mArray));
		else
			for (uint r = 0, n = (uint)ArrCount(&((G.Polygon3D*)g)->Rings.Block); r < n; r++)
				arrays.Add((IntPtr)ArrAt(&((G.Polygon3D*)g)->Rings.Block, r, sizeof(G.Types.LinearRing)));
		foreach (IntPtr a in arrays)
		{
			var array = (PolyVertexArray*)a;
			int n = ArrCount(&array->Block);
			int segments = g->Type == ObjectType.Polygon ? n : n - 1;
			for (int s = 0; s < segments; s++)
			{
				var first = (PolyVertex*)ArrAt(&array->Block, (uint)s, 24);
				var last = (PolyVertex*)ArrAt(&array->Block, (uint)((s + 1) % n), 24);
				var va = *(G.Types.Vertex3D*)first;
				var vb = *(G.Types.Vertex3D*)last;
				if (Dist(va, point) <= tolerance || Dist(vb, point) <= tolerance) continue;
				if (G.Project.SegmentDistance(point, va, vb) > tolerance) continue;
				var inserted = *first;
				inserted.Y = point.Y;
				inserted.X = point.X;
				inserted.Z = point.Z;
				ArrInsert(&array->Block, (uint)(s + 1), &inserted, 24);
				return true;
			}
		}
		return false;
	}

	/// <summary>Moves each listed point onto the nearest vertex (or, unless onlyVertex, segment) of a listed object within tolerance.</summary>
	internal static bool PointCorrectionOnObject(G.Geometries* list, double tolerance, bool onlyVertex)
	{
		var chains = new List<VertexChain>();
		foreach (IntPtr g in ProjectEngine.Items(list)) chains.AddRange(ProjectEngine.Chains((G.Geometry*)g));
		bool changed = false;
		foreach (IntPtr item in ProjectEngine.Items(list))
		{
			if (((G.Geometry*)item)->Type != ObjectType.Point) continue;
			G.Types.Vertex3D* v = ProjectEngine.Anchor((G.Geometry*)item);
			double best = tolerance;
			G.Types.Vertex3D? target = null;
			foreach (var chain in chains)
			{
				for (int i = 0; i < chain.Points.Count; i++)
					if (Dist(chain[i], *v) <= best) { best = Dist(chain[i], *v); target = chain[i]; }
				if (onlyVertex || target != null) continue;
				for (int s = 0; s < chain.SegmentCount; s++)
				{
					G.Types.Vertex3D a = chain.SegmentStart(s), b = chain.SegmentEnd(s);
					double dy = b.Y - a.Y, dx = b.X - a.X, l2 = dy * dy + dx * dx;
					double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((v->Y - a.Y) * dy + (v->X - a.X) * dx) / l2));
					var foot = new G.Types.Vertex3D { Y = a.Y + dy * t, X = a.X + dx * t, Z = v->Z };
					if (Dist(foot, *v) <= best) { best = Dist(foot, *v); target = foot; }
				}
			}
			if (target == null || (target.Value.Y == v->Y && target.Value.X == v->X)) continue;
			v->Y = target.Value.Y;
			v->X = target.Value.X;
			changed = true;
		}
		return changed;
	}

	static G.Geometry* NewInLayer(ObjectType type, G.Layer* layer, bool add)
	{
		if (layer != null) return BravaZa.GeoCAD.Models.HostApplication.geoGeometry_CreateInLayer(layer, type, (byte)(add ? 1 : 0));
		var g = GeometryNew(type, null);
		g->Flags |= 1;
		return g;
	}

	/// <summary>A text with the length of each segment (at least minDist long) at its middle, along the segment.</summary>
	internal static void CreateTextFromLines(G.Geometries* lines, G.Layer* layer, double minDist)
	{
		foreach (IntPtr item in ProjectEngine.Items(lines))
			foreach (var chain in ProjectEngine.Chains((G.Geometry*)item))
				for (int s = 0; s < chain.SegmentCount; s++)
				{
					G.Types.Vertex3D a = chain.SegmentStart(s), b = chain.SegmentEnd(s);
					double length = Dist(a, b);
					if (length < minDist || length == 0) continue;
					double angle = Bearing(a.Y, a.X, b.Y, b.X) - 100;
					if (angle < 0) angle += 400;
					if (angle > 100 && angle <= 300) angle -= 200;
					var text = (G.Text3D*)NewInLayer(ObjectType.Text, layer, true);
					var middle = new G.Types.Vertex2D { Y = (a.Y + b.Y) / 2, X = (a.X + b.X) / 2 };
					text->Vertex.Z = (a.Z + b.Z) / 2;
					text->Angle = (float)angle % 400;
					text->ApplicationType = ApplicationPoint.CenterBottom;
					StringAssign(&text->Text, BravaZa.GeoCAD.Models.HostApplication.Format(length, 2));
					GeometryUpdate((G.Geometry*)text);
					set_ApplicationPoint(text, &middle);
				}
	}

	/// <summary>
	/// Hatch lines at angle (grads from the east axis), distance apart, in a strip height wide along each polygon's
	/// border: inside the polygon, or outside it when inside is false (height 0: the whole inside).
	/// </summary>
	static List<LineString> BuildHatch(G.Geometry* polygon, double angle, double distance, double height, bool inside)
	{
		var pieces = new List<LineString>();
		var area = ProjectEngine.ToNts(polygon) as Polygon;
		if (area == null || distance <= 0) return pieces;
		NetTopologySuite.Geometries.Geometry strip = inside
			? (height > 0 ? area.Difference(area.Buffer(-height)) : area)
			: area.Buffer(height).Difference(area);
		var env = strip.EnvelopeInternal;
		double a = angle * Math.PI / 200, ux = Math.Cos(a), uy = Math.Sin(a), nx = -uy, ny = ux;
		double cx = env.Centre.X, cy = env.Centre.Y, r = Math.Sqrt(env.Width * env.Width + env.Height * env.Height) / 2 + distance;
		for (double o = -r; o <= r; o += distance)
		{
			var line = ProjectEngine.Nts.CreateLineString(new[]
			{
				new Coordinate(cx + nx * o - ux * r, cy + ny * o - uy * r),
				new Coordinate(cx + nx * o + ux * r, cy + ny * o + uy * r),
			});
			var part = line.Intersection(strip);
			for (int i = 0; i < part.NumGeometries; i++)
				if (part.GetGeometryN(i) is LineString piece && piece.NumPoints >= 2) pieces.Add(piece);
		}
		return pieces;
	}

	static void AddHatch(G.Geometries* polygons, G.Layer* layer, double angle, double distance, double height, bool inside, G.Geometries* result)
	{
		foreach (IntPtr item in ProjectEngine.Items(polygons))
		{
			if (((G.Geometry*)item)->Type != ObjectType.Polygon) continue;
			foreach (var piece in BuildHatch((G.Geometry*)item, angle, distance, height, inside))
			{
				var line = (G.Line3D*)NewInLayer(ObjectType.Line, layer, result == null);
				ProjectEngine.CopyStyle(&line->Base, (G.Geometry*)item);
				line->mPoint1 = new G.Types.Vertex3D { Y = piece.StartPoint.X, X = piece.StartPoint.Y };
				line->mPoint2 = new G.Types.Vertex3D { Y = piece.EndPoint.X, X = piece.EndPoint.Y };
				if (result != null) result->Add(&line->Base);
			}
		}
	}

	internal static void CreateAndAddBuildHatch(G.Geometries* polygons, G.Layer* layer, double angle, double distance, double height, bool inside) =>
		AddHatch(polygons, layer, angle, distance, height, inside, null);

	/// <summary>Like CreateAndAddBuildHatch, but the lines go into result instead of the layer.</summary>
	internal static void CreateBuildHatch(G.Geometries* polygons, G.Layer* layer, double angle, double distance, double height, bool inside, G.Geometries* result) =>
		AddHatch(polygons, layer, angle, distance, height, inside, result);
}
