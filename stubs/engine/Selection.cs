// Engine stand-in (stubs/engine): the native geometry selection (the selection command record, its filters and the
// selection by all / point / rectangle / ring / polygon / line / last selection), and the string and vertex
// comparers of the shared module.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	public enum SelectionCommandKind
	{
		None,
		SelectSingle,
		SelectRectStep0,
		SelectRectStep1,
		SelectPolyPoint,
		SelectPolyDraw,
		SelectLineDraw
	}

	/// <summary>
	/// The selector's native command: a Command (selected geometries @76), the step, the ObjectQuery flags, the
	/// location wanted, the rectangle and a GCHandle to the filter the options dialog fills.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 160)]
	public unsafe struct SelectionCommand
	{
		[FieldOffset(0)] public T.Command Command;
		[FieldOffset(76)] public Geometries Geometries;
		[FieldOffset(96)] public SelectionCommandKind Kind;
		[FieldOffset(100)] public int Flags;
		[FieldOffset(104)] public T.GeometryLocation Location;
		[FieldOffset(112)] public T.Extent rect;
		[FieldOffset(144)] public nint Filter;

		/// <summary>Ends the step in progress; the selection made so far stays.</summary>
		public void SetStateToEnd() => Kind = SelectionCommandKind.None;
	}
}

namespace BravaZa.Shared
{
	/// <summary>What the options dialog narrows a selection to besides types and location (null/false: no filter).</summary>
	internal sealed class SelectionFilter
	{
		internal List<ILayer> Layers;
		internal GeoCAD.Utils.TextFilter Text;
		internal double[] Height, Angle, Stroke, Area, Radius, Z, Perimeter;
		internal string LineType, Symbol, PointCode;
		internal int Color = -1;
		internal HashSet<string> Fonts;

		static bool In(double[] range, double? v) => range == null || v.HasValue && v.Value >= range[0] && v.Value <= range[1];

		internal bool Match(IGeometry g)
		{
			if (Layers != null && !Layers.Exists(l => l.Handle == g.Layer?.Handle)) return false;
			if (Text != null && !(g is IText3D t ? Text.QueryValue(t) : g is IPolygon3D pg ? Text.QueryValue(pg) : g is IPoint3D pt && Text.QueryValue(pt))) return false;
			if (!In(Height, g is IText3D th ? th.Height : g is ISymbol3D sh ? sh.Height : (double?)null)) return false;
			if (!In(Angle, g is IText3D ta ? ta.Angle : g is ISymbol3D sa ? sa.Angle : (double?)null)) return false;
			if (!In(Stroke, g.StyleWidth)) return false;
			if (!In(Area, g is IPolygon3D pa ? pa.Area : g is ITriangle3D tr ? tr.Area : (double?)null)) return false;
			if (!In(Radius, g is IBaseArc arc ? arc.Radius : (double?)null)) return false;
			if (!In(Z, g is ISingleVertexGeometry sv ? sv.Z : (double?)null)) return false;
			if (!In(Perimeter, g is ILineSegment ls ? ls.Perimeter : g is IPolyVertexArray pv ? pv.Perimeter : g is IPolygon3D pp ? pp.Perimeter : (double?)null)) return false;
			if (LineType != null && g.LineType?.Name != LineType) return false;
			if (Symbol != null && !(g is ISymbol3D sy && sy.Style == Symbol)) return false;
			if (Color >= 0 && g.StyleColor != Color) return false;
			if (Fonts != null && !(g is IText3D tf && Fonts.Contains(tf.FontFamily))) return false;
			if (PointCode != null && !(g is IPoint3D pc && pc.Kod == PointCode)) return false;
			return true;
		}
	}

	internal static unsafe class GeometrySelectorN
	{
		static readonly ConditionalWeakTable<IProject, HashSet<nint>> lastSelection = new ConditionalWeakTable<IProject, HashSet<nint>>();

		static GeoCAD.Commands.AbstractCommand Managed(SelectionCommand* s) => global::Module1.CommandManaged(&s->Command);

