// Engine stand-in (stubs/engine): the native records of road design, terrain and slope hatching (BravaZa.GeoCAD.Modules.*) and the native Spiral, 64-bit.
// Offsets that the wrappers read raw are kept where an 8-byte pointer fits (Pack 4 where the first commit had it);
// strings are std.eg (24 bytes), vectors are three pointers (first, last, end) from Module1.@new.
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	/// <summary>Clothoid record: geometry base, parameters, and the densified vertex list (maths in RoadDesign.Spiral.cs).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 168)]
	public unsafe partial struct Spiral
	{
		[FieldOffset(0)] public Geometry Base;
		/// <summary>Turn side: negative turns left, otherwise right (seen along the start tangent).</summary>
		[FieldOffset(72)] public int Sign;
		/// <summary>Clothoid parameter A (R·L = A²).</summary>
		[FieldOffset(80)] public double Axis;
		/// <summary>Length of the spiral.</summary>
		[FieldOffset(88)] public double Perimeter;
		/// <summary>Clothoid length already run at the start (0: the spiral starts on the tangent).</summary>
		[FieldOffset(96)] public double OveStart;
		[FieldOffset(104)] public T.Vertex3D StartCoord;
		/// <summary>A point on the start tangent: the spiral leaves StartCoord towards it.</summary>
		[FieldOffset(128)] public T.Vertex2D CoordForCalculate;
		/// <summary>Centre of the circle the spiral joins at its end (written by CreatePolyLine).</summary>
		[FieldOffset(144)] public T.Vertex2D CoordForArcCenter;
		[FieldOffset(160)] public SpiralVertices vert_container;
	}

	/// <summary>The spiral's Vertex3DArray with the member names the wrapper uses.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct SpiralVertices
	{
		[FieldOffset(0)] public T.Vertex3DArray Array;
		T.Vertex3DArray* A { get { fixed (T.Vertex3DArray* a = &Array) return a; } }
		public int Size => (int)global::Module1.Vertex3DArrayCount(A);
		public T.Vertex3D* At(int i) => global::Module1.Vertex3DArrayAt(A, (uint)i);
		public ref T.Vertex3D this[int i] => ref *At(i);
		public void PushBack(T.Vertex3D v) => global::Module1.Vertex3DArrayAdd(A, &v);
		public void Clear() => global::Module1.Vertex3DArrayClear(A);
		public bool Contains(T.Vertex3D v) => global::Module1.Vertex3DArrayContains(A, &v);
		public int IndexOf(T.Vertex3D v) => global::Module1.Vertex3DArrayIndexOf(A, &v);
		public void RemoveAt(uint i) => global::Module1.Vertex3DArrayEraseAt(A, i);
		public T.Vertex3D* begin() => global::Module1.Vertex3DArrayFirst(A);
		public T.Vertex3D* end() => begin() + Size;
	}
}

namespace BravaZa.GeoCAD.Modules.RoadDesign
{
	/// <summary>Road-design data set: the owned alignments as a pointer vector at +16.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 40)]
	public unsafe partial struct NtvRoadDesignDataSet
	{
		[FieldOffset(0)] public int nextAlignmentId;
		[FieldOffset(16)] public ArrayStyleVector<nint> alignments;
	}
}

namespace BravaZa.GeoCAD.Modules.RoadDesign.Alignment
{
	[StructLayout(LayoutKind.Explicit, Size = 192)]
	public unsafe struct NtvAlignment
	{
		[FieldOffset(0)] public NtvRoadDesignDataSet* owner;
		[FieldOffset(8)] public std.eg name;
		[FieldOffset(32)] public std.eg description;
		[FieldOffset(56)] public double startStation;
		[FieldOffset(64)] public int mode;
		[FieldOffset(68)] public int activeProfileIndex;
		[FieldOffset(72)] public int id;
		[FieldOffset(80)] public ArrayStyleVector<NtvAlignmentElement> elements;
		[FieldOffset(104)] public ArrayStyleVector<NtvSomePoint> somePoints;
		/// <summary>NtvProfile* slots (each profile owned).</summary>
		[FieldOffset(128)] public ArrayStyleVector<nint> profiles;
		/// <summary>Superelevation of the curves, as last applied.</summary>
		[FieldOffset(152)] public ArrayStyleVector<SuperelevationCurve> superelevation;
		[FieldOffset(176)] public double normalCrown;
		[FieldOffset(184)] public byte superelevationDefined;
	}

