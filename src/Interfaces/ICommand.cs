/*
 * Interactive command contract that receives keyboard and mouse input, keeps a message plus a
 * current angle and distance, holds geometries and canvases, and offers undo and redo. It belongs
 * to a project, may have an owner command, and exposes its button, cursor, query scope and default
 * draw parameter. Canvases are identified by uint values, and BeginContext opens a renderer
 * context on one of them. Execute, Suspend and Resume drive its run, and every bool result crosses
 * interop as a single byte.
 */
using BravaZa.GeoCAD.Types;
using DevExpress.XtraBars;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICommand : INativeObject, IDisposable
    {
        string Message { get; set; }

        double CurrentAngle { get; set; }
        double CurrentDistance { get; set; }

        bool AngleDistanceHelper { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool IsVertexInput { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        ICommand Owner { get; }

        IProject Project { get; }
        /// <summary>
        /// DefaultCanvas and SelectedCanvas are read-only ids; CreateDefaultCanvas,
        /// CreateSelectedCanvas and ClearCanvas(uint) are the members here that act on canvases.
        /// </summary>
        uint DefaultCanvas { get; }
        uint SelectedCanvas { get; }
        ObjectQuery CommandScope { get; }

        GeometryDrawParameter DefaultDrawParameter { get; }

        BarButtonItem CommandButton { get; }

        CommandCursor Cursor { get; }

        INativeList<IGeometry> Geometries { get; }
        IRendererContext BeginContext(uint canvas);
        void PreSelect(INativeList<IGeometry> list, SelectType type);

        [return: MarshalAs(UnmanagedType.U1)]
        bool UndoAvaible();

        [return: MarshalAs(UnmanagedType.U1)]
        bool RedoAvaible();
        void Undo();
        void Redo();
        void Execute();

        void KeyDown(KeyEventArgs e);
        void KeyUp(KeyEventArgs e);

        void MouseDown(MouseEventArgs e);
        void MouseMove(MouseEventArgs e);
        void MouseUp(MouseEventArgs e);

        void Suspend();
        void Resume();

        /// <summary>
        /// QuerySelectGeometry is asked about one geometry at a time, while PreSelect takes a whole
        /// list together with a SelectType.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool QuerySelectGeometry(IGeometry geometry);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ExitQuery();

        void ClearCanvas(uint canvas);
        void CreateDefaultCanvas();
        void CreateSelectedCanvas();
    }
}
