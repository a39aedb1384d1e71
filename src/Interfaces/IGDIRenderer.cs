/*
 * Declares the contract for a renderer that draws a project onto a numbered canvas and controls
 * its viewport. Display flags and PenWidthStartMetric are set before drawing, which runs through
 * one of three Draw overloads or through a context from BeginContext. Viewport changes come from
 * SetViewPort, Zoom, Move, Resize and the Interaction methods, with StoreViewport, ViewportUndo
 * and ViewportRedo alongside them. Each bool here is marshalled as a one-byte value.
 */
using BravaZa.GeoCAD.Types;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IGDIRenderer : INativeObject, IDisposable
    {
        bool ShowPointNo { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPointKod { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPointZ { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPolygonData { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowSharpCurve { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool FillPolygon { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool DrawThickLine { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool FillTriangle { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowBalastro { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowLineZ { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        double PenWidthStartMetric { get; set; }
        bool IsBusy { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// The canvas is chosen by an unsigned index, as in the first Draw overload.
        /// </summary>
        IRendererContext BeginContext(uint canvas);

        [return: MarshalAs(UnmanagedType.U1)] bool IsIntersectLayer(ILayer A_0);
        /// <summary>
        /// Takes the project, the canvas index and a 2D offset; the other overloads take a
        /// DrawRequest or nothing at all.
        /// </summary>
        void Draw(IProject project, uint canvasIndex, IVertex2D delta);
        void Draw(DrawRequest request);
        void Draw();
        void DrawLineType(Graphics graphics, int index);
        void CancelDraw();

        /// <summary>
        /// The two overloads differ only in the padding argument; both take a zoom flag and return
        /// a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetViewPort(IExtent extent, double padding, [MarshalAs(UnmanagedType.U1)] bool zoom);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetViewPort(IExtent extent, [MarshalAs(UnmanagedType.U1)] bool zoom);
        void Zoom(int x, int y, double scale);
        void FitToProjectExtent();
        bool ViewportUndoAvaible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool ViewportRedoAvaible { [return: MarshalAs(UnmanagedType.U1)] get; }
        void ViewportUndo();
        void ViewportRedo();
        void StoreViewport();
        void Resize(int width, int height);
        void Update(Graphics graphics);
        void Move(IVertex2D delta);
        void Move(Keys key);
        /// <summary>
        /// InteractionBegin takes integer screen coordinates, the transform and update calls take
        /// float or int ones, and the flag passed to InteractionEnd is named redraw.
        /// </summary>
        void InteractionBegin(int x, int y);
        void InteractionTransform(float x, float y, double scale);
        void InteractionTransform(int x, int y, double scale);
        void InteractionUpdate(float x, float y);
        void InteractionEnd([MarshalAs(UnmanagedType.U1)] bool redraw);
        /// <summary>
        /// BackColor is a single byte, not a System.Drawing.Color.
        /// </summary>
        byte BackColor { get; set; }
        IViewPort ViewPort { get; }
        IVertex3D PointToVertex(Point point);
    }
}