	/// <summary>One horizontal element. Azimuths in radians from +X (north) towards +Y (east); radius 0 = straight.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 144)]
	public struct NtvAlignmentElement
	{
		[FieldOffset(0)] public int kind;
		[FieldOffset(4)] public int sourceSomeIndex;
		/// <summary>+1 turns right, -1 left, 0 straight.</summary>
		[FieldOffset(8)] public int turn;
		[FieldOffset(16)] public double length;
		[FieldOffset(24)] public double startStation;
		[FieldOffset(32)] public double endStation;
		[FieldOffset(40)] public double startY;
		[FieldOffset(48)] public double startX;
		[FieldOffset(56)] public double startZ;
		[FieldOffset(64)] public double endY;
		[FieldOffset(72)] public double endX;
		[FieldOffset(80)] public double endZ;
		[FieldOffset(88)] public double startRadius;
		[FieldOffset(96)] public double endRadius;
		[FieldOffset(104)] public double startAzimuth;
		[FieldOffset(112)] public double endAzimuth;
		[FieldOffset(120)] public double spiralA;
		[FieldOffset(128)] public double centerY;
		[FieldOffset(136)] public double centerX;
	}

	/// <summary>Intersection point (PI) of the horizontal alignment.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 120)]
	public struct NtvSomePoint
	{
		[FieldOffset(0)] public std.eg no;
		[FieldOffset(24)] public double x;
		[FieldOffset(32)] public double y;
		[FieldOffset(40)] public double z;
		[FieldOffset(48)] public double radius;
		[FieldOffset(56)] public double gl1;
		[FieldOffset(64)] public double gl2;
		[FieldOffset(72)] public double speed;
		[FieldOffset(80)] public double dever;
		[FieldOffset(88)] public double devL1;
		[FieldOffset(96)] public double devL2;
		[FieldOffset(104)] public double devInside1;
		[FieldOffset(112)] public double devInside2;
	}

	[StructLayout(LayoutKind.Explicit, Size = 56)]
	public struct NtvProfile
	{
		[FieldOffset(0)] public std.eg name;
		[FieldOffset(24)] public int kind;
		[FieldOffset(32)] public ArrayStyleVector<NtvProfilePoint> points;
	}

	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct NtvProfilePoint
	{
		[FieldOffset(0)] public double station;
		[FieldOffset(8)] public double elevation;
		[FieldOffset(16)] public double curveLength;
		[FieldOffset(24)] public double circularRadius;
		[FieldOffset(32)] public int curveKind;
		[FieldOffset(40)] public std.eg description;
	}

	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct CurveDesignSpeed
	{
		[FieldOffset(0)] public int someIndex;
		[FieldOffset(8)] public double speed;
	}

	[StructLayout(LayoutKind.Explicit, Size = 128)]
	public struct SuperelevationCurve
	{
		[FieldOffset(0)] public int elementIndex;
		[FieldOffset(4)] public int someIndex;
		[FieldOffset(8)] public int turn;
		[FieldOffset(16)] public std.eg no;
		[FieldOffset(40)] public double radius;
		[FieldOffset(48)] public double speed;
		[FieldOffset(56)] public double rate;
		[FieldOffset(64)] public double startStation;
		[FieldOffset(72)] public double endStation;
		[FieldOffset(80)] public double entryLength;
		[FieldOffset(88)] public double exitLength;
		[FieldOffset(96)] public double entryInside;
		[FieldOffset(104)] public double exitInside;
		[FieldOffset(112)] public double entryRunout;
		[FieldOffset(120)] public double exitRunout;
	}

	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct SuperelevationIssue
	{
		[FieldOffset(0)] public std.eg curve;
		[FieldOffset(24)] public std.eg code;
	}

	/// <summary>Left/right cross slope (percent) at a station of the superelevation diagram.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public struct SuperelevationNode
	{
		[FieldOffset(0)] public double station;
		[FieldOffset(8)] public double left;
		[FieldOffset(16)] public double right;
	}

