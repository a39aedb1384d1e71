/*
 * Wraps a native GeoCAD project behind IProject. Most properties and operations go straight
 * through the nativeWrapper pointer, while UI-side state such as the command stack, renderers,
 * draw controls, cursor and last command lives in managed fields. The constructor builds managed
 * objects over addresses inside the native project and, when asked, wraps each native reference
 * project as a child whose parent is this instance. Mouse and keyboard input goes first to
 * HostApplication and, when it is not consumed there, to the top command on the CommandManager
 * stack. Disposal releases stored values and commands, closes the project through HostApplication,
 * then clears the native pointer.
 */
namespace BravaZa.GeoCAD.Models
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Drawing;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Text;
    using global::System.Windows.Forms;
    using global::DevExpress.XtraBars;
    using global::BravaZa.GeoCAD.Interfaces;
    using global::System.Threading.Tasks;

    public partial class Project : Interfaces.IProject
    {
        /// <summary>
        /// Cached once so both reflection lookups for the native graphics field below share it.
        /// </summary>
        private static readonly Type TypeOfGraphics = typeof(Graphics);

        /// <summary>
        /// Reflects the private native handle of System.Drawing.Graphics so Print can hand the
        /// native GDI+ graphics pointer straight to the native printer; the field is
        /// nativeGraphics in the .NET Framework and nativeObject in Mono.
        /// </summary>
        private static readonly FieldInfo nativeGraphics = TypeOfGraphics.GetField(nameof(nativeGraphics), BindingFlags.Instance | BindingFlags.NonPublic) ?? TypeOfGraphics.GetField("nativeObject", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Created at the end of the constructor from this project and handed out unchanged by
        /// GeometryFilter.
        /// </summary>
        internal readonly IFilterGeometry filterGeometry;

        /// <summary>
        /// Stack of running commands. Last is the one that receives mouse-move, mouse-up and cursor
        /// updates, and ReleaseResources drains it from the top.
        /// </summary>
        internal readonly ICommandManager _CommandManager;

        internal readonly IHistoryManager _HistoryManager;

        /// <summary>
        /// Every renderer registered with the project. The native side only knows the one assigned
        /// through ActiveRenderer.
        /// </summary>
        internal readonly IList<IGDIRenderer> _Renderers;

        /// <summary>
        /// Controls that receive each Cursor change. They are maintained through Add(IDrawControl)
        /// and Remove(IDrawControl).
        /// </summary>
        internal readonly IList<IDrawControl> _DrawControls;

        internal readonly IRasterList _rasters;

        /// <summary>
        /// Built over the address of the native mousePosition field, so it stays bound to that
        /// storage for the project's lifetime.
        /// </summary>
        internal readonly IVertex3D _mousePosition;

        internal readonly IVertex3D _lastPosition;

        internal readonly IVertex2D _deltaForGoogleMaps;

        /// <summary>
        /// Null until a line type is chosen. ActiveLineType then falls back to line type 0.
        /// </summary>
        internal ILineType _activeLineType;

        internal readonly SelectionParameter _selectionParameter;

        /// <summary>
        /// Every native-backed member dereferences this pointer. ReleaseResources sets it to null
        /// once the project is closed, so the release runs only once.
        /// </summary>
        internal unsafe BravaZa.GeoCAD.Project* nativeWrapper;

        /// <summary>
        /// Created lazily by ValueContainer. Any IDisposable values are disposed when the project
        /// is released.
        /// </summary>
        internal Dictionary<string, object> valueContainer;

        /// <summary>
        /// Backing delegate for ActiveLayerChanged, combined and removed by the event's custom
        /// accessors.
        /// </summary>
        internal ActiveLayerChangedEventHandle _ActiveLayerChanged;

        internal Cursor _Cursor;

        /// <summary>
        /// Children wrapped from the native reference list or added through AddReference. Each
        /// child's _parentProject points back here.
        /// </summary>
        internal IList<IProject> _referenceProjects;

        internal IProject _parentProject;

        private ProjectType _type;

        private LayerSortOrder _layerSortOrder;

        /// <summary>
        /// Command type that MouseDown re-creates on a left click when no command is taking mouse
        /// events.
        /// </summary>
        private Type _lastCommand;

        /// <summary>
        /// Ribbon button passed to the re-created command. MouseDown marks it as pressed first.
        /// </summary>
        private BarButtonItem _lastCommandButton;

        private IDrawControl _activeControl;

        private IGDIRenderer _activeRenderer;

        private bool _steepMode;

        private bool _copyMode;

        private bool _nullProject;

        private ProjectState _state;

        /// <summary>
        /// The initReference flag controls whether the native reference projects are wrapped.
        /// Children are built with false, so nesting stops one level down.
        /// </summary>
        internal unsafe Project(BravaZa.GeoCAD.Project* wrapper, [MarshalAs(UnmanagedType.U1)] bool initReference)
        {
            _selectionParameter = new SelectionParameter();
            _referenceProjects = new List<IProject>();
            _parentProject = null;
            LayerSortOrder = LayerSortOrder.Creation;
            // Must be assigned before SelectColor on the next line, because that setter writes
            // into the native structure.
            nativeWrapper = wrapper;
            SelectColor = 84;

            // Each of these managed objects is constructed over the address of a field inside the
            // native project rather than over a copy of its value.
            _lastPosition = new Internals.Vertex3D(&(*nativeWrapper).lastPosition);
            _deltaForGoogleMaps = new Internals.Vertex2D(&(*nativeWrapper).deltaForGoogleMaps);
            _mousePosition = new Internals.Vertex3D(&(*nativeWrapper).mousePosition);
            _rasters = new RasterList(&(*nativeWrapper).rasters);

            _Cursor = Cursors.Default;

            // The history manager receives this project during construction, before the reference
            // and filter fields below are set.
            _HistoryManager = new HistoryManager(this);
            _CommandManager = new Commands.CommandManager();
            _Renderers = new List<IGDIRenderer>();
            _DrawControls = new List<IDrawControl>();
            // Walks the native vector's begin and end pointers. An empty vector skips the loop
            // entirely.
            if (initReference)
            {
                var referenceProjects = &(*nativeWrapper).referenceProjects;
                BravaZa.GeoCAD.Project** current = referenceProjects->_Myfirst;
                BravaZa.GeoCAD.Project** last = referenceProjects->_Mylast;
                if (current != last)
                {
                    do
                    {
                        // A child wraps the native reference pointer with initReference false, so
                        // the child's own references are not wrapped.
                        Project reference = new Project(*current, false);
                        reference._parentProject = this;
                        _referenceProjects.Add(reference);
                        current++;
                    }
                    while (current != last);
                }
            }
            // Built after the reference children exist so the container sees a fully populated
            // project.
            filterGeometry = new FilterGeometryContainer(this);
            _rasters = new RasterList(&(*nativeWrapper).rasters);
        }

        /// <summary>
        /// The native flag is an integer, and only the exact value 1 reads as true. The setter
        /// always writes 1 or 0.
        /// </summary>
        public unsafe bool WMSVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->WMSVisible == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->WMSVisible = value ? 1 : 0;
            }
        }

        public unsafe bool WFSVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->WFSVisible == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->WFSVisible = value ? 1 : 0;
            }
        }

        [Obsolete("REFVisible kullanılmalı...")]
        public unsafe bool CADVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->CADVisible == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->CADVisible = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Reads and writes the same native CADVisible flag as the CADVisible property, so the two
        /// always agree.
        /// </summary>
        public unsafe bool REFVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->CADVisible == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->CADVisible = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Runs in a fixed order. It disposes disposable values held by each reference project,
        /// then this project's own values, then pops commands, and finally closes the project
        /// through HostApplication. The null check makes repeated calls harmless once the pointer
        /// is cleared.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (nativeWrapper != null)
            {
                var enumerator = ReferenceProjects.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        foreach (var entry in enumerator.Current.ValueContainer)
                        {
                            if (entry.Value is IDisposable disposable)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                // Reads the field directly so a project that never used ValueContainer does not
                // allocate an empty dictionary here.
                var ownValues = this.valueContainer;
                if (ownValues != null)
                {
                    foreach (KeyValuePair<string, object> item in ownValues)
                    {
                        if (item.Value is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }
                }
                if (nativeWrapper != null)
                {
                    // Disposes whatever command is on top until Count reaches zero. The loop
                    // relies on disposing the top command shrinking the stack.
                    if (CommandManager.Count > 0)
                    {
                        ICommand last;
                        do
                        {
                            last = CommandManager.Last;
                            last?.Dispose();
                        }
                        while (CommandManager.Count > 0);
                    }
                    // The host is told to close the project while the native pointer is still
                    // valid. The pointer is cleared right after.
                    HostApplication.CloseProject(this);
                    nativeWrapper = null;
                }
            }
        }

        public IList<IProject> ReferenceProjects => _referenceProjects;

        public IProject ParentProject => _parentProject;

        /// <summary>
        /// Only a project without a parent accepts references, so calling this on a child does
        /// nothing. The argument is cast to Project, and its native handle is registered with the
        /// native reference list.
        /// </summary>
        public unsafe void AddReference(IProject project)
        {
            if (_parentProject == null)
            {
                _referenceProjects.Add(project);
                ((Project)project)._parentProject = this;
                this.nativeWrapper->AddReference((BravaZa.GeoCAD.Project*)project.Handle.ToPointer());
            }
        }

        /// <summary>
        /// Creates the dictionary on first access, so callers never see null.
        /// </summary>
        public Dictionary<string, object> ValueContainer
        {
            get
            {
                if (valueContainer == null)
                {
                    valueContainer = new Dictionary<string, object>();
                }
                return valueContainer;
            }
        }

        public virtual ProjectType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// The getter returns a new object over the native field. The setter copies the vertex
        /// value out of the argument's handle into the native field.
        /// </summary>
        public virtual unsafe IVertex2D BlockRef
        {
            get => new Internals.Vertex2D(&(*nativeWrapper).blockRef);
            set => (*nativeWrapper).blockRef = *(Types.Vertex2D*)value.VertexHandle.ToPointer();
        }

        public unsafe int LineTypeCount => (int)(*nativeWrapper).lineTypes.Size();

        /// <summary>
        /// The index is given to LineType as a short identifier and to the native vector as an
        /// unsigned position. For example, index 3 becomes identifier 3 and slot 3.
        /// </summary>
        public unsafe ILineType GetLineType(int index)
        {
            var lineTypes = &(*nativeWrapper).lineTypes;
            return new LineType((short)index, (*lineTypes)[(uint)index]);
        }

        public unsafe int GetLineTypeCount() => (int)(*nativeWrapper).lineTypes.Size();

        /// <summary>
        /// Falls back to the first native line type when none has been assigned, so at least one
        /// line type must exist.
        /// </summary>
        public ILineType ActiveLineType
        {
            get
            {
                return _activeLineType ?? GetLineType(0);
            }
            set
            {
                _activeLineType = value;
            }
        }

        public virtual unsafe void RemoveRange(int start, int count)
        {
            nativeWrapper->RemoveRange(start, count);
        }

        /// <summary>
        /// Removes count items counting from position 0.
        /// </summary>
        public virtual void RemoveRange(int count)
        {
            RemoveRange(0, count);
        }

        /// <summary>
        /// Custom accessors keep the delegate in _ActiveLayerChanged, which the ActiveLayer setter
        /// invokes.
        /// </summary>
        public virtual event ActiveLayerChangedEventHandle ActiveLayerChanged
        {
            add
            {
                _ActiveLayerChanged = (ActiveLayerChangedEventHandle)Delegate.Combine(_ActiveLayerChanged, value);
            }
            remove
            {
                _ActiveLayerChanged = (ActiveLayerChangedEventHandle)Delegate.Remove(_ActiveLayerChanged, value);
            }
        }

        public virtual IFilterGeometry GeometryFilter => filterGeometry;

        /// <summary>
        /// Exposes the raw native pointer. Other projects use it, for example AddReference, Combine
        /// and Clone, to reach this project's native data.
        /// </summary>
        public unsafe IntPtr Handle => new IntPtr((void*)nativeWrapper);

        /// <summary>
        /// The getter copies the native ANSI string into a managed string. The setter hands the
        /// native side a newly allocated ANSI copy of the value.
        /// </summary>
        public unsafe string FileName
        {
            get
            {
                return Marshal.PtrToStringAnsi(new IntPtr(nativeWrapper->FileName()));
            }
            set
            {
                nativeWrapper->FileName(Marshal.StringToHGlobalAnsi(value).ToPointer());
            }
        }

        public unsafe string LastPointNo
        {
            get => Marshal.PtrToStringAnsi(new IntPtr(nativeWrapper->LastPointNo()));
            set => nativeWrapper->LastPointNo(Marshal.StringToHGlobalAnsi(value).ToPointer());
        }

        public unsafe string LastPolygonText
        {
            get => Marshal.PtrToStringAnsi(new IntPtr(nativeWrapper->LastPolygonText()));
            set => nativeWrapper->LastPolygonText(Marshal.StringToHGlobalAnsi(value).ToPointer());
        }

        public virtual LayerSortOrder LayerSortOrder
        {
            get
            {
                return _layerSortOrder;
            }
            set
            {
                _layerSortOrder = value;
            }
        }

        /// <summary>
        /// Builds the caption from three parts: a "( &amp; ) " prefix when the native Active flag
        /// is not 1, the file name or a fixed placeholder when the name is blank, and a trailing "
        /// *" when the native project reports changes. For example, an inactive, changed project
        /// named plan.gcd gives "( &amp; ) plan.gcd *".
        /// </summary>
        public unsafe string Title
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                if (nativeWrapper->Active != 1)
                {
                    stringBuilder.Append("( & ) ");
                }
                string fileName = FileName;
                stringBuilder.Append(!string.IsNullOrWhiteSpace(fileName) ? fileName : "Yeni Proje");
                if (nativeWrapper->Changed())
                {
                    stringBuilder.Append(" *");
                }
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Each read builds a new list object over the native selection, with items produced by the
        /// default object factory.
        /// </summary>
        public unsafe INativeList<IPolygon3D> SelectedPolygons => new Geometries<IPolygon3D>(&(*nativeWrapper).selected, (IObjectFactory<IPolygon3D>)ObjectFactory.Default);

        /// <summary>
        /// Reads the private native pointer from the Graphics instance through the reflected field
        /// and passes it to native printing.
        /// </summary>
        public unsafe void Print(Graphics target)
        {
            nativeWrapper->Print(((IntPtr)nativeGraphics.GetValue(target)).ToPointer());
        }

        public void Remove(IDrawControl drawControl)
        {
            _DrawControls.Remove(drawControl);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Remove(ILayer item)
        {
            // Looks up the layer in the native list by its native pointer.
            return nativeWrapper->Remove((BravaZa.GeoCAD.Layer*)item.Handle.ToPointer());
        }

        /// <summary>
        /// Once the command is removed, the next command on the stack takes over: its cursor is
        /// applied, it redraws, the active control refreshes and its message is posted to the main
        /// form. With an empty stack, a fixed status text and the default cursor are restored. The
        /// new top command must derive from AbstractCommand, and ActiveControl must be set.
        /// </summary>
        public virtual void Remove(ICommand command)
        {
            CommandManager.Remove(command);
            if (CommandManager.Count != 0)
            {
                var last = CommandManager.Last;
                UpdateCursor(last.Cursor);
                ((Commands.AbstractCommand)last).OnDraw();
                ActiveControl.UpdateDraw();
                HostApplication.MainForm.PostMessage(last.Message);
            }
            else
            {
                HostApplication.MainForm.PostMessage("GeoCAD");
                UpdateCursor(CommandCursor.Default);
            }
        }

        public unsafe void Remove<T>(INativeList<T> list) where T : IGeometry
        {
            nativeWrapper->Remove((BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer());
        }

        public IList<IGDIRenderer> Renderers => _Renderers;

        public IHistoryManager HistoryManager => _HistoryManager;

        public virtual ICommandManager CommandManager => _CommandManager;

        public unsafe bool WebMapActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->WebMapActive == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->WebMapActive = value ? 1 : 0;
            }
        }

        /// <summary>
        /// The getter casts the raw native field. The setter goes through the native SetWebMapType
        /// call instead of writing the field directly.
        /// </summary>
        public unsafe Types.WebMapType WebMapType
        {
            get
            {
                return (Types.WebMapType)nativeWrapper->WebMapType;
            }
            set
            {
                nativeWrapper->SetWebMapType(value);
            }
        }

        public virtual Type LastCommand
        {
            get
            {
                return _lastCommand;
            }
            set
            {
                _lastCommand = value;
            }
        }

        public virtual BarButtonItem LastCommandButton
        {
            get
            {
                return _lastCommandButton;
            }
            set
            {
                _lastCommandButton = value;
            }
        }

        /// <summary>
        /// The getter builds a new Layer over the native active layer on every read. The setter
        /// ignores null and ignores the layer that is already active, comparing native pointers.
        /// Otherwise it switches the native active layer and raises ActiveLayerChanged with the
        /// previous and new layers.
        /// </summary>
        public unsafe ILayer ActiveLayer
        {
            get
            {
                return new Layer(nativeWrapper->activeLayer);
            }
            set
            {
                if (value != null)
                {
                    BravaZa.GeoCAD.Layer* previous = nativeWrapper->activeLayer;
                    if (value.Handle.ToPointer() != previous)
                    {
                        nativeWrapper->ActiveLayer((BravaZa.GeoCAD.Layer*)value.Handle.ToPointer());
                        _ActiveLayerChanged?.Invoke(new Layer(previous), value);
                    }
                }
            }
        }

        /// <summary>
        /// A null native pointer maps to a null IRaster, and assigning null clears the native
        /// active raster.
        /// </summary>
        public unsafe IRaster ActiveRaster
        {
            get => nativeWrapper->activeRaster != null ? new Raster(nativeWrapper->activeRaster) : null;
            set
            {
                nativeWrapper->activeRaster = ((value != null) ? ((BravaZa.GeoCAD.Raster*)value.Handle.ToPointer()) : null);
            }
        }

        public virtual IDrawControl ActiveControl
        {
            get
            {
                return _activeControl;
            }
            set
            {
                _activeControl = value;
            }
        }

        public virtual unsafe IGDIRenderer ActiveRenderer
        {
            get
            {
                return _activeRenderer;
            }
            set
            {
                _activeRenderer = value;
                // The engine measures snap tolerances and draws through the active renderer.
                nativeWrapper->Renderer = value != null ? (BravaZa.GeoCAD.GdiplusRenderer*)value.Handle.ToPointer() : null;
            }
        }

        public virtual unsafe byte BackgroundColor
        {
            get
            {
                // Like the setter: the renderer's colour, or the project's own without a renderer.
                return nativeWrapper->Renderer != null ? nativeWrapper->Renderer->configs._Myfirst->Default : nativeWrapper->showConfigs._Myfirst->Default;
            }
            set
            {
                if (nativeWrapper->Renderer != null)
                {
                    nativeWrapper->Renderer->configs._Myfirst->Default = value;
                }
                else
                {
                    nativeWrapper->showConfigs._Myfirst->Default = value;
                }
            }
        }

        /// <summary>
        /// The native field is wider than a byte, so the getter truncates it to a byte.
        /// </summary>
        public virtual unsafe byte SelectColor
        {
            get
            {
                return (byte)nativeWrapper->selectColor;
            }
            set
            {
                nativeWrapper->selectColor = value;
            }
        }

        public IRasterList Rasters => _rasters;

        /// <summary>
        /// The setter copies the coordinates into the existing object, so references already handed
        /// out by the getter see the new position.
        /// </summary>
        public IVertex3D LastPosition
        {
            get
            {
                return _lastPosition;
            }
            set
            {
                _lastPosition.set(value);
            }
        }

        public unsafe IDatum Datum
        {
            get => new Datum(&(*nativeWrapper).datum);
            set
            {
                // A new datum replaces an assigned CRS: the project's CRS follows the datum again.
                (*nativeWrapper).datum = *(BravaZa.GeoCAD.Datum*)value.Handle.ToPointer();
                // The native CRS object is deleted before the pointer is cleared, so it is not
                // referenced after deletion.
                CrsResolution.Delete(nativeWrapper->crs);
                nativeWrapper->crs = null;
            }
        }

        public IVertex2D DeltaForGoogleMaps
        {
            get => _deltaForGoogleMaps;
            set => _deltaForGoogleMaps.set(value);
        }

        /// <summary>
        /// The setter writes the native field directly. _mousePosition, built over that field's
        /// address, is not replaced.
        /// </summary>
        public unsafe IVertex3D MousePosition
        {
            get
            {
                return _mousePosition;
            }
            set
            {
                (*nativeWrapper).mousePosition = *(Types.Vertex3D*)value.VertexHandle.ToPointer();
            }
        }

        /// <summary>
        /// Tests snapping at the stored native mouse position instead of a caller-supplied vertex.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool CheckSnap()
        {
            return nativeWrapper->CheckSnap(&(*nativeWrapper).mousePosition);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckSnap(IVertex3D vertex)
        {
            return nativeWrapper->CheckSnap((Types.Vertex3D*)vertex.VertexHandle.ToPointer());
        }

        /// <summary>
        /// Both strings are copied to unmanaged ANSI memory for the native call and freed
        /// afterwards. An empty or null folder name is passed as a null pointer and is not freed.
        /// The two offset values are forwarded in the order given.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ExportToKML(string fileName, [MarshalAs(UnmanagedType.U1)] bool ZByObject, byte ShowZStyle, [MarshalAs(UnmanagedType.U1)] bool CheckZeroZ, [MarshalAs(UnmanagedType.U1)] bool ByLayer, double FixedZ, string FolderName, double YOteleme, double XOteleme, [MarshalAs(UnmanagedType.U1)] bool FillPolygon)
        {
            IntPtr fileNamePointer = Marshal.StringToHGlobalAnsi(fileName);
            IntPtr folderNamePointer = ((!string.IsNullOrEmpty(FolderName)) ? Marshal.StringToHGlobalAnsi(FolderName) : IntPtr.Zero);
            bool result = nativeWrapper->ExportToKML((sbyte*)fileNamePointer.ToPointer(), ZByObject, ShowZStyle, CheckZeroZ, ByLayer, FixedZ, (sbyte*)folderNamePointer.ToPointer(), YOteleme, XOteleme, FillPolygon);
            Marshal.FreeHGlobal(fileNamePointer);
            if (folderNamePointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(folderNamePointer);
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckSteepMode(IVertex2D first, IVertex2D last)
        {
            // Calls a static native routine, so no project state takes part in the test.
            return BravaZa.GeoCAD.Project.CheckSteepMode((Types.Vertex2D*)first.VertexHandle.ToPointer(), (Types.Vertex2D*)last.VertexHandle.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PointInPolygon(INativeList<IPolygon3D> list, IVertex2D vertex, Types.FindOption findOption)
        {
            return nativeWrapper->PointInPolygon((BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)vertex.VertexHandle.ToPointer(), findOption);
        }

        public unsafe IPolygon3D PointInPolygon(IVertex2D vertex)
        {
            // Uses the default FindOption value and wraps a non-null native result in a new
            // Polygon3D.
            BravaZa.GeoCAD.Polygon3D* wrapper = nativeWrapper->PointInPolygon((Types.Vertex2D*)vertex.VertexHandle.ToPointer(), default(Types.FindOption));
            return (wrapper != null) ? new Polygon3D(wrapper) : null;
        }

        public unsafe IPolygon3D FindPolygonFromLines(IVertex2D vertex)
        {
            BravaZa.GeoCAD.Polygon3D* wrapper = nativeWrapper->FindPolygonFromLines((Types.Vertex2D*)vertex.VertexHandle.ToPointer());
            return (wrapper != null) ? new Polygon3D(wrapper) : null;
        }

        public unsafe IPolygon3D FindNearestOuterPolygonFromLines(IVertex2D vertex)
        {
            // A null vertex returns null without calling into the native side.
            if (vertex == null)
            {
                return null;
            }
            BravaZa.GeoCAD.Polygon3D* wrapper = nativeWrapper->FindNearestOuterPolygonFromLines((Types.Vertex2D*)vertex.VertexHandle.ToPointer());
            return (wrapper != null) ? new Polygon3D(wrapper) : null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PointOnPolygon(INativeList<IPolygon3D> list, IVertex2D vertex, double tolerance, Types.FindOption findOption)
        {
            return nativeWrapper->PointOnPolygon((BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)vertex.VertexHandle.ToPointer(), tolerance, findOption);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool GetGeometriesByCoordOn(INativeList<IGeometry> list, IVertex2D vertex, [MarshalAs(UnmanagedType.U1)] bool firstBreak, double tolerance, ICommand command)
        {
            // A null command is passed to the native side as a null pointer.
            return nativeWrapper->GetGeometriesByCoordOn((Types.Vertex2D*)vertex.VertexHandle.ToPointer(), (BravaZa.GeoCAD.Geometries*)list.Handle.ToPointer(), firstBreak, tolerance, (Types.Command*)((command != null) ? command.Handle.ToPointer() : null));
        }

        /// <summary>
        /// Returns as soon as the command is constructed. The selection result arrives later
        /// through the selected or cancelled callback.
        /// </summary>
        public void SelectPolygonWithClick(Action<INativeList<IPolygon3D>> selected, Action cancelled, [MarshalAs(UnmanagedType.U1)] bool firstBreak)
        {
            // The command adds itself to the stack (AddToCommandList).
            new Commands.SelectPolygonCommand(this, selected, cancelled, firstBreak);
        }

        public unsafe int GetObjectCount(Types.ObjectType type)
        {
            return nativeWrapper->GetObjectCount(type);
        }

        public unsafe int GetTotalObjectCount()
        {
            return nativeWrapper->CountAll();
        }

        /// <summary>
        /// HostApplication gets the event first, and a true result means it consumed the event.
        /// Otherwise auto-snap runs before the top command's MouseMove handler.
        /// </summary>
        public void MouseMove(MouseEventArgs e)
        {
            if (!HostApplication.MouseMove(e))
            {
                AutoSnap();
                if (CommandManager.Count != 0)
                {
                    CommandManager.Last.MouseMove(e);
                }
            }
        }

        /// <summary>
        /// HostApplication gets the event first. Then the manager is asked for the last command
        /// with regard to the DontCatchMouseEvents flag. If there is none, a left click re-creates
        /// LastCommand through reflection with (this, LastCommandButton), so that type needs a
        /// matching public constructor. The button is shown as pressed before the instance is
        /// created.
        /// </summary>
        public void MouseDown(MouseEventArgs e)
        {
            if (!HostApplication.MouseDown(e))
            {
                ICommand lastCommand = CommandManager.GetLastCommand(CommandFlags.DontCatchMouseEvents);
                if (lastCommand != null)
                {
                    lastCommand.MouseDown(e);
                }
                else if (LastCommand != null && e.Button == MouseButtons.Left)
                {
                    object[] args = new object[] { this, LastCommandButton };
                    if (LastCommandButton != null)
                    {
                        LastCommandButton.Down = true;
                    }
                    Activator.CreateInstance(LastCommand, args);
                }
            }
        }

        /// <summary>
        /// Unlike MouseDown, this delivers to the top command directly, without the
        /// DontCatchMouseEvents lookup.
        /// </summary>
        public void MouseUp(MouseEventArgs e)
        {
            if (!HostApplication.MouseUp(e) && CommandManager.Count != 0)
            {
                CommandManager.Last.MouseUp(e);
            }
        }

        /// <summary>
        /// Keyboard events go to the command that the manager returns for the
        /// DontCatchKeyboardEvents flag, if there is one.
        /// </summary>
        public void KeyDown(KeyEventArgs e)
        {
            if (!HostApplication.KeyDown(e))
            {
                ICommand lastCommand = CommandManager.GetLastCommand(CommandFlags.DontCatchKeyboardEvents);
                if (lastCommand != null)
                {
                    lastCommand.KeyDown(e);
                }
            }
        }

        public void KeyUp(KeyEventArgs e)
        {
            if (!HostApplication.KeyUp(e))
            {
                ICommand lastCommand = CommandManager.GetLastCommand(CommandFlags.DontCatchKeyboardEvents);
                if (lastCommand != null)
                {
                    lastCommand.KeyUp(e);
                }
            }
        }

        public unsafe void UpdateAllContext(ILayer layer)
        {
            nativeWrapper->UpdateAllContext((BravaZa.GeoCAD.Layer*)layer.Handle.ToPointer());
        }

        /// <summary>
        /// Converts the managed request value to the native request type.
        /// </summary>
        public unsafe void Draw(Types.DrawRequest request)
        {
            nativeWrapper->Draw((DrawRequestType)request);
        }

        public unsafe void Draw()
        {
            nativeWrapper->Draw();
        }

        /// <summary>
        /// This method and SnapTolerance, PixelToDistance and DistanceToPixel all dereference the
        /// native renderer, so ActiveRenderer must be set before any of them is called.
        /// </summary>
        public unsafe void CancelDraw()
        {
            nativeWrapper->Renderer->CancelDraw();
        }

        public unsafe double SnapTolerance()
        {
            return nativeWrapper->Renderer->CalcSnapTolerance();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ZInterpolation(IVertex3D vertex)
        {
            return nativeWrapper->ZInterpolation((Types.Vertex3D*)vertex.VertexHandle.ToPointer());
        }

        public virtual unsafe void ZInterpolationObjects(INativeList<IGeometry> GeomList)
        {
            nativeWrapper->ZInterpolationObjects((BravaZa.GeoCAD.Geometries*)GeomList.Handle.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool TryAssignZFromTriangles(IVertex3D vertex)
        {
            return nativeWrapper->TryAssignZFromTriangles((Types.Vertex3D*)vertex.VertexHandle.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ZInterpolationCurves(IVertex3D vertex)
        {
            return nativeWrapper->ZInterpolationCurve((Types.Vertex3D*)vertex.VertexHandle.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool TryAssignZFromNearestPoints(IVertex3D vertex)
        {
            // Forwards the vertex with the fixed arguments 4 and 2.0.
            return nativeWrapper->TryAssignZFromNearestPoints((Types.Vertex3D*)vertex.VertexHandle.ToPointer(), 4u, 2.0);
        }

        public virtual bool SteepMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _steepMode;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _steepMode = value;
            }
        }

        public virtual bool CopyMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _copyMode;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _copyMode = value;
            }
        }

        public virtual bool NullProject
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _nullProject;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _nullProject = value;
            }
        }

        /// <summary>
        /// The getter builds a new SnapSetting over the native snap settings on each read. The
        /// setter stores the flags from Save() in the native settings, then lets the top command
        /// refresh its snap cursor.
        /// </summary>
        public unsafe ISnapSetting Snap
        {
            get => new SnapSetting(&(*nativeWrapper).snapSetting, this);
            set
            {
                (*nativeWrapper).snapSetting.Flags = value.Save();
                SnapChanged();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        /// <summary>
        /// Number of layers in the native project, the same count that the indexer, CopyTo and
        /// PopBack use.
        /// </summary>
        public unsafe int Count => nativeWrapper->Count();

        public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public virtual unsafe void Add(IRaster raster)
        {
            nativeWrapper->Add((BravaZa.GeoCAD.Raster*)raster.Handle.ToPointer());
        }

        public void Add(IDrawControl drawControl)
        {
            _DrawControls.Add(drawControl);
        }

        public unsafe void Add(ILineType lineType)
        {
            (*nativeWrapper).lineTypes.PushBack(((LineType)lineType).nativeWrapper);
        }

        /// <summary>
        /// Skips a layer that is already in the project, so a layer is never added twice.
        /// </summary>
        public unsafe void Add(ILayer item)
        {
            if (!Contains(item))
            {
                nativeWrapper->Add((BravaZa.GeoCAD.Layer*)item.Handle.ToPointer());
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Contains(ILayer item)
        {
            // A null item returns false without calling into the native side.
            return item != null && nativeWrapper->Contains((BravaZa.GeoCAD.Layer*)item.Handle.ToPointer());
        }

        /// <summary>
        /// Fills the array from arrayIndex, re-reading Count on each pass. For example, with three
        /// layers and arrayIndex 2, it writes array[2], array[3] and array[4].
        /// </summary>
        public unsafe void CopyTo(ILayer[] array, int arrayIndex)
        {
            int index = 0;
            if (0 < Count)
            {
                do
                {
                    array[index + arrayIndex] = new Layer(*(*nativeWrapper)[index]);
                    index++;
                }
                while (index < Count);
            }
        }

        public unsafe int IndexOf(ILayer item)
        {
            return nativeWrapper->IndexOf((BravaZa.GeoCAD.Layer*)item.Handle.ToPointer());
        }

        public unsafe void Insert(int index, ILayer item)
        {
            nativeWrapper->Insert((uint)index, (BravaZa.GeoCAD.Layer*)item.Handle.ToPointer());
        }

        public virtual unsafe void RemoveAt(int index)
        {
            nativeWrapper->RemoveAt(index);
        }

        /// <summary>
        /// The getter builds a new Layer over the native slot's pointer. The setter overwrites that
        /// slot with the value's native pointer.
        /// </summary>
        public unsafe ILayer this[int index]
        {
            get
            {
                return new Layer(*(*nativeWrapper)[index]);
            }
            set
            {
                *(*nativeWrapper)[index] = (BravaZa.GeoCAD.Layer*)value.Handle.ToPointer();
            }
        }

        public unsafe INativeList<T> CreateList<T>() where T : IGeometry
        {
            // Creates a new native geometry list through the static factory and wraps it with the
            // default object factory.
            return new Geometries<T>(BravaZa.GeoCAD.Project.CreateGeomList(), (IObjectFactory<T>)(object)ObjectFactory.Default);
        }

        /// <summary>
        /// Assigning the current cursor does nothing. A different cursor is stored and pushed to
        /// every registered draw control.
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                return _Cursor;
            }
            set
            {
                if (value != _Cursor)
                {
                    _Cursor = value;
                    var enumerator = _DrawControls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            enumerator.Current.Cursor = value;
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the cursor only when the top command's cursor includes the Snap flag.
        /// </summary>
        public void SnapChanged()
        {
            if (CommandManager.Count != 0)
            {
                var last = CommandManager.Last;
                if (last.Cursor.HasFlag(CommandCursor.Snap))
                {
                    UpdateCursor(last.Cursor);
                }
            }
        }

        /// <summary>
        /// Returns null on an empty project. Otherwise the Layer object is built before the native
        /// slot is removed. For example, with 5 layers, slot 4 is wrapped and then removed.
        /// </summary>
        public unsafe ILayer PopBack()
        {
            int last = nativeWrapper->Count() - 1;
            if (last == -1)
            {
                return null;
            }
            Layer result = new Layer(*(*nativeWrapper)[last]);
            nativeWrapper->RemoveAt(last);
            return result;
        }

        /// <summary>
        /// A non-null native result is wrapped with initReference true, so its reference projects
        /// get wrapped too.
        /// </summary>
        public unsafe IProject CropByRing(ILinearRing ring)
        {
            BravaZa.GeoCAD.Project* wrapper = nativeWrapper->CropByRing((Types.LinearRing*)ring.ArrayHandle.ToPointer());
            return (wrapper == null) ? null : new Project(wrapper, true);
        }

        public unsafe IProject CropByRingTemplate(ILinearRing ring, IPolygon3D Block, INativeList<IPolygon3D> AllBlocks)
        {
            BravaZa.GeoCAD.Project* wrapper = nativeWrapper->CropByRingTemplate((Types.LinearRing*)ring.ArrayHandle.ToPointer(), (BravaZa.GeoCAD.Polygon3D*)Block.Handle.ToPointer(), (BravaZa.GeoCAD.Geometries*)AllBlocks.Handle.ToPointer());
            return (wrapper == null) ? null : new Project(wrapper, true);
        }

        public unsafe void MoveProject(double deltaY, double deltaX, [MarshalAs(UnmanagedType.U1)] bool update)
        {
            // Native order is Y offset first, then X.
            nativeWrapper->MoveProject(deltaY, deltaX, update);
        }

        public void MoveProject(IVertex2D delta, [MarshalAs(UnmanagedType.U1)] bool update)
        {
            // Unpacks the vertex into the Y-then-X order of the overload above.
            MoveProject(delta.Y, delta.X, update);
        }

        public unsafe void ScaleProject(IVertex2D @ref, double scale, [MarshalAs(UnmanagedType.U1)] bool update)
        {
            nativeWrapper->ScaleProject((Types.Vertex2D*)@ref.VertexHandle.ToPointer(), scale, update);
        }

        public unsafe void RotateProject(IVertex2D @ref, double angle, [MarshalAs(UnmanagedType.U1)] bool update)
        {
            nativeWrapper->RotateProject((Types.Vertex2D*)@ref.VertexHandle.ToPointer(), angle, update);
        }

        public unsafe void Combine(IProject other, [MarshalAs(UnmanagedType.U1)] bool lineTypes)
        {
            nativeWrapper->CombineProject((BravaZa.GeoCAD.Project*)other.Handle.ToPointer(), lineTypes);
        }

        public unsafe bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return nativeWrapper->Visible == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                nativeWrapper->Visible = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Reads and writes a double at a fixed byte offset inside the native project, so it
        /// depends on the native layout matching that offset.
        /// </summary>
        public unsafe double Scale
        {
            get
            {
                return *(double*)((IntPtr)nativeWrapper + 280);
            }
            set
            {
                *(double*)((IntPtr)nativeWrapper + 280) = value;
            }
        }

        public unsafe IProject Clone()
        {
            // Allocates the native project block from the engine's allocator, which frees every
            // project. The block is freed here only when the clone call throws before the flag is
            // set; on success the native project built in it is handed to the new wrapper.
            BravaZa.GeoCAD.Project* block = (BravaZa.GeoCAD.Project*)Module1.@new((uint)sizeof(BravaZa.GeoCAD.Project));
            bool cloned = false;
            BravaZa.GeoCAD.Project* wrapper;
            try
            {
                if (block != null)
                {
                    wrapper = block->Clone(nativeWrapper);
                    cloned = true;
                }
                else
                {
                    wrapper = null;
                    cloned = true;
                }
            }
            finally
            {
                if (!cloned)
                {
                    Module1.delete(block, (uint)sizeof(BravaZa.GeoCAD.Project));
                }
            }
            // The result is wrapped with initReference true, so the clone's reference projects are
            // wrapped as children.
            return new Project(wrapper, true);
        }

        public unsafe double PixelToDistance(int pixel)
        {
            return nativeWrapper->Renderer->PixelToDistance(pixel);
        }

        public virtual unsafe int DistanceToPixel(double distance)
        {
            return nativeWrapper->Renderer->DistanceToPixel(distance);
        }

        public unsafe void AutoSnap()
        {
            var layers = &(*nativeWrapper).layers;
            // An empty project is detected from the native layer vector's begin and end pointers,
            // and in that case snapping is skipped.
            bool hasLayers = layers->_Myfirst != layers->_Mylast;
            // Redraws only when auto-snap found a snap point among the project's layers.
            if (hasLayers && Snap.Auto && nativeWrapper->Snap(&nativeWrapper->Renderer->extent, SnapTolerance()))
            {
                ActiveControl.UpdateDraw();
            }
        }

        public unsafe IRaster CreateRaster([MarshalAs(UnmanagedType.U1)] bool addToList)
        {
            // addToList is forwarded to the native side. A null native result gives a null
            // IRaster.
            BravaZa.GeoCAD.Raster* wrapper = nativeWrapper->CreateRaster(addToList);
            return (wrapper == null) ? null : new Raster(wrapper);
        }

        public virtual unsafe void ReIndex()
        {
            nativeWrapper->ReIndexGeometries();
        }

        public unsafe bool Changed => nativeWrapper->Changed();

        public SelectionParameter SelectionParameter => _selectionParameter;

        public unsafe uint RemoveLineType(uint index)
        {
            return nativeWrapper->RemoveLineType(index);
        }

        public unsafe uint GetMaxUsedLineTypeIndex()
        {
            return nativeWrapper->MaxUsedLineTypeIndexAmongAllGeometries();
        }

        public virtual ProjectState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        public unsafe int GetBlockGeometryDefCount()
        {
            var definitions = &(*nativeWrapper).blockGeometryDefinitions;
            // The definition count is the distance between the native vector's end and begin
            // pointers.
            return (int)(definitions->_Mylast - definitions->_Myfirst);
        }

        public unsafe int RemoveUnusedBlockDefinition()
        {
            return nativeWrapper->RemoveUnusedBlockDefinition();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool QueryBelongToProject(IGeometry geometry)
        {
            return nativeWrapper->QueryBelongToProject((SpatialLite.Object*)geometry.Handle.ToPointer());
        }

        /// <summary>
        /// Copies each native font family name into a new managed array. With no families it
        /// returns an empty array.
        /// </summary>
        public unsafe string[] FontFamilies
        {
            get
            {
                var fontFamilies = &(*nativeWrapper).fontFamilies;
                uint count = (uint)(fontFamilies->_Mylast - fontFamilies->_Myfirst);
                string[] names = new string[count];
                uint index = 0u;
                if (0u < count)
                {
                    do
                    {
                        names[index] = Marshal.PtrToStringAnsi(new IntPtr((fontFamilies->_Myfirst + index)->GetChars()));
                        index++;
                    }
                    while (index < count);
                }
                return names;
            }
        }

        /// <summary>
        /// Native and managed resources are released only when called with disposing set to true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Enumerates the native line types by index, building a LineType for each with its
        /// position as the short identifier.
        /// </summary>
        internal struct LTEnumerator : IEnumerator<ILineType>, IEnumerator
        {
            internal unsafe LTEnumerator(BravaZa.GeoCAD.Project* project)
            {
                nativeWrapper = project;
                index = 0u;
                current = null;
            }

            public ILineType Current => current;

            [return: MarshalAs(UnmanagedType.U1)]
            public unsafe bool MoveNext()
            {
                // Once the index reaches the native size, enumeration ends through MoveNextRare.
                if (index >= nativeWrapper->lineTypes.Size())
                {
                    return MoveNextRare();
                }
                current = new LineType((short)index, nativeWrapper->lineTypes[index]);
                index++;
                return true;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            private unsafe bool MoveNextRare()
            {
                // Parks the index one past the size so later MoveNext calls keep returning false
                // until Reset.
                index = nativeWrapper->lineTypes.Size() + 1;
                current = null;
                return false;
            }

            object IEnumerator.Current => current;

            /// <summary>
            /// Restarts from the first line type and clears Current.
            /// </summary>
            void IEnumerator.Reset()
            {
                index = 0u;
                current = null;
            }

            public void Dispose()
            {
            }

            private unsafe BravaZa.GeoCAD.Project* nativeWrapper;

            private uint index;

            private ILineType current;
        }

    }
}
