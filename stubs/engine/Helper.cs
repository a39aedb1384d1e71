// Engine stand-in (stubs/engine): the native helper shapes ("articles") that commands draw over the drawing, with the
// maths their wrappers read (line angle and slopes in grads, rectangle size, polyline guide angles and distances).
using System;
using System.Runtime.InteropServices;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	public enum HelperKind { Line, LineWithArrow, Arc, Circle, Rect, Text, Poly }

	/// <summary>Common part: kind @0, id of the owner command @4, stroke colour @8, width @12, dash style @16, visible @20.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public struct HelperObject
	{
		[FieldOffset(0)] public HelperKind Kind;
		[FieldOffset(4)] public int Command;
		[FieldOffset(8)] public int StrokeColor;
		[FieldOffset(12)] public int StrokeWidth;
		[FieldOffset(16)] public int DashStyle;
		[FieldOffset(20)] public bool Visible;
	}

	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct HelperShape
	{
		[FieldOffset(0)] public HelperObject Object;
		[FieldOffset(21)] public bool filled;
		[FieldOffset(24)] public int fillColor;
		[FieldOffset(28)] public int fillAlpha;
	}

	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct HelperRect
	{
		[StructLayout(LayoutKind.Explicit, Size = 32)]
		public struct RectData
		{
			[FieldOffset(0)] public double bottom;
			[FieldOffset(8)] public double left;
			[FieldOffset(16)] public double top;
			[FieldOffset(24)] public double right;
		}
		[FieldOffset(0)] public HelperShape Shape;
		[FieldOffset(32)] public RectData data;
	}

	[StructLayout(LayoutKind.Explicit, Size = 72)]
	public struct HelperCircle
	{
		[StructLayout(LayoutKind.Explicit, Size = 32)]
		public struct CircleData
		{
			[FieldOffset(0)] public T.Vertex3D vertex;
			[FieldOffset(24)] public double radius;
		}
		[FieldOffset(0)] public HelperShape Shape;
		[FieldOffset(32)] public CircleData data;
		[FieldOffset(64)] public bool pixelRadius;
	}

	[StructLayout(LayoutKind.Explicit, Size = 72)]
	public struct HelperArc
	{
		[StructLayout(LayoutKind.Explicit, Size = 48)]
		public struct ArcData
		{
			[FieldOffset(0)] public T.Vertex3D vertex;
			[FieldOffset(24)] public double radius;
			[FieldOffset(32)] public double startAngle;
			[FieldOffset(40)] public double sweepAngle;
		}
		[FieldOffset(0)] public HelperObject Object;
		[FieldOffset(24)] public ArcData data;
	}

	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct HelperText
	{
		[StructLayout(LayoutKind.Explicit, Size = 24)]
		public struct TextData
		{
			[FieldOffset(0)] public T.Vertex2D vertex;
			[FieldOffset(16)] public BravaZa.String text;
		}
		[FieldOffset(0)] public HelperObject Object;
		[FieldOffset(24)] public TextData data;
	}

	/// <summary>First @24 and Last @44; the arrow variant adds ShowPoint @64 … LastPointNo @84 (88 bytes).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct HelperLine
	{
		[FieldOffset(0)] public HelperObject Object;
		[FieldOffset(24)] public T.Vertex3D First;
		[FieldOffset(44)] public T.Vertex3D Last;
	}

	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct HelperPoly
	{
		[FieldOffset(0)] public HelperObject Object;
		[FieldOffset(24)] public T.Vertex3DArray Vertices;
	}
}

namespace BravaZa.GeoCAD.Commands
{
	public abstract unsafe partial class HelperObject
	{
		internal const int LineWithArrowSize = 88;

		internal static void BravaZa_Vertex3D_Assign(T.Vertex3D* dst, T.Vertex3D* src) => *dst = *src;

		/// <summary>The helper line's measures are the segment measures of its two ends.</summary>
		static GeoCAD.LineSegment Segment(GeoCAD.HelperLine* l) => new GeoCAD.LineSegment { First = &l->First, Last = &l->Last };

		internal static double Angle_GET(GeoCAD.HelperLine* l) { var s = Segment(l); return global::Module1.hsi(&s); }
		internal static double Perimeter_GET(GeoCAD.HelperLine* l) { var s = Segment(l); return global::Module1.gts(&s); }
		internal static double HelperLine_AngularDistance_GET(GeoCAD.HelperLine* l) { var s = Segment(l); return global::Module1.gtt(&s); }
		internal static double HelperLine_HorizontalSlope_GET(GeoCAD.HelperLine* l) { var s = Segment(l); return global::Module1.gtu(&s); }
		internal static double HelperLine_VerticalSlope_GET(GeoCAD.HelperLine* l) { var s = Segment(l); return global::Module1.gtv(&s); }