	[StructLayout(LayoutKind.Explicit, Size = 48, Pack = 4)]
	public struct SuperelevationOptions
	{
		[FieldOffset(0)] public int method;
		[FieldOffset(4)] public double maxRate;
		[FieldOffset(12)] public double normalCrown;
		[FieldOffset(20)] public double laneWidth;
		[FieldOffset(28)] public double lanesRotated;
		[FieldOffset(36)] public double outsideFraction;
		[FieldOffset(44)] public byte useSpirals;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public struct AlignmentReportCurve
	{
		[FieldOffset(0)] public int firstElement, arcElement, lastElement, sourceSomeIndex;
		[FieldOffset(16)] public byte hasPI;
	}

	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct AlignmentReportElement
	{
		[FieldOffset(0)] public int elementIndex;
		[FieldOffset(8)] public double deflection;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public struct AlignmentReportSlope
	{
		[FieldOffset(0)] public double station;
		[FieldOffset(8)] public double left;
		[FieldOffset(16)] public double right;
	}

	/// <summary>Layers and switches of the alignment drawing (AlignmentCadParameters with the layers resolved).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 104)]
	public unsafe struct AlignmentCadOptions
	{
		[FieldOffset(0)] public Layer* lineLayer;
		[FieldOffset(8)] public Layer* arcLayer;
		[FieldOffset(16)] public Layer* spiralLayer;
		[FieldOffset(24)] public Layer* stationLayer;
		[FieldOffset(32)] public Layer* someLayer;
		[FieldOffset(40)] public Layer* curveLayer;
		[FieldOffset(48)] public byte drawLines;
		[FieldOffset(49)] public byte drawArcs;
		[FieldOffset(50)] public byte drawSpirals;
		[FieldOffset(51)] public byte drawStationTexts;
		[FieldOffset(52)] public byte drawStationTicks;
		[FieldOffset(53)] public byte drawEndpoints;
		[FieldOffset(54)] public byte drawElementJoints;
		[FieldOffset(55)] public byte drawSomeTexts;
		[FieldOffset(56)] public byte drawCurveTexts;
		[FieldOffset(57)] public byte labelsOnLeft;
		[FieldOffset(64)] public double stationInterval;
		[FieldOffset(72)] public double textHeight;
		[FieldOffset(80)] public double labelGap;
		[FieldOffset(88)] public double tickLength;
		[FieldOffset(96)] public int stationDigits;
		[FieldOffset(100)] public int lengthDigits;
	}
}

namespace BravaZa.GeoCAD.Modules.RoadDesign.CrossSection
{
	/// <summary>std::vector&lt;T&gt;: first, last and end of storage from Module1.@new (8-byte pointers).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct ArrayStyleVector<T> where T : unmanaged
	{
		public T* _Myfirst, _Mylast, _Myend;
		public T* _Start => _Myfirst;
		public T* _Finish => _Mylast;
		public int Count => (int)(_Mylast - _Myfirst);
	}

	/// <summary>Frame of a section: station, axis point and the end points of the section line.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 120, Pack = 4)]
	public struct CrossSectionFrame
	{
		[FieldOffset(0)] public double station;
		[FieldOffset(8)] public T.Vertex3D axis;
		[FieldOffset(28)] public double azimuth;
		[FieldOffset(36)] public T.Vertex3D left;
		[FieldOffset(56)] public T.Vertex3D right;
		[FieldOffset(76)] public byte hasWorld;
		[FieldOffset(80)] public T.Vertex3D leftLimit;
		[FieldOffset(100)] public T.Vertex3D rightLimit;
	}

	[StructLayout(LayoutKind.Explicit, Size = 132, Pack = 4)]
	public unsafe struct NtvCrossSectionSet
	{
		[FieldOffset(0)] public std.eg name;
		[FieldOffset(24)] public std.eg description;
		[FieldOffset(48)] public void* attributes;
		[FieldOffset(56)] public std.eg ModelName;
		[FieldOffset(80)] public std.eg SourcePath;
		[FieldOffset(104)] public int SourceFormat;
		[FieldOffset(108)] public ArrayStyleVector<NtvCrossSection> sections;
	}

