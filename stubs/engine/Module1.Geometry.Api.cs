// Engine stand-in (stubs/engine): the engine's per-kind entry points under the names the wrappers call (geo_*, CallMethod_*,
// NativeMethods.Polygon_*/Curve3D_*, block update, text layout and glyph widths with System.Drawing, symbol libraries and drawing).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using Clipper2Lib;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Types;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;

internal static unsafe partial class Module1
{
	#region Line3D
	static G.LineSegment LineSeg(G.Line3D* l) => new G.LineSegment { First = &l->mPoint1, Last = &l->mPoint2, Parent = (G.Geometry*)l };
	internal static double geo_Line3D_Angle(G.Line3D* l) { var s = LineSeg(l); return hsi(&s); }
	internal static double geo_Line3D_Perimeter(G.Line3D* l) { var s = LineSeg(l); return gts(&s); }
	internal static double geo_Line3D_AngularDistance(G.Line3D* l) { var s = LineSeg(l); return gtt(&s); }
	internal static double geo_Line3D_HorizontalSlope(G.Line3D* l) { var s = LineSeg(l); return gtu(&s); }
	internal static double geo_Line3D_VerticalSlope(G.Line3D* l) { var s = LineSeg(l); return gtv(&s); }
	internal static int geo_Line3D_Get_StrokeDirection(G.Line3D* l) => (int)l->mStrokeDirection;
	internal static void geo_Line3D_Set_StrokeDirection(G.Line3D* l, WidthDirection.Type d) => l->mStrokeDirection = d;
	internal static T.Vertex3D* geo_Line3D_Get_First(G.Line3D* l) => &l->mPoint1;
	internal static T.Vertex3D* geo_Line3D_Get_Last(G.Line3D* l) => &l->mPoint2;
	internal static void geo_Line3D_Set_First(G.Line3D* l, void* v) => l->mPoint1 = *(T.Vertex3D*)v;
	internal static void geo_Line3D_Set_Last(G.Line3D* l, void* v) => l->mPoint2 = *(T.Vertex3D*)v;
	internal static G.Line3D* geo_Line3D_Clone(G.Line3D* l) => (G.Line3D*)GeometryClone((G.Geometry*)l);
	#endregion

	#region Polyline3D
	internal static double geo_Polyline3D_Perimeter(T.PolyVertexArray* a) => ChainLength((byte*)grq(a), (int)grp(a), 24, false);
	/// <summary>Area enclosed by the vertex chain closed back to its first vertex.</summary>
	internal static double geo_Polyline3D_Area(T.PolyVertexArray* a) => hmp(a);
	internal static T.Vertex2D* geo_Vertex2D_New() => ConstructVertex2D((T.Vertex2D*)@new(16u));
	internal static void geo_Vertex2D_Delete(T.Vertex2D* v) => delete(v, 16u);

	/// <summary>Length-weighted centroid of the polyline's segments.</summary>
	internal static T.Vertex2D* geo_Polyline3D_DistCentroid(G.Polyline3D* p, T.Vertex2D* mem)
	{
		var d = grq(&p->mArray);
		int n = (int)grp(&p->mArray);
		double sum = 0, cy = 0, cx = 0;
		for (int i = 0; i + 1 < n; i++)
		{
			double l = Dist(d[i].Y, d[i].X, d[i + 1].Y, d[i + 1].X);
			sum += l; cy += (d[i].Y + d[i + 1].Y) / 2 * l; cx += (d[i].X + d[i + 1].X) / 2 * l;
		}
		if (sum > 0) return grk(mem, cy / sum, cx / sum);
		return n > 0 ? grk(mem, d[0].Y, d[0].X) : ConstructVertex2D(mem);
	}

