// Engine stand-in (stubs/engine): the native project record (one drawing: layers, references, line types, block
// definitions, selection, snap flags, datum, history) with its construction, destruction and list operations.
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	/// <summary>std::vector layout: first, last and end of a block from Module1.@new.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct RawVector
	{
		[FieldOffset(0)] public byte* First;
		[FieldOffset(8)] public byte* Last;
		[FieldOffset(16)] public byte* End;

		public int Count(int size) => (int)((Last - First) / size);

		/// <summary>Opens a zeroed slot at index and returns it.</summary>
		public byte* Insert(int index, int size)
		{
			int n = Count(size);
			// An index past the end throws here, while std::vector::insert at a position outside
			// the vector is undefined behaviour.
			if ((uint)index > (uint)n) throw new ArgumentOutOfRangeException(nameof(index));
			if (Last == End)
			{
				int cap = Math.Max(4, n * 2);
				byte* block = (byte*)Module1.@new((uint)(cap * size));
				if (First != null)
				{
					// Elements are moved as raw bytes, while std::vector move-constructs them into
					// the new block.
					Buffer.MemoryCopy(First, block, (long)n * size, (long)n * size);
					Module1.delete(First);
				}
				First = block;
				Last = block + (long)n * size;
				End = block + (long)cap * size;
			}
			byte* at = First + (long)index * size;
			for (byte* p = Last - 1; p >= at; p--) p[size] = *p;
			for (int i = 0; i < size; i++) at[i] = 0;
			Last += size;
			return at;
		}

		public void Erase(int index, int count, int size)
		{
			int n = Count(size);
			// A bad range throws here, while std::vector::erase on an invalid range is undefined
			// behaviour.
			if (index < 0 || count < 0 || index + count > n) throw new ArgumentOutOfRangeException(nameof(index));
			byte* at = First + (long)index * size, from = at + (long)count * size;
			Buffer.MemoryCopy(from, at, Last - from, Last - from);
			Last -= (long)count * size;
		}

		public void Free()
		{
			// Only the block is released and no element destructors run, unlike the std::vector
			// destructor, which destroys each element first.
			if (First != null) Module1.delete(First);
			First = Last = End = null;
		}

		public void PushPointer(void* p) => *(void**)Insert(Count(8), 8) = p;

		public int IndexOfPointer(void* p)
		{
			for (int i = 0, n = Count(8); i < n; i++) if (((void**)First)[i] == p) return i;
			return -1;
		}

		public bool RemovePointer(void* p)
		{
			int i = IndexOfPointer(p);
			if (i >= 0) Erase(i, 1, 8);
			return i >= 0;
		}
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct LayerVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public Layer** _Myfirst;
		[FieldOffset(8)] public Layer** _Mylast;
		[FieldOffset(16)] public Layer** _Myend;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct ProjectVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public Project** _Myfirst;
		[FieldOffset(8)] public Project** _Mylast;
		[FieldOffset(16)] public Project** _Myend;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct BlockDefinitionVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public BlockGeometryDef** _Myfirst;
		[FieldOffset(8)] public BlockGeometryDef** _Mylast;
		[FieldOffset(16)] public BlockGeometryDef** _Myend;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct StringVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public BravaZa.String* _Myfirst;
		[FieldOffset(8)] public BravaZa.String* _Mylast;
		[FieldOffset(16)] public BravaZa.String* _Myend;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct ShowConfigVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public ShowConfig* _Myfirst;
		[FieldOffset(8)] public ShowConfig* _Mylast;
		[FieldOffset(16)] public ShowConfig* _Myend;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct LineTypeVector
	{
		[FieldOffset(0)] public RawVector Raw;
		[FieldOffset(0)] public LineType.LineType** _Myfirst;
		[FieldOffset(8)] public LineType.LineType** _Mylast;

		public uint Size() => (uint)(_Mylast - _Myfirst);
		/// <summary>
		/// The index is checked and throws, unlike std::vector::operator[], which does no bounds
		/// check.
		/// </summary>
		public LineType.LineType* this[uint index] => index < Size() ? _Myfirst[index] : throw new ArgumentOutOfRangeException(nameof(index));
		public void PushBack(LineType.LineType* lineType) => Raw.PushPointer(ProjectEngine.CopyLineType(lineType));
	}

	/// <summary>
	/// One drawing. The record keeps the x86 size (1780 bytes) and the two fields wrappers read by raw offset: the
	/// map scale at +280 and the history pointer at +608.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 1780)]
	public unsafe partial struct Project
	{
		[FieldOffset(0)] public sbyte* fileName;
		[FieldOffset(8)] public sbyte* lastPointNo;
		[FieldOffset(16)] public sbyte* lastPolygonText;
		[FieldOffset(24)] public LayerVector layers;
		[FieldOffset(48)] public ProjectVector referenceProjects;
		[FieldOffset(72)] public BlockDefinitionVector blockGeometryDefinitions;
		[FieldOffset(96)] public StringVector fontFamilies;
		[FieldOffset(120)] public LineTypeVector lineTypes;
		[FieldOffset(144)] public ShowConfigVector showConfigs;
		[FieldOffset(168)] public std.dn rasters;
		[FieldOffset(192)] public Geometries selected;
		[FieldOffset(208)] public SnapSetting snapSetting;
		[FieldOffset(240)] public Layer* activeLayer;
		[FieldOffset(248)] public Raster* activeRaster;
		[FieldOffset(256)] public GdiplusRenderer* Renderer;
		[FieldOffset(264)] public int selectColor;
		[FieldOffset(268)] public int WMSVisible;
		[FieldOffset(272)] public int WFSVisible;
		[FieldOffset(276)] public int CADVisible;
		[FieldOffset(280)] public double scale;
		[FieldOffset(288)] public int WebMapActive;
		[FieldOffset(292)] public int Visible;
		[FieldOffset(296)] public WebMapType WebMapType;
		/// <summary>History version at the last save: the project has changes while the two differ.</summary>
		[FieldOffset(300)] public uint savedVersion;
		[FieldOffset(304)] public Vertex3D lastPosition;
		[FieldOffset(324)] public Vertex3D mousePosition;
		[FieldOffset(344)] public Vertex2D deltaForGoogleMaps;
		[FieldOffset(360)] public Vertex2D blockRef;
		[FieldOffset(376)] public CrsResolution* crs;
		[FieldOffset(384)] public CrsResolution* secondaryCrs;
		/// <summary>GCHandle of the user-data store (key to typed value).</summary>
		[FieldOffset(392)] public IntPtr userData;
		[FieldOffset(400)] public int nextLayerId;
		[FieldOffset(404)] public int nextGeometryId;
		[FieldOffset(608)] public HistoryManager* history;
		[FieldOffset(1024)] public Datum datum;

		internal Project* Self { get { fixed (Project* p = &this) return p; } }

		/// <summary>1 while this project is the one in the engine's active-project slot.</summary>
		public int Active => *(Project**)NativeModule.ActiveProjectSlot == Self ? 1 : 0;

		/// <summary>Placement constructor of an empty drawing with one layer, "0", made active.</summary>
		internal Project* Construct()
		{
			Project* p = Self;
			selectColor = 84;
			Visible = CADVisible = 1;
			scale = 1000;
			new Models.Datum(&p->datum).Name = datum.Name;
			savedVersion = 0;
			showConfigs.Raw.Insert(0, sizeof(ShowConfig));
			showConfigs._Myfirst->Default = 7;
			foreach (var family in InstalledFontFamilies.Value)
				global::Module1.StringAssign((BravaZa.String*)fontFamilies.Raw.Insert(fontFamilies.Raw.Count(sizeof(BravaZa.String)), sizeof(BravaZa.String)), family);
			lineTypes.Raw.PushPointer(ProjectEngine.NewLineType("Continuous"));
			history = HistoryManager.New(p);
			userData = GCHandle.ToIntPtr(GCHandle.Alloc(new UserDataStore()));
			Layer* layer = CreateLayer("0");
			Add(layer);
			activeLayer = layer;
			return p;
		}

		static readonly Lazy<string[]> InstalledFontFamilies = new Lazy<string[]>(() =>
		{
			try { return FontFamily.Families.Select(f => f.Name).ToArray(); }
			catch (Exception) { return new string[0]; }
		});

		/// <summary>Frees everything the project owns; the record itself is freed by the caller.</summary>
		internal void Destruct()
		{
			HistoryManager.Delete(history);
			history = null;
			for (int i = 0, n = Count(); i < n; i++) Layer.Delete(layers._Myfirst[i]);
			layers.Raw.Free();
			for (int i = 0, n = referenceProjects.Raw.Count(8); i < n; i++) referenceProjects._Myfirst[i]->ParentOf = null;
			referenceProjects.Raw.Free();
			blockGeometryDefinitions.Raw.Free();
			for (BravaZa.String* s = fontFamilies._Myfirst; s < fontFamilies._Mylast; s++) global::Module1.DestroyString(s);
			fontFamilies.Raw.Free();
			for (uint i = 0; i < lineTypes.Size(); i++) ProjectEngine.DeleteLineType(lineTypes[i]);
			lineTypes.Raw.Free();
			showConfigs.Raw.Free();
			for (void** r = rasters._Myfirst; r < rasters._Mylast; r++) Raster.Delete((Raster*)*r);
			RasterVector->Free();
			selected.Clear();
			if (userData != IntPtr.Zero) GCHandle.FromIntPtr(userData).Free();
			userData = IntPtr.Zero;
			CrsResolution.Delete(crs);
			CrsResolution.Delete(secondaryCrs);
			crs = secondaryCrs = null;
			FreeString(ref fileName);
			FreeString(ref lastPointNo);
			FreeString(ref lastPolygonText);
		}

		static void FreeString(ref sbyte* s)
		{
			if (s != null) Marshal.FreeHGlobal((IntPtr)s);
			s = null;
		}

		static void SetString(ref sbyte* field, void* value)
		{
			if (field != (sbyte*)value) FreeString(ref field);
			field = (sbyte*)value;
		}

		static readonly sbyte* emptyString = (sbyte*)global::Module1.@new(1);

		/// <summary>The file name; the setters take ownership of a block from Marshal.AllocHGlobal.</summary>
		public sbyte* FileName() => fileName != null ? fileName : emptyString;
		public void FileName(void* value) => SetString(ref fileName, value);
		public sbyte* LastPointNo() => lastPointNo != null ? lastPointNo : emptyString;
		public void LastPointNo(void* value) => SetString(ref lastPointNo, value);
		public sbyte* LastPolygonText() => lastPolygonText != null ? lastPolygonText : emptyString;
		public void LastPolygonText(void* value) => SetString(ref lastPolygonText, value);

		public bool Changed() => history != null && history->Version() != savedVersion;

		public void SetWebMapType(WebMapType type) => WebMapType = type;

		#region layers
		public int Count() => layers.Raw.Count(8);

		public Layer** this[int index] => (uint)index < (uint)Count() ? layers._Myfirst + index : throw new ArgumentOutOfRangeException(nameof(index));

		/// <summary>A new layer of this project, not yet in its list.</summary>
		public Layer* CreateLayer(string name) => Layer.New(Self, ++nextLayerId, name);

		public void Add(Layer* layer) => Insert((uint)Count(), layer);

		public void Insert(uint index, Layer* layer)
		{
			*(Layer**)layers.Raw.Insert((int)index, 8) = layer;
			layer->ParentProject = Self;
			if (activeLayer == null) activeLayer = layer;
		}

		public bool Contains(Layer* layer) => layers.Raw.IndexOfPointer(layer) >= 0;

		public int IndexOf(Layer* layer) => layers.Raw.IndexOfPointer(layer);

		public bool Remove(Layer* layer)
		{
			int i = IndexOf(layer);
			if (i >= 0) RemoveAt(i);
			return i >= 0;
		}

		public void RemoveAt(int index) => RemoveRange(index, 1);

		/// <summary>Takes layers out of the list (they stay allocated: wrappers may still hold them).</summary>
		public void RemoveRange(int start, int count)
		{
			for (int i = start; i < start + count && i < Count(); i++)
			{
				Layer* layer = layers._Myfirst[i];
				if (layer == activeLayer) activeLayer = null;
				for (int k = 0; k < Count(); k++)
					if (layers._Myfirst[k]->Parent == layer) Models.HostApplication.geoLayer_SetParent(layers._Myfirst[k], null);
			}
			layers.Raw.Erase(start, count, 8);
			if (activeLayer == null && Count() > 0) activeLayer = layers._Myfirst[0];
		}

		public void ActiveLayer(Layer* layer) => activeLayer = layer;

		public Layer* FindLayer(sbyte* name)
		{
			for (int i = 0, n = Count(); i < n; i++)
				if (CStringEquals(global::Module1.gsl(&layers._Myfirst[i]->Name), name)) return layers._Myfirst[i];
			return null;
		}

		static bool CStringEquals(sbyte* a, sbyte* b)
		{
			while (*a != 0 && *a == *b) { a++; b++; }
			return *a == *b;
		}
		#endregion

		#region references
		/// <summary>Set on a project that is a reference of another: the project that holds it.</summary>
		[FieldOffset(408)] public Project* ParentOf;

		public void AddReference(Project* project)
		{
			referenceProjects.Raw.PushPointer(project);
			project->ParentOf = Self;
		}

		public void RemoveReference(Project* project)
		{
			if (referenceProjects.Raw.RemovePointer(project)) project->ParentOf = null;
		}
		#endregion
	}
}
