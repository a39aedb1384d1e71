// Engine stand-in (stubs/engine): walks over a project's geometries and their vertex chains, the helpers the
// project's queries, snapping, Z interpolation and transforms share, and the line type records.
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using NetTopologySuite.Geometries;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;
using NtsLinearRing = NetTopologySuite.Geometries.LinearRing;
using LinearRing = BravaZa.GeoCAD.Types.LinearRing;

namespace BravaZa.GeoCAD
{
	/// <summary>A chain of vertices of a geometry (a ring when Closed); CurveZ is the one Z of a curve.</summary>
	internal sealed unsafe class VertexChain
	{
		public readonly List<IntPtr> Points = new List<IntPtr>();
		public bool Closed;
		public float* CurveZ;

		public Vertex3D this[int i]
		{
			get
			{
				Vertex3D v = *(Vertex3D*)Points[i];
				if (CurveZ != null) v.Z = *CurveZ;
				return v;
			}
		}

		public int SegmentCount => Points.Count < 2 ? 0 : Closed ? Points.Count : Points.Count - 1;
		public Vertex3D SegmentStart(int s) => this[s];
		public Vertex3D SegmentEnd(int s) => this[(s + 1) % Points.Count];
	}

	internal static unsafe class ProjectEngine
	{
		internal static readonly GeometryFactory Nts = new GeometryFactory();

		/// <summary>The ObjectQuery bit of an object type (the query has an extra Section bit after MapSheet).</summary>
		internal static ObjectQuery QueryOf(ObjectType type) => (ObjectQuery)(type <= ObjectType.MapSheet ? 1 << (int)type : 1 << ((int)type + 1));

		internal static bool Searchable(Layer* layer, FindOption options) =>
			(Models.HostApplication.geoLayer_IsVisible(layer) || (options & FindOption.LayerHidden) != 0)
			&& (!Models.HostApplication.geoLayer_IsLocked(layer) || (options & FindOption.LayerLock) != 0);

		/// <summary>The geometries of the project's layers that the options allow, of the queried kinds.</summary>
		internal static IEnumerable<IntPtr> Geometries(Project* project, FindOption options, ObjectQuery query = ObjectQuery.All)
		{
			var result = new List<IntPtr>();
			for (int i = 0, n = project->Count(); i < n; i++)
			{
				Layer* layer = project->layers._Myfirst[i];
				if (!Searchable(layer, options)) continue;
				for (var t = ObjectType.Point; t < ObjectType.View; t++)
				{
					if ((query & QueryOf(t)) == 0) continue;
					Geometries* list = layer->List(t);
					for (int k = 0, m = list->Count(); k < m; k++) result.Add((IntPtr)(*list->GetGeometry((uint)k)));
				}
			}
			return result;
		}

		internal static IEnumerable<IntPtr> Items(Geometries* list)
		{
			var result = new List<IntPtr>();
			for (int i = 0, n = list->Count(); i < n; i++) result.Add((IntPtr)(*list->GetGeometry((uint)i)));
			return result;
		}

		internal static Vertex3D* Anchor(Geometry* g) => (Vertex3D*)((byte*)g + sizeof(Geometry));

		/// <summary>True for the kinds drawn at one vertex (point, symbol, text, smart object, block).</summary>
		internal static bool IsSingleVertex(ObjectType t) => t == ObjectType.Point || t == ObjectType.Symbol || t == ObjectType.Text || t == ObjectType.SmartObject || t == ObjectType.Block;

		/// <summary>The vertex chains of a geometry: lines, polylines, rings, curves and triangles.</summary>
		internal static List<VertexChain> Chains(Geometry* g)
		{
			var chains = new List<VertexChain>();
			switch (g->Type)
			{
				case ObjectType.Line:
				{
					var c = new VertexChain();
					c.Points.Add((IntPtr)(&((Line3D*)g)->mPoint1));
					c.Points.Add((IntPtr)(&((Line3D*)g)->mPoint2));
					chains.Add(c);
					break;
				}
				case ObjectType.Polyline:
					chains.Add(Chain(&((Polyline3D*)g)->mArray.Block, sizeof(PolyVertex), false));
					break;
				case ObjectType.Polygon:
				{
					var rings = &((Polygon3D*)g)->Rings.Block;
					for (uint r = 0, n = (uint)global::Module1.ArrCount(rings); r < n; r++)
						chains.Add(Chain(&((LinearRing*)global::Module1.ArrAt(rings, r, sizeof(LinearRing)))->Vertices.Block, sizeof(PolyVertex), true));
					break;
				}
				case ObjectType.Curve:
				{
					var c = Chain(&((Curve3D*)g)->Vertices.Block, sizeof(CurveVertex), false);
					c.CurveZ = &((Curve3D*)g)->Z;
					chains.Add(c);
					break;
				}
				case ObjectType.Triangle:
				{
					var c = new VertexChain { Closed = true };
					c.Points.Add((IntPtr)(&((Triangle3D*)g)->First));
					c.Points.Add((IntPtr)(&((Triangle3D*)g)->Second));
					c.Points.Add((IntPtr)(&((Triangle3D*)g)->Third));
					chains.Add(c);
					break;
				}
			}
			return chains;
		}

