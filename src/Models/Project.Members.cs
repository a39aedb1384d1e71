/*
 * Adds to the managed project wrapper its layer-list, property, drawing, query, edit, line-type,
 * block-definition, file and user-data members, most of them calling straight into the native
 * project held in nativeWrapper. Reference systems are stored as native copies that the project
 * frees on reassignment, and a snapshot always receives its own copy. Queries walk
 * ProjectEngine.Geometries with find options and wrap each native geometry before filtering, and
 * results are written into lists the caller supplies. Strings bound for native lookups are
 * marshalled to ANSI memory that is freed in a finally block. User data goes through the native
 * UserDataStore, one overload for each value type.
 */
namespace BravaZa.GeoCAD.Models
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Drawing;
    using global::System.Linq;
    using global::System.Runtime.InteropServices;
    using global::BravaZa.GeoCAD.Interfaces;
    using global::BravaZa.GeoCAD.Types;

    public partial class Project
    {
        /// <summary>A new project holding copies of the given geometries, each in a layer named like its own.</summary>
        public unsafe Project(INativeList<IGeometry> geometries) : this(NativeModule.CreateNativeProject(0), true)
        {
            // Each source geometry is cloned into the layer of this project that bears its source
            // layer's name, which is created on first use; two source layers of the same name
            // share one layer here.
            foreach (var geometry in geometries)
            {
                var g = (BravaZa.GeoCAD.Geometry*)geometry.Handle.ToPointer();
                var layer = FindLayer(geometry.Layer.Name) ?? CreateLayer(geometry.Layer.Name);
                var copy = Module1.GeometryClone(g);
                // The clone's layer pointer is cleared so it no longer refers to the source
                // project's layer before geoLayer_Add places it in the new one.
                copy->TheLayer = null;
                HostApplication.geoLayer_Add((BravaZa.GeoCAD.Layer*)layer.Handle.ToPointer(), copy);
            }
        }

        #region layer list
        IEnumerator<ILayer> IEnumerable<ILayer>.GetEnumerator() => GetEnumeratorT();

        internal IEnumerator<ILayer> GetEnumeratorT() => new Internals.Enumerator<ILayer>(this);

        public unsafe void Clear()
        {
            // Removes every layer from the list without freeing it; RemoveAll(true) is the path
            // that deletes them.
            nativeWrapper->RemoveRange(0, Count);
        }

        public void AddRange(IEnumerable<ILayer> collection)
        {
            // The input is copied first, so adding from a sequence that changes during the loop,
            // such as this project's own layers, still runs over a fixed set.
            foreach (var layer in collection.ToList()) Add(layer);
        }

        public void InsertRange(int index, IEnumerable<ILayer> collection)
        {
            // The index grows after each insert so the layers keep their input order: inserting
            // [A, B] at 2 puts A at 2 and B at 3.
            foreach (var layer in collection.ToList()) Insert(index++, layer);
        }

        /// <summary>Takes every layer out; with disposeItems the native layers and their geometries are freed.</summary>
        public unsafe void RemoveAll(bool disposeItems)
        {
            // The native layer pointers are captured before RemoveRange, since once removed they
            // can no longer be reached by index.
            var removed = Enumerable.Range(0, Count).Select(i => (IntPtr)(*(*nativeWrapper)[i])).ToList();
            nativeWrapper->RemoveRange(0, removed.Count);
            if (!disposeItems) return;
            // The history may hold geometries of these layers: its steps go with them.
            nativeWrapper->history->Stack.Clear();
            foreach (var layer in removed) BravaZa.GeoCAD.Layer.Delete((BravaZa.GeoCAD.Layer*)layer);
        }

        /// <summary>The union of the extents of the layers that hold geometry (an empty extent when none does).</summary>
        public IExtent Extent()
        {
            IExtent result = null;
            // Layers flagged Empty are skipped, so an empty layer's extent never widens the union.
            foreach (ILayer layer in (IEnumerable<ILayer>)this)
            {
                if (layer.Empty) continue;
                var e = layer.Extent();
                // Extents are merged by bounds: (0, 0, 10, 10) and (5, -2, 20, 8) as Bottom, Left,
                // Top, Right give (0, -2, 20, 10).
                result = result == null ? e : new Extent(Math.Min(result.Bottom, e.Bottom), Math.Min(result.Left, e.Left), Math.Max(result.Top, e.Top), Math.Max(result.Right, e.Right));
            }
            return result ?? new Extent(0, 0, 0, 0);
        }

        public unsafe ILayer FindLayer(string layerName)
        {
            // A null name is looked up as the empty string; the ANSI copy is freed in the finally
            // block even when the lookup throws.
            IntPtr name = Marshal.StringToHGlobalAnsi(layerName ?? "");
            try
            {
                var layer = nativeWrapper->FindLayer((sbyte*)name.ToPointer());
                return layer != null ? new Layer(layer) : null;
            }
            finally
            {
                Marshal.FreeHGlobal(name);
            }
        }

        /// <summary>Creates a layer of that name and adds it to the project.</summary>
        public unsafe ILayer CreateLayer(string layerName)
        {
            // The native layer is created and then added, so a layer that already bears the name
            // is not checked for here.
            var layer = nativeWrapper->CreateLayer(layerName);
            nativeWrapper->Add(layer);
            return new Layer(layer);
        }
        #endregion

        #region properties
        /// <summary>
        /// The project's CRS: the one assigned, else the one its datum describes. Assigning a CRS also sets the
        /// datum's projection and zone.
        /// </summary>
        public unsafe CrsSnapshot CoordinateReferenceSystem
        {
            // With no CRS assigned, the snapshot gets one built from the datum; a snapshot never
            // holds the project's own CRS object.
            get => new CrsSnapshot(nativeWrapper->crs != null ? CrsResolution.Copy(nativeWrapper->crs) : GeoCAD.Crs.FromDatum(&nativeWrapper->datum));
            set
            {
                // The old CRS is deleted before a copy of the new one is stored; with null the
                // datum keeps its last values.
                CrsResolution.Delete(nativeWrapper->crs);
                nativeWrapper->crs = value != null ? CrsResolution.Copy(value.Native) : null;
                if (value == null) return;
                var crs = &nativeWrapper->crs->Crs;
                var datum = &nativeWrapper->datum;
                // Kind 1 maps to Geographic; Kind 2 maps to TM3 when the preset is Tm3 and to UTM6
                // otherwise; any other kind maps to Local.
                datum->Projection = crs->Kind == 1 ? ProjectionType.Geographic : crs->Kind == 2 ? (crs->Preset == CrsProjectionPreset.Tm3 ? ProjectionType.TM3 : ProjectionType.UTM6) : ProjectionType.Local;
                // Math.Round rounds a half to the even neighbour here: a central meridian of 28.5
                // gives 28, and 27.0 gives 27.
                datum->DOM = (int)Math.Round(crs->CentralMeridian);
                datum->Zone = crs->Zone;
                datum->MajorAxis = crs->Datum.Ellipsoid.SemiMajorAxis;
                // The minor axis is taken from the ellipsoid through hgf, next to the semi-major
                // axis read directly above.
                datum->MinorAxis = Module1.hgf(&crs->Datum.Ellipsoid);
            }
        }

        public unsafe CrsSnapshot SecondaryCoordinateReferenceSystem
        {
            // Unlike the primary CRS there is no fallback: with none stored the getter returns
            // null.
            get => nativeWrapper->secondaryCrs != null ? new CrsSnapshot(CrsResolution.Copy(nativeWrapper->secondaryCrs)) : null;
            set
            {
                CrsResolution.Delete(nativeWrapper->secondaryCrs);
                // Each set frees the stored secondary CRS and keeps a copy of the new one, or
                // null.
                nativeWrapper->secondaryCrs = value != null ? CrsResolution.Copy(value.Native) : null;
            }
        }

        /// <summary>The next point number: the trailing digits of the given number counted up, keeping their width.</summary>
        public string IncreasePointNo(string @ref)
        {
            // Null or empty input starts the numbering at "1".
            if (string.IsNullOrEmpty(@ref)) return "1";
            int start = @ref.Length;
            while (start > 0 && char.IsDigit(@ref[start - 1])) start--;
            // With no trailing digits a "1" is appended: "ABC" gives "ABC1".
            if (start == @ref.Length) return @ref + "1";
            string digits = @ref.Substring(start);
            // The run is parsed as a decimal, raised by one and padded back to its width: "P009"
            // gives "P010", while "A99" grows to "A100". A run longer than a decimal can hold
            // makes Parse throw.
            string next = (decimal.Parse(digits) + 1).ToString().PadLeft(digits.Length, '0');
            return @ref.Substring(0, start) + next;
        }
        #endregion

        #region drawing and view
        public unsafe void Draw(INativeList<IGeometry> geometryList)
        {
            // Each drawing call does nothing while the project has no renderer.
            if (nativeWrapper->Renderer != null) nativeWrapper->Renderer->Draw(geometryList);
        }

        public unsafe void Draw(IGeometry geometry)
        {
            if (nativeWrapper->Renderer != null) nativeWrapper->Renderer->Draw(geometry);
        }

        public unsafe void ClearCanvas(uint canvasId)
        {
            if (nativeWrapper->Renderer != null) nativeWrapper->Renderer->ClearCanvas(canvasId);
        }

        /// <summary>
        /// The screen-to-map conversion goes through ActiveRenderer, while VertexToPoint below
        /// reads nativeWrapper-&gt;Renderer directly.
        /// </summary>
        public IVertex3D PointToVertex(Point point) => ActiveRenderer.PointToVertex(point);

        public unsafe Point VertexToPoint(IVertex2D vertex) => nativeWrapper->Renderer->VertexToPoint((Types.Vertex2D*)vertex.VertexHandle.ToPointer());

        /// <summary>
        /// Shows the cursor of a command: the arrow, the draw cursor or the select cursor, each in its snap form
        /// when the command snaps. The snap forms show the first snap kind that is on (point, vertex, middle,
        /// intersection, object).
        /// </summary>
        public void UpdateCursor(CommandCursor cursor)
        {
            var snap = Snap;
            // The first snap kind that is on picks the cursor slot: with Point off and VertexPoint
            // on the index is 1; with none on it is 0.
            int index = snap.Point ? 0 : snap.VertexPoint ? 1 : snap.MiddlePoint ? 2 : snap.Intersect ? 3 : snap.Object ? 4 : 0;
            bool withSnap = cursor.HasFlag(CommandCursor.Snap);
            // Draw is tested before Select, so a cursor with both flags shows the draw form.
            if (cursor.HasFlag(CommandCursor.Draw))
                Cursor = withSnap ? HostApplication.Cursors.DrawWithSnap[index] : HostApplication.Cursors.Draw;
            else if (cursor.HasFlag(CommandCursor.Select))
                Cursor = withSnap ? HostApplication.Cursors.SelectWithSnap[index] : HostApplication.Cursors.Select[0];
            else
                Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region queries
        public unsafe bool FilterGeometry<T>(INativeList<T> list, string filter, ObjectQuery query, bool searchInvisibleLayers, bool inScreen) where T : IGeometry
        {
            // Locked layers are always searched; hidden ones only when searchInvisibleLayers is
            // set.
            var options = searchInvisibleLayers ? FindOption.LayerHidden | FindOption.LayerLock : FindOption.LayerLock;
            // Without a renderer there is no view, and inScreen then filters nothing out.
            var view = nativeWrapper->Renderer != null ? (IExtent)new Extent(&nativeWrapper->Renderer->extent) : null;
            // A null or empty filter means no text test; a TextFilter made here is disposed when
            // the query ends.
            using (var textFilter = string.IsNullOrEmpty(filter) ? null : new Utils.TextFilter(filter))
            {
                bool found = false;
                // The list is cleared first, so it holds only this query's matches.
                list.Clear();
                foreach (IntPtr g in ProjectEngine.Geometries(nativeWrapper, options, query))
                {
                    var geometry = ProjectEngine.Wrap((BravaZa.GeoCAD.Geometry*)g);
                    if (!(geometry is T item)) continue;
                    if (inScreen && view != null && !view.IsIntersect(geometry.Extent)) continue;
                    // Only texts, polygons and points can pass a text filter; with a filter set,
                    // every other geometry type is dropped.
                    if (textFilter != null && !(geometry is IText3D text ? textFilter.QueryValue(text)
                        : geometry is IPolygon3D polygon ? textFilter.QueryValue(polygon)
                        : geometry is IPoint3D point && textFilter.QueryValue(point))) continue;
                    list.Add(item);
                    found = true;
                }
                return found;
            }
        }

        public unsafe INativeList<IPoint3D> FindPoint(IVertex2D vertex, double tolerance, bool firstBreak)
        {
            var list = CreateList<IPoint3D>();
            nativeWrapper->GetGeometriesByCoordOn((Types.Vertex2D*)vertex.VertexHandle.ToPointer(), (BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer(), tolerance, firstBreak, ObjectType.Point);
            return list;
        }

        /// <summary>
        /// Matching ignores case by ordinal rules, and a null value counts as empty; any option
        /// other than the three named ones demands the whole string to be equal.
        /// </summary>
        static bool Matches(string value, string text, StringOption option)
        {
            value = value ?? "";
            switch (option)
            {
                case StringOption.StartWidth: return value.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                case StringOption.EndWidth: return value.EndsWith(text, StringComparison.OrdinalIgnoreCase);
                case StringOption.Contains: return value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                default: return string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Matches are appended to list, which is not cleared, and the query filter decides which
        /// native geometries reach the cast to T.
        /// </summary>
        bool FindByText<T>(INativeList<T> list, ObjectQuery query, Func<T, string> text, string value, FindOption findOption, StringOption stringOption) where T : IGeometry
        {
            bool found = false;
            unsafe
            {
                foreach (IntPtr g in ProjectEngine.Geometries(nativeWrapper, findOption, query))
                {
                    var item = (T)ProjectEngine.Wrap((BravaZa.GeoCAD.Geometry*)g);
                    if (!Matches(text(item), value ?? "", stringOption)) continue;
                    list.Add(item);
                    found = true;
                    // With FirstBreak the walk stops at the first match, so at most one item is
                    // added.
                    if (findOption.HasFlag(FindOption.FirstBreak)) break;
                }
            }
            return found;
        }

        public bool FindPoint(INativeList<IPoint3D> list, string no, FindOption findOption, StringOption stringOption) =>
            FindByText(list, ObjectQuery.Point, p => p.No, no, findOption, stringOption);

        public bool FindPolygon(INativeList<IPolygon3D> list, string text, FindOption findOption, StringOption stringOption) =>
            FindByText(list, ObjectQuery.Polygon, p => p.Text, text, findOption, stringOption);

        /// <summary>One polygon (in the active layer, not added to it) for each area the given lines enclose.</summary>
        public unsafe List<IPolygon3D> FindPolygonsFromLines(INativeList<IGeometry> geometries)
        {
            // The handles are gathered first and passed as one list to build the enclosed faces.
            var handles = geometries.Select(g => g.Handle).ToList();
            return BravaZa.GeoCAD.Project.FacesFromLines(handles)
                .Select(face => (IPolygon3D)new Polygon3D(ProjectEngine.NewPolygon(nativeWrapper->activeLayer, face, false))).ToList();
        }

        public unsafe bool GetGeometriesByCoordOn<T>(INativeList<T> list, IVertex2D vertex, double tolerance, bool firstBreak, ObjectType type) where T : IGeometry
        {
            // The native search fills the caller's list; the result comes from the native call
            // unchanged.
            return nativeWrapper->GetGeometriesByCoordOn((Types.Vertex2D*)vertex.VertexHandle.ToPointer(), (BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer(), tolerance, firstBreak, type);
        }

        /// <summary>
        /// The segment nearest to the vertex, within the snap tolerance, of the geometries the command may select;
        /// its geometry is added to geometries. With firstBreak the first segment within the tolerance is taken.
        /// </summary>
        public unsafe ILineSegment GetLineSegment(INativeList<IGeometry> geometries, ICommand command, IVertex2D vertex, bool firstBreak)
        {
            // Without a renderer the tolerance is 0, so only segments at distance 0 from the
            // vertex can be chosen.
            double tolerance = nativeWrapper->Renderer != null ? SnapTolerance() : 0;
            var candidates = CreateList<IGeometry>();
            GetGeometriesByCoordOn(candidates, vertex, false, tolerance, command);
            ILineSegment best = null;
            IGeometry owner = null;
            double bestDistance = double.MaxValue;
            var at = new Types.Vertex3D { Y = vertex.Y, X = vertex.X };
            foreach (var geometry in candidates)
            {
                var segments = new List<ILineSegment>();
                geometry.GetLineSegments(segments);
                foreach (var segment in segments)
                {
                    var a = new Types.Vertex3D { Y = segment.First.Y, X = segment.First.X };
                    var b = new Types.Vertex3D { Y = segment.Last.Y, X = segment.Last.X };
                    double d = BravaZa.GeoCAD.Project.SegmentDistance(at, a, b);
                    // A segment is kept only when it lies within the tolerance and strictly closer
                    // than the best so far, so of two at equal distance the first is kept.
                    if (d > tolerance || d >= bestDistance) continue;
                    bestDistance = d;
                    best = segment;
                    owner = geometry;
                    // With firstBreak the first segment within tolerance ends both loops.
                    if (firstBreak) break;
                }
                if (firstBreak && best != null) break;
            }
            // The owning geometry is added only when a segment was found; otherwise geometries is
            // left as it was and null is returned.
            if (owner != null) geometries.Add(owner);
            return best;
        }
        #endregion

        #region edits
        public IProject CropByExtent(IExtent ext)
        {
            // The ring gets the extent's four corners in order, without repeating the first one at
            // the end.
            var ring = new LinearRing(0, RingState.Positive);
            ring.Add(new Vertex2D(ext.Left, ext.Bottom));
            ring.Add(new Vertex2D(ext.Right, ext.Bottom));
            ring.Add(new Vertex2D(ext.Right, ext.Top));
            ring.Add(new Vertex2D(ext.Left, ext.Top));
            return CropByRing(ring);
        }

        /// <summary>Converts every geometry from the datum's zone to geographic degrees; the datum becomes geographic.</summary>
        public unsafe void ToGeographic()
        {
            var all = CreateList<IGeometry>();
            // Geometries of hidden and locked layers are included, so the conversion covers the
            // whole project.
            foreach (IntPtr g in ProjectEngine.Geometries(nativeWrapper, FindOption.LayerHidden | FindOption.LayerLock)) all.Add(ProjectEngine.Wrap((BravaZa.GeoCAD.Geometry*)g));
            // Only when the conversion succeeds does the datum become geographic and the stored
            // CRS get dropped, so the CRS getter then derives it from the datum.
            if (GTransform.UtmToGeo(this, all, Datum, true))
            {
                nativeWrapper->datum.Projection = ProjectionType.Geographic;
                CrsResolution.Delete(nativeWrapper->crs);
                nativeWrapper->crs = null;
            }
        }

        /// <summary>Deletes the geometry from its layer through the history, so that it can be undone.</summary>
        public void Delete(IGeometry geometry)
        {
            _HistoryManager.Remove(geometry);
        }

        public unsafe void RemoveReference(IProject project)
        {
            // Only a project that was in the reference list is detached; its parent link is
            // cleared and the native reference removed.
            if (_referenceProjects.Remove(project))
            {
                ((Project)project)._parentProject = null;
                nativeWrapper->RemoveReference((BravaZa.GeoCAD.Project*)project.Handle.ToPointer());
            }
        }

        /// <summary>Opens an image file as a raster of the project, in its raster list.</summary>
        public IRaster OpenRaster(string fileName)
        {
            var raster = CreateRaster(false);
            raster.FilePath = fileName;
            // The raster is opened before it is added to the list; if Open throws, the list is
            // left unchanged.
            raster.Open();
            Rasters.Add(raster);
            return raster;
        }
        #endregion

        #region line types
        public unsafe void AssignLineType(IProject project) => nativeWrapper->AssignLineType((BravaZa.GeoCAD.Project*)project.Handle.ToPointer());

        public unsafe bool CheckLineTypes(Dictionary<int, LineTypeStatus> @out) => nativeWrapper->CheckLineTypes(@out);

        public unsafe void ClearLineTypes() => nativeWrapper->ClearLineTypes();

        /// <summary>Adds the line types of the reference project at that index that this project lacks.</summary>
        public unsafe void AddLineTypeLibrary(int index)
        {
            var library = (BravaZa.GeoCAD.Project*)ReferenceProjects[index].Handle.ToPointer();
            // Each library line type is looked up by name in this project; a name already present
            // is skipped, and so is a second library entry of a name taken earlier in the loop.
            for (uint i = 0; i < library->lineTypes.Size(); i++)
                if (nativeWrapper->FindLineTypeIndex(Module1.gsl(&library->lineTypes[i]->Name)) < 0)
                    nativeWrapper->lineTypes.PushBack(library->lineTypes[i]);
        }

        public unsafe int FindLineTypeIndex(string typeName)
        {
            // A null name is looked up as the empty string; the ANSI copy is freed whatever the
            // lookup does.
            IntPtr name = Marshal.StringToHGlobalAnsi(typeName ?? "");
            try { return nativeWrapper->FindLineTypeIndex((sbyte*)name.ToPointer()); }
            finally { Marshal.FreeHGlobal(name); }
        }
        #endregion

        #region block definitions
        /// <summary>
        /// Reads the native definition behind the interface's handle.
        /// </summary>
        static unsafe BravaZa.GeoCAD.BlockGeometryDef* Native(IBlockGeometryDefinition definition) => (BravaZa.GeoCAD.BlockGeometryDef*)definition.Handle.ToPointer();

        public unsafe IBlockGeometryDefinition GetBlockGeometryDef(int index)
        {
            var definitions = &(*nativeWrapper).blockGeometryDefinitions;
            // Reads the native definition at that index straight from the vector's storage.
            return new BlockGeometryDefinition(definitions->_Myfirst[index]);
        }

        /// <summary>A new, empty definition of that name (not yet in the project).</summary>
        public unsafe IBlockGeometryDefinition CreateBlockGeometryDefinition(string name) => new BlockGeometryDefinition(nativeWrapper->CreateBlockDefinition(name));

        public unsafe IBlockGeometryDefinition FindDefinition(string name)
        {
            IntPtr chars = Marshal.StringToHGlobalAnsi(name ?? "");
            try
            {
                var definition = nativeWrapper->FindDefinition((sbyte*)chars.ToPointer());
                return definition != null ? new BlockGeometryDefinition(definition) : null;
            }
            finally { Marshal.FreeHGlobal(chars); }
        }

        /// <summary>Adds the definition unless one of the same name is there.</summary>
        public unsafe bool Add(IBlockGeometryDefinition definition)
        {
            // Names are unique: a definition whose name is already present is refused, and the
            // list is left unchanged.
            if (FindDefinition(definition.Name) != null) return false;
            nativeWrapper->blockGeometryDefinitions.Raw.PushPointer(Native(definition));
            return true;
        }

        /// <summary>Removes a definition that no block uses.</summary>
        public unsafe bool Remove(IBlockGeometryDefinition definition)
        {
            // A definition still in use by a block is kept and false is returned.
            if (nativeWrapper->IsDefinitionUsed(Native(definition))) return false;
            return nativeWrapper->blockGeometryDefinitions.Raw.RemovePointer(Native(definition));
        }

        public unsafe bool Replace(IBlockGeometryDefinition old, IBlockGeometryDefinition def)
        {
            // Nothing is replaced when old is not in the project's list.
            if (nativeWrapper->blockGeometryDefinitions.Raw.IndexOfPointer(Native(old)) < 0) return false;
            nativeWrapper->ReplaceDefinition(Native(old), Native(def));
            return true;
        }

        /// <summary>Renames a definition (and the blocks that use it) unless the new name is taken.</summary>
        public bool RenameBlockDefinition(IBlockGeometryDefinition definition, string newName)
        {
            // A null or empty name is rejected, and so is one that another definition already has.
            if (string.IsNullOrEmpty(newName) || FindDefinition(newName) != null) return false;
            definition.Name = newName;
            // The definition is passed as both the old and the new one, so the replacement step
            // runs over the blocks that use it.
            unsafe { nativeWrapper->ReplaceDefinition(Native(definition), Native(definition)); }
            return true;
        }
        #endregion

        #region files
        /// <summary>
        /// Saves under the current file name with no extra configuration.
        /// </summary>
        public void Save(ISaveFileAction action) => SaveAs(FileName, null, action);

        /// <summary>Writes the project through the engine's save adapter, which reports progress and errors to action.</summary>
        public unsafe void SaveAs(string fileName, Dictionary<string, string> config, ISaveFileAction action)
        {
            // The save adapter is a native 16-byte block; its part at byte offset 4 is set up with
            // action before the save.
            var io = (WinSaveIOAction*)Module1.@new(16u);
            Module1.cqo((ov*)((byte*)io + 4), action);
            IntPtr file = Marshal.StringToHGlobalAnsi(fileName ?? "");
            try
            {
                nativeWrapper->SaveAs((sbyte*)file.ToPointer(), io);
            }
            finally
            {
                Marshal.FreeHGlobal(file);
                // The adapter part is torn down at the same offset before the block is freed; the
                // finally block does both even when the save throws.
                Module1.cqn((ov*)((byte*)io + 4));
                Module1.delete(io, 16u);
            }
        }
        #endregion

        #region user data
        /// <summary>
        /// Every user-data call below goes to the native project's store.
        /// </summary>
        UserDataStore Store { get { unsafe { return nativeWrapper->UserData; } } }

        public bool AddUserData(string key, byte[] value) => Store.Add(key, value);
        public bool AddUserData(string key, string value) => Store.Add(key, value);
        public bool AddUserData(string key, DateTime value) => Store.Add(key, value);
        public bool AddUserData(string key, float value) => Store.Add(key, value);
        public bool AddUserData(string key, double value) => Store.Add(key, value);
        public bool AddUserData(string key, ulong value) => Store.Add(key, value);
        public bool AddUserData(string key, long value) => Store.Add(key, value);
        public bool AddUserData(string key, uint value) => Store.Add(key, value);
        public bool AddUserData(string key, int value) => Store.Add(key, value);
        public bool AddUserData(string key, ushort value) => Store.Add(key, value);
        public bool AddUserData(string key, short value) => Store.Add(key, value);
        public bool AddUserData(string key, byte value) => Store.Add(key, value);
        public bool AddUserData(string key, sbyte value) => Store.Add(key, value);
        /// <summary>
        /// A null key reports false without reaching the store, and so does RemoveUserData.
        /// </summary>
        public bool UserDataExists(string key) => key != null && Store.Values.ContainsKey(key);
        public bool RemoveUserData(string key) => key != null && Store.Values.Remove(key);
        /// <summary>
        /// Each TryGetUserData overload asks the store for a value of its own out type under the
        /// key.
        /// </summary>
        public bool TryGetUserData(string key, out byte[] value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out string value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out DateTime value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out float value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out double value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out ulong value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out long value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out uint value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out int value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out ushort value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out short value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out byte value) => Store.TryGet(key, out value);
        public bool TryGetUserData(string key, out sbyte value) => Store.TryGet(key, out value);
        #endregion
    }
}
