// Engine stand-in (stubs/engine): the native layer record (name, show configuration, hatch and scale settings, one
// geometry list per object type at 0xCC + type * 16) and the show configuration shared with the renderer.
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	/// <summary>The one-bit show and draw flags of a show configuration.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public struct ShowFlags
	{
		[FieldOffset(0)] public uint Bits;

		uint Get(int bit) => (Bits >> bit) & 1u;
		void Set(int bit, uint value) => Bits = (Bits & ~(1u << bit)) | ((value & 1u) << bit);

		public uint ShowZOfLineVertexes { get => Get(0); set => Set(0, value); }
		public uint DrawSymbolInPolygonCenter { get => Get(1); set => Set(1, value); }
		public uint HolesAsNets { get => Get(2); set => Set(2, value); }
		public uint DrawAreaBorder { get => Get(3); set => Set(3, value); }
		public uint PointByLayerValue { get => Get(4); set => Set(4, value); }
		public uint PrintEnabled { get => Get(5); set => Set(5, value); }
		public uint ShowPointNumber { get => Get(6); set => Set(6, value); }
		public uint ShowPointHeight { get => Get(7); set => Set(7, value); }
		public uint ShowPointCode { get => Get(8); set => Set(8, value); }
		/// <summary>Polygon texts and data.</summary>
		public uint ShowLabel { get => Get(9); set => Set(9, value); }
		public uint ShowBalastro { get => Get(10); set => Set(10, value); }
		public uint ShowDirectionArrow { get => Get(11); set => Set(11, value); }
		/// <summary>Turn points of sharp curves.</summary>
		public uint ShowTurnPoint { get => Get(12); set => Set(12, value); }
	}

	/// <summary>How geometries are shown: fill, pen, point style, flags and the palette colour (Default).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct ShowConfig
	{
		[FieldOffset(0)] public BrushStyle FillStyle;
		[FieldOffset(4)] public float LineWidth;
		[FieldOffset(8)] public int PenIndex;
		[FieldOffset(12)] public float PointSize;
		[FieldOffset(16)] public float PointAngle;
		[FieldOffset(20)] public ShowFlags Flags;
		/// <summary>Palette colour index (the background colour in a renderer's or project's first config).</summary>
		[FieldOffset(24)] public byte Default;
	}

	[StructLayout(LayoutKind.Explicit, Size = 480)]
	public unsafe partial struct Layer
	{
		[FieldOffset(0)] public SpatialLite.Object Object;
		[FieldOffset(8)] public int Id;
		[FieldOffset(12)] public BravaZa.String Name;
		[FieldOffset(16)] public Layer* Parent;
		[FieldOffset(24)] public Project* ParentProject;
		[FieldOffset(32)] public ShowConfig Show;
		/// <summary>ARGB colour; 0 means the palette colour of Show.</summary>
		[FieldOffset(64)] public uint Color;
		[FieldOffset(68)] public short CurrentLinetype;
		[FieldOffset(72)] public int LinetypeReference;
		[FieldOffset(76)] public GeometryStyle SymbolStyle;
		[FieldOffset(80)] public ushort Flags;
		[FieldOffset(84)] public int FillAlpha;
		[FieldOffset(88)] public double FillScale;
		[FieldOffset(96)] public double FillAngle;
		[FieldOffset(104)] public uint FillColored;
		[FieldOffset(108)] public uint EnableScaleRange;
		[FieldOffset(112)] public int MinScaleRange;
		[FieldOffset(116)] public int MaxScaleRange;
		[FieldOffset(120)] public float SharpCurveParam;
		[FieldOffset(124)] public uint FixedScaleLine;
		[FieldOffset(128)] public uint FixedScaleText;
		[FieldOffset(132)] public uint FixedScaleSymbol;
		[FieldOffset(136)] public int FixedLineSize;
		[FieldOffset(140)] public int FixedTextSize;
		[FieldOffset(144)] public int FixedSymbolSize;
		[FieldOffset(148)] public int StrokeDirection;
		/// <summary>Bit 0 visible, bit 1 locked, bit 2 pen thickness by layer.</summary>
		[FieldOffset(152)] public int State;
		[FieldOffset(156)] public int ChildCount;
		/// <summary>Area hatch: pattern id (guid), file, pixels per metre.</summary>
		[FieldOffset(160)] public BravaZa.String HatchId;
		[FieldOffset(164)] public BravaZa.String HatchFile;
		[FieldOffset(168)] public double HatchPpm;
		/// <summary>One list per object type (Point 0 ... Block 16).</summary>
		[FieldOffset(0xCC)] public Geometries Lists;

		internal Layer* Self { get { fixed (Layer* p = &this) return p; } }

		public Geometries* List(ObjectType type) => (Geometries*)((byte*)Self + 0xCC + (int)type * sizeof(Geometries));

		internal static Layer* New(Project* project, int id, string name)
		{
			var layer = (Layer*)global::Module1.@new((uint)sizeof(Layer));
			layer->Object.Type = ObjectType.Layer;
			layer->Id = id;
			layer->ParentProject = project;
			global::Module1.StringAssign(&layer->Name, name);
			layer->Show.FillStyle = BrushStyle.Solid;
			layer->Show.LineWidth = 1;
			layer->Show.PointSize = 1;
			layer->Show.Default = 7;
			layer->Show.Flags.PrintEnabled = 1;
			layer->Show.Flags.DrawAreaBorder = 1;
			layer->FillScale = 1;
			layer->FillAlpha = 255;
			layer->State = 1;
			return layer;
		}

		/// <summary>Frees the layer with every geometry it holds.</summary>
		internal static void Delete(Layer* layer)
		{
			for (var t = ObjectType.Point; t < ObjectType.View; t++)
			{
				Geometries* list = layer->List(t);
				for (int i = 0, n = list->Count(); i < n; i++) global::Module1.GeometryDelete(*list->GetGeometry((uint)i));
				list->Clear();
				global::Module1.ArrFree(&list->Block);
			}
			global::Module1.DestroyString(&layer->Name);
			global::Module1.DestroyString(&layer->HatchId);
			global::Module1.DestroyString(&layer->HatchFile);
			global::Module1.delete(layer, (uint)sizeof(Layer));
		}
	}
}