	/// <summary>One section; its lines are a vector at +176 (stored by value).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 208, Pack = 4)]
	public unsafe struct NtvCrossSection
	{
		[FieldOffset(0)] public CrossSectionFrame frame;
		[FieldOffset(0)] public double Sta;
		[FieldOffset(120)] public double LeftWidth;
		[FieldOffset(128)] public double RightWidth;
		[FieldOffset(136)] public T.Vertex3D leftEnd;
		[FieldOffset(156)] public T.Vertex3D rightEnd;
		[FieldOffset(176)] public ArrayStyleVector<NtvCrossSectionLine> lines;
		[FieldOffset(200)] public void* attributes;
	}

	/// <summary>One line of a section: role, tag, and the owned points as a pointer vector at +36.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 60, Pack = 4)]
	public unsafe struct NtvCrossSectionLine
	{
		[FieldOffset(0)] public byte Role;
		[FieldOffset(4)] public std.eg Tag;
		[FieldOffset(28)] public void* attributes;
		[FieldOffset(36)] public ArrayStyleVector<nint> points;
	}

	/// <summary>Offset/Z in the section, world point (Y, X, Z), its flag and the point code.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 44, Pack = 4)]
	public struct NtvSectionPoint
	{
		[FieldOffset(0)] public double Offset;
		[FieldOffset(8)] public double Z;
		[FieldOffset(16)] public T.Vertex3D World;
		[FieldOffset(36)] public byte HasWorldXY;
		[FieldOffset(40)] public BravaZa.String Code;
	}

	[StructLayout(LayoutKind.Explicit, Size = 72)]
	public unsafe struct NtvCrossSectionModelInput
	{
		[FieldOffset(0)] public std.eg ModelName;
		[FieldOffset(24)] public std.eg OutputFile;
		[FieldOffset(48)] public Geometries* TriangleModels;
		[FieldOffset(56)] public byte UseFixedElevation;
		[FieldOffset(64)] public double FixedElevation;
	}

	[StructLayout(LayoutKind.Explicit, Size = 72, Pack = 4)]
	public unsafe struct NtvCrossSectionBuildParams
	{
		[FieldOffset(0)] public double LeftWidth;
		[FieldOffset(8)] public double RightWidth;
		[FieldOffset(16)] public byte useOffsetStep;
		[FieldOffset(20)] public double OffsetStep;
		[FieldOffset(28)] public byte clipToBorder;
		[FieldOffset(29)] public byte keepBreakPoints;
		[FieldOffset(32)] public Polygon3D* UserBorder;
		[FieldOffset(40)] public double tolerance;
		[FieldOffset(48)] public double zTolerance;
		[FieldOffset(56)] public byte dedup;
		[FieldOffset(64)] public double dedupTolerance;
	}

	[StructLayout(LayoutKind.Explicit, Size = 88, Pack = 4)]
	public unsafe struct NtvStationGenParams
	{
		[FieldOffset(0)] public double minSTA;
		[FieldOffset(8)] public double maxSTA;
		[FieldOffset(16)] public double step;
		[FieldOffset(24)] public byte StepGridMode;
		[FieldOffset(25)] public byte atElementEnds;
		[FieldOffset(26)] public byte atCurvePoints;
		[FieldOffset(27)] public byte atBreaks;
		[FieldOffset(28)] public double curveStep;
		[FieldOffset(36)] public double offset;
		[FieldOffset(44)] public byte useCurveStep;
		[FieldOffset(48)] public double minGap;
		[FieldOffset(56)] public double tolerance;
		[FieldOffset(64)] public double epsilon;
		[FieldOffset(72)] public double reserved;
		[FieldOffset(80)] public Polygon3D* clipPolygon;
	}

	[StructLayout(LayoutKind.Explicit, Size = 128)]
	public struct CrossSectionValueLabelSettings
	{
		[FieldOffset(0)] public bool enabled;
		[FieldOffset(4)] public int location;
		[FieldOffset(8)] public int placement;
		[FieldOffset(16)] public double textHeight;
		[FieldOffset(24)] public double gap;
		[FieldOffset(32)] public int digits;
		[FieldOffset(36)] public int boxOrder;
		[FieldOffset(40)] public double boxHeight;
		[FieldOffset(48)] public std.eg caption;
		[FieldOffset(72)] public std.eg format;
		[FieldOffset(96)] public ArrayStyleVector<double> excludedOffsets;
		[FieldOffset(120)] public int flags;
	}

