// Engine stand-in (stubs/engine): the engine's layer functions that Layer.cs calls as HostApplication.geo*: geometry
// creation in a layer, layer membership, show flags, parent/child bookkeeping, queries on the layer's geometries.
using System.Threading;
using BravaZa.GeoCAD.Types;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
	public static unsafe partial class HostApplication
	{
		/// <summary>Record size of a kind, the map sheet and spiral records included.</summary>
		internal static int geoGeometry_Size(ObjectType type) =>
			type == ObjectType.MapSheet ? sizeof(G.MapSheet) : type == ObjectType.Spiral ? sizeof(G.Spiral) : (int)global::Module1.GeometrySize(type);

		/// <summary>A new record of the kind for layer: in its list when add is 1, else free-standing (owned by its wrapper).</summary>
		internal static G.Geometry* geoGeometry_CreateInLayer(G.Layer* layer, ObjectType type, byte add)
		{
			G.Geometry* g;
			if (global::Module1.GeometrySize(type) != 0) g = global::Module1.GeometryNew(type, layer);
			else
			{
				g = (G.Geometry*)global::Module1.@new((uint)geoGeometry_Size(type));
				g->Type = type;
				g->ObjectId = global::Module1.NewObjectId();
				g->TheLayer = layer;
				g->Index = -1;
			}
			g->Id = layer->ParentProject != null ? ++layer->ParentProject->nextGeometryId : g->ObjectId;
			if (add != 0) geoLayer_Add(layer, g);
			else g->Flags |= 1;
			return g;
		}

		internal static G.Point3D* geoPoint3D_CreateInLayer(G.Layer* layer, byte add) => (G.Point3D*)geoGeometry_CreateInLayer(layer, ObjectType.Point, add);
		internal static G.Symbol3D* geoSymbol3D_CreateInLayer(G.Layer* layer, byte add)
		{
			return (G.Symbol3D*)geoGeometry_CreateInLayer(layer, ObjectType.Symbol, add);
		}
		internal static G.Line3D* geoLine3D_CreateInLayer(G.Layer* layer, byte add) => (G.Line3D*)geoGeometry_CreateInLayer(layer, ObjectType.Line, add);

		internal static G.Polyline3D* geoPolyline3D_CreateInLayer(G.Layer* layer, uint count, byte add)
		{
			var p = (G.Polyline3D*)geoGeometry_CreateInLayer(layer, ObjectType.Polyline, add);
			geoPolyVertexArray_SetCount(&p->mArray, count);
			return p;
		}

		/// <summary>A polygon with one ring of count vertices.</summary>
		internal static G.Polygon3D* geoPolygon3D_CreateVertexInLayer(G.Layer* layer, uint count, byte add) => geoPolygon3D_Create(layer, 1, count, add);

		/// <summary>A polygon with rings rings; the first holds verts vertices.</summary>
		internal static G.Polygon3D* geoPolygon3D_Create(G.Layer* layer, uint rings, uint verts, byte add)
		{
			var p = (G.Polygon3D*)geoGeometry_CreateInLayer(layer, ObjectType.Polygon, add);
			global::Module1.ArrResize(&p->Rings.Block, rings, sizeof(T.LinearRing));
			for (int i = 0; i < rings; i++) geoLinearRingArray_Item(&p->Rings, i)->State = (int)RingState.Positive;
			if (rings > 0) geoPolyVertexArray_SetCount((T.PolyVertexArray*)geoLinearRingArray_Item(&p->Rings, 0), verts);
			return p;
		}

		internal static G.Curve3D* geoCurve3D_CreateInLayer(G.Layer* layer, uint count, byte add)
		{
			var c = (G.Curve3D*)geoGeometry_CreateInLayer(layer, ObjectType.Curve, add);
			global::Module1.ArrResize(&c->Vertices.Block, count, sizeof(T.CurveVertex));
			return c;
		}

		internal static G.Text3D* geoText3D_CreateInLayer(G.Layer* layer, byte add)
		{
			return (G.Text3D*)geoGeometry_CreateInLayer(layer, ObjectType.Text, add);
		}

		internal static G.Arc3D* geoArc3D_CreateInLayer(G.Layer* layer, byte add) => (G.Arc3D*)geoGeometry_CreateInLayer(layer, ObjectType.Arc, add);
		internal static G.Circle3D* geoCircle3D_CreateInLayer(G.Layer* layer, byte add) => (G.Circle3D*)geoGeometry_CreateInLayer(layer, ObjectType.Circle, add);
		internal static G.Triangle3D* geoTriangle3D_CreateInLayer(G.Layer* layer, byte add) => (G.Triangle3D*)geoGeometry_CreateInLayer(layer, ObjectType.Triangle, add);
		internal static G.MapSheet* geoMapString_CreateInLayer(G.Layer* layer, byte add) => (G.MapSheet*)geoGeometry_CreateInLayer(layer, ObjectType.MapSheet, add);
		internal static G.Spiral* geoSpiral_CreateInLayer(G.Layer* layer, byte add) => (G.Spiral*)geoGeometry_CreateInLayer(layer, ObjectType.Spiral, add);
		internal static G.GeometryCollection* geoGeometryCollection_CreateInLayer(G.Layer* layer, byte add) => (G.GeometryCollection*)geoGeometry_CreateInLayer(layer, ObjectType.Collection, add);

		internal static G.SmartObject* geoSmartObject_CreateInLayer(G.Layer* layer, G.SmartObject.SmartType type, byte add)
		{
			var s = (G.SmartObject*)geoGeometry_CreateInLayer(layer, ObjectType.SmartObject, add);
			s->Kind = type;
			return s;
		}

		/// <summary>A reference to the project's block definition of that name (null when there is none).</summary>
		internal static G.BlockGeometry* geoBlockGeometry_CreateInLayer(G.Layer* layer, BravaZa.String* name, int id, double scale, byte add)
		{
			G.BlockGeometryDef* definition = layer->ParentProject != null ? layer->ParentProject->FindDefinition(global::Module1.gsl(name)) : null;
			if (definition == null) return null;
			var b = (G.BlockGeometry*)geoGeometry_CreateInLayer(layer, ObjectType.Block, add);
			b->Definition = definition;
			b->ScaleFactorX = b->ScaleFactorY = scale;
			global::Module1.StringCopy(&b->Name, name);
			return b;
		}

		internal static T.LinearRing* geoLinearRingArray_Item(T.LinearRingArray* rings, int index) => (T.LinearRing*)global::Module1.ArrAt(&rings->Block, (uint)index, sizeof(T.LinearRing));
		internal static void geoPolyVertexArray_SetCount(T.PolyVertexArray* array, uint count) => global::Module1.ArrResize(&array->Block, count, sizeof(T.PolyVertex));
		internal static T.PolyVertex* geoPolyVertexArray_Item(T.PolyVertexArray* array, int index) => (T.PolyVertex*)global::Module1.ArrAt(&array->Block, (uint)index, sizeof(T.PolyVertex));
		internal static void geoPolyVertex_Assign(T.PolyVertex* target, T.PolyVertex* source) => *target = *source;

		#region membership
		/// <summary>Puts g into layer's list of its kind (taking it out of another layer first).</summary>
		internal static void geoLayer_Add(G.Layer* layer, G.Geometry* g)
		{
			if (g->TheLayer != null && g->TheLayer != layer) geoLayer_Remove(g->TheLayer, g);
			g->TheLayer = layer;
			G.Geometries* list = layer->List(g->Type);
			if (!list->Contains(g)) list->Add(g);
			g->Flags &= ~1;
		}

		/// <summary>Takes g out of the layer's list; the record stays allocated and remembers its layer.</summary>
		internal static void geoLayer_Remove(G.Layer* layer, G.Geometry* g) => layer->List(g->Type)->Remove(g);

		internal static bool geoLayer_IsEmpty(G.Layer* layer)
		{
			for (var t = ObjectType.Point; t < ObjectType.View; t++) if (layer->List(t)->Count() > 0) return false;
			return true;
		}

		internal static int geoLayer_GetObjectCount(G.Layer* layer, ObjectType type) => type >= ObjectType.Point && type < ObjectType.View ? layer->List(type)->Count() : 0;

		internal static G.Geometry* geoLayer_FindGeometryById(G.Layer* layer, uint id)
		{
			for (var t = ObjectType.Point; t < ObjectType.View; t++)
			{
				G.Geometries* list = layer->List(t);
				for (int i = 0, n = list->Count(); i < n; i++)
					if ((uint)(*list->GetGeometry((uint)i))->Id == id) return *list->GetGeometry((uint)i);
			}
			return null;
		}
		#endregion

		#region hierarchy
		/// <summary>Sets the parent and keeps the child counts of the old and new parent.</summary>
		internal static void geoLayer_SetParent(G.Layer* layer, G.Layer* parent)
		{
			if (layer->Parent == parent || parent == layer) return;
			if (layer->Parent != null) layer->Parent->ChildCount--;
			layer->Parent = parent;
			if (parent != null) parent->ChildCount++;
		}

		internal static uint geoLayer_GetChildLayersCount(G.Layer* layer) => (uint)layer->ChildCount;
		#endregion

		#region flags
		internal static bool geoLayer_GetShowPointNumber(G.Layer* l) => l->Show.Flags.ShowPointNumber == 1;
		internal static void geoLayer_SetShowPointNumber(G.Layer* l, byte on) => l->Show.Flags.ShowPointNumber = on;
		internal static bool geoLayer_GetShowPointHeight(G.Layer* l) => l->Show.Flags.ShowPointHeight == 1;
		internal static void geoLayer_SetShowPointHeight(G.Layer* l, byte on) => l->Show.Flags.ShowPointHeight = on;
		internal static bool geoLayer_GetShowPointCode(G.Layer* l) => l->Show.Flags.ShowPointCode == 1;
		internal static void geoLayer_SetShowPointCode(G.Layer* l, byte on) => l->Show.Flags.ShowPointCode = on;
		internal static bool geoLayer_GetShowLabel(G.Layer* l) => l->Show.Flags.ShowLabel == 1;
		internal static void geoLayer_SetShowLabel(G.Layer* l, byte on) => l->Show.Flags.ShowLabel = on;
		internal static bool geoLayer_GetShowBalastroGeometry(G.Layer* l) => l->Show.Flags.ShowBalastro == 1;
		internal static void geoLayer_SetShowBalastroGeometry(G.Layer* l, byte on) => l->Show.Flags.ShowBalastro = on;
		internal static bool geoLayer_GetShowDirectionArrow(G.Layer* l) => l->Show.Flags.ShowDirectionArrow == 1;
		internal static void geoLayer_SetShowDirectionArrow(G.Layer* l, byte on) => l->Show.Flags.ShowDirectionArrow = on;
		internal static bool geoLayer_IsVisible(G.Layer* l) => (l->State & 1) != 0;
		internal static void geoLayer_SetVisible(G.Layer* l, byte on) => l->State = on != 0 ? l->State | 1 : l->State & ~1;
		internal static bool geoLayer_IsLocked(G.Layer* l) => (l->State & 2) != 0;
		internal static void geoLayer_SetLocked(G.Layer* l, byte on) => l->State = on != 0 ? l->State | 2 : l->State & ~2;
		internal static bool geoLayer_IsPenThinknessByLayer(G.Layer* l) => (l->State & 4) != 0;
		internal static void geoLayer_SetPenThinknessByLayer(G.Layer* l, byte on) => l->State = on != 0 ? l->State | 4 : l->State & ~4;

		internal static byte geoShowConfig_GetColor(G.ShowConfig* s) => s->Default;
		internal static void geoShowConfig_SetColor(G.ShowConfig* s, byte color) => s->Default = color;
		/// <summary>The style arrives as a byte: it is read back signed (Solid -1, Texture -2 ...).</summary>
		internal static void geoShowConfig_SetFillStyle(G.ShowConfig* s, byte style) => s->FillStyle = (BrushStyle)(sbyte)style;
		internal static bool geoShowConfig_IsTurnPointVisibleInZoomRange(G.ShowConfig* s) => s->Flags.ShowTurnPoint == 1;
		internal static void geoShowConfig_SetShowTurnPoint(G.ShowConfig* s, byte on) => s->Flags.ShowTurnPoint = on;
		#endregion
	}
}
