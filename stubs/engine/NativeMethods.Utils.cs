// Engine stand-in (stubs/engine): the planar maths of GMath and PolygonHelper (perpendiculars, parallels, circles, spline,
// polygon centroid, split and union of polygons; NetTopologySuite does the polygon overlay). Y is east, X is north.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using T = BravaZa.GeoCAD.Types;
using Nts = NetTopologySuite.Geometries.Geometry;

namespace BravaZa.GeoCAD
{
	public static unsafe partial class NativeMethods
	{
		/// <summary>True when v lies on the segment first-last within tolerance.</summary>
		internal static bool line_On_Vertex(T.Vertex2D* first, T.Vertex2D* last, T.Vertex2D* v, double tolerance) =>
			global::Module1.SegmentDistance(v->Y, v->X, first->Y, first->X, last->Y, last->X) <= tolerance;

		/// <summary>Distance along first-last from first to the foot of the perpendicular from v.</summary>
		internal static double dikAyak(T.Vertex2D* first, T.Vertex2D* last, T.Vertex2D* v)
		{
			double dy = last->Y - first->Y, dx = last->X - first->X, l = Math.Sqrt(dy * dy + dx * dx);
			return l == 0 ? 0 : ((v->Y - first->Y) * dy + (v->X - first->X) * dx) / l;
		}

		/// <summary>Perpendicular distance of v from the line first-last, positive on the right of the direction.</summary>
		internal static double dikBoy(T.Vertex2D* first, T.Vertex2D* last, T.Vertex2D* v)
		{
			double dy = last->Y - first->Y, dx = last->X - first->X, l = Math.Sqrt(dy * dy + dx * dx);
			return l == 0 ? 0 : (dx * (v->Y - first->Y) - dy * (v->X - first->X)) / l;
		}

		/// <summary>The segment moved sideways by offset (positive to the right), written to pFirst and pLast.</summary>
		internal static void makeParalel(T.Vertex2D* first, T.Vertex2D* last, T.Vertex2D* pFirst, T.Vertex2D* pLast, double offset)
		{
			double dy = last->Y - first->Y, dx = last->X - first->X, l = Math.Sqrt(dy * dy + dx * dx);
			double ny = l == 0 ? 0 : dx / l * offset, nx = l == 0 ? 0 : -dy / l * offset;
			double fy = first->Y, fx = first->X, ly = last->Y, lx = last->X;
			pFirst->Y = fy + ny; pFirst->X = fx + nx;
			pLast->Y = ly + ny; pLast->X = lx + nx;
		}

		/// <summary>Centre of the circle through three points into center; returns the radius (0 when they are collinear).</summary>
		internal static double make_circle_from_3_point(T.Vertex2D* a, T.Vertex2D* b, T.Vertex2D* c, T.Vertex2D* center)
		{
			double by = b->Y - a->Y, bx = b->X - a->X, cy = c->Y - a->Y, cx = c->X - a->X;
			double d = 2 * (by * cx - bx * cy);
			if (Math.Abs(d) < 1e-12) return 0;
			double b2 = by * by + bx * bx, c2 = cy * cy + cx * cx;
			double uy = (cx * b2 - bx * c2) / d, ux = (by * c2 - cy * b2) / d;
			center->Y = a->Y + uy; center->X = a->X + ux;
			return Math.Sqrt(uy * uy + ux * ux);
		}

		/// <summary>The two centres of the circles of the radius through a and b: out1 right of a-b, out2 left
		/// (both the midpoint when the points are more than a diameter apart).</summary>
		internal static void make_circle_from_2_vertex_and_radius(T.Vertex2D* a, T.Vertex2D* b, double radius, T.Vertex2D* out1, T.Vertex2D* out2)
		{
			double dy = b->Y - a->Y, dx = b->X - a->X, l = Math.Sqrt(dy * dy + dx * dx);
			double my = (a->Y + b->Y) / 2, mx = (a->X + b->X) / 2;
			double h = l == 0 ? 0 : Math.Sqrt(Math.Max(0, radius * radius - l * l / 4)) / l;
			out1->Y = my + dx * h; out1->X = mx - dy * h;
			out2->Y = my - dx * h; out2->X = mx + dy * h;
		}

