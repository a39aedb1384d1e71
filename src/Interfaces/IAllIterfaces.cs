/*
 * Declares the contracts shared by a WinForms CAD and GIS program built on DevExpress bars.
 * INativeWrapper exposes a native Handle, and INativeObject and INativeList<T> build on it;
 * IObjectFactory<T> turns a SpatialLite.Object pointer into such an object. IProject is an
 * INativeList of ILayer and gathers drawing, snapping, search, transforms, saving, line types,
 * block definitions and typed user data. IMainForm is the window-side counterpart that projects
 * and commands talk to. The geometry interfaces nest: an IPolygon3D is a list of ILinearRing, each
 * ring is an IPolyVertexArray, and an IPolyline3D is itself a vertex array.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Interfaces
{
    /// <summary>
    /// Extends IWin32Window, so any implementer can be passed wherever WinForms expects an owner
    /// window, while a file read reports its range, progress, password prompts and errors through
    /// it.
    /// </summary>
    public interface IOpenFileAction : IWin32Window
    {
        void BeginRead(int max);
        void Progress(int pos);
        /// <summary>
        /// Both passwords come back through out parameters, so an implementation must assign them
        /// on every return path, including when it returns false.
        /// </summary>
        bool GetPassword(bool reqUpdatePassword, out string readPassword, out string updatePassword);
        /// <summary>
        /// The out flag must also be assigned on every path, whatever the returned bool is.
        /// </summary>
        bool OnError(string error, out bool hideMessageUntilRestart);
        void EndRead();
    }
    /// <summary>
    /// Root of the native-backed types: every native object and every native list exposes the raw
    /// pointer it wraps through Handle.
    /// </summary>
    public interface INativeWrapper
    {
        IntPtr Handle { get; }
    }

    /// <summary>
    /// Adds a settable Id and a read-only ObjectType to the native handle.
    /// </summary>
    public interface INativeObject : INativeWrapper
    {
        UInt32 Id { get; set; }
        ObjectType Type { get; }
    }

    /// <summary>
    /// Marks the Item indexer from IList&lt;T&gt; as the default member for reflection and
    /// late-bound callers; the same attribute recurs on the other list-shaped interfaces below.
    /// </summary>
    [DefaultMember("Item")]
    public interface INativeList<T> : IList<T>, INativeWrapper where T : INativeWrapper
    {
        void RemoveRange(int count);

        void RemoveRange(int index, int count);

        void InsertRange(int index, IEnumerable<T> collection);

        void AddRange(IEnumerable<T> collection);

        T PopBack();

        IExtent Extent();

        void RemoveAll(bool disposeItems);
    }

    /// <summary>
    /// The constraint means every product of the factory is an INativeObject with a Handle, Id and
    /// Type.
    /// </summary>
    public interface IObjectFactory<T> where T : INativeObject
    {
        /// <summary>
        /// Takes a raw pointer, so callers and implementers must compile with unsafe code enabled.
        /// </summary>
        unsafe T Invoke(SpatialLite.Object* @object);
    }

    /// <summary>
    /// A project is itself a native list of layers, so layers are indexed, counted and enumerated
    /// through the IList&lt;ILayer&gt; members; it is also IDisposable, so its owner is responsible
    /// for disposing it.
    /// </summary>
    [DefaultMember("Item")]
    public interface IProject : INativeList<ILayer>, IVisible, IDisposable
    {
        Dictionary<string, object> ValueContainer { get; }

        IDatum Datum { get; set; }
        CrsSnapshot CoordinateReferenceSystem { get; set; }
        CrsSnapshot SecondaryCoordinateReferenceSystem { get; set; }

        bool WebMapActive { get; set; }
        bool WMSVisible { get; set; }
        bool WFSVisible { get; set; }
        bool CADVisible { get; set; }

        #region ProjectProps

        SelectionParameter SelectionParameter { get; }

        string FileName { get; set; }

        ProjectType Type { get; set; }

        LayerSortOrder LayerSortOrder { get; set; }

        string Title { get; }

        ProjectState State { get; set; }

        IFilterGeometry GeometryFilter { get; }

        IHistoryManager HistoryManager { get; }

        IList<IGDIRenderer> Renderers { get; }

        ICommandManager CommandManager { get; }

        WebMapType WebMapType { get; set; }

        byte SelectColor { get; set; }

        double Scale { get; set; }

        #endregion
        #region Context
        IRaster ActiveRaster { get; set; }

        IDrawControl ActiveControl { get; set; }

        ILayer ActiveLayer { get; set; }

        /// <summary>
        /// Held separately from the Renderers list above.
        /// </summary>
        IGDIRenderer ActiveRenderer { get; set; }

        IVertex3D MousePosition { get; set; }

        IVertex3D LastPosition { get; set; }

        /// <summary>
        /// Stores a command as a Type, matching the Type taken by IMainForm.CreateCommand and the
        /// values of IMainForm.Shortcut2Command.
        /// </summary>
        Type LastCommand { get; set; }

        BarButtonItem LastCommandButton { get; set; }

        byte BackgroundColor { get; set; }

        string[] FontFamilies { get; }
        #endregion
        #region PublicMethod

        void AutoSnap();

        /// <summary>
        /// The @ prefix lets the keyword out serve as a parameter name; results are written into
        /// the caller's dictionary rather than returned.
        /// </summary>
        bool CheckLineTypes(Dictionary<int, LineTypeStatus> @out);

        bool FilterGeometry<T>(INativeList<T> list, string filter, ObjectQuery query, bool searchInvisibleLayers, bool inScreen) where T : IGeometry;

        /// <summary>
        /// This overload returns a new list, while the overload below fills a caller-supplied list
        /// and reports through its bool result.
        /// </summary>
        INativeList<IPoint3D> FindPoint(IVertex2D vertex, double tolerance, bool firstBreak);

        bool FindPoint(INativeList<IPoint3D> list, string no, FindOption findOption, StringOption stringOption);

        bool FindPolygon(INativeList<IPolygon3D> list, string text, FindOption findOption, StringOption stringOption);

        /// <summary>
        /// Like FindPoint, one overload fills a list and returns bool, the other returns a single
        /// polygon.
        /// </summary>
        bool PointInPolygon(INativeList<IPolygon3D> list, IVertex2D vertex, FindOption findOption);

        IPolygon3D PointInPolygon(IVertex2D vertex);

        IPolygon3D FindPolygonFromLines(IVertex2D vertex);

        IPolygon3D FindNearestOuterPolygonFromLines(IVertex2D vertex);

        List<IPolygon3D> FindPolygonsFromLines(INativeList<IGeometry> geometries);

        bool PointOnPolygon(INativeList<IPolygon3D> list, IVertex2D vertex, double tolerance, FindOption findOption);

        ILineSegment GetLineSegment(INativeList<IGeometry> geometries, ICommand command, IVertex2D vertex, bool firstBreak);

        /// <summary>
        /// The two GetGeometriesByCoordOn overloads order tolerance and firstBreak differently,
        /// (bool, double) here and (double, bool) below, so arguments must follow the overload
        /// being called.
        /// </summary>
        bool GetGeometriesByCoordOn(INativeList<IGeometry> list, IVertex2D vertex, bool firstBreak, double tolerance,
            ICommand command);
        bool GetGeometriesByCoordOn<T>(INativeList<T> list, IVertex2D vertex, double tolerance, bool firstBreak,
            ObjectType type) where T : IGeometry;

        /// <summary>
        /// Results arrive through the two callbacks rather than a return value.
        /// </summary>
        void SelectPolygonWithClick(Action<INativeList<IPolygon3D>> selected, Action cancelled, bool firstBreak);

        int GetObjectCount(ObjectType type);

        int GetTotalObjectCount();

        bool CheckSnap();

        bool CheckSnap(IVertex3D vertex);

        bool CheckSteepMode(IVertex2D first, IVertex2D last);

        IExtent Extent();

        int GetLineTypeCount();

        ILineType GetLineType(int index);

        void AssignLineType(IProject project);

        ILayer FindLayer(string layerName);

        ILayer CreateLayer(string layerName);

        IRaster OpenRaster(string fileName);

        IRasterList Rasters { get; }

        IRaster CreateRaster(bool addToList);

        /// <summary>
        /// These overloads sit beside the Add(ILayer) inherited from ICollection&lt;ILayer&gt;;
        /// only the block-definition overload returns a bool.
        /// </summary>
        bool Add(IBlockGeometryDefinition definition);

        void Add(IDrawControl drawControl);

        void Add(ILineType lineType);

        void Add(IRaster raster);

        IVertex2D DeltaForGoogleMaps { get; set; }

        IVertex2D BlockRef { get; set; }

        ILineType ActiveLineType { get; set; }

        /// <summary>
        /// As with Add, only the block-definition overload and the inherited Remove(ILayer) return
        /// bool.
        /// </summary>
        bool Remove(IBlockGeometryDefinition definition);

        void Remove(IDrawControl drawControl);

        void Remove(ICommand command);

        void Remove<T>(INativeList<T> list) where T : IGeometry;

        void UpdateAllContext(ILayer layer);

        Cursor Cursor { get; set; }

        void UpdateCursor(CommandCursor cursor);

        void SnapChanged();

        void MouseMove(MouseEventArgs e);

        void MouseDown(MouseEventArgs e);

        void MouseUp(MouseEventArgs e);

        void KeyDown(KeyEventArgs e);

        void KeyUp(KeyEventArgs e);

        INativeList<T> CreateList<T>() where T : IGeometry;

        IProject Clone();

        void Print(System.Drawing.Graphics target);

        void Draw(DrawRequest request);

        void Draw();

        void Draw(INativeList<IGeometry> geometryList);

        void Draw(IGeometry geometry);

        void ClearCanvas(uint canvasId);

        void CancelDraw();

        double SnapTolerance();

        /// <summary>
        /// SaveAs takes a file name and a string config map, while Save takes only the action.
        /// </summary>
        void SaveAs(string fileName, Dictionary<string, string> config, ISaveFileAction action);

        void Save(ISaveFileAction action);

        bool SteepMode { get; set; }

        bool CopyMode { get; set; }

        bool NullProject { get; set; }

        ISnapSetting Snap { get; set; }

        event ActiveLayerChangedEventHandle ActiveLayerChanged;

        INativeList<IPolygon3D> SelectedPolygons { get; }

        string LastPointNo { get; set; }

        string LastPolygonText { get; set; }

        /// <summary>
        /// The @ prefix lets the keyword ref serve as the parameter name.
        /// </summary>
        string IncreasePointNo(string @ref);

        void ToGeographic();

        bool ZInterpolation(IVertex3D vertex);

        bool ZInterpolationCurves(IVertex3D vertex);

        bool TryAssignZFromTriangles(IVertex3D vertex);
        bool TryAssignZFromNearestPoints(IVertex3D vertex);

        void ZInterpolationObjects(INativeList<IGeometry> geometryList);

        /// <summary>
        /// The three crop methods each return an IProject built from an extent, a ring, or a ring
        /// with a polygon and a polygon list.
        /// </summary>
        IProject CropByExtent(IExtent ext);

        IProject CropByRing(ILinearRing poly);

        IProject CropByRingTemplate(ILinearRing poly, IPolygon3D Ada, INativeList<IPolygon3D> Parsels);

        /// <summary>
        /// Takes the Y offset before the X offset, the same Y-then-X order used by
        /// ILinearRing.IsPointIn and by the YOteleme and XOteleme arguments of ExportToKML.
        /// </summary>
        void MoveProject(double deltaY, double deltaX, bool update);

        void MoveProject(IVertex2D delta, bool update);

        void ScaleProject(IVertex2D @ref, double scale, bool update);

        void RotateProject(IVertex2D @ref, double angle, bool update);

        void Combine(IProject other, bool lineTypes);

        int FindLineTypeIndex(string typeName);

        /// <summary>
        /// The two conversions are not exact inverses: DistanceToPixel returns an int, so a
        /// fractional pixel count is lost on the way back.
        /// </summary>
        double PixelToDistance(int pixel);

        int DistanceToPixel(double distance);

        /// <summary>
        /// Returns an IVertex3D, while VertexToPoint below accepts any IVertex2D.
        /// </summary>
        IVertex3D PointToVertex(System.Drawing.Point point);

        System.Drawing.Point VertexToPoint(IVertex2D vertex);

        bool ExportToKML(string fileName, bool ZByObject, byte ShowZStyle, bool CheckZeroZ, bool ByLayer,
            double FixedZ, string FolderName, double YOteleme, double XOteleme, bool FillPolygon);

        void ClearLineTypes();

        void AddLineTypeLibrary(int index);

        void Delete(IGeometry geometry);

        void ReIndex();

        bool QueryBelongToProject(IGeometry geometry);

        /// <summary>
        /// ReferenceProjects, ParentProject, AddReference and RemoveReference together describe
        /// links between IProject instances.
        /// </summary>
        IList<IProject> ReferenceProjects { get; }

        IProject ParentProject { get; }

        void AddReference(IProject project);

        void RemoveReference(IProject project);

        bool Changed { get; }

        UInt32 RemoveLineType(UInt32 index);

        UInt32 GetMaxUsedLineTypeIndex();

        int GetBlockGeometryDefCount();

        IBlockGeometryDefinition GetBlockGeometryDef(int index);

        IBlockGeometryDefinition CreateBlockGeometryDefinition(string name);

        IBlockGeometryDefinition FindDefinition(string name);

        bool Replace(IBlockGeometryDefinition old, IBlockGeometryDefinition def);

        int RemoveUnusedBlockDefinition();

        /// <summary>
        /// The overload is chosen by C# overload resolution on the argument's static type: a
        /// literal 5 picks the int overload, 5L the long one, 5.0 the double one and a byte
        /// variable the byte one.
        /// </summary>
        bool AddUserData(string key, byte[] value);

        bool AddUserData(string key, string value);

        bool AddUserData(string key, DateTime value);

        bool AddUserData(string key, float value);

        bool AddUserData(string key, double value);

        bool AddUserData(string key, ulong value);

        bool AddUserData(string key, long value);

        bool AddUserData(string key, uint value);

        bool AddUserData(string key, int value);

        bool AddUserData(string key, ushort value);

        bool AddUserData(string key, short value);

        bool AddUserData(string key, byte value);

        bool AddUserData(string key, sbyte value);

        bool UserDataExists(string key);

        bool RemoveUserData(string key);

        /// <summary>
        /// The declared type of the out variable selects which TryGetUserData overload is called,
        /// one for each AddUserData value type.
        /// </summary>
        bool TryGetUserData(string key, out byte[] value);

        bool TryGetUserData(string key, out string value);

        bool TryGetUserData(string key, out DateTime value);

        bool TryGetUserData(string key, out float value);

        bool TryGetUserData(string key, out double value);

        bool TryGetUserData(string key, out ulong value);

        bool TryGetUserData(string key, out long value);

        bool TryGetUserData(string key, out uint value);

        bool TryGetUserData(string key, out int value);

        bool TryGetUserData(string key, out ushort value);

        bool TryGetUserData(string key, out short value);

        bool TryGetUserData(string key, out byte value);

        bool TryGetUserData(string key, out sbyte value);

        bool RenameBlockDefinition(IBlockGeometryDefinition definition, string newName);
        #endregion

    }

    /// <summary>
    /// Window-side interface that also serves as an IWin32Window owner.
    /// </summary>
    public interface IMainForm : IWin32Window
    {
        Cursor Cursor { get; set; }

        /// <summary>
        /// Keys map to a command Type, the same kind of value CreateCommand accepts.
        /// </summary>
        IDictionary<Keys, Type> Shortcut2Command { get; }

        void CreateNewProject();

        void ActiveProjectChanged(IProject prev, IProject curr);

        void RefreshLayerInspector();

        void RefreshRasterInspector();

        void RefreshDatum();

        void RefreshSnap();

        void PostMessage(string message);

        void CreateWindow(IProject project);

        void HideAllLayerExceptThis(ILayer layer);

        /// <summary>
        /// Both the code and the result are untyped, so callers cast the returned object
        /// themselves.
        /// </summary>
        object Notify(int code, object value);

        /// <summary>
        /// BarButtonItem derives from BarItem, so IProject.LastCommandButton can be passed as the
        /// item here.
        /// </summary>
        ICommand CreateCommand(Type type, BarItem item);

        byte GetColorIndex();

        ILineType GetLineStyle();

        ISymbolStyle GetSymbolStyle();

        FileInfo DockMgrFile { get; }

        FileInfo BarLayoutFile { get; }

        FileInfo ConfigurationFile { get; }

        void SaveLayerInspectorState();

        void RestoreLayerInspectorState();

        void RefreshReference();

        bool CheckLayerToTeighaExport(IProject project);
    }

    /// <summary>
    /// A ring is an IPolyVertexArray, so its vertices are IPolyVertex items reached through IList
    /// indexing.
    /// </summary>
    [DefaultMember("Item")]
    public interface ILinearRing : IPolyVertexArray
    {
        RingState State { get; set; }

        bool GetLineSegments(IList<ILineSegment> list);

        IExtent Extent { get; }

        bool IsClockWise { get; }

        void Reverse();

        /// <summary>
        /// Takes y before x, matching the coordinate order of MoveProject.
        /// </summary>
        bool IsPointIn(double y, double x);

        bool IsPointIn(IVertex2D vertex);

        bool IsPointOn(double y, double x, double tolerance, bool onlyVertex);

        bool IsPointOn(IVertex2D vertex, double tolerance, bool onlyVertex);

        /// <summary>
        /// Returns an array because one clip operation can yield several rings.
        /// </summary>
        ILinearRing[] Clip(ILinearRing ring, ClipOp op, double tolerance);
    }

    public interface IPoint3D : ISingleVertexGeometry
    {
        string No { get; set; }

        string Kod { get; set; }

        string DisplayNo { get; }

        float Size { get; set; }
    }

    /// <summary>
    /// Extends a 3D vertex with a per-vertex Style and StrokeWidth; Assign takes a plain IVertex3D.
    /// </summary>
    public interface IPolyVertex : IVertex3D
    {
        void Assign(IVertex3D vertex);

        Int16 Style { get; set; }

        float StrokeWidth { get; set; }
    }

    /// <summary>
    /// Combines IList&lt;IPolyVertex&gt; with Add overloads for plain 3D and 2D vertices.
    /// </summary>
    [DefaultMember("Item")]
    public interface IPolyVertexArray : IList<IPolyVertex>, IVertexArray
    {
        double Perimeter { get; }

        double Area { get; }

        void Add(IVertex3D other);

        void Add(IVertex2D other);

        IPolyVertex First();

        IPolyVertex Last();

        ILineSegment GetSegment(Int32 index);

        void Resize(int size);
    }

    /// <summary>
    /// A polygon is a list of rings; Add(ring, state) attaches a RingState, the same type exposed
    /// by ILinearRing.State.
    /// </summary>
    [DefaultMember("Item")]
    public interface IPolygon3D : IReversibleGeometry, IList<ILinearRing>
    {
        double Perimeter { get; }

        IVertex2D Centroid { get; }

        string Data { get; }

        string Text { get; set; }

        StrokeDirection StrokeDirection { get; set; }

        double Area { get; }

        /// <summary>
        /// Settable, unlike the read-only Area above.
        /// </summary>
        double TapuAlan { get; set; }

        float Elevation { get; set; }

        bool Filled { get; set; }

        void Add(ILinearRing ring, RingState state);

        bool IsCoordIn(IVertex2D vertex);

        List<ILineSegment> GetLineSegments();

        void GetPoints(INativeList<IPoint3D> list, double tolerance);

        bool InRing(ILinearRing ring);

        /// <summary>
        /// Three ClipPolygon overloads: one takes a ring, two take a polygon, and only the last
        /// omits the tolerance.
        /// </summary>
        IPolygon3D ClipPolygon(ILinearRing polygon, ClipOp clipOp, double tolerance);

        IPolygon3D ClipPolygon(IPolygon3D polygon, ClipOp clipOp, double tolerance);

        IPolygon3D ClipPolygon(IPolygon3D polygon, ClipOp clipOp);

        bool ClockwiseCorrection();

        /// <summary>
        /// Returns a new IPolygon3D shaped by the given join and end types.
        /// </summary>
        IPolygon3D Offset(double offset, JoinType joinType, EndType endType);

        void UpdateRing(IList<IPolyVertex> ring);

        void ExtractDuplicateVertex(double tolerance);
    }

    /// <summary>
    /// Unlike IPolygon3D, a polyline holds its vertices directly as an IPolyVertexArray rather than
    /// as a list of rings.
    /// </summary>
    [DefaultMember("Item")]
    public interface IPolyline3D : IReversibleGeometry, IPolyVertexArray
    {
        string Text { get; set; }

        /// <summary>
        /// Two separate centroids are exposed, DistCentroid and Centroid.
        /// </summary>
        IVertex2D DistCentroid { get; }

        IVertex2D Centroid { get; }

        StrokeDirection StrokeDirection { get; set; }

        ILinearRing ToRing();

        void GetPoints(INativeList<IPoint3D> list, double tolerance);

        IPolygon3D CreatePolygon(double offset);
    }

    /// <summary>
    /// The sheet is a list of plain IVertex3D rather than IPolyVertex items, with ToRing and
    /// ToPolygon to convert it.
    /// </summary>
    [DefaultMember("Item")]
    public interface IMapSheet : IGeometry, IList<IVertex3D>
    {
        string Name { get; set; }

        string Caption1 { get; set; }

        string Caption2 { get; set; }

        Double B { get; set; }

        Double L { get; set; }

        bool St { get; set; }

        bool ShowKarelaj { get; set; }

        /// <summary>
        /// An int here, while IProject.Scale is a double.
        /// </summary>
        int Scale { get; set; }

        string Ust { get; set; }

        string Alt { get; set; }

        string Sol { get; set; }

        string Sag { get; set; }

        /// <summary>
        /// Carries its own CRS snapshot and datum, of the same types as IProject's.
        /// </summary>
        CrsSnapshot CoordinateReferenceSystem { get; set; }

        IDatum Datum { get; set; }

        ILinearRing ToRing();

        IPolygon3D ToPolygon();
        /// <summary>
        /// Same signature as IPolyVertexArray.GetSegment, taking an index and returning an
        /// ILineSegment.
        /// </summary>
        ILineSegment GetSegment(int index);
    }

}
