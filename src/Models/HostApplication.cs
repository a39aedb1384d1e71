/*
 * Acts as the process-wide static hub between the managed interface and the native module, holding
 * the open projects, the active project, the command manager and shared settings. The static
 * constructor runs before any member is used; it fills the recent-project list from a data file,
 * builds a fixed number format and creates the command manager. A project is added by
 * CreateProject, made current through ActiveProject, which copies it into a native slot and raises
 * ActiveProjectChanged, and removed by CloseProject, which opens a fresh project when the last one
 * closes outside shutdown. Mouse and key input is handed to the newest command. Nested static
 * classes keep copy, transform and print references and the cursors loaded from embedded
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Text;
using DevExpress.XtraBars;
using System.Collections;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Commands;

namespace BravaZa.GeoCAD.Models
{
    public static partial class HostApplication
    {
        /// <summary>
        /// Created once in the static constructor and never replaced; the input forwarders below
        /// read its Count and Last on every event.
        /// </summary>
        internal static readonly ICommandManager _CommandManager;
        /// <summary>
        /// Holds every project made by CreateProject until CloseProject removes it. GetProject
        /// searches it, and Projects returns this same list, not a copy.
        /// </summary>
        internal static readonly List<IProject> projectList;
        internal static IMainForm mainForm;
        /// <summary>
        /// Backing field for ActiveProject. Assign through the property so that the native slot and
        /// ActiveProjectChanged stay in step with it.
        /// </summary>
        internal static IProject _ActiveProject;
        internal static Action onConfigChanged;
        internal static Action<IProject> onCreateProject;
        internal static ActiveProjectChangedEventHandler activeProjectChanged;
        internal static readonly NumberFormatInfo NumberFormat;
        internal static DefaultLayers defaultLayers;
        static ExecuteSingleGeometryInspector singleGeometryInspectorExecutor;
        static ApplicationState applicationState;

        /// <summary>
        /// Filled once at startup, one entry per line of the data file, blank lines included.
        /// Nothing in this class writes the file back.
        /// </summary>
        public static readonly List<string> RecentProjects;

        /// <summary>
        /// Maps a native project pointer to its managed wrapper by comparing handles one by one. It
        /// returns null for a pointer whose wrapper is not in projectList, for example one already
        /// closed.
        /// </summary>
        internal static unsafe IProject GetProject(BravaZa.GeoCAD.Project* nProject)
        {
            foreach (IProject p in projectList)
            {
                if (p.Handle.ToPointer() == nProject)
                {
                    return p;
                }
            }
            return null;
        }

        static unsafe HostApplication()
        {
            *(int*)NativeModule.FirstHookSlot = NativeModule.FirstHook;
            *(int*)NativeModule.SecondHookSlot = NativeModule.SecondHook;
            projectList = new List<IProject>();
            RecentProjects = new List<string>();
            // The path is relative, so it resolves against the current working directory.
            // DefaultLayers resolves against the assembly's folder.
            string recentProjects = Path.Combine("Data", "RecentProjects.dat");
            if (File.Exists(recentProjects))
            {
                string[] lines = File.ReadAllLines(recentProjects);
                RecentProjects.AddRange(lines);
            }


            applicationState = ApplicationState.Idle;
            // The invariant culture's NumberFormatInfo is read-only, so it is cloned to get an
            // instance whose separators can be set.
            NumberFormat = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();

            NumberFormat.NumberDecimalSeparator = ".";
            NumberFormat.NumberGroupSeparator = ",";

            _CommandManager = new BravaZa.GeoCAD.Commands.CommandManager();
        }

        /// <summary>
        /// Builds a fixed-point format from the precision. For example, prec 3 gives "{0:F3}", and
        /// 2.5 formats as "2.500" with a dot separator, whatever the user's culture.
        /// </summary>
        internal static string Format(double value, int prec)
        {
            StringBuilder builder = new StringBuilder("{0:F");
            builder.Append(prec).Append("}");
            return string.Format(NumberFormat, builder.ToString(), value);
        }

        public static ExecuteSingleGeometryInspector SingleGeometryInspectorExecutor
        {
            get
            {
                return singleGeometryInspectorExecutor;
            }
            set
            {
                singleGeometryInspectorExecutor = value;
            }
        }

        /// <summary>
        /// Reads through the native pointer on every access, so it always reflects the value
        /// currently stored there.
        /// </summary>
        public static unsafe IntPtr ModuleId
        {
            get
            {
                return *(IntPtr*)NativeModule.ModuleHandle;
            }
        }

        /// <summary>
        /// The layers are read once and cached for the life of the process. A later change to the
        /// file is not picked up.
        /// </summary>
        public static DefaultLayers DefaultLayers
        {
            get
            {
                // Loaded lazily on first access. A missing file gives an empty list, which
                // LayerFromCode answers with the active layer.
                if (defaultLayers == null)
                {
                    // The file is looked up beside the executing assembly, not in the working
                    // directory used for the recent-projects file.
                    string loc = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    loc = Path.Combine(loc, "Data", "DefaultLayers.xml");
                    defaultLayers = DefaultLayers.FromFile(loc);
                }

                return defaultLayers;
            }
        }

        /// <summary>
        /// Each read asks the native module again and marshals the pointer as a single-byte ANSI
        /// string. A null pointer yields null instead of an empty string.
        /// </summary>
        public static unsafe string LicenseKey
        {
            get
            {
                sbyte* p = NativeModule.GetLicenseKey();
                if (p == null)
                    return null;
                IntPtr value = new IntPtr(p);
                return Marshal.PtrToStringAnsi(value);
            }
        }

        /// <summary>
        /// Same pattern as LicenseKey, but the native text is read as UTF-16.
        /// </summary>
        public static unsafe string LicenseTitle
        {
            get
            {
                char* p = NativeModule.GetLicenseTitle();
                if (p == null)
                    return null;
                IntPtr value = new IntPtr(p);
                return Marshal.PtrToStringUni(value);
            }
        }

        /// <summary>
        /// U1 marshals the bool as a single byte on the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DownloadLicenseFile()
        {
            return NativeModule.DownloadLicenseFile();
        }

        /// <summary>
        /// Closing stops CloseProject from opening a replacement project when the last one is
        /// closed.
        /// </summary>
        public static ApplicationState State
        {
            get
            {
                return applicationState;
            }
            set
            {
                applicationState = value;
            }
        }

        public static void SaveGlobalConfig()
        {
            NativeModule.SaveGlobalConfig();
        }

        public static void CloseApplication()
        {
            NativeModule.CloseApplication();
        }

        /// <summary>
        /// The helper is constructed only for its side effects and is not kept. It works on
        /// whichever project is active at the time of the call.
        /// </summary>
        public static void CreateRing(Action<ILinearRing> action)
        {
            new Commands.Helper.CreateRing(ActiveProject, action);
        }

        /// <summary>
        /// Backed by a native int. Only the value 1 reads as true, so any other nonzero value
        /// stored natively reads as false. The setter always writes 1 or 0.
        /// </summary>
        public static unsafe bool UsePen
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *NativeModule.UsePenFlag == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int stored;
                if (value)
                {
                    stored = 1;
                }
                else
                {
                    stored = 0;
                }
                *NativeModule.UsePenFlag = stored;
            }
        }

        public static ICommandManager CommandManager
        {
            get
            {
                return _CommandManager;
            }
        }

        /// <summary>
        /// Each input method below passes the event to the newest command only. It returns true
        /// when that command received the event and false when the manager holds no command.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (_CommandManager.Count == 0)
                return false;
            _CommandManager.Last.MouseMove(e);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool MouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (_CommandManager.Count == 0)
                return false;
            _CommandManager.Last.MouseDown(e);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool MouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (_CommandManager.Count == 0)
                return false;
            _CommandManager.Last.MouseUp(e);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool KeyDown(KeyEventArgs e)
        {
            if (_CommandManager.Count == 0)
                return false;
            _CommandManager.Last.KeyDown(e);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool KeyUp(KeyEventArgs e)
        {
            if (_CommandManager.Count == 0)
                return false;
            _CommandManager.Last.KeyUp(e);
            return true;
        }

        /// <summary>
        /// The index is cast from ushort to short, so values above 32767 wrap to negative numbers.
        /// For example, 40000 becomes -25536.
        /// </summary>
        public static ISymbolStyle GetSymbolStyle(byte styleFile, ushort styleIndex)
        {
            return new SymbolStyle(styleFile, (short)styleIndex);
        }

        /// <summary>
        /// The explicit accessors store handlers in the internal field, so ConfigChanged and code
        /// elsewhere in the assembly can invoke them directly.
        /// </summary>
        public static event Action OnConfigChanged
        {
            add
            {
                onConfigChanged = (Action)Delegate.Combine(onConfigChanged, value);
            }
            remove
            {
                onConfigChanged = (Action)Delegate.Remove(onConfigChanged, value);
            }
        }

        /// <summary>
        /// Calls every subscribed handler in the order they subscribed. With none subscribed, it
        /// does nothing.
        /// </summary>
        public static void ConfigChanged()
        {
            if (null != onConfigChanged)
                onConfigChanged();
        }

        /// <summary>
        /// Raised by CreateProject after the new project is already in projectList. It is not
        /// raised for the project that CloseProject asks the main form to create.
        /// </summary>
        public static event Action<IProject> OnCreateProject
        {
            add
            {
                onCreateProject = (Action<IProject>)Delegate.Combine(onCreateProject, value);
            }
            remove
            {
                onCreateProject = (Action<IProject>)Delegate.Remove(onCreateProject, value);
            }
        }

        public static event ActiveProjectChangedEventHandler ActiveProjectChanged
        {
            add
            {
                activeProjectChanged = (ActiveProjectChangedEventHandler)Delegate.Combine(activeProjectChanged, value);
            }
            remove
            {
                activeProjectChanged = (ActiveProjectChangedEventHandler)Delegate.Remove(activeProjectChanged, value);
            }
        }

        /// <summary>
        /// Callers get the live list, so adding or removing through it bypasses CreateProject and
        /// CloseProject and their events.
        /// </summary>
        public static IList<IProject> Projects
        {
            get
            {
                return projectList;
            }
        }

        public static unsafe IProject ActiveProject
        {
            get
            {
                return _ActiveProject;
            }
            set
            {
                IProject oldProject = _ActiveProject;
                _ActiveProject = value;
                // The native slot follows the managed field, null included, so it never keeps a
                // closed project.
                void* p = value != null ? value.Handle.ToPointer() : null;
                *(void**)NativeModule.ActiveProjectSlot = p;
                // Handlers receive the previous project, which may be null, and the new one, which
                // is null when the active project was closed. The event fires even when the same
                // project is assigned again.
                if (null != activeProjectChanged)
                    activeProjectChanged(oldProject, value);
            }
        }

        public static IMainForm MainForm
        {
            get
            {
                return mainForm;
            }
            set
            {
                mainForm = value;
            }
        }

        /// <summary>
        /// The native project is created first. A null pointer returns null and registers nothing.
        /// Otherwise the wrapper is added to projectList before OnCreateProject fires. The new
        /// project is not made active here.
        /// </summary>
        public static unsafe IProject CreateProject()
        {
            BravaZa.GeoCAD.Project* nProject = NativeModule.CreateNativeProject(0);
            if (nProject == null)
                return null;
            IProject p = new Project(nProject, true);
            if (p != null)
            {
                projectList.Add(p);
                if (null != onCreateProject)
                    onCreateProject(p);
            }
            return p;
        }

        /// <summary>
        /// The order matters. ActiveProject is cleared first, which fires ActiveProjectChanged with
        /// null while the native project still exists. Then the wrapper leaves the list, and only
        /// then is the native project closed. The project must not be null. A project that is not
        /// in the list is still closed natively.
        /// </summary>
        public static unsafe void CloseProject(IProject project)
        {
            if (_ActiveProject != null)
            {
                IntPtr h = _ActiveProject.Handle;
                if (project.Handle == h)
                    ActiveProject = null;
            }
            projectList.Remove(project);
            NativeModule.CloseNativeProject((BravaZa.GeoCAD.Project*)project.Handle.ToPointer());
            // Keeps at least one project open during normal use. The main form must already be
            // set, or this call fails once the last project closes.
            if ((applicationState != ApplicationState.Closing) && (projectList.Count == 0))
            {
                mainForm.CreateNewProject();
            }
        }

        /// <summary>
        /// The text uses the file-dialog format of description and pattern pairs separated by "|".
        /// The first pair combines every readable extension.
        /// </summary>
        public static string GetReaderFilter()
        {
            return "Tüm Projeler |*.geox;*.ncz;*.dwg;*.map;*.cad;*.geo;*.mapx;*.dgn;*.dxf;*.mif;*.tab;*.shp;*.mgis|GeoCAD Projesi *.geox|*.geox|NetCAD Projesi *.ncz|*.ncz|AutoCAD Projesi(*.dxf; *.dwg)|*.dxf;*.dwg|GeoCAD(2015) Projesi *.map|*.map|GeoCAD Pro Projesi *.cad|*.cad|GeoCAD 1.88 Projesi *.geo|*.geo|GeoCAD Projesi *.mapx|*.mapx|Microstation Projesi|*.dgn|Mapinfo Projesi|*.tab|Mapinfo Projesi|*.mif|ESRI Shape File *.shp|*.shp|GeoCAD CBS Projesi|*.mgis";
        }

        public static string GetOldReaderFilter()
        {
            return "Tüm Projeler |*.mapx;*.map;*.cad;*.geo;|GeoCAD Projesi *.mapx|*.mapx|GeoCAD(2015) Projesi *.map|*.map|GeoCAD Pro Projesi *.cad| *.cad|GeoCAD1.88 Projesi *.geo|*.geo";
        }

        /// <summary>
        /// Maps a zero-based position in the GetWriterFilter() list to its extension. For example,
        /// 4 gives ".shp", the fifth pair. Any index outside 0 to 8 falls back to ".geox".
        /// </summary>
        public static string GetWriterFilter(int index)
        {
            switch (index)
            {
                case 0:
                    return ".geox";
                case 1:
                    return ".ncz";
                case 2:
                    return ".dwg";
                case 3:
                    return ".dxf";
                case 4:
                    return ".shp";
                case 5:
                    return ".tab";
                case 6:
                    return ".mif";
                case 7:
                    return ".cad";
                case 8:
                    return ".dgn";
                default:
                    return ".geox";
            }
        }

        /// <summary>
        /// The order of these pairs must match the switch in GetWriterFilter(int), or a chosen
        /// entry maps to the wrong extension.
        /// </summary>
        public static string GetWriterFilter()
        {
            return "GeoCAD Projesi *.geox|*.geox|NetCAD Projesi *.ncz|*.ncz|DWG Projesi *.dwg|*.dwg|DXF Projesi *.dxf|*.dxf|Esri Projesi *.shp(dbf)|*.shp|Mapinfo Projesi|*.tab|Mapinfo Projesi|*.mif|GeoCAD 20212 Projesi *.cad|*.cad|DGN Projesi *.dgn|*.dgn";
        }

        /// <summary>
        /// Returns a new array on each call, in the same order as the combined pattern of
        /// GetReaderFilter, so callers may change it freely.
        /// </summary>
        public static string[] ReadableExtensions
        {
            get
            {
                return new string[] { ".geox", ".ncz", ".dwg", ".map", ".cad", ".geo", ".mapx", ".dgn", ".dxf", ".mif", ".tab", ".shp", ".mgis" };
            }
        }

        /// <summary>
        /// Holds the source project and reference vertex for a copy, so they remain available until
        /// a later step reads them. Nothing here clears them.
        /// </summary>
        public static class CopyContainer
        {
            static IProject project;
            static IVertex2D reference;

            public static IProject Project
            {
                get
                {
                    return project;
                }
                set
                {
                    project = value;
                }
            }

            public static IVertex2D Reference
            {
                get
                {
                    return reference;
                }
                set
                {
                    reference = value;
                }
            }
        }

        /// <summary>
        /// Holds the project and two reference vertices for a transform. Each value stays until it
        /// is overwritten.
        /// </summary>
        public static class GraphicsTransformContainer
        {
            static IProject project;
            static IVertex2D firstRef;
            static IVertex2D secondRef;

            public static IProject Project
            {
                get
                {
                    return project;
                }
                set
                {
                    project = value;
                }
            }

            public static IVertex2D FirstRef
            {
                get
                {
                    return firstRef;
                }
                set
                {
                    firstRef = value;
                }
            }

            public static IVertex2D SecondRef
            {
                get
                {
                    return secondRef;
                }
                set
                {
                    secondRef = value;
                }
            }
        }

        /// <summary>
        /// Holds the origin vertex and a flag for printing, shared by all callers.
        /// </summary>
        public static class PrintDef
        {
            static IVertex2D origin;
            static bool showBalastro;

            public static IVertex2D Origin
            {
                get
                {
                    return origin;
                }
                set
                {
                    origin = value;
                }
            }

            public static bool ShowBalastro
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return showBalastro;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    showBalastro = value;
                }
            }
        }

        /// <summary>
        /// The cursors are loaded together on the first access to any member of this class. The
        /// arrays are returned directly, so callers share them and can change their elements.
        /// </summary>
        public static class Cursors
        {
            static Cursor cursorPan;
            static Cursor cursorDraw;
            static Cursor cursorZoomIn;
            static Cursor cursorZoomOut;
            static Cursor[] cursorDrawSnap;
            static Cursor[] cursorSelectSnap;
            static Cursor[] cursorSelect;

            /// <summary>
            /// If a resource name is missing, GetObject returns null and MemoryStream throws. The
            /// error then surfaces as a TypeInitializationException on every later access to the
            /// class.
            /// </summary>
            static Cursors()
            {
                // Each array has five slots, filled from resources numbered 1 to 5 into indexes 0
                // to 4.
                cursorDrawSnap = new Cursor[5];
                cursorSelect = new Cursor[5];
                cursorSelectSnap = new Cursor[5];
                // The resources come from the executing assembly's embedded
                // "BravaZa.GeoCAD.Resource" set.
                ResourceManager rm = new ResourceManager("BravaZa.GeoCAD.Resource", Assembly.GetExecutingAssembly());
                cursorPan = new Cursor(new MemoryStream((byte[])rm.GetObject("cr_pan")));
                cursorDrawSnap[0] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_draw_snap_1")));
                cursorDrawSnap[1] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_draw_snap_2")));
                cursorDrawSnap[2] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_draw_snap_3")));
                cursorDrawSnap[3] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_draw_snap_4")));
                cursorDrawSnap[4] = new Cursor(new MemoryStream((byte[])rm.GetObject("cr_draw_snap_5")));
                cursorSelect[0] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select1")));
                cursorSelect[1] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select2")));
                cursorSelect[2] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select3")));
                cursorSelect[3] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select4")));
                cursorSelect[4] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select5")));
                cursorSelectSnap[0] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select_snap_1")));
                cursorSelectSnap[1] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select_snap_2")));
                cursorSelectSnap[2] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select_snap_3")));
                cursorSelectSnap[3] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select_snap_4")));
                cursorSelectSnap[4] = new Cursor(new System.IO.MemoryStream((byte[])rm.GetObject("cr_select_snap_5")));

                cursorDraw = new Cursor(new MemoryStream((byte[])rm.GetObject("cr_draw")));
            }

            public static Cursor Draw
            {
                get
                {
                    return cursorDraw;
                }
            }

            public static Cursor Pan
            {
                get
                {
                    return cursorPan;
                }
            }

            /// <summary>
            /// Indexes 0 to 4 hold the five snap-drawing cursors loaded in the static constructor.
            /// </summary>
            public static Cursor[] DrawWithSnap
            {
                get
                {
                    return cursorDrawSnap;
                }
            }

            public static Cursor[] Select
            {
                get
                {
                    return cursorSelect;
                }
            }

            public static Cursor[] SelectWithSnap
            {
                get
                {
                    return cursorSelectSnap;
                }
            }
        }
    }
}
