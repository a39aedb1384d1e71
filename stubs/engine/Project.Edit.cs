// Engine stand-in (stubs/engine): edits of a whole project (move, scale, rotate, combine, crop, clone, re-index),
// its line types and block definitions, and its drawing entry points (handed to the renderer).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using NetTopologySuite.Geometries;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;
using LinearRing = BravaZa.GeoCAD.Types.LinearRing;

namespace BravaZa.GeoCAD
{
	public unsafe partial struct Project
	{
		#region drawing
		public void Draw() { if (Renderer != null) Renderer->Draw(); }
		public void Draw(DrawRequestType request) { if (Renderer != null) Renderer->Draw(request); }
		public void Print(void* gpGraphics) => global::Module1.ProjectPrint(Self, gpGraphics);

		/// <summary>A layer's look changed: the renderer draws the project again.</summary>
		public void UpdateAllContext(Layer* layer) => Draw(DrawRequestType.Geometry);
		#endregion

		#region transforms
		/// <summary>Every geometry of every layer and every raster of the project, once each.</summary>
		IEnumerable<IGeometry> AllGeometries()
		{
			var seen = new HashSet<IntPtr>();
			var result = new List<IGeometry>();
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock))
				if (seen.Add(g)) result.Add(ProjectEngine.Wrap((Geometry*)g));
			for (void** r = rasters._Myfirst; r < rasters._Mylast; r++)
				if (seen.Add((IntPtr)(*r))) result.Add(ProjectEngine.Wrap((Geometry*)*r));
			return result;
		}

		public void MoveProject(double deltaY, double deltaX, bool update)
		{
			foreach (var g in AllGeometries()) g.Move(deltaY, deltaX, false);
			if (update) Draw();
		}

		public void ScaleProject(Vertex2D* reference, double scale, bool update)
		{
			var center = new Models.Vertex2D(reference->Y, reference->X);
			foreach (var g in AllGeometries()) g.Scale(center, scale, false);
			if (update) Draw();
		}

		public void RotateProject(Vertex2D* reference, double angle, bool update)
		{
			var center = new Models.Vertex2D(reference->Y, reference->X);
			foreach (var g in AllGeometries()) g.Rotate(center, angle, false);
			if (update) Draw();
		}

		/// <summary>Renumbers the geometries of the project in layer order.</summary>
		public void ReIndexGeometries()
		{
			int index = 0;
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock)) ((Geometry*)g)->Index = index++;
		}
		#endregion

		#region copies
		/// <summary>A layer of this project like the given one (name, look), without geometries.</summary>
		Layer* CopyLayer(Layer* source)
		{
			Layer* layer = CreateLayer(global::Module1.StringValue(&source->Name));
			int id = layer->Id;
			BravaZa.String name = layer->Name;
			Buffer.MemoryCopy(source, layer, 0xCC, 0xCC);
			layer->Id = id;
			layer->Name = name;
			layer->Parent = null;
			layer->ParentProject = Self;
			layer->ChildCount = 0;
			layer->HatchId = default;
			layer->HatchFile = default;
			global::Module1.StringCopy(&layer->HatchId, &source->HatchId);
			global::Module1.StringCopy(&layer->HatchFile, &source->HatchFile);
			return layer;
		}

		/// <summary>The layer of this project with that name, made like source when it is missing.</summary>
		Layer* LayerLike(Layer* source)
		{
			Layer* layer = FindLayer(global::Module1.gsl(&source->Name));
			if (layer == null) Add(layer = CopyLayer(source));
			return layer;
		}

		static void Adopt(Geometry* copy, Layer* layer)
		{
			copy->TheLayer = null;
			Models.HostApplication.geoLayer_Add(layer, copy);
		}

		/// <summary>Copy constructor: this raw record becomes a deep copy of source (history and renderer excepted).</summary>
		public Project* Clone(Project* source)
		{
			Buffer.MemoryCopy(source, Self, sizeof(Project), sizeof(Project));
			fileName = lastPointNo = lastPolygonText = null;
			FileName(CopyString(source->fileName));
			LastPointNo(CopyString(source->lastPointNo));
			LastPolygonText(CopyString(source->lastPolygonText));
			layers = default;
			referenceProjects = default;
			blockGeometryDefinitions = default;
			fontFamilies = default;
			lineTypes = default;
			showConfigs = default;
			rasters = default;
			selected = default;
			activeLayer = null;
			activeRaster = null;
			Renderer = null;
			ParentOf = null;
			snapSetting.HasSnapPoint = 0;
			showConfigs.Raw.Insert(0, sizeof(ShowConfig));
			*showConfigs._Myfirst = *source->showConfigs._Myfirst;
			for (BravaZa.String* s = source->fontFamilies._Myfirst; s < source->fontFamilies._Mylast; s++)
				global::Module1.StringCopy((BravaZa.String*)fontFamilies.Raw.Insert(fontFamilies.Raw.Count(sizeof(BravaZa.String)), sizeof(BravaZa.String)), s);
			for (uint i = 0; i < source->lineTypes.Size(); i++) lineTypes.PushBack(source->lineTypes[i]);
			for (int i = 0, n = source->blockGeometryDefinitions.Raw.Count(8); i < n; i++)
				blockGeometryDefinitions.Raw.PushPointer(CopyDefinition(source->blockGeometryDefinitions._Myfirst[i]));
			for (int i = 0, n = source->referenceProjects.Raw.Count(8); i < n; i++) referenceProjects.Raw.PushPointer(source->referenceProjects._Myfirst[i]);
			crs = CrsResolution.Copy(source->crs);
			secondaryCrs = CrsResolution.Copy(source->secondaryCrs);
			history = HistoryManager.New(Self);
			userData = GCHandle.ToIntPtr(GCHandle.Alloc(((UserDataStore)GCHandle.FromIntPtr(source->userData).Target).Copy()));
			var copies = new Dictionary<IntPtr, IntPtr>();
			for (int i = 0, n = source->Count(); i < n; i++)
			{
				Layer* from = source->layers._Myfirst[i], layer = CopyLayer(from);
				copies[(IntPtr)from] = (IntPtr)layer;
				Add(layer);
				foreach (IntPtr g in ProjectEngine.Geometries(source, FindOption.LayerHidden | FindOption.LayerLock))
					if (((Geometry*)g)->TheLayer == from) Adopt(global::Module1.GeometryClone((Geometry*)g), layer);
			}
			for (int i = 0, n = source->Count(); i < n; i++)
				if (source->layers._Myfirst[i]->Parent != null && copies.TryGetValue((IntPtr)source->layers._Myfirst[i]->Parent, out IntPtr parent))
					Models.HostApplication.geoLayer_SetParent(layers._Myfirst[i], (Layer*)parent);
			if (source->activeLayer != null && copies.TryGetValue((IntPtr)source->activeLayer, out IntPtr active)) activeLayer = (Layer*)active;
			return Self;
		}

		static sbyte* CopyString(sbyte* s) => s == null ? null : (sbyte*)Marshal.StringToHGlobalAnsi(Marshal.PtrToStringAnsi((IntPtr)s));

		/// <summary>Copies the other project's geometries into same-named layers (made when missing).</summary>
		public void CombineProject(Project* other, bool withLineTypes)
		{
			var map = new Dictionary<short, short>();
			if (withLineTypes)
				for (uint i = 0; i < other->lineTypes.Size(); i++)
				{
					int found = FindLineTypeIndex(global::Module1.gsl(&other->lineTypes[i]->Name));
					if (found < 0)
					{
						found = (int)lineTypes.Size();
						lineTypes.PushBack(other->lineTypes[i]);
					}
					map[(short)i] = (short)found;
				}
			for (int i = 0, n = other->Count(); i < n; i++)
			{
				Layer* from = other->layers._Myfirst[i], layer = LayerLike(from);
				foreach (IntPtr g in ProjectEngine.Geometries(other, FindOption.LayerHidden | FindOption.LayerLock))
				{
					if (((Geometry*)g)->TheLayer != from) continue;
					Geometry* copy = global::Module1.GeometryClone((Geometry*)g);
					if (IsLinear(copy->Type) && map.TryGetValue(copy->StyleIndex, out short index)) copy->StyleIndex = index;
					Adopt(copy, layer);
				}
			}
		}

		/// <summary>A new project with the parts of this project's geometries that lie inside the ring.</summary>
		public Project* CropByRing(LinearRing* ring)
		{
			var chain = new VertexChain { Closed = true };
			for (uint i = 0, n = (uint)global::Module1.ArrCount(&ring->Vertices.Block); i < n; i++)
				chain.Points.Add((IntPtr)global::Module1.ArrAt(&ring->Vertices.Block, i, sizeof(PolyVertex)));
			if (chain.Points.Count < 3) return null;
			return CropBy(ProjectEngine.Nts.CreatePolygon(ProjectEngine.Coords(chain)), null);
		}

		/// <summary>Crop by the ring; the template block and the parcels that meet the ring are taken whole.</summary>
		public Project* CropByRingTemplate(LinearRing* ring, Polygon3D* block, Geometries* parcels)
		{
			var chain = new VertexChain { Closed = true };
			for (uint i = 0, n = (uint)global::Module1.ArrCount(&ring->Vertices.Block); i < n; i++)
				chain.Points.Add((IntPtr)global::Module1.ArrAt(&ring->Vertices.Block, i, sizeof(PolyVertex)));
			if (chain.Points.Count < 3) return null;
			var area = ProjectEngine.Nts.CreatePolygon(ProjectEngine.Coords(chain));
			var whole = new HashSet<IntPtr>();
			if (block != null) whole.Add((IntPtr)block);
			foreach (IntPtr p in ProjectEngine.Items(parcels))
				if (ProjectEngine.ToNts((Geometry*)p)?.Intersects(area) == true) whole.Add(p);
			return CropBy(area, whole);
		}

		Project* CropBy(Polygon area, HashSet<IntPtr> whole)
		{
			var result = (Project*)global::Module1.@new((uint)sizeof(Project));
			result->Construct();
			result->Remove(result->activeLayer);
			result->datum = datum;
			result->scale = scale;
			result->crs = CrsResolution.Copy(crs);
			for (int i = 0, n = Count(); i < n; i++)
			{
				Layer* from = layers._Myfirst[i], layer = null;
				foreach (IntPtr item in ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock))
				{
					var g = (Geometry*)item;
					if (g->TheLayer != from) continue;
					NtsGeometry shape = ProjectEngine.ToNts(g);
					if (shape == null || !shape.Intersects(area)) continue;
					if (layer == null) result->Add(layer = result->CopyLayer(from));
					if (whole?.Contains(item) == true || area.Covers(shape)) Adopt(global::Module1.GeometryClone(g), layer);
					else Clip(shape.Intersection(area), g, layer);
				}
			}
			if (result->Count() == 0) result->Add(result->CreateLayer("0"));
			result->activeLayer = result->layers._Myfirst[0];
			return result;
		}

		static void Clip(NtsGeometry part, Geometry* of, Layer* layer)
		{
			for (int i = 0; i < part.NumGeometries; i++)
			{
				NtsGeometry piece = part.GetGeometryN(i);
				if (piece is Polygon polygon && !polygon.IsEmpty) ProjectEngine.NewPolygon(layer, polygon, true, of);
				else if (piece is LineString line && line.NumPoints > 1) ProjectEngine.NewPolyline(layer, line, true, of);
			}
		}
		#endregion

		#region line types
		static bool IsLinear(ObjectType t) => t == ObjectType.Line || t == ObjectType.Polyline || t == ObjectType.Polygon || t == ObjectType.Curve
			|| t == ObjectType.Arc || t == ObjectType.Circle || t == ObjectType.Triangle || t == ObjectType.Spiral;

		IEnumerable<IntPtr> LinearGeometries() => ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock,
			ObjectQuery.Line | ObjectQuery.Polyline | ObjectQuery.Polygon | ObjectQuery.Curve | ObjectQuery.Arc | ObjectQuery.Circle | ObjectQuery.Triangle | ObjectQuery.Spiral);

		public int FindLineTypeIndex(sbyte* name)
		{
			for (uint i = 0; i < lineTypes.Size(); i++)
				if (CStringEquals(global::Module1.gsl(&lineTypes[i]->Name), name)) return (int)i;
			return -1;
		}

		/// <summary>
		/// Removes a line type; geometries and layers that used it fall back to index 0, later indices move down by one.
		/// Returns the index the users of the removed line type now have.
		/// </summary>
		public uint RemoveLineType(uint index)
		{
			if (index >= lineTypes.Size() || lineTypes.Size() == 1) return index;
			ProjectEngine.DeleteLineType(lineTypes[index]);
			lineTypes.Raw.Erase((int)index, 1, 8);
			short Remap(short i) => i == (short)index ? (short)0 : i > (short)index ? (short)(i - 1) : i;
			foreach (IntPtr g in LinearGeometries()) ((Geometry*)g)->StyleIndex = Remap(((Geometry*)g)->StyleIndex);
			for (int i = 0, n = Count(); i < n; i++) layers._Myfirst[i]->CurrentLinetype = Remap(layers._Myfirst[i]->CurrentLinetype);
			return 0;
		}

		public uint MaxUsedLineTypeIndexAmongAllGeometries()
		{
			int max = 0;
			foreach (IntPtr g in LinearGeometries()) max = Math.Max(max, ((Geometry*)g)->StyleIndex);
			return (uint)max;
		}

		/// <summary>Keeps the first line type only; every geometry and layer uses it afterwards.</summary>
		public void ClearLineTypes()
		{
			while (lineTypes.Size() > 1)
			{
				ProjectEngine.DeleteLineType(lineTypes[lineTypes.Size() - 1]);
				lineTypes.Raw.Erase((int)lineTypes.Size() - 1, 1, 8);
			}
			foreach (IntPtr g in LinearGeometries()) ((Geometry*)g)->StyleIndex = 0;
			for (int i = 0, n = Count(); i < n; i++) layers._Myfirst[i]->CurrentLinetype = 0;
		}

		/// <summary>This project's line types become copies of the other project's.</summary>
		public void AssignLineType(Project* other)
		{
			for (uint i = 0; i < lineTypes.Size(); i++) ProjectEngine.DeleteLineType(lineTypes[i]);
			lineTypes.Raw.Erase(0, (int)lineTypes.Size(), 8);
			for (uint i = 0; i < other->lineTypes.Size(); i++) lineTypes.PushBack(other->lineTypes[i]);
		}

		/// <summary>Line type indices that geometries use but the table lacks (or that no short can hold).</summary>
		public bool CheckLineTypes(Dictionary<int, LineTypeStatus> result)
		{
			foreach (IntPtr g in LinearGeometries())
			{
				int index = ((Geometry*)g)->StyleIndex;
				if (index < 0) result[index] = LineTypeStatus.ReferenceLimitExceeded;
				else if (index >= lineTypes.Size()) result[index] = LineTypeStatus.WrongReference;
			}
			return result.Count == 0;
		}
		#endregion

		#region block definitions
		public BlockGeometryDef* FindDefinition(sbyte* name)
		{
			for (int i = 0, n = blockGeometryDefinitions.Raw.Count(8); i < n; i++)
				if (CStringEquals(global::Module1.gsl(&blockGeometryDefinitions._Myfirst[i]->Name), name)) return blockGeometryDefinitions._Myfirst[i];
			return null;
		}

		public BlockGeometryDef* CreateBlockDefinition(string name)
		{
			var d = (BlockGeometryDef*)global::Module1.@new((uint)sizeof(BlockGeometryDef));
			global::Module1.grr(&d->Geometries, 1);
			d->Id = blockGeometryDefinitions.Raw.Count(8) + 1;
			global::Module1.StringAssign(&d->Name, name);
			return d;
		}

		static BlockGeometryDef* CopyDefinition(BlockGeometryDef* source)
		{
			var d = (BlockGeometryDef*)global::Module1.@new((uint)sizeof(BlockGeometryDef));
			global::Module1.grr(&d->Geometries, 1);
			d->Id = source->Id;
			global::Module1.StringCopy(&d->Name, &source->Name);
			foreach (IntPtr g in ProjectEngine.Items(&source->Geometries)) d->Geometries.Add(global::Module1.GeometryClone((Geometry*)g));
			return d;
		}

		IEnumerable<IntPtr> Blocks() => ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock, ObjectQuery.Block);

		public bool IsDefinitionUsed(BlockGeometryDef* definition)
		{
			foreach (IntPtr b in Blocks()) if (((BlockGeometry*)b)->Definition == definition) return true;
			return false;
		}

		/// <summary>Block references to old use the new definition afterwards.</summary>
		public void ReplaceDefinition(BlockGeometryDef* old, BlockGeometryDef* definition)
		{
			int i = blockGeometryDefinitions.Raw.IndexOfPointer(old);
			if (i >= 0) blockGeometryDefinitions._Myfirst[i] = definition;
			foreach (IntPtr b in Blocks())
				if (((BlockGeometry*)b)->Definition == old)
				{
					((BlockGeometry*)b)->Definition = definition;
					global::Module1.StringCopy(&((BlockGeometry*)b)->Name, &definition->Name);
				}
		}

		public int RemoveUnusedBlockDefinition()
		{
			int removed = 0;
			for (int i = blockGeometryDefinitions.Raw.Count(8) - 1; i >= 0; i--)
				if (!IsDefinitionUsed(blockGeometryDefinitions._Myfirst[i]))
				{
					blockGeometryDefinitions.Raw.Erase(i, 1, 8);
					removed++;
				}
			return removed;
		}
		#endregion

		#region project content
		/// <summary>Takes the listed geometries out of their layers.</summary>
		public void Remove(Geometries* list)
		{
			foreach (IntPtr g in ProjectEngine.Items(list))
				if (((Geometry*)g)->TheLayer != null) Models.HostApplication.geoLayer_Remove(((Geometry*)g)->TheLayer, (Geometry*)g);
		}

		/// <summary>A new raster of the project, in its raster list when addToList is set.</summary>
		public Raster* CreateRaster(bool addToList)
		{
			Raster* raster = Raster.New(Self);
			raster->Base.ObjectId = global::Module1.NewObjectId();
			if (addToList) Add(raster);
			return raster;
		}

		public void Add(Raster* raster)
		{
			if (RasterVector->IndexOfPointer(raster) < 0) RasterVector->PushPointer(raster);
		}

		/// <summary>The raster list (a vector of Raster pointers like every other list of the record).</summary>
		RawVector* RasterVector => (RawVector*)&Self->rasters;
		#endregion
	}
}