		/// <summary>Catmull-Rom spline through the vertices (Z too), ten steps a span, appended to spline. A closed
		/// array (last equal to first) gives a closed curve. False for fewer than two vertices.</summary>
		internal static bool makeSpline(T.PolyVertexArray* array, T.Vertex3DArray* spline)
		{
			int n = (int)global::Module1.grp(array);
			T.PolyVertex* p = global::Module1.grq(array);
			if (n < 2) return false;
			bool closed = n > 3 && p[0].Y == p[n - 1].Y && p[0].X == p[n - 1].X;
			T.PolyVertex At(int i) => closed ? p[((i % (n - 1)) + n - 1) % (n - 1)] : p[Math.Max(0, Math.Min(n - 1, i))];
			const int steps = 10;
			for (int i = 0; i + 1 < n; i++)
			{
				T.PolyVertex p0 = At(i - 1), p1 = At(i), p2 = At(i + 1), p3 = At(i + 2);
				for (int s = i == 0 ? 0 : 1; s <= steps; s++)
				{
					double t = (double)s / steps, t2 = t * t, t3 = t2 * t;
					double Cr(double a, double b, double c, double d) => 0.5 * (2 * b + (c - a) * t + (2 * a - 5 * b + 4 * c - d) * t2 + (3 * b - a - 3 * c + d) * t3);
					var v = new T.Vertex3D { Y = Cr(p0.Y, p1.Y, p2.Y, p3.Y), X = Cr(p0.X, p1.X, p2.X, p3.X), Z = (float)Cr(p0.Z, p1.Z, p2.Z, p3.Z) };
					global::Module1.Vertex3DArrayAdd(spline, &v);
				}
			}
			return true;
		}
		/// <summary>Area centroid of the outer ring array with the polygon's holes (its Negative rings) taken out.</summary>
		internal static T.Vertex2D* Polygon3D_Centroid(T.Vertex2D* mem, Polygon3D* poly, T.PolyVertexArray* array, T.LinearRing* ring)
		{
			Nts shape = NtsRing(array) is LinearRing shell ? NtsFactory.CreatePolygon(shell) : null;
			for (uint i = 0; shape != null && i < LinearRingArray_get_Count(&poly->Rings); i++)
			{
				var r = LinearRingArray_get_Item(&poly->Rings, i);
				if (r != ring && r->State == (int)T.RingState.Negative && NtsRing(&r->Vertices) is LinearRing hole)
					shape = shape.Difference(NtsFactory.CreatePolygon(hole));
			}
			if (shape == null || shape.IsEmpty) return global::Module1.hmn(array, mem);
			var c = shape.Centroid;
			return global::Module1.grk(mem, c.X, c.Y);
		}

		/// <summary>The polygon cut by the segment ff-fl into new polygons (null when it is not cut); the points where the
		/// segment crosses the boundary are added to newPoints as new points of the polygon's layer.</summary>
		internal static Geometries* SeperatePolygonByLine(Polygon3D* @base, T.Vertex2D ff, T.Vertex2D fl, Geometries* newPoints)
		{
			var shape = NtsShape(@base);
			var line = NtsCutLine(shape, &ff, &fl);
			var pieces = NtsPieces(shape, line);
			if (pieces.Count < 2) return null;
			if (newPoints != null)
				foreach (var c in line.Intersection(shape.Boundary).Coordinates)
				{
					var point = (Point3D*)global::Module1.GeometryNew(T.ObjectType.Point, @base->Base.TheLayer);
					point->Base.Flags |= 1;
					point->Vertex.Y = c.X; point->Vertex.X = c.Y;
					newPoints->Add((Geometry*)point);
				}
			return NtsList(pieces, @base, null);
		}

		/// <summary>The polygon cut by the segment ff-fl; the new polygons are appended to polies.</summary>
		internal static void SeperatePolyByLineA(Polygon3D* @base, T.Vertex2D* ff, T.Vertex2D* fl, Geometries* polies)
		{
			var shape = NtsShape(@base);
			var pieces = NtsPieces(shape, NtsCutLine(shape, ff, fl));
			if (pieces.Count > 1) NtsList(pieces, @base, polies);
		}

		/// <summary>The part of the divided polygon inside the dividing one, as a new polygon (null when that is empty or not one piece).</summary>
		internal static Polygon3D* SeperatePolyByPolygon(Polygon3D* divider, Polygon3D* divided) =>
			NtsSingle(NtsShape(divided).Intersection(NtsShape(divider)), divided);

		/// <summary>The divided polygon cut along the dividing polygon's boundary into new polygons (null when it is not cut).</summary>
		internal static Geometries* SeperatePolygonByPolyLineIteration(Polygon3D* divider, Polygon3D* divided)
		{
			var pieces = NtsPieces(NtsShape(divided), NtsShape(divider).Boundary);
			return pieces.Count < 2 ? null : NtsList(pieces, divided, null);
		}

		/// <summary>The union of two polygons as a new polygon with the first one's attributes (null when they do not make one piece).</summary>
		internal static Polygon3D* UnionPolygons(Polygon3D* first, Polygon3D* next) => NtsSingle(NtsShape(first).Union(NtsShape(next)), first);

		static readonly GeometryFactory NtsFactory = new GeometryFactory();