	/// <summary>One model of the cross-section drawing: its look, its labels and its own copy of the sections.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 592)]
	public unsafe struct CrossSectionModelViewInput
	{
		[FieldOffset(0)] public std.eg entityWrapper;
		[FieldOffset(24)] public std.eg sourceFileName;
		[FieldOffset(48)] public bool visible;
		[FieldOffset(49)] public bool drawLines;
		[FieldOffset(52)] public int colorIndex;
		[FieldOffset(56)] public double lineWeight;
		[FieldOffset(64)] public int sourceIndex;
		[FieldOffset(72)] public CrossSectionValueLabelSettings elevation;
		[FieldOffset(200)] public CrossSectionValueLabelSettings offset;
		[FieldOffset(328)] public CrossSectionValueLabelSettings coordinate;
		[FieldOffset(456)] public CrossSectionValueLabelSettings code;
		[FieldOffset(584)] public NtvCrossSectionSet* sections;
	}

	/// <summary>A model's section matched to a station of the drawing.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public struct CrossSectionMatchedModel
	{
		[FieldOffset(0)] public int modelIndex;
		[FieldOffset(4)] public int sectionIndex;
	}

	/// <summary>A station of the drawing and the model sections found at it.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 40)]
	public struct CrossSectionStationView
	{
		[FieldOffset(0)] public double station;
		[FieldOffset(8)] public int number;
		[FieldOffset(16)] public ArrayStyleVector<CrossSectionMatchedModel> models;
	}

	/// <summary>Settings of the cross-section drawing. The station-selection flag sits at +29 and the selected station indexes at +32.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 248)]
	public struct CrossSectionCadViewInput
	{
		[FieldOffset(0)] public double horizontalScale;
		[FieldOffset(8)] public double verticalScale;
		[FieldOffset(16)] public double horizontalSpacing;
		[FieldOffset(24)] public int referenceMode;
		[FieldOffset(28)] public bool limitOffsets;
		[FieldOffset(29)] public bool selectStations;
		[FieldOffset(32)] public ArrayStyleVector<int> selectedStations;
		[FieldOffset(56)] public double verticalSpacing;
		[FieldOffset(64)] public double maximumColumnHeight;
		[FieldOffset(72)] public double textHeight;
		[FieldOffset(80)] public double stationTolerance;
		[FieldOffset(88)] public double leftLimit;
		[FieldOffset(96)] public double rightLimit;
		[FieldOffset(104)] public double fixedReferenceElevation;
		[FieldOffset(112)] public double referenceDrop;
		[FieldOffset(120)] public double referenceRounding;
		[FieldOffset(128)] public int stationDigits;
		[FieldOffset(132)] public int elevationDigits;
		[FieldOffset(136)] public int offsetDigits;
		[FieldOffset(140)] public int coordinateDigits;
		[FieldOffset(144)] public bool drawFrame;
		[FieldOffset(145)] public bool drawTitle;
		[FieldOffset(146)] public bool drawScaleText;
		[FieldOffset(147)] public bool drawStationText;
		[FieldOffset(148)] public bool drawSectionNumber;
		[FieldOffset(149)] public bool drawReferenceLine;
		[FieldOffset(150)] public bool drawReferenceValue;
		[FieldOffset(151)] public bool drawZeroAxis;
		[FieldOffset(152)] public bool drawVerticalHelpers;
		[FieldOffset(160)] public std.eg fontFamily;
		[FieldOffset(184)] public std.eg title;
		[FieldOffset(208)] public ArrayStyleVector<CrossSectionModelViewInput> models;
		[FieldOffset(232)] public int stationCount;
	}

	/// <summary>c_str() of a std::string, for the ToPais() the wrappers call on it.</summary>
	public unsafe readonly struct CStr
	{
		readonly sbyte* p;
		internal CStr(sbyte* chars) => p = chars;
		/// <summary>The UTF-8 text as a managed string.</summary>
		public string ToPais() => p == null ? "" : Marshal.PtrToStringAnsi((System.IntPtr)p);
	}