		/// <summary>The filter of the selection (created on first use, freed by Destruct).</summary>
		internal static SelectionFilter Filter(SelectionCommand* s)
		{
			if (s->Filter == 0) s->Filter = GCHandle.ToIntPtr(GCHandle.Alloc(new SelectionFilter()));
			return (SelectionFilter)GCHandle.FromIntPtr(s->Filter).Target;
		}

		/// <summary>Frees what the selection record holds besides the command part.</summary>
		internal static void Destruct(SelectionCommand* s)
		{
			if (s->Filter == 0) return;
			Filter(s).Text?.Dispose();
			GCHandle.FromIntPtr(s->Filter).Free();
			s->Filter = 0;
		}

		internal static int Count(Geometries* list) => list->Count();

		/// <summary>Starts a rectangle: the extent is emptied so that the corners picked next define it.</summary>
		internal static void SelectRectStep0(T.Extent* rect, uint corners)
		{
			rect->Bottom = rect->Left = double.MaxValue;
			rect->Top = rect->Right = double.MinValue;
		}

		internal static T.ObjectQuery QueryOf(T.ObjectType type) =>
			Enum.TryParse(type.ToString(), out T.ObjectQuery q) ? q : T.ObjectQuery.None;

		/// <summary>
		/// Walks the visible, unlocked layers of the selector's project and adds every geometry that its flags, its
		/// filter and the region accept and that the owner command does not refuse. Returns the number added.
		/// </summary>
		static int Select(SelectionCommand* s, Func<IGeometry, bool> region, bool firstOnly = false)
		{
			var command = Managed(s);
			var filter = Filter(s);
			int added = 0;
			foreach (ILayer layer in command.Project)
			{
				if (!layer.Visible || layer.Lock) continue;
				for (var type = (T.ObjectType)0; type < T.ObjectType.Count; type++)
				{
					if (((T.ObjectQuery)s->Flags & QueryOf(type)) == 0 || layer.GetObjectCount(type) == 0) continue;
					foreach (IGeometry g in layer[type])
					{
						var p = (Geometry*)g.Handle;
						if (s->Geometries.Contains(p) || !filter.Match(g) || !region(g) || !Accepts(command, p)) continue;
						s->Geometries.Add(p);
						added++;
						if (firstOnly) return added;
					}
				}
			}
			return added;
		}

		/// <summary>The owner's veto, asked through the selector.</summary>
		static bool Accepts(GeoCAD.Commands.AbstractCommand command, Geometry* g) =>
			!(command is GeoCAD.Commands.GeometrySelector selector) || selector.QuerySelectGeometry(g);

		internal static int SelectAll(SelectionCommand* s) => Select(s, g => true);

		/// <summary>Geometries in the location wanted relative to the rectangle.</summary>
		internal static int SelectRect(SelectionCommand* s)
		{
			var e = new GeoCAD.Models.Extent(s->rect.Bottom, s->rect.Left, s->rect.Top, s->rect.Right);
			var location = s->Location;
			return Select(s, g => g.LocationForExtent(e, location));
		}

		internal static int SelectRing(SelectionCommand* s, ILinearRing ring)
		{
			var location = s->Location;
			return Select(s, g => g.LocationForRing(ring, location));
		}

		/// <summary>Geometries relative to a polygon of the drawing (the polygon itself is not taken).</summary>
		internal static int SelectPolygon(SelectionCommand* s, IPolygon3D polygon)
		{
			var location = s->Location;
			return Select(s, g => g.Handle != polygon.Handle && g.LocationForPolygon(polygon, location));
		}

		/// <summary>The first geometry within tolerance of the point.</summary>
		internal static int SelectSingle(SelectionCommand* s, IVertex2D point, double tolerance) =>
			Select(s, g => g.IsPointOnCoord(point, tolerance) >= 0 || g is IPolygon3D pg && pg.IsCoordIn(point), true);