		static VertexChain Chain(byte** block, int size, bool closed)
		{
			var c = new VertexChain { Closed = closed };
			for (uint i = 0, n = (uint)global::Module1.ArrCount(block); i < n; i++) c.Points.Add((IntPtr)global::Module1.ArrAt(block, i, size));
			return c;
		}

		#region NetTopologySuite (its X is our Y, the east axis)
		internal static Coordinate Coord(Vertex3D v) => new CoordinateZ(v.Y, v.X, v.Z);
		internal static Coordinate Coord(Vertex2D v) => new Coordinate(v.Y, v.X);

		internal static Coordinate[] Coords(VertexChain c)
		{
			var list = new List<Coordinate>();
			for (int i = 0; i < c.Points.Count; i++) list.Add(Coord(c[i]));
			if (c.Closed && list.Count > 0) list.Add(list[0].Copy());
			return list.ToArray();
		}

		/// <summary>The geometry as the engine's NTS shape (null for kinds it has none for).</summary>
		internal static NtsGeometry ToNts(Geometry* g)
		{
			try { return global::Module1.ToNts(g); }
			catch (NotSupportedException) { return null; }
		}

		internal static void SetVertex(PolyVertex* p, Coordinate c)
		{
			p->Y = c.X;
			p->X = c.Y;
			p->Z = double.IsNaN(c.Z) ? 0 : (float)c.Z;
		}

		/// <summary>A polygon record of the NTS polygon in layer (not added to it).</summary>
		internal static Polygon3D* NewPolygon(Layer* layer, Polygon polygon, bool add, Geometry* styleOf = null)
		{
			var rings = new List<LineString> { polygon.Shell };
			rings.AddRange(polygon.Holes);
			Polygon3D* p = Models.HostApplication.geoPolygon3D_Create(layer, (uint)rings.Count, 0, (byte)(add ? 1 : 0));
			if (styleOf != null) CopyStyle(&p->Base, styleOf);
			for (int r = 0; r < rings.Count; r++)
			{
				LinearRing* ring = Models.HostApplication.geoLinearRingArray_Item(&p->Rings, r);
				var coords = rings[r].Coordinates;
				Models.HostApplication.geoPolyVertexArray_SetCount(&ring->Vertices, (uint)(coords.Length - 1));
				for (int i = 0; i < coords.Length - 1; i++) SetVertex(Models.HostApplication.geoPolyVertexArray_Item(&ring->Vertices, i), coords[i]);
				ring->State = r == 0 ? (int)RingState.Positive : (int)RingState.Negative;
			}
			global::Module1.Polygon3D_Update(p);
			return p;
		}

		internal static Polyline3D* NewPolyline(Layer* layer, LineString line, bool add, Geometry* styleOf = null)
		{
			var coords = line.Coordinates;
			Polyline3D* p = Models.HostApplication.geoPolyline3D_CreateInLayer(layer, (uint)coords.Length, (byte)(add ? 1 : 0));
			if (styleOf != null) CopyStyle(&p->Base, styleOf);
			for (int i = 0; i < coords.Length; i++) SetVertex(Models.HostApplication.geoPolyVertexArray_Item(&p->mArray, i), coords[i]);
			return p;
		}

		/// <summary>Copies colour, style and style size of another geometry.</summary>
		internal static void CopyStyle(Geometry* to, Geometry* from)
		{
			to->StyleColor = from->StyleColor;
			to->StyleFile = from->StyleFile;
			to->StyleIndex = from->StyleIndex;
			to->StyleSize = from->StyleSize;
		}
		#endregion

		internal static IGeometry Wrap(Geometry* g) => g == null ? null : Models.ObjectFactory.Default.Invoke((SpatialLite.Object*)g);

		#region line types
		internal static LineType.LineType* NewLineType(string name)
		{
			var lt = (LineType.LineType*)global::Module1.@new((uint)sizeof(LineType.LineType));
			global::Module1.StringAssign(&lt->Name, name);
			return lt;
		}

		internal static LineType.LineType* CopyLineType(LineType.LineType* source)
		{
			var lt = (LineType.LineType*)global::Module1.@new((uint)sizeof(LineType.LineType));
			global::Module1.StringCopy(&lt->Name, &source->Name);
			global::Module1.ArrCopy(&lt->Pattern, &source->Pattern, sizeof(double));
			return lt;
		}

		internal static void DeleteLineType(LineType.LineType* lineType)
		{
			global::Module1.DestroyString(&lineType->Name);
			global::Module1.ArrFree(&lineType->Pattern);
			global::Module1.delete(lineType, (uint)sizeof(LineType.LineType));
		}
		#endregion
	}
}