	internal static T.PolyVertex* geo_Polyline3D_Get_Array_Index(T.PolyVertexArray* a, long i) => hme(a, (uint)i);
	internal static T.PolyVertex* geo_Polyline3D_Get_Array(T.PolyVertexArray* a) => grq(a);
	internal static uint geo_Polyline3D_Get_Count(T.PolyVertexArray* a) => grp(a);
	internal static sbyte* geo_Polyline3D_GetLabel(BravaZa.String* s) => gsl(s);
	internal static void geo_Polyline3D_Array_Resize(T.PolyVertexArray* a, uint n) => hmm(a, n);
	internal static void geo_Polyline3D_Add(T.PolyVertexArray* a, void* v) => hmj(a, (T.PolyVertex*)v);
	internal static bool geo_Polyline3D_Contains(T.PolyVertexArray* a, void* v) => hmq(a, (T.PolyVertex*)v);
	internal static void geo_Polyline3D_Put_Array_Index(T.PolyVertexArray* a, uint i, void* v) => hmf(a, i, (T.PolyVertex*)v);
	internal static int geo_Polyline3D_IndexOf(T.PolyVertexArray* a, void* v) => hmr(a, (T.PolyVertex*)v);
	internal static void geo_Polyline3D_Insert(T.PolyVertexArray* a, uint i, void* v) => hmk(a, i, (T.PolyVertex*)v);
	internal static void geo_Polyline3D_Erase(T.PolyVertexArray* a, uint i) => hml(a, i);
	internal static G.Polyline3D* geo_Polyline3D_Clone(G.Polyline3D* p) => (G.Polyline3D*)GeometryClone((G.Geometry*)p);
	internal static T.Vertex2D* geo_Polyline3D_Centroid(T.Vertex2D* mem, T.PolyVertex* data, uint n) => Centroid((byte*)data, (int)n, 24, mem);
	/// <summary>Reverses the vertex order in place; returns the end of the vertices.</summary>
	internal static T.PolyVertex* geo_Polyline3D_Array_Reverse(T.PolyVertexArray* a)
	{
		ebz(grq(a), hmg(a));
		return hmg(a);
	}
	/// <summary>Destroys the vertices of [first, last): a PolyVertex holds no resources, so there is nothing to release.</summary>
	internal static void geo_PolyVertexArray_Delete(T.PolyVertex* first, T.PolyVertex* last) { }

	internal static T.LinearRing* geo_LinearRing_New() => gsg((T.LinearRing*)@new(12u));
	internal static T.LinearRing* geo_LinearRing_Copy_Count(T.LinearRing* r, uint n) { grv(&r->Vertices, n); return r; }
	internal static void geo_LinearRing_Delete(T.LinearRing* r) { gsi(r); delete(r, 12u); }
	internal static T.PolyVertex* geo_PolyVertexArray_Get_Index(T.LinearRing* r, long i) => hme(&r->Vertices, (uint)i);
	internal static void geo_Vertex3D_Copy(T.PolyVertex* dst, T.PolyVertex* src) { dst->Y = src->Y; dst->X = src->X; dst->Z = src->Z; }

	/// <summary>Points of the polyline's layer lying on it within tol.</summary>
	internal static void geo_Polyline3D_GetPoints(G.Polyline3D* p, void* list, double tol) => PointsOn((G.Geometry*)p, (G.Geometries*)list, tol);

	/// <summary>Buffer polygon of the polyline at the offset distance (round ends and joins).</summary>
	internal static G.Polygon3D* geo_Polyline3D_CreatePolygon(G.Polyline3D* p, double offset)
	{
		var path = ToPath((byte*)grq(&p->mArray), (int)grp(&p->mArray), 24);
		var result = Offset(new PathsD { path }, Math.Abs(offset), 1, 4);
		return PolygonFromPaths((G.Geometry*)p, result, grp(&p->mArray) > 0 ? grq(&p->mArray)->Z : 0);
	}

	internal static void PointsOn(G.Geometry* g, G.Geometries* list, double tol)
	{
		var points = LayerList(g->TheLayer, ObjectType.Point);
		if (points == null) return;
		for (int i = 0; i < points->Count(); i++)
		{
			var pt = (G.Point3D*)*points->GetGeometry((uint)i);
			if (GeometryPointOn(g, pt->Vertex.Y, pt->Vertex.X, tol, false) != -1 && !list->Contains((G.Geometry*)pt)) list->Add((G.Geometry*)pt);
		}
	}
	#endregion

	#region Symbol3D
	internal static float geo_Symbol3D_Get_Angle(G.Symbol3D* s) => s->Angle;
	internal static void geo_Symbol3D_Set_Angle(G.Symbol3D* s, float v) => s->Angle = v;
	internal static float geo_Symbol3D_Get_Height(G.Symbol3D* s) => s->Height;
	internal static void geo_Symbol3D_Set_Height(G.Symbol3D* s, float v) => s->Height = v;
	internal static G.Symbol3D* geo_Symbol3D_Clone(G.Symbol3D* s) => (G.Symbol3D*)GeometryClone((G.Geometry*)s);
	#endregion