		/// <summary>Geometries that the segment a-b crosses or touches within tolerance.</summary>
		internal static int SelectLine(SelectionCommand* s, IVertex2D a, IVertex2D b, double tolerance) =>
			Select(s, g =>
			{
				if (g is ISingleVertexGeometry v) return SegmentDistance(v.Y, v.X, a, b) <= tolerance;
				var segments = new List<ILineSegment>();
				if (!g.GetLineSegments(segments)) return false;
				foreach (var seg in segments)
					if (SegmentsMeet(a, b, seg.First, seg.Last, tolerance)) return true;
				return false;
			});

		static double SegmentDistance(double y, double x, IVertex2D a, IVertex2D b) =>
			global::Module1.SegmentDistance(y, x, a.Y, a.X, b.Y, b.X);

		static bool SegmentsMeet(IVertex2D a, IVertex2D b, IVertex2D c, IVertex2D d, double tolerance)
		{
			double Cross(IVertex2D o, IVertex2D p, IVertex2D q) => (p.Y - o.Y) * (q.X - o.X) - (p.X - o.X) * (q.Y - o.Y);
			double d1 = Cross(a, b, c), d2 = Cross(a, b, d), d3 = Cross(c, d, a), d4 = Cross(c, d, b);
			if ((d1 > 0) != (d2 > 0) && (d3 > 0) != (d4 > 0) && d1 != 0 && d2 != 0 && d3 != 0 && d4 != 0) return true;
			return SegmentDistance(c.Y, c.X, a, b) <= tolerance || SegmentDistance(d.Y, d.X, a, b) <= tolerance ||
			       SegmentDistance(a.Y, a.X, c, d) <= tolerance || SegmentDistance(b.Y, b.X, c, d) <= tolerance;
		}

		/// <summary>Remembers the selection handed to the owner as the project's last selection.</summary>
		internal static void StoreLast(SelectionCommand* s)
		{
			var set = new HashSet<nint>();
			for (int i = 0, n = s->Geometries.Count(); i < n; i++) set.Add((nint)(*s->Geometries.GetGeometry((uint)i)));
			var project = Managed(s).Project;
			lastSelection.Remove(project);
			lastSelection.Add(project, set);
		}

		/// <summary>Selects again those geometries of the last selection that are still in the drawing.</summary>
		internal static int SelectLast(SelectionCommand* s)
		{
			if (!lastSelection.TryGetValue(Managed(s).Project, out var set)) return 0;
			int flags = s->Flags;
			s->Flags = (int)T.ObjectQuery.All;
			var filter = s->Filter;
			s->Filter = GCHandle.ToIntPtr(GCHandle.Alloc(new SelectionFilter()));
			try { return Select(s, g => set.Contains(g.Handle)); }
			finally
			{
				GCHandle.FromIntPtr(s->Filter).Free();
				s->Filter = filter;
				s->Flags = flags;
			}
		}
	}

	internal static unsafe class StringN
	{
		internal static class Ordinal
		{
			/// <summary>True when both strings hold the same characters.</summary>
			internal static bool Compare(BravaZa.String* a, BravaZa.String* b)
			{
				sbyte* x = global::Module1.gsl(a), y = global::Module1.gsl(b);
				while (*x == *y && *x != 0) { x++; y++; }
				return *x == *y;
			}
		}
	}

	internal static unsafe class Vertex3DN
	{
		/// <summary>True when the vertices lie within tolerance of each other in X, Y and Z (a null vertex never matches).</summary>
		internal static bool IsEqual(T.Vertex3D* a, T.Vertex3D* b, double tolerance) =>
			a != null && b != null && Math.Abs(a->Y - b->Y) <= tolerance && Math.Abs(a->X - b->X) <= tolerance && Math.Abs(a->Z - b->Z) <= tolerance;
	}
}

namespace BravaZa.GeoCAD
{
	internal static unsafe class GeometrySetN
	{
		/// <summary>Copies the geometry pointers of src into dst, after dst's own when append is set.</summary>
		internal static void Copy(Geometries* dst, Geometries* src, bool append)
		{
			if (!append) dst->Clear();
			for (int i = 0, n = src->Count(); i < n; i++) dst->Add(*src->GetGeometry((uint)i));
		}
	}
}