		/// <summary>A closed NTS ring of the vertices (x east = Y, y north = X), or null with fewer than three.</summary>
		static LinearRing NtsRing(T.PolyVertexArray* a)
		{
			int n = (int)global::Module1.grp(a);
			T.PolyVertex* d = global::Module1.grq(a);
			var cs = new List<Coordinate>();
			for (int i = 0; i < n; i++)
				if (cs.Count == 0 || cs[cs.Count - 1].X != d[i].Y || cs[cs.Count - 1].Y != d[i].X) cs.Add(new CoordinateZ(d[i].Y, d[i].X, d[i].Z));
			if (cs.Count > 1 && cs[0].Equals2D(cs[cs.Count - 1])) cs.RemoveAt(cs.Count - 1);
			if (cs.Count < 3) return null;
			cs.Add(cs[0].Copy());
			return NtsFactory.CreateLinearRing(cs.ToArray());
		}

		/// <summary>The polygon's area: its Positive rings less its Negative rings.</summary>
		static Nts NtsShape(Polygon3D* p)
		{
			var shells = new List<Nts>();
			var holes = new List<Nts>();
			for (uint i = 0; i < LinearRingArray_get_Count(&p->Rings); i++)
			{
				var r = LinearRingArray_get_Item(&p->Rings, i);
				if (NtsRing(&r->Vertices) is LinearRing ring)
					(r->State == (int)T.RingState.Negative ? holes : shells).Add(NtsFactory.CreatePolygon(ring).Buffer(0));
			}
			Nts shape = NtsFactory.BuildGeometry(shells).Union();
			return holes.Count == 0 ? shape : shape.Difference(NtsFactory.BuildGeometry(holes).Union());
		}

		/// <summary>The segment, lengthened a little at both ends so that ends lying on the boundary cut it.</summary>
		static LineString NtsCutLine(Nts shape, T.Vertex2D* a, T.Vertex2D* b)
		{
			double dy = b->Y - a->Y, dx = b->X - a->X, l = Math.Sqrt(dy * dy + dx * dx);
			double e = l == 0 ? 0 : 1e-7 * (l + shape.EnvelopeInternal.Diameter) / l;
			return NtsFactory.CreateLineString(new[] { new Coordinate(a->Y - dy * e, a->X - dx * e), new Coordinate(b->Y + dy * e, b->X + dx * e) });
		}

		/// <summary>The faces that the cut lines make inside the shape.</summary>
		static List<Polygon> NtsPieces(Nts shape, Nts cut)
		{
			var polygonizer = new Polygonizer();
			polygonizer.Add(shape.Boundary.Union(cut));
			return polygonizer.GetPolygons().Cast<Polygon>().Where(p => p.Area > 0 && shape.Contains(p.InteriorPoint)).ToList();
		}

		static Polygon3D* NtsSingle(Nts g, Polygon3D* template) =>
			g is Polygon p && !p.IsEmpty ? NtsPolygon(p, template) : g is MultiPolygon m && m.NumGeometries == 1 ? NtsPolygon((Polygon)m[0], template) : null;

		/// <summary>New polygons for the pieces, appended to list (a new list when it is null).</summary>
		static Geometries* NtsList(List<Polygon> pieces, Polygon3D* template, Geometries* list)
		{
			if (list == null) list = (Geometries*)global::Module1.@new((uint)sizeof(Geometries));
			foreach (var p in pieces) list->Add((Geometry*)NtsPolygon(p, template));
			return list;
		}

		/// <summary>A free-standing copy of the template's record holding the rings of p (shell Positive, holes Negative).</summary>
		static Polygon3D* NtsPolygon(Polygon p, Polygon3D* template)
		{
			var g = (Polygon3D*)global::Module1.GeometryClone((Geometry*)template);
			LinearRingArray_Free(&g->Rings);
			g->TapuAlan = 0;
			NtsAddRing(g, p.Shell, T.RingState.Positive);
			foreach (var hole in p.Holes) NtsAddRing(g, hole, T.RingState.Negative);
			global::Module1.Polygon3D_Update(g);
			return g;
		}

		static void NtsAddRing(Polygon3D* g, LineString ring, T.RingState state)
		{
			var r = new T.LinearRing { State = (int)state };
			uint index = LinearRingArray_get_Count(&g->Rings);
			global::Module1.ArrInsert(&g->Rings.Block, index, &r, 12);
			var a = &LinearRingArray_get_Item(&g->Rings, index)->Vertices;
			var cs = ring.Coordinates;
			global::Module1.grv(a, (uint)cs.Length);
			for (int i = 0; i < cs.Length; i++)
			{
				var v = global::Module1.hme(a, (uint)i);
				v->Y = cs[i].X; v->X = cs[i].Y; v->Z = double.IsNaN(cs[i].Z) ? 0 : (float)cs[i].Z;
			}
		}
	}
}