	#region BlockGeometry / BlockGeometryDef
	internal static G.BlockGeometry* CallMethod_BlockGeometry_Clone(G.BlockGeometry* b) => (G.BlockGeometry*)GeometryClone((G.Geometry*)b);

	/// <summary>A copy of a definition (own copies of its geometries) with the given id.</summary>
	internal static G.BlockGeometryDef* CallMethod_BlockGeometryDef_Clone(G.BlockGeometryDef* d, int id)
	{
		var c = (G.BlockGeometryDef*)@new((uint)sizeof(G.BlockGeometryDef));
		c->Id = id;
		StringCopy(&c->Name, &d->Name);
		for (int i = 0; i < d->Geometries.Count(); i++) c->Geometries.Add(GeometryClone(*d->Geometries.GetGeometry((uint)i)));
		return c;
	}

	/// <summary>Replaces the definition's geometries with copies of the given ones (the old ones may be held elsewhere too, so they stay).</summary>
	internal static void BlockGeometryDefReplace(G.BlockGeometryDef* d, G.Geometries* list)
	{
		d->Geometries.Clear();
		for (int i = 0; i < list->Count(); i++) d->Geometries.Add(GeometryClone(*list->GetGeometry((uint)i)));
	}

	static void BlockPartsClear(G.BlockGeometry* b)
	{
		for (uint i = 0; i < BravaZa_IntVector_Size(&b->Parts); i++) GeometryDelete(*(G.Geometry**)BravaZa_IntVector_At(&b->Parts, i));
		b->Parts._Mylast = b->Parts._Myfirst;
	}

	/// <summary>Rebuilds the placed parts: the definition's geometries scaled (X by ScaleFactorX, Y by ScaleFactorY), rotated by Angle and moved to the block's vertex.</summary>
	internal static void UpdateBlock(G.BlockGeometry* b)
	{
		BlockPartsClear(b);
		if (b->Definition == null) return;
		var geometries = &b->Definition->Geometries;
		double sy = b->ScaleFactorY, sx = b->ScaleFactorX, cos = Math.Cos(b->Angle * Grad), sin = Math.Sin(b->Angle * Grad);
		double oy = b->Vertex.Y, ox = b->Vertex.X;
		for (int i = 0; i < geometries->Count(); i++)
		{
			var part = GeometryClone(*geometries->GetGeometry((uint)i));
			part->Flags &= ~1;
			part->TheLayer = b->Base.TheLayer;
			ForEachVertex(part, (v, z) =>
			{
				double y = v->Y * sy, x = v->X * sx;
				v->Y = oy + y * cos + x * sin;
				v->X = ox + x * cos - y * sin;
			});
			double s = (Math.Abs(sx) + Math.Abs(sy)) / 2;
			ForEachRecord(part, r =>
			{
				switch (r->Type)
				{
					case ObjectType.Arc: ((G.Arc3D*)r)->Radius *= s; ((G.Arc3D*)r)->StartAngle = NormalGrad(((G.Arc3D*)r)->StartAngle + b->Angle); break;
					case ObjectType.Circle: ((G.Circle3D*)r)->Radius *= s; break;
					case ObjectType.Text: ((G.Text3D*)r)->Height *= (float)Math.Abs(sy); ((G.Text3D*)r)->Angle = (float)NormalGrad(((G.Text3D*)r)->Angle + b->Angle); break;
					case ObjectType.Symbol: ((G.Symbol3D*)r)->Height *= (float)s; ((G.Symbol3D*)r)->Angle = (float)NormalGrad(((G.Symbol3D*)r)->Angle + b->Angle); break;
				}
			});
			AfterEdit(part);
			IntVectorPush(&b->Parts, part);
		}
	}
	#endregion

