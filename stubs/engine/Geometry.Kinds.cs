// Engine stand-in (stubs/engine): the native records of each geometry kind and of the geometry styles, text, symbols, blocks and datum.
// Every record starts with the 72-byte Geometry part; the offsets below are the ones the wrappers read.
using System;
using System.Runtime.InteropServices;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	[StructLayout(LayoutKind.Explicit, Size = 100)]
	public struct Point3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public BravaZa.String No;
		[FieldOffset(96)] public BravaZa.String Kod;
	}

	/// <summary>Symbol: mScale/mIndex are the style file and index of the Geometry part.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 100)]
	public struct Symbol3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(25)] public sbyte mScale;
		[FieldOffset(26)] public short mIndex;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public float Angle;
		[FieldOffset(96)] public float Height;
	}

	[StructLayout(LayoutKind.Explicit, Size = 116)]
	public struct Line3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D mPoint1;
		[FieldOffset(72)] public T.Vertex3D P1;
		[FieldOffset(92)] public T.Vertex3D mPoint2;
		[FieldOffset(92)] public T.Vertex3D P2;
		public bool Visible => Base.Visible;
		[FieldOffset(112)] public WidthDirection.Type mStrokeDirection;
	}

	[StructLayout(LayoutKind.Explicit, Size = 88)]
	public unsafe struct Polyline3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(25)] public StyleRef Style;
		public bool Visible => Base.Visible;
		/// <summary>Same vertex count and each vertex within tol (3D) of the other's, in order.</summary>
		public bool TestEquals_3D(Polyline3D* other, double tol)
		{
			fixed (Polyline3D* p = &this)
			{
				uint n = global::Module1.grp(&p->mArray);
				if (other == null || n != global::Module1.grp(&other->mArray)) return false;
				for (uint i = 0; i < n; i++)
					if (!global::Module1.hme(&p->mArray, i)->TestEquals_3D(global::Module1.hme(&other->mArray, i), tol)) return false;
				return true;
			}
		}
		[FieldOffset(72)] public T.PolyVertexArray mArray;
		[FieldOffset(80)] public BravaZa.String mLabel;
		[FieldOffset(84)] public WidthDirection.Type mStrokeDirection;
	}

	/// <summary>Polygon: rings, text, data, fill, elevation, title-deed area; Update keeps Extent and Centroid.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 156)]
	public struct Polygon3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(24)] public BrushRef Brush;
		[FieldOffset(72)] public T.LinearRingArray Rings;
		[FieldOffset(72)] public T.LinearRingArray LinearRing;
		public bool Visible => Base.Visible;
		[FieldOffset(80)] public BravaZa.String Text;
		[FieldOffset(84)] public int StrokeDirection;
		[FieldOffset(88)] public BravaZa.String Data;
		[FieldOffset(92)] public int Filled;
		[FieldOffset(96)] public float Elevation;
		[FieldOffset(100)] public double TapuAlan;
		[FieldOffset(108)] public T.Extent Extent;
		[FieldOffset(140)] public T.Vertex2D Centroid;
	}

	/// <summary>Curve: one Z for the whole curve; vertices are CurveVertex records (flags in the Z slot).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 120)]
	public struct Curve3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public float Z;
		[FieldOffset(76)] public int StrokeDirection;
		[FieldOffset(80)] public T.Extent Extent;
		[FieldOffset(112)] public T.Vertex3DArray Vertices;
	}

	/// <summary>Arc: centre, radius, start angle and sweep (grads).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 120)]
	public struct Arc3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public double Radius;
		[FieldOffset(100)] public double StartAngle;
		[FieldOffset(108)] public double SweepAngle;
		[FieldOffset(116)] public WidthDirection.Type StrokeDirection;
	}

	[StructLayout(LayoutKind.Explicit, Size = 104)]
	public struct Circle3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public double Radius;
		[FieldOffset(100)] public WidthDirection.Type StrokeDirection;
	}

	/// <summary>Style flags of a text.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 36)]
	public struct FontStyle
	{
		[FieldOffset(0)] public byte GeoFont;
		[FieldOffset(1)] public byte Bold;
		[FieldOffset(2)] public byte Italic;
		[FieldOffset(3)] public byte Underline;
		[FieldOffset(4)] public byte Strikethrough;
		[FieldOffset(5)] public byte Onlyframe;
		[FieldOffset(6)] public byte Box;
		[FieldOffset(7)] public byte DotDash;
	}

	/// <summary>Text: anchor vertex, frame corners, size, measured width/height, text, font, style, application point.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 272)]
	public struct Text3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(72)] public T.Vertex3D Location;
		[FieldOffset(92)] public T.Frame Frame;
		[FieldOffset(156)] public float Angle;
		[FieldOffset(160)] public float Height;
		[FieldOffset(164)] public BravaZa.String FontFamily;
		[FieldOffset(168)] public double Width;
		[FieldOffset(176)] public double TextHeight;
		[FieldOffset(208)] public float ScaleWidth;
		[FieldOffset(212)] public BravaZa.String Text;
		[FieldOffset(216)] public FontStyle Style;
		[FieldOffset(252)] public T.ApplicationPoint ApplicationType;
		[FieldOffset(256)] public T.Vertex2D ApplicationPoint;
	}

	/// <summary>Glyph advance widths of a font at a height (chars 0..1023), with its style bytes at +40..+43.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 4148)]
	public unsafe struct GlyphAdvanceWidths
	{
		[FieldOffset(0)] public double Height;
		[FieldOffset(8)] public fixed sbyte Font[32];
		[FieldOffset(40)] public byte Bold;
		[FieldOffset(41)] public byte Italic;
		[FieldOffset(42)] public byte Underline;
		[FieldOffset(43)] public byte Strikethrough;
		[FieldOffset(44)] public float LineHeight;
		[FieldOffset(48)] public int Count;
		[FieldOffset(52)] public fixed float Widths[1024];
	}

	[StructLayout(LayoutKind.Explicit, Size = 132)]
	public struct Triangle3D
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D First;
		[FieldOffset(72)] public T.Vertex3D P1;
		[FieldOffset(92)] public T.Vertex3D Second;
		[FieldOffset(92)] public T.Vertex3D P2;
		[FieldOffset(112)] public T.Vertex3D Third;
		[FieldOffset(112)] public T.Vertex3D P3;
	}

	/// <summary>One smart-object feature: a value (or inline text) @0, scale @8, visibility @12.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct SmartObjectFeature
	{
		[FieldOffset(0)] public double Value;
		[FieldOffset(8)] public float ScaleFactor;
		[FieldOffset(12)] public byte Visible;
	}

	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct SmartObjectFeatures
	{
		[FieldOffset(0)] public SmartObjectFeature* _Start;
		[FieldOffset(8)] public SmartObjectFeature* _Finish;
	}

	[StructLayout(LayoutKind.Explicit, Size = 128)]
	public unsafe struct SmartObject
	{
		public enum SmartType { Yerlesim, YolGenisligi, Yapilasma, Yogunluk, Insaat, Fonksiyon, Rtf, EmbeddedImage }

		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public SmartType Kind;
		[FieldOffset(96)] public double ScaleFactor;
		[FieldOffset(104)] public float Angle;
		[FieldOffset(108)] public int Digit;
		[FieldOffset(112)] public SmartObjectFeatures Features;

		public SmartObject* Clone() { fixed (SmartObject* p = &this) return global::Module1.SmartObject_Clone(p); }
	}

	/// <summary>Block reference: insertion vertex, its placed parts (geometry pointers), definition, angle and scales.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 168)]
	public unsafe struct BlockGeometry
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public T.Vertex3D Vertex;
		[FieldOffset(92)] public std.IntVector Parts;
		[FieldOffset(120)] public BlockGeometryDef* Definition;
		[FieldOffset(136)] public double Angle;
		[FieldOffset(144)] public double ScaleFactorY;
		[FieldOffset(152)] public double ScaleFactorX;
		[FieldOffset(160)] public BravaZa.String Name;
	}

	/// <summary>Block definition: its geometries, an id, and its name @20.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 56)]
	public struct BlockGeometryDef
	{
		[FieldOffset(0)] public Geometries Geometries;
		[FieldOffset(16)] public int Id;
		[FieldOffset(20)] public BravaZa.String Name;
	}

	[StructLayout(LayoutKind.Explicit, Size = 88)]
	public unsafe struct GeometryCollection
	{
		[FieldOffset(0)] public Geometry Base;
		[FieldOffset(72)] public Geometries geometries;

		public void Clear() => geometries.Clear();
		public GeometryCollection* Clone() { fixed (GeometryCollection* p = &this) return global::Module1.GeometryCollection_Clone(p); }
	}

	/// <summary>A segment of a parent geometry: ring and first vertex index, and the two end vertices inside the parent.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 40)]
	public unsafe struct LineSegment
	{
		[FieldOffset(4)] public int RingIndex;
		[FieldOffset(8)] public int FirstVertexIndex;
		[FieldOffset(16)] public T.Vertex3D* First;
		[FieldOffset(24)] public T.Vertex3D* Last;
		[FieldOffset(32)] public Geometry* Parent;
	}

	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct Datum
	{
		[FieldOffset(0)] public Interfaces.ProjectionType Projection;
		[FieldOffset(4)] public Interfaces.DatumType Name;
		[FieldOffset(8)] public int Zone;
		[FieldOffset(12)] public int DOM;
		[FieldOffset(16)] public double MajorAxis;
		[FieldOffset(24)] public double MinorAxis;
	}

	/// <summary>Symbol file and index (or line type index) of a style.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public struct GeometryStyle
	{
		[FieldOffset(0)] public sbyte File;
		[FieldOffset(2)] public short Index;
	}

	/// <summary>Symbol preview size in pixels.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public struct SymbolDrawer
	{
		[FieldOffset(0)] public int Width;
		[FieldOffset(4)] public int Height;
	}

	/// <summary>The style file and index of a geometry (a view at +25 of the record).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 3)]
	public unsafe struct StyleRef
	{
		[FieldOffset(0)] public sbyte File;
		[FieldOffset(1)] public short Index;
		public bool Equals(StyleRef* other) => other != null && File == other->File && Index == other->Index;
	}

	/// <summary>The fill of a polygon: colour, style file and index (a view at +24 of the record).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public unsafe struct BrushRef
	{
		[FieldOffset(0)] public byte Color;
		[FieldOffset(1)] public sbyte File;
		[FieldOffset(2)] public short Index;
		public bool Equals(BrushRef* other) => other != null && Color == other->Color && File == other->File && Index == other->Index;
	}

	/// <summary>Device context handle type of the symbol drawer.</summary>
	public struct HDC__ { }
}

namespace BravaZa.GeoCAD.LineType
{
	/// <summary>A line type: name and dash pattern (lengths in map units; even entries drawn, odd entries gaps).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct LineType
	{
		[FieldOffset(0)] public BravaZa.String Name;
		[FieldOffset(8)] public byte* Pattern;
	}

	/// <summary>A symbol of a symbol library: name and its drawing, in symbol units (-0.5..0.5 around the insertion point).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public struct Symbol
	{
		[FieldOffset(0)] public BravaZa.String Name;
		[FieldOffset(8)] public Geometries Parts;
	}
}

namespace BravaZa.GeoCAD.Types
{
	/// <summary>The four corners of a text frame.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct Frame
	{
		[FieldOffset(0)] public Vertex2D Corner0;
		[FieldOffset(16)] public Vertex2D Corner1;
		[FieldOffset(32)] public Vertex2D Corner2;
		[FieldOffset(48)] public Vertex2D Corner3;
	}
}