	public static unsafe class StdStringExtensions
	{
		public static CStr c_str(this ref std.eg s) { fixed (std.eg* p = &s) return new CStr(global::Module1.RdStrChars(p)); }
	}
}

namespace BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2
{
	/// <summary>Comparator of the stable sort of section points (by offset).</summary>
	public struct cx { public byte _Dummy; }
}

namespace BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.at.__l2
{
	/// <summary>Closure of the section-point lambda (captures the point vector).</summary>
	public unsafe struct dd { public NtvSectionPoint** sections; }
}

namespace BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.ar.__l2
{
	/// <summary>Closure of the station comparison used by the section search.</summary>
	public struct dh { public byte _Dummy; }
}

namespace BravaZa.GeoCAD.Modules.Halihazir
{
	/// <summary>Slope hatching (stateless; the work is in Tin.Hatch.cs).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 1)]
	public unsafe partial struct SevOppNtv { }
}

namespace BravaZa.GeoCAD.Modules.Halihazir.Triangle
{
	/// <summary>Triangulation tools (stateless; the work is in Tin.cs).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 1)]
	public struct TriangulationOpNew { }

	[StructLayout(LayoutKind.Explicit, Size = 144)]
	public unsafe struct TriangulationParamNew
	{
		[FieldOffset(0)] public float _minZ;
		[FieldOffset(4)] public float _maxZ;
		[FieldOffset(8)] public double _maxEdge;
		[FieldOffset(16)] public bool _useMaxEdge;
		[FieldOffset(24)] public double _minEdge;
		[FieldOffset(32)] public bool _useMinEdge;
		[FieldOffset(33)] public bool _deleteMinEdge;
		[FieldOffset(40)] public double _maxShortEdgeDz;
		[FieldOffset(48)] public bool _conformToEdges;
		/// <summary>Layers that receive the rejected (bzk) and the kept (duz) triangles.</summary>
		[FieldOffset(56)] public Layer* _bzkLayer;
		[FieldOffset(64)] public Layer* _duzLayer;
		/// <summary>Polygon3D* slots.</summary>
		[FieldOffset(72)] public ArrayStyleVector<nint> _allOuters;
		[FieldOffset(96)] public ArrayStyleVector<nint> _allHoles;
		/// <summary>Line3D* slots.</summary>
		[FieldOffset(120)] public ArrayStyleVector<nint> _allBreakLines;
	}

	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public unsafe struct VoronoiParam
	{
		[FieldOffset(0)] public float _minZ;
		[FieldOffset(4)] public float _maxZ;
		[FieldOffset(8)] public Layer* _voronoiLayer;
		[FieldOffset(16)] public Polygon3D* _polyClip;
		[FieldOffset(24)] public bool _useBBoxIfNoOuter;
		[FieldOffset(32)] public double _bboxExpandRatio;
		[FieldOffset(40)] public bool _includeHullRays;
		[FieldOffset(48)] public double _eps;
		[FieldOffset(56)] public double _minSegmentLengthSq;
	}

	/// <summary>Cut/fill result (68 bytes): volumes, areas, counts, and the optional mesh list at +60.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 68, Pack = 4)]
	public unsafe struct PrismaticCutFillResultOut
	{
		[FieldOffset(0)] public double cutVol;
		[FieldOffset(8)] public double fillVol;
		[FieldOffset(16)] public double cutArea;
		[FieldOffset(24)] public double fillArea;
		[FieldOffset(32)] public int countRefTotal;
		[FieldOffset(36)] public int countRefInside;
		[FieldOffset(40)] public int countRefIntersect;
		[FieldOffset(44)] public int countNewTotal;
		[FieldOffset(48)] public int countNewInside;
		[FieldOffset(52)] public int countNewIntersect;
		[FieldOffset(56)] public int microTriangles;
		[FieldOffset(60)] public Geometries* mesh;
	}
}

namespace BravaZa.GeoCAD.Modules.Halihazir.Delaunay
{
	[StructLayout(LayoutKind.Explicit, Size = 48, Pack = 4)]
	public struct TinAnalyzeStats
	{
		[FieldOffset(0)] public int rawPointCount;
		[FieldOffset(4)] public int dedupPointCount;
		[FieldOffset(8)] public int triangleCount;
		[FieldOffset(12)] public float minZ;
		[FieldOffset(16)] public float maxZ;
		[FieldOffset(20)] public double minEdge;
		[FieldOffset(28)] public double maxEdge;
		[FieldOffset(36)] public double avgEdge;
		[FieldOffset(44)] public byte hasData;
	}
}