	#region Polygon3D / Curve3D / Datum (NativeMethods names)
	internal static double PolygonPerimeter(G.Polygon3D* p)
	{
		double s = 0;
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++) s += hmo(GetRing(p, i));
		return s;
	}

	/// <summary>Outer ring areas less hole areas.</summary>
	internal static double PolygonArea(G.Polygon3D* p)
	{
		double s = 0;
		for (uint i = 0; i < NativeMethods.LinearRingArray_get_Count(&p->Rings); i++)
		{
			var r = GetRing(p, i);
			s += ((T.LinearRing*)r)->State == (int)RingState.Negative ? -hmp(r) : hmp(r);
		}
		return s;
	}

	/// <summary>Removes vertices within tol of the previous one (the closing vertex stays).</summary>
	internal static void PolygonExtractDuplicateVertex(G.Polygon3D* p, double tol)
	{
		for (uint r = 0; r < NativeMethods.LinearRingArray_get_Count(&p->Rings); r++)
		{
			var a = GetRing(p, r);
			for (uint i = 1; i < grp(a);)
			{
				var prev = hme(a, i - 1); var cur = hme(a, i);
				bool closing = i == grp(a) - 1;
				if (Dist(prev->Y, prev->X, cur->Y, cur->X) <= tol && !(closing && i == 1)) hml(a, closing ? i - 1 : i);
				else i++;
			}
		}
		Polygon3D_Update(p);
	}
	#endregion

	#region text layout (System.Drawing)
	static readonly Bitmap measureBitmap = new Bitmap(1, 1);
	const float MeasureEm = 100f;

	static FontFamily Family(string name)
	{
		if (!string.IsNullOrEmpty(name))
			try { return new FontFamily(name); } catch (ArgumentException) { }
		return FontFamily.GenericSansSerif;
	}

	static System.Drawing.FontStyle DrawingStyle(bool bold, bool italic, bool underline, bool strike)
	{
		var s = System.Drawing.FontStyle.Regular;
		if (bold) s |= System.Drawing.FontStyle.Bold;
		if (italic) s |= System.Drawing.FontStyle.Italic;
		if (underline) s |= System.Drawing.FontStyle.Underline;
		if (strike) s |= System.Drawing.FontStyle.Strikeout;
		return s;
	}

	static Font MakeFont(string family, System.Drawing.FontStyle style)
	{
		var f = Family(family);
		if (!f.IsStyleAvailable(style)) style = System.Drawing.FontStyle.Regular;
		return new Font(f, MeasureEm, style, GraphicsUnit.Pixel);
	}

	/// <summary>Advance width of a string for a font at em size 1.</summary>
	static double MeasureWidth(string text, Font font)
	{
		if (string.IsNullOrEmpty(text)) return 0;
		lock (measureBitmap)
			using (var g = Graphics.FromImage(measureBitmap))
				return g.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width / MeasureEm;
	}

	/// <summary>Measures the text: width = advance width at Height, times ScaleWidth; height = Height.</summary>
	internal static void Update_handle(G.Text3D* t)
	{
		using (var font = MakeFont(StringValue(&t->FontFamily), DrawingStyle(t->Style.Bold != 0, t->Style.Italic != 0, t->Style.Underline != 0, t->Style.Strikethrough != 0)))
			t->Width = MeasureWidth(StringValue(&t->Text), font) * t->Height * t->ScaleWidth;
		t->TextHeight = t->Height;
	}

	/// <summary>Measures the text from a glyph advance width table (scaled from its height to the text's).</summary>
	internal static void Update_handle(G.Text3D* t, G.GlyphAdvanceWidths* gaw)
	{
		double w = 0;
		foreach (char ch in StringValue(&t->Text)) w += ch < 1024 ? gaw->Widths[ch] : gaw->Height / 2;
		t->Width = gaw->Height > 0 ? w * t->Height / gaw->Height * t->ScaleWidth : 0;
		t->TextHeight = t->Height;
		Update_handle2(t);
	}

	/// <summary>
	/// Lays out the frame from the insertion vertex (bottom-left corner), the angle (grads; 0 runs towards +Y, growing
	/// clockwise), width and height, and puts the application point where ApplicationType says (Ext* = a fifth of the
	/// height outside the frame).
	/// </summary>
	internal static void Update_handle2(G.Text3D* t)
	{
		double a = t->Angle * Grad, uy = Math.Cos(a), ux = -Math.Sin(a), vy = Math.Sin(a), vx = Math.Cos(a);
		double w = t->Width, h = t->TextHeight, oy = t->Vertex.Y, ox = t->Vertex.X;
		void Corner(int i, double along, double up) => grk((T.Vertex2D*)&t->Frame + i, oy + along * uy + up * vy, ox + along * ux + up * vx);
		Corner(0, 0, 0); Corner(1, w, 0); Corner(2, w, h); Corner(3, 0, h);
		double m = h / 5, along2 = 0, up2 = 0;
		string name = t->ApplicationType.ToString();
		if (name.StartsWith("ExtLeft")) along2 = -m;
		else if (name.StartsWith("Left")) along2 = 0;
		else if (name.StartsWith("Center")) along2 = w / 2;
		else if (name.StartsWith("ExtRight")) along2 = w + m;
		else if (name.StartsWith("Right")) along2 = w;
		if (name.EndsWith("ExtTop")) up2 = h + m;
		else if (name.EndsWith("Top")) up2 = h;
		else if (name.EndsWith("Center") || name == "Center") up2 = h / 2;
		else if (name.EndsWith("ExtBottom")) up2 = -m;
		grk(&t->ApplicationPoint, oy + along2 * uy + up2 * vy, ox + along2 * ux + up2 * vx);
	}

	/// <summary>Glyph advance widths of a font at a height for characters 0..1023.</summary>
	internal static G.GlyphAdvanceWidths* construct(G.GlyphAdvanceWidths* mem, double height, sbyte* font)
	{
		mem->Height = height;
		int n = 0;
		if (font != null) for (; n < 31 && font[n] != 0; n++) mem->Font[n] = font[n];
		mem->Font[n] = 0;
		Update(mem);
		return mem;
	}

	/// <summary>Re-measures the widths with the table's style flags.</summary>
	internal static void Update(G.GlyphAdvanceWidths* g)
	{
		string family = Marshal.PtrToStringAnsi((IntPtr)g->Font);
		using (var font = MakeFont(family, DrawingStyle(g->Bold != 0, g->Italic != 0, g->Underline != 0, g->Strikethrough != 0)))
		{
			for (int c = 0; c < 1024; c++)
				g->Widths[c] = char.IsControl((char)c) || char.IsSurrogate((char)c) ? 0f : (float)(MeasureWidth(((char)c).ToString(), font) * g->Height);
			g->LineHeight = (float)(g->Height * font.FontFamily.GetLineSpacing(font.Style) / font.FontFamily.GetEmHeight(font.Style));
		}
		g->Count = 1024;
	}

	/// <summary>The text's glyph outlines (at its height, angle and width scale) as closed vertex chains.</summary>
	internal static List<List<T.Vertex2D>> TextOutlines(G.Text3D* t)
	{
		var result = new List<List<T.Vertex2D>>();
		string text = StringValue(&t->Text);
		if (string.IsNullOrEmpty(text)) return result;
		using (var path = new GraphicsPath())
		{
			var style = DrawingStyle(t->Style.Bold != 0, t->Style.Italic != 0, false, false);
			var f = Family(StringValue(&t->FontFamily));
			if (!f.IsStyleAvailable(style)) style = System.Drawing.FontStyle.Regular;
			path.AddString(text, f, (int)style, MeasureEm, PointF.Empty, StringFormat.GenericTypographic);
			path.Flatten(null, 0.5f);
			float ascent = MeasureEm * f.GetCellAscent(style) / f.GetEmHeight(style);
			double k = t->Height / MeasureEm, a = t->Angle * Grad;
			var pts = path.PathPoints; var types = path.PathTypes;
			List<T.Vertex2D> cur = null;
			for (int i = 0; i < pts.Length; i++)
			{
				if ((types[i] & 7) == 0) result.Add(cur = new List<T.Vertex2D>());
				double along = pts[i].X * k * t->ScaleWidth, up = (ascent - pts[i].Y) * k;
				cur.Add(new T.Vertex2D { Y = t->Vertex.Y + along * Math.Cos(a) + up * Math.Sin(a), X = t->Vertex.X - along * Math.Sin(a) + up * Math.Cos(a) });
				if ((types[i] & 0x80) != 0 && cur.Count > 0) cur.Add(cur[0]);
			}
		}
		return result;
	}
	#endregion

	#region symbol libraries
	/// <summary>A symbol of a library file: none, since this tree holds no symbol library files.</summary>
	internal static G.LineType.Symbol* SymbolAt(int file, int index) => null;
	#endregion
}