		internal static sbyte* CallMethod_String_GetChars(BravaZa.String* s) => global::Module1.gsl(s);
	}
}

internal static unsafe partial class Module1
{
	/// <summary>Direction angle of (dy, dx) in grads in [0, 400): 0 along +X, 100 along +Y.</summary>
	internal static double Azimuth(double dy, double dx) => Bearing(0, 0, dy, dx);

	/// <summary>Allocates a helper of the given kind for a command and registers it among the command's articles.</summary>
	internal static BravaZa.GeoCAD.HelperObject* HelperConstruct(T.Command* command, BravaZa.GeoCAD.Commands.HelperObject managed, BravaZa.GeoCAD.HelperKind kind, int size)
	{
		var h = (BravaZa.GeoCAD.HelperObject*)@new((uint)size);
		h->Kind = kind;
		h->Command = command == null ? 0 : command->Id;
		h->StrokeWidth = 1;
		h->Visible = true;
		if (command != null)
		{
			if (!CommandArticles.TryGetValue((nint)command, out var list)) CommandArticles[(nint)command] = list = new System.Collections.Generic.List<BravaZa.GeoCAD.Commands.HelperObject>();
			list.Add(managed);
		}
		return h;
	}

	/// <summary>Unregisters and frees a helper with the strings and arrays it holds.</summary>
	internal static void HelperDestruct(BravaZa.GeoCAD.HelperObject* h)
	{
		var key = (nint)h;
		foreach (var list in CommandArticles.Values) list.RemoveAll(a => (nint)a.nativeWrapper == key);
		switch (h->Kind)
		{
			case BravaZa.GeoCAD.HelperKind.Text:
				DestroyString(&((BravaZa.GeoCAD.HelperText*)h)->data.text);
				break;
			case BravaZa.GeoCAD.HelperKind.LineWithArrow:
				DestroyString((BravaZa.String*)((byte*)h + 80));
				DestroyString((BravaZa.String*)((byte*)h + 84));
				break;
			case BravaZa.GeoCAD.HelperKind.Poly:
				ArrFree(&((BravaZa.GeoCAD.HelperPoly*)h)->Vertices.Block);
				break;
		}
		delete(h);
	}

	/// <summary>Width of a helper rectangle (Y span).</summary>
	internal static double hjp(BravaZa.GeoCAD.HelperRect.RectData* r) => Math.Abs(r->right - r->left);

	/// <summary>Height of a helper rectangle (X span).</summary>
	internal static double hjq(BravaZa.GeoCAD.HelperRect.RectData* r) => Math.Abs(r->top - r->bottom);

	static int PolyCount(BravaZa.GeoCAD.HelperPoly* p) => (int)hkt(&p->Vertices);
	static T.Vertex3D* PolyAt(BravaZa.GeoCAD.HelperPoly* p, int i) => hkr(&p->Vertices, (uint)i);

	/// <summary>Segment (i-1, i): its angle in grads, its length, or the chain length up to vertex i; NaN-free 0 when absent.</summary>
	static double PolySegment(BravaZa.GeoCAD.HelperPoly* p, int end, int what)
	{
		if (end < 1 || end >= PolyCount(p)) return 0;
		if (what == 2)
		{
			double sum = 0;
			for (int i = 1; i <= end; i++) sum += hmu((T.Vertex2D*)PolyAt(p, i - 1), (T.Vertex2D*)PolyAt(p, i));
			return sum;
		}
		T.Vertex3D* a = PolyAt(p, end - 1), b = PolyAt(p, end);
		return what == 0 ? Azimuth(b->Y - a->Y, b->X - a->X) : hmu((T.Vertex2D*)a, (T.Vertex2D*)b);
	}

	/// <summary>ActiveAngle: angle of the segment that ends at the last vertex.</summary>
	internal static double htg(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 1, 0);
	/// <summary>ActiveDistance: length of the segment that ends at the last vertex.</summary>
	internal static double hth(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 1, 1);
	/// <summary>ActiveTDistance: chain length up to the last vertex.</summary>
	internal static double hti(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 1, 2);
	/// <summary>LastAngle: angle of the segment before the active one.</summary>
	internal static double htj(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 2, 0);
	/// <summary>LastTDistance: chain length up to the vertex before the last.</summary>
	internal static double htk(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 2, 2);
	/// <summary>LastDistance: length of the segment before the active one.</summary>
	internal static double htl(BravaZa.GeoCAD.HelperPoly* p) => PolySegment(p, PolyCount(p) - 2, 1);
}
