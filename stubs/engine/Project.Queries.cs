// Engine stand-in (stubs/engine): the project's spatial queries: snapping, point in/on polygon, polygons formed by
// lines (NetTopologySuite polygonizer), geometries at a coordinate, Z interpolation, counts and the steep mode.
using System;
using System.Collections.Generic;
using System.Linq;
using BravaZa.GeoCAD.Types;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;
using NtsPolygon = NetTopologySuite.Geometries.Polygon;
using NtsLinearRing = NetTopologySuite.Geometries.LinearRing;
using NtsLineString = NetTopologySuite.Geometries.LineString;
using NetTopologySuite.Operation.Polygonize;

namespace BravaZa.GeoCAD
{
	public unsafe partial struct Project
	{
		#region snapping
		/// <summary>
		/// Snaps the vertex within the renderer's snap tolerance (no renderer: nothing to measure pixels by). With no snap kind on,
		/// or while the newest geometry selector on the command stack says snapping is not active, the vertex is taken as it is.
		/// </summary>
		public bool CheckSnap(Vertex3D* vertex) => (snapSetting.Flags & SnapSetting.Kinds) == 0 || !SnapActive()
			|| Renderer != null && CheckSnap(vertex, Renderer->CalcSnapTolerance());

		bool SnapActive()
		{
			var commands = Models.HostApplication.GetProject(Self)?.CommandManager;
			var selector = commands?.OfType<GeoCAD.Commands.GeometrySelector>().LastOrDefault();
			return selector == null || selector.CheckSnapActive();
		}

		/// <summary>
		/// Auto-snap of the mouse position; the point found is kept for the renderer's marker. The tolerance bounds
		/// the search, so the view needs no test of its own.
		/// </summary>
		public bool Snap(void* view, double tolerance)
		{
			bool found = CheckSnap(&Self->mousePosition, tolerance);
			snapSetting.HasSnapPoint = found ? 1 : 0;
			if (found) snapSetting.SnapPoint = mousePosition;
			return found;
		}

		/// <summary>
		/// Moves the vertex onto the nearest point, vertex, middle point, intersection or application point that the
		/// snap flags allow within tolerance; when none is near and Object is on, onto the nearest point of an object.
		/// </summary>
		internal bool CheckSnap(Vertex3D* vertex, double tolerance)
		{
			int flags = snapSetting.Flags;
			if ((flags & SnapSetting.Kinds) == 0 || tolerance <= 0) return false;
			Vertex3D at = *vertex, best = default;
			double bestDistance = double.MaxValue;
			void Consider(Vertex3D c)
			{
				double d = Distance(c, at);
				if (d <= tolerance && d < bestDistance) { bestDistance = d; best = c; }
			}
			var near = new List<(Vertex3D a, Vertex3D b)>();
			var circles = new List<(Vertex3D c, double r)>();
			var projects = new List<IntPtr> { (IntPtr)Self };
			if ((flags & SnapSetting.Reference) != 0)
				for (int i = 0, n = referenceProjects.Raw.Count(8); i < n; i++) projects.Add((IntPtr)referenceProjects._Myfirst[i]);
			foreach (IntPtr p in projects)
				foreach (IntPtr item in ProjectEngine.Geometries((Project*)p, FindOption.LayerLock))
				{
					var g = (Geometry*)item;
					if ((flags & SnapSetting.Point) != 0 && (g->Type == ObjectType.Point || g->Type == ObjectType.Symbol)) Consider(*ProjectEngine.Anchor(g));
					if ((flags & SnapSetting.ApplicationPoint) != 0)
					{
						if (g->Type == ObjectType.Text) Consider(new Vertex3D { Y = ((Text3D*)g)->ApplicationPoint.Y, X = ((Text3D*)g)->ApplicationPoint.X, Z = ((Text3D*)g)->Vertex.Z });
						else if (g->Type == ObjectType.Block || g->Type == ObjectType.SmartObject) Consider(*ProjectEngine.Anchor(g));
					}
					if (g->Type == ObjectType.Circle || g->Type == ObjectType.Arc)
					{
						if ((flags & SnapSetting.VertexPoint) != 0) Consider(*ProjectEngine.Anchor(g));
						circles.Add((*ProjectEngine.Anchor(g), g->Type == ObjectType.Circle ? ((Circle3D*)g)->Radius : ((Arc3D*)g)->Radius));
					}
					foreach (var chain in ProjectEngine.Chains(g))
					{
						if ((flags & SnapSetting.VertexPoint) != 0) for (int i = 0; i < chain.Points.Count; i++) Consider(chain[i]);
						for (int s = 0; s < chain.SegmentCount; s++)
						{
							Vertex3D a = chain.SegmentStart(s), b = chain.SegmentEnd(s);
							if ((flags & SnapSetting.MiddlePoint) != 0) Consider(Lerp(a, b, 0.5));
							if (SegmentDistance(at, a, b) <= tolerance) near.Add((a, b));
						}
					}
				}
			if ((flags & SnapSetting.Intersect) != 0)
				for (int i = 0; i < near.Count; i++)
					for (int k = i + 1; k < near.Count; k++)
						if (Intersection(near[i].a, near[i].b, near[k].a, near[k].b, out Vertex3D x)) Consider(x);
			if (bestDistance == double.MaxValue && (flags & SnapSetting.Object) != 0)
			{
				foreach (var (a, b) in near) Consider(Nearest(at, a, b));
				foreach (var (c, r) in circles)
				{
					double d = Distance(c, at);
					if (d > 0) Consider(new Vertex3D { Y = c.Y + (at.Y - c.Y) * r / d, X = c.X + (at.X - c.X) * r / d, Z = c.Z });
				}
			}
			if (bestDistance == double.MaxValue) return false;
			*vertex = best;
			return true;
		}