namespace BravaZa.GeoCAD
{
	/// <summary>The engine's symbol drawer (a symbol preview of a given pixel size).</summary>
	internal static unsafe class SymbolDrawerNative
	{
		internal static void* Allocate(uint size) => global::Module1.@new(size);
		internal static void Free(void* p, uint size) => global::Module1.delete(p, size);
		internal static SymbolDrawer* Construct(SymbolDrawer* mem, int width, int height) { mem->Width = width; mem->Height = height; return mem; }
		internal static int GetSymbolCount(int file) => 0;

		/// <summary>Fills the device context of a Graphics with the back colour (COLORREF 0x00BBGGRR): there is no symbol to draw over it.</summary>
		internal static void Draw(SymbolDrawer* d, HDC__* hdc, int file, int index, uint stroke, uint back)
		{
			using (var g = Graphics.FromHdc((IntPtr)hdc))
			using (var b = new SolidBrush(Color.FromArgb((int)(back & 0xFF), (int)((back >> 8) & 0xFF), (int)((back >> 16) & 0xFF))))
				g.FillRectangle(b, 0, 0, d->Width, d->Height);
		}
	}

	public static unsafe partial class NativeMethods
	{
		internal static double Polygon_GetPerimeter(Polygon3D* p) => global::Module1.PolygonPerimeter(p);
		internal static double Polygon_GetArea(Polygon3D* p) => global::Module1.PolygonArea(p);
		internal static int Polygon_GetFilled(Polygon3D* p) => p->Filled;
		internal static void Polygon_SetFilled(Polygon3D* p, int v) => p->Filled = v;
		/// <summary>Points of the polygon's layer lying on its rings within tol.</summary>
		internal static void Polygon_GetPoints(Polygon3D* p, Geometries* list, double tol) => global::Module1.PointsOn((Geometry*)p, list, tol);
		internal static void Geometry_Polygon_Update(Polygon3D* p) => global::Module1.Polygon3D_Update(p);
		internal static Polygon3D* Polygon_Clone(Polygon3D* p) => (Polygon3D*)global::Module1.GeometryClone((Geometry*)p);
		internal static Types.LinearRing* Polygon_get_Ring(Polygon3D* p, uint i) => LinearRingArray_get_Item(&p->Rings, i);
		/// <summary>The polygon lies within the ring.</summary>
		internal static bool Polygon_InRing(Polygon3D* p, Types.LinearRing* ring) =>
			global::Module1.RingToNts(ring).Covers(global::Module1.PolygonToNts(p));
		internal static Polygon3D* Polygon_Clip(Polygon3D* p, Types.LinearRing* ring, int op, double tol) =>
			global::Module1.PolygonFromPaths((Geometry*)p, global::Module1.Clip(global::Module1.PolygonPaths(p), global::Module1.RingPaths(ring), op, tol), p->Elevation);
		internal static Polygon3D* Polygon_Clip(Polygon3D* p, Polygon3D* other, int op, double tol) =>
			global::Module1.PolygonFromPaths((Geometry*)p, global::Module1.Clip(global::Module1.PolygonPaths(p), global::Module1.PolygonPaths(other), op, tol), p->Elevation);
		/// <summary>The polygon grown (or shrunk, for a negative distance) by the offset.</summary>
		internal static Polygon3D* Polygon_OffsetPolygon(Polygon3D* p, double delta, int join, int end) =>
			global::Module1.PolygonFromPaths((Geometry*)p, global::Module1.Offset(global::Module1.PolygonPaths(p), delta, join, end), p->Elevation);
		internal static void Polygon_ExtractDuplicateVertex(Polygon3D* p, double tol) => global::Module1.PolygonExtractDuplicateVertex(p, tol);
		internal static double Curve3D_GetPerimeter(Types.Vertex3DArray* a) => global::Module1.Vertex3DArrayPerimeter(a);
		internal static Curve3D* Curve3D_Clone(Curve3D* c) => (Curve3D*)global::Module1.GeometryClone((Geometry*)c);
		internal static int getSliceNumber(Datum* d) => global::Module1.DatumSlice(d);
	}
}
