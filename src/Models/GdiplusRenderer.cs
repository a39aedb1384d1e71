/*
 * Wraps a native GDI+ renderer that draws a project for a Windows Forms control and exposes its
 * settings, viewport and drawing calls. The constructor creates the native renderer and registers
 * it with the project; almost every member then forwards nativeWrapper to a native entry point.
 * Display settings are read either through the ShowConfig block at offset 4 or from the renderer
 * itself, and the viewport through offset 36. Calls that take a System.Drawing.Graphics pull its
 * GDI+ handle out by reflection. Dispose(true) calls IntThreadControls, destroys and deletes the
 * native object, and leaves nativeWrapper null, so every other call needs a renderer that is still
 * live.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;
using static BravaZa.GeoCAD.RendererNative;
using static Module1;

// ReSharper disable RedundantArgumentDefaultValue

namespace BravaZa.GeoCAD.Models
{
    public partial class GdiplusRenderer: IGDIRenderer
    {
        private static readonly Type TypeOfGraphics = typeof(Graphics);
        /// <summary>
        /// Reads the private GDI+ handle out of a System.Drawing.Graphics so native code can draw
        /// on it; the field is nativeGraphics in the .NET Framework and nativeObject in Mono.
        /// </summary>
        private static readonly FieldInfo nativeGraphics =
            TypeOfGraphics.GetField("nativeGraphics", BindingFlags.NonPublic | BindingFlags.Instance) ?? TypeOfGraphics.GetField("nativeObject", BindingFlags.NonPublic | BindingFlags.Instance);

        internal unsafe GeoCAD.GdiplusRenderer* nativeWrapper;
        
        /// <summary>
        /// Holds the project given to the constructor, whose native handle the renderer was created
        /// from.
        /// </summary>
        internal IProject Project;

        /// <summary>
        /// A renderer of the project drawing for the control; it joins the project's renderers and
        /// becomes the active one if there is none.
        /// </summary>
        public unsafe GdiplusRenderer(IProject project, Control control)
        {
            Project = project;
            // The native renderer is created before the renderer joins project.Renderers, so if
            // the native create throws, the list is left unchanged.
            nativeWrapper = BravaZa_Renderer_Create((GeoCAD.Project*)project.Handle.ToPointer(), project, control);
            project.Renderers.Add(this);
            if (project.ActiveRenderer == null)
                project.ActiveRenderer = this;
        }

        #region Implementation of IObject

        /// <summary>
        /// Id and Type are plain managed fields and are never stored in the native renderer.
        /// </summary>
        private uint m_Id;
        
        public virtual uint Id
        {
            get => m_Id;
            set => m_Id = value;
        }

        private ObjectType m_Type;

        public virtual ObjectType Type
        {
            get => m_Type;
            set => m_Type = value;
        }

        #endregion
        
        #region Destructors and dispose pattern

        private unsafe void Destruct()
        {
            // A null nativeWrapper means Destruct already ran, so a second Dispose does nothing.
            var ws = nativeWrapper;
            if (ws != null)
            {
                // IntThreadControls runs first, the same call CancelDraw makes; then
                // BravaZa_Renderer_Destruct runs before delete frees the memory.
                IntThreadControls((AbstractRenderer*)ws);
                var native = nativeWrapper;
                if (native != null)
                {
                    BravaZa_Renderer_Destruct(native);
                    delete(native);
                }

                nativeWrapper = null;
                GC.KeepAlive(this);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destruct();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation of IRenderer

        /// <summary>
        /// Always false; no native state is consulted.
        /// </summary>
        public bool IsBusy => false;

        public unsafe bool ViewportUndoAvaible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The undo and redo checks, ViewportUndo, ViewportRedo and StoreViewport only
                // forward nativeWrapper; no managed state is kept for them.
                var ret = BravaZa_Renderer_ViewportUndoAvaible((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe bool ViewportRedoAvaible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_ViewportRedoAvaible((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe void ViewportUndo()
        {
            BravaZa_Renderer_ViewportUndo((AbstractRenderer*)nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void ViewportRedo()
        {
            BravaZa_Renderer_ViewportRedo((AbstractRenderer*)nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void StoreViewport()
        {
            BravaZa_Renderer_StoreViewport((AbstractRenderer*)nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe byte BackColor {
            get
            {
                // BackColor and the point, polygon, balastro and sharp-curve flags live in the
                // ShowConfig at offset 4, while FillPolygon, DrawThickLine, FillTriangle and
                // ShowLineZ are read from the renderer itself.
                var ret = BravaZa_Renderer_GetBackColor((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            set
            {
                BravaZa_Renderer_SetBackColor((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowPointNo {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowPointNo((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowPointNo((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowPointKod {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowPointKod((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowPointKod((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowPointZ {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowPointZ((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowPointZ((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowPolygonData {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowPolygonDatas((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowPolygonDatas((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool FillPolygon {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetFillPolygon((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetFillPolygon((AbstractRenderer*)nativeWrapper, value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool DrawThickLine {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetDrawThickLine((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetDrawThickLine((AbstractRenderer*)nativeWrapper, value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool FillTriangle {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetFillTriangle((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetFillTriangle((AbstractRenderer*)nativeWrapper, value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowBalastro {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowBalastro((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowBalastro((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowSharpCurve {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowSharpCurve((ShowConfig*)((IntPtr)nativeWrapper + 4));
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowSharpCurve((ShowConfig*)((IntPtr)nativeWrapper + 4), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ShowLineZ {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var ret = BravaZa_Renderer_GetShowLineZ((AbstractRenderer*)nativeWrapper);
                GC.KeepAlive(this);
                return ret;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                BravaZa_Renderer_SetShowLineZ((AbstractRenderer*)nativeWrapper, value);
                GC.KeepAlive(this);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsIntersectLayer(ILayer layer)
        {
            // The layer's native handle is passed along with the renderer, and the native answer
            // is returned unchanged.
            var ret = BravaZa_Renderer_IsIntersectLayer((AbstractRenderer*)nativeWrapper, (GeoCAD.Layer*)layer.Handle.ToPointer());
            GC.KeepAlive(this);
            return ret;
        }

        public unsafe void Draw(IProject project, uint canvas, IVertex2D delta)
        {
            // Draws the given project, which need not be Project, on the numbered canvas shifted
            // by delta; unlike the other Draw overloads, it does not call IntThreadControls first.
            BravaZa_Renderer_Draw(nativeWrapper, (GeoCAD.Project*)project.Handle.ToPointer(), (int)canvas, (Types.Vertex2D*)delta.VertexHandle.ToPointer());
            GC.KeepAlive(this);
        }

        public unsafe void Draw()
        {
            // IntThreadControls runs before each redraw, as in CancelDraw and Destruct.
            IntThreadControls(nativeWrapper);
            BravaZa_Renderer_Draw(nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void Draw(DrawRequest request)
        {
            IntThreadControls(nativeWrapper);
            // The request is passed as its numeric value cast to DrawRequestType.
            BravaZa_Renderer_Draw(nativeWrapper, (DrawRequestType)request);
            GC.KeepAlive(this);
        }

        public unsafe void Update(Graphics target)
        {
            // Without a Graphics, the native renderer updates its own image; otherwise the GDI+
            // handle read by reflection from target is passed along as well.
            if (target == null)
                BravaZa_Renderer_UpdateImg(nativeWrapper);
            else
                BravaZa_Renderer_UpdateImg(nativeWrapper, ((IntPtr)nativeGraphics.GetValue(target)).ToPointer());
            GC.KeepAlive(this);
        }

        public unsafe void CancelDraw()
        {
            // Only calls IntThreadControls; nothing is cleared or redrawn here.
            IntThreadControls((AbstractRenderer*)nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void Zoom(int x, int y, double scale)
        {
            BravaZa_Renderer_Zoom((AbstractRenderer*) nativeWrapper, x, y, scale);
            GC.KeepAlive(this);
        }

        public unsafe void FitToProjectExtent()
        {
            BravaZa_Renderer_FitToProjectExtent((AbstractRenderer*) nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void Resize(int width, int height)
        {
            BravaZa_Renderer_Resize(nativeWrapper, width, height);
            GC.KeepAlive(this);
        }

        public unsafe void InteractionBegin(int x, int y)
        {
            // InteractionBegin, InteractionTransform, InteractionUpdate and InteractionEnd all
            // forward to native entry points; only InteractionEnd adds managed work, an optional
            // Draw().
            BravaZa_Renderer_InteractionBegin(nativeWrapper, x, y);
            GC.KeepAlive(this);
        }

        public unsafe void InteractionTransform(float x, float y, double scale)
        {
            // Both InteractionTransform overloads call BravaZa_Renderer_InteractionTransform_1
            // with the same arguments in the same order.
            BravaZa_Renderer_InteractionTransform_1(nativeWrapper, x, y, scale);
            GC.KeepAlive(this);
        }

        public unsafe void InteractionTransform(int x, int y, double scale)
        {
            BravaZa_Renderer_InteractionTransform_1(nativeWrapper, x, y, scale);
            GC.KeepAlive(this);
        }

        public unsafe void InteractionUpdate(float x, float y)
        {
            BravaZa_Renderer_InteractionUpdate_1(nativeWrapper, x, y);
            GC.KeepAlive(this);
        }

        public unsafe void InteractionEnd([MarshalAs(UnmanagedType.U1)] bool redraw)
        {
            // The native interaction ends before any redraw; with redraw true, Draw() then runs,
            // including its IntThreadControls call.
            BravaZa_Renderer_InteractionEnd(nativeWrapper);
            if (redraw) Draw();
            GC.KeepAlive(this);
        }

        public unsafe void Move(IVertex2D delta)
        {
            // Shifts the Extent at offset 36 by delta, the same address ViewPort wraps as a
            // Types.ViewPort; no redraw is requested.
            BravaZa_Vp_Move((Types.Extent*)((IntPtr)nativeWrapper + 36), (Types.Vertex2D*)delta.VertexHandle.ToPointer());
            GC.KeepAlive(this);
        }

        public unsafe void Move(Keys value)
        {
            // The Keys value is passed to BravaZa_Renderer_Move as its int code.
            BravaZa_Renderer_Move(nativeWrapper, (int)value);
            GC.KeepAlive(this);
        }

        public unsafe void DrawLineType(Graphics graphics, int index)
        {
            // The GDI+ handle comes from graphics by reflection, and index is passed through
            // unchanged.
            BravaZa_Renderer_DrawLineType(nativeWrapper, ((IntPtr)nativeGraphics.GetValue(graphics)).ToPointer(), index);
            GC.KeepAlive(this);
        }

        public unsafe IntPtr Handle {
            get
            {
                // Exposes the raw native pointer; after Dispose this is IntPtr.Zero.
                var ret = new IntPtr(nativeWrapper);
                return (ret);
            }
        }

        public virtual unsafe IViewPort ViewPort {
            get
            {
                // Each read builds a new wrapper around offset 36 instead of caching one.
                var ret = new ViewPort((Types.ViewPort*)((IntPtr)nativeWrapper + 36));
                return ret;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetViewPort(IExtent extent, double padding, [MarshalAs(UnmanagedType.U1)] bool zoom)
        {
            // The extent's four sides are copied into a stack struct, whose address is valid only
            // for the duration of the native call.
            var native = new Types.Extent { Bottom = extent.Bottom, Left = extent.Left, Top = extent.Top, Right = extent.Right };
            var ret = BravaZa_Renderer_SetViewPort(nativeWrapper, &native, padding, zoom);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetViewPort(IExtent extent, [MarshalAs(UnmanagedType.U1)] bool zoom)
        {
            // Same as the three-argument overload with a padding of 0.
            return SetViewPort(extent, 0.0, zoom);
        }

        public unsafe IVertex3D PointToVertex(Point point)
        {
            // A 20-byte native Vertex3D is allocated, filled with the result of the native
            // PointToVertex for point.X and point.Y, and handed to a Models.Vertex3D wrapper.
            var vertex = (Types.Vertex3D*)@new(20u);
            *vertex = nativeWrapper->PointToVertex(point.X, point.Y);
            GC.KeepAlive(this);
            return new Models.Vertex3D(vertex);
        }

        public unsafe IRendererContext BeginContext(uint canvas)
        {
            var native = nativeWrapper;
            // The context receives both the native context for the canvas and the renderer pointer
            // it came from.
            var ret = new GdiplusRendererContext(BravaZa_Renderer_BeginContext(native, (int)canvas), native);
            GC.KeepAlive(this);
            return (ret);
        }

        public unsafe double PenWidthStartMetric {
            // Rounded to 4 decimals both when stored and when read, so setting 0.123456 stores
            // 0.1235.
            get => Math.Round(*(double*) ((IntPtr) nativeWrapper + 28), 4);
            set => *(double*) ((IntPtr)nativeWrapper + 28) = Math.Round(value, 4);
        }

        #endregion
    }
}