		static double Distance(Vertex3D a, Vertex3D b) => Math.Sqrt((a.Y - b.Y) * (a.Y - b.Y) + (a.X - b.X) * (a.X - b.X));

		static Vertex3D Lerp(Vertex3D a, Vertex3D b, double t) =>
			new Vertex3D { Y = a.Y + (b.Y - a.Y) * t, X = a.X + (b.X - a.X) * t, Z = (float)(a.Z + (b.Z - a.Z) * t) };

		/// <summary>The point of segment ab nearest to p.</summary>
		static Vertex3D Nearest(Vertex3D p, Vertex3D a, Vertex3D b)
		{
			double dy = b.Y - a.Y, dx = b.X - a.X, l2 = dy * dy + dx * dx;
			double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.Y - a.Y) * dy + (p.X - a.X) * dx) / l2));
			return Lerp(a, b, t);
		}

		internal static double SegmentDistance(Vertex3D p, Vertex3D a, Vertex3D b) => Distance(Nearest(p, a, b), p);

		static bool Intersection(Vertex3D a, Vertex3D b, Vertex3D c, Vertex3D d, out Vertex3D x)
		{
			x = default;
			double r = (b.Y - a.Y) * (d.X - c.X) - (b.X - a.X) * (d.Y - c.Y);
			if (Math.Abs(r) < 1e-12) return false;
			double t = ((c.Y - a.Y) * (d.X - c.X) - (c.X - a.X) * (d.Y - c.Y)) / r;
			double u = ((c.Y - a.Y) * (b.X - a.X) - (c.X - a.X) * (b.Y - a.Y)) / r;
			if (t < 0 || t > 1 || u < 0 || u > 1) return false;
			x = Lerp(a, b, t);
			return true;
		}
		#endregion

		#region polygons
		/// <summary>Even-odd test over every ring of a polygon or triangle.</summary>
		internal static bool Contains(Geometry* g, double y, double x)
		{
			bool inside = false;
			foreach (var ring in ProjectEngine.Chains(g))
				for (int i = 0, n = ring.Points.Count, j = n - 1; i < n; j = i++)
				{
					Vertex3D a = ring[i], b = ring[j];
					if ((a.X > x) != (b.X > x) && y < (b.Y - a.Y) * (x - a.X) / (b.X - a.X) + a.Y) inside = !inside;
				}
			return inside;
		}

		public bool PointInPolygon(Geometries* list, Vertex2D* vertex, FindOption options)
		{
			bool found = false;
			foreach (IntPtr g in ProjectEngine.Geometries(Self, options, ObjectQuery.Polygon))
				if (Contains((Geometry*)g, vertex->Y, vertex->X))
				{
					list->Add((Geometry*)g);
					found = true;
					if ((options & FindOption.FirstBreak) != 0) break;
				}
			return found;
		}

		public Polygon3D* PointInPolygon(Vertex2D* vertex, FindOption options)
		{
			foreach (IntPtr g in ProjectEngine.Geometries(Self, options, ObjectQuery.Polygon))
				if (Contains((Geometry*)g, vertex->Y, vertex->X)) return (Polygon3D*)g;
			return null;
		}

		/// <summary>Polygons whose boundary passes within tolerance of the vertex.</summary>
		public bool PointOnPolygon(Geometries* list, Vertex2D* vertex, double tolerance, FindOption options)
		{
			bool found = false;
			var at = new Vertex3D { Y = vertex->Y, X = vertex->X };
			foreach (IntPtr g in ProjectEngine.Geometries(Self, options, ObjectQuery.Polygon))
				if (DistanceTo((Geometry*)g, at) <= tolerance)
				{
					list->Add((Geometry*)g);
					found = true;
					if ((options & FindOption.FirstBreak) != 0) break;
				}
			return found;
		}

		/// <summary>Distance from the vertex to a geometry's outline (its anchor for one-vertex kinds, its rim for circles).</summary>
		internal static double DistanceTo(Geometry* g, Vertex3D at)
		{
			if (g->Type == ObjectType.Circle) return Math.Abs(Distance(*ProjectEngine.Anchor(g), at) - ((Circle3D*)g)->Radius);
			if (g->Type == ObjectType.Arc) return Math.Abs(Distance(*ProjectEngine.Anchor(g), at) - ((Arc3D*)g)->Radius);
			if (ProjectEngine.IsSingleVertex(g->Type)) return Distance(*ProjectEngine.Anchor(g), at);
			double best = double.MaxValue;
			foreach (var chain in ProjectEngine.Chains(g))
			{
				if (chain.Points.Count == 1) best = Math.Min(best, Distance(chain[0], at));
				for (int s = 0; s < chain.SegmentCount; s++) best = Math.Min(best, SegmentDistance(at, chain.SegmentStart(s), chain.SegmentEnd(s)));
			}
			return best;
		}

		/// <summary>The faces that the visible lines and polylines enclose.</summary>
		internal static List<NtsPolygon> FacesFromLines(IEnumerable<IntPtr> geometries)
		{
			var lines = new List<NtsLineString>();
			foreach (IntPtr item in geometries)
			{
				var g = (Geometry*)item;
				if ((g->Type == ObjectType.Line || g->Type == ObjectType.Polyline) && ProjectEngine.ToNts(g) is NtsLineString line) lines.Add(line);
			}
			if (lines.Count == 0) return new List<NtsPolygon>();
			var polygonizer = new Polygonizer();
			polygonizer.Add(ProjectEngine.Nts.CreateMultiLineString(lines.ToArray()).Union());
			return polygonizer.GetPolygons().Cast<NtsPolygon>().ToList();
		}

		public Polygon3D* FindPolygonFromLines(Vertex2D* vertex)
		{
			var point = ProjectEngine.Nts.CreatePoint(ProjectEngine.Coord(*vertex));
			foreach (var face in FacesFromLines(ProjectEngine.Geometries(Self, FindOption.None, ObjectQuery.Line | ObjectQuery.Polyline)))
				if (face.Covers(point)) return ProjectEngine.NewPolygon(activeLayer, face, false);
			return null;
		}

		/// <summary>The outer ring of the face holding the vertex, or else of the face nearest to it.</summary>
		public Polygon3D* FindNearestOuterPolygonFromLines(Vertex2D* vertex)
		{
			var point = ProjectEngine.Nts.CreatePoint(ProjectEngine.Coord(*vertex));
			var faces = FacesFromLines(ProjectEngine.Geometries(Self, FindOption.None, ObjectQuery.Line | ObjectQuery.Polyline));
			if (faces.Count == 0) return null;
			NtsPolygon face = faces.FirstOrDefault(f => f.Covers(point)) ?? faces.OrderBy(f => f.Distance(point)).First();
			return ProjectEngine.NewPolygon(activeLayer, ProjectEngine.Nts.CreatePolygon((NtsLinearRing)face.ExteriorRing), false);
		}
		#endregion

		#region geometries at a coordinate
		public bool GetGeometriesByCoordOn(Vertex2D* vertex, Geometries* list, bool firstBreak, double tolerance, Command* command)
		{
			var managed = global::Module1.CommandManaged(command);
			ObjectQuery scope = managed != null ? managed.CommandScope : ObjectQuery.All;
			var at = new Vertex3D { Y = vertex->Y, X = vertex->X };
			bool found = false;
			foreach (IntPtr item in ProjectEngine.Geometries(Self, FindOption.None, scope))
			{
				var g = (Geometry*)item;
				if (DistanceTo(g, at) > tolerance) continue;
				if (managed != null && !managed.QuerySelectGeometry(ProjectEngine.Wrap(g))) continue;
				list->Add(g);
				found = true;
				if (firstBreak) break;
			}
			return found;
		}

		internal bool GetGeometriesByCoordOn(Vertex2D* vertex, Geometries* list, double tolerance, bool firstBreak, ObjectType type)
		{
			var at = new Vertex3D { Y = vertex->Y, X = vertex->X };
			bool found = false;
			foreach (IntPtr item in ProjectEngine.Geometries(Self, FindOption.None, ProjectEngine.QueryOf(type)))
				if (DistanceTo((Geometry*)item, at) <= tolerance)
				{
					list->Add((Geometry*)item);
					found = true;
					if (firstBreak) break;
				}
			return found;
		}

		public int GetObjectCount(ObjectType type)
		{
			int count = 0;
			for (int i = 0, n = Count(); i < n; i++) count += Models.HostApplication.geoLayer_GetObjectCount(layers._Myfirst[i], type);
			return count;
		}

		public int CountAll()
		{
			int count = 0;
			for (var t = ObjectType.Point; t < ObjectType.View; t++) count += GetObjectCount(t);
			return count;
		}

		public bool QueryBelongToProject(SpatialLite.Object* item)
		{
			var g = (Geometry*)item;
			return g != null && g->TheLayer != null && Contains(g->TheLayer) && g->TheLayer->List(g->Type)->Contains(g);
		}

		public static Geometries* CreateGeomList() => global::Module1.grr((Geometries*)global::Module1.@new((uint)sizeof(Geometries)), 0);

		/// <summary>Steep (orthogonal) mode: puts last on the horizontal or vertical through first, whichever is nearer.</summary>
		public static bool CheckSteepMode(Vertex2D* first, Vertex2D* last)
		{
			if (Math.Abs(last->Y - first->Y) >= Math.Abs(last->X - first->X))
			{
				bool moved = last->X != first->X;
				last->X = first->X;
				return moved;
			}
			bool changed = last->Y != first->Y;
			last->Y = first->Y;
			return changed;
		}
		#endregion

		#region heights
		/// <summary>Plane Z of the triangle at (y, x), when the point lies in it.</summary>
		internal static bool TriangleZ(Triangle3D* t, double y, double x, out float z)
		{
			z = 0;
			Vertex3D a = t->First, b = t->Second, c = t->Third;
			double d = (b.X - c.X) * (a.Y - c.Y) + (c.Y - b.Y) * (a.X - c.X);
			if (d == 0) return false;
			double l1 = ((b.X - c.X) * (y - c.Y) + (c.Y - b.Y) * (x - c.X)) / d;
			double l2 = ((c.X - a.X) * (y - c.Y) + (a.Y - c.Y) * (x - c.X)) / d;
			double l3 = 1 - l1 - l2;
			const double e = -1e-9;
			if (l1 < e || l2 < e || l3 < e) return false;
			z = (float)(l1 * a.Z + l2 * b.Z + l3 * c.Z);
			return true;
		}

		public bool TryAssignZFromTriangles(Vertex3D* vertex)
		{
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerLock, ObjectQuery.Triangle))
				if (TriangleZ((Triangle3D*)g, vertex->Y, vertex->X, out float z)) { vertex->Z = z; return true; }
			return false;
		}

		/// <summary>Between the two nearest contour curves of different heights, weighted by inverse distance.</summary>
		public bool ZInterpolationCurve(Vertex3D* vertex)
		{
			var at = *vertex;
			var nearest = new Dictionary<float, double>();
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerLock, ObjectQuery.Curve))
			{
				float z = ((Curve3D*)g)->Z;
				double d = DistanceTo((Geometry*)g, at);
				if (!nearest.TryGetValue(z, out double old) || d < old) nearest[z] = d;
			}
			var two = nearest.OrderBy(p => p.Value).Take(2).ToList();
			if (two.Count == 0) return false;
			if (two.Count == 1 || two[0].Value == 0) vertex->Z = two[0].Key;
			else vertex->Z = (float)((two[0].Key * two[1].Value + two[1].Key * two[0].Value) / (two[0].Value + two[1].Value));
			return true;
		}

		/// <summary>Inverse-distance mean of the Z of the count nearest points within distance.</summary>
		public bool TryAssignZFromNearestPoints(Vertex3D* vertex, uint count, double distance)
		{
			var at = *vertex;
			var points = ProjectEngine.Geometries(Self, FindOption.LayerLock, ObjectQuery.Point)
				.Select(g => *ProjectEngine.Anchor((Geometry*)g)).Select(v => (v, d: Distance(v, at)))
				.Where(p => p.d <= distance).OrderBy(p => p.d).Take((int)count).ToList();
			if (points.Count == 0) return false;
			if (points[0].d == 0) { vertex->Z = points[0].v.Z; return true; }
			double w = points.Sum(p => 1 / p.d);
			vertex->Z = (float)(points.Sum(p => p.v.Z / p.d) / w);
			return true;
		}

		/// <summary>Triangles first, then contour curves.</summary>
		public bool ZInterpolation(Vertex3D* vertex) => TryAssignZFromTriangles(vertex) || ZInterpolationCurve(vertex);

		/// <summary>Gives every vertex of the listed geometries its interpolated Z.</summary>
		public void ZInterpolationObjects(Geometries* list)
		{
			foreach (IntPtr item in ProjectEngine.Items(list))
			{
				var g = (Geometry*)item;
				if (ProjectEngine.IsSingleVertex(g->Type) || g->Type == ObjectType.Arc || g->Type == ObjectType.Circle) ZInterpolation(ProjectEngine.Anchor(g));
				foreach (var chain in ProjectEngine.Chains(g))
				{
					if (chain.CurveZ != null)
					{
						var v = chain[0];
						if (ZInterpolation(&v)) *chain.CurveZ = v.Z;
						continue;
					}
					foreach (IntPtr p in chain.Points) ZInterpolation((Vertex3D*)p);
				}
			}
		}
		#endregion
	}
}

namespace BravaZa.GeoCAD.Models
{
	public static unsafe partial class HostApplication
	{
		internal static G.Polygon3D* geoLayer_FindPolygonByPoint(G.Layer* layer, T.Vertex2D* vertex)
		{
			G.Geometries* list = layer->List(ObjectType.Polygon);
			for (int i = 0, n = list->Count(); i < n; i++)
				if (GeoCAD.Project.Contains(*list->GetGeometry((uint)i), vertex->Y, vertex->X)) return (G.Polygon3D*)*list->GetGeometry((uint)i);
			return null;
		}

		internal static bool geoLayer_TryFindTriangleSetZValue(G.Layer* layer, T.Vertex3D* vertex)
		{
			G.Geometries* list = layer->List(ObjectType.Triangle);
			for (int i = 0, n = list->Count(); i < n; i++)
				if (GeoCAD.Project.TriangleZ((G.Triangle3D*)*list->GetGeometry((uint)i), vertex->Y, vertex->X, out float z)) { vertex->Z = z; return true; }
			return false;
		}
	}
}
