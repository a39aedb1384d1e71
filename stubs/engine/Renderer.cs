// Engine stand-in (stubs/engine): the native renderer (GdiplusRenderer, also named AbstractRenderer), its drawing
// contexts and canvases: a plain System.Drawing renderer. Map coordinates are Y (east, screen x) and X (north,
// screen y upwards); the view is the ViewPort at +36 (Left/Right are Y bounds, Bottom/Top are X bounds).
global using AbstractRenderer = BravaZa.GeoCAD.GdiplusRenderer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	public enum DrawRequestType { None = 0, Geometry = 1, Raster = 2, Position = 4, Command = 8, Reference = 16, All = 31 }

	/// <summary>
	/// The renderer record. +4 holds the show configurations (a vector whose first element carries the background
	/// colour and the show flags), +28 the pen-width start metric, +36 the viewport.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 192)]
	public unsafe struct GdiplusRenderer
	{
		[FieldOffset(4)] public ShowConfigVector configs;
		[FieldOffset(28)] public double PenWidthStartMetric;
		[FieldOffset(36)] public T.ViewPort ViewPort;
		[FieldOffset(36)] public T.Extent extent;
		[FieldOffset(100)] public int FillPolygon;
		[FieldOffset(104)] public int DrawThickLine;
		[FieldOffset(108)] public int FillTriangle;
		[FieldOffset(112)] public int ShowLineZ;
		/// <summary>GCHandle of the renderer's managed state (image, canvases, view history).</summary>
		[FieldOffset(120)] public IntPtr State;
		[FieldOffset(128)] public Project* Project;
		/// <summary>The one element of configs.</summary>
		[FieldOffset(136)] public ShowConfig Show;

		internal GdiplusRenderer* Self { get { fixed (GdiplusRenderer* p = &this) return p; } }
		internal RendererState Managed => (RendererState)GCHandle.FromIntPtr(State).Target;

		public void CancelDraw() => RendererNative.IntThreadControls(Self);
		/// <summary>The snap aperture in map units: SnapAperture pixels at the current scale.</summary>
		public double CalcSnapTolerance() => PixelToDistance(RendererState.SnapAperture);
		public double PixelToDistance(int pixel) => pixel * ViewPort.PixelSize;
		public int DistanceToPixel(double distance) => ViewPort.PixelSize > 0 ? (int)Math.Round(distance / ViewPort.PixelSize) : 0;
		public void Draw() => RendererNative.BravaZa_Renderer_Draw(Self, DrawRequestType.All);
		public void Draw(DrawRequestType request) => RendererNative.BravaZa_Renderer_Draw(Self, request);
		/// <summary>Draws one geometry or a list over the current image, as a full draw would.</summary>
		public void Draw(IGeometry geometry) => Managed.DrawOver(Self, d => d.Geometry(geometry, null));
		public void Draw(IEnumerable<IGeometry> list) => Managed.DrawOver(Self, d => { foreach (var g in list) d.Geometry(g, null); });
		public void ClearCanvas(uint canvas) => Managed.Find(canvas)?.Clear();
		public T.Vertex3D PointToVertex(int x, int y) => new T.Vertex3D { Y = ViewPort.Left + x * ViewPort.PixelSize, X = ViewPort.Top - y * ViewPort.PixelSize };
		public System.Drawing.Point VertexToPoint(T.Vertex2D* v)
		{
			var p = Drawer.Screen(Self, v->Y, v->X);
			return new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
		}
	}

	/// <summary>A drawing context: the GDI+ graphics of one canvas, owned (deleted by cia) when Owns is set.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct GraphicsContext
	{
		[FieldOffset(0)] public Gdiplus.Graphics* Graphics;
		[FieldOffset(8)] public int Owns;
		[FieldOffset(12)] public uint Canvas;
	}

	/// <summary>A transparent layer over the image that commands draw on through contexts (made on first use).</summary>
	internal sealed class Canvas
	{
		internal uint Id;
		internal Bitmap Bitmap;

		internal void Clear()
		{
			using (var g = System.Drawing.Graphics.FromImage(Bitmap)) g.Clear(Color.Transparent);
		}
	}

	internal sealed unsafe class RendererState
	{
		internal const int SnapAperture = 10;
		internal IProject Project;
		internal Control Target;
		internal Bitmap Image = new Bitmap(1, 1);
		internal readonly List<Canvas> Canvases = new List<Canvas>();
		internal readonly Stack<T.Extent> Undo = new Stack<T.Extent>(), Redo = new Stack<T.Extent>();
		internal readonly object DrawLock = new object();
		internal volatile bool Cancel;
		internal GraphicsContext* Current;
		internal bool Interacting;
		internal int StartX, StartY;
		internal T.ViewPort StartView;
		internal Canvas Find(uint id) => Canvases.Find(c => c.Id == id);

		/// <summary>The canvas of that id, made (transparent, of the screen size) on first use.</summary>
		internal Canvas Get(uint id, GdiplusRenderer* r)
		{
			var c = Find(id);
			if (c != null) return c;
			c = new Canvas { Id = id, Bitmap = new Bitmap(Math.Max(1, r->ViewPort.ScreenWidth), Math.Max(1, r->ViewPort.ScreenHeight)) };
			Canvases.Add(c);
			Canvases.Sort((a, b) => a.Id.CompareTo(b.Id));
			return c;
		}

		/// <summary>Frees the canvases of commands that have deleted them (ids past the shared ones 0 to 2).</summary>
		internal void DropDeletedCanvases()
		{
			foreach (var c in Canvases.FindAll(c => c.Id > 2 && !global::Module1.CommandCanvases.ContainsKey(c.Id)))
			{
				Canvases.Remove(c);
				c.Bitmap.Dispose();
			}
		}

		internal void DrawOver(GdiplusRenderer* r, Action<Drawer> draw)
		{
			lock (DrawLock)
				using (var g = System.Drawing.Graphics.FromImage(Image))
					draw(new Drawer(g, r, Project));
			RendererNative.BravaZa_Renderer_UpdateImg(r);
		}
	}

	/// <summary>The renderer functions the managed GdiplusRenderer calls.</summary>
	internal static unsafe class RendererNative
	{
		internal static RendererState S(GdiplusRenderer* r) => r->Managed;

		internal static GdiplusRenderer* BravaZa_Renderer_Create(Project* project, IProject managed, Control target)
		{
			var r = (GdiplusRenderer*)global::Module1.@new((uint)sizeof(GdiplusRenderer));
			r->configs._Myfirst = &r->Show;
			r->configs._Mylast = r->configs._Myend = &r->Show + 1;
			if (project->showConfigs._Myfirst != null) r->Show = *project->showConfigs._Myfirst;
			r->DrawThickLine = 1;
			r->Project = project;
			r->State = GCHandle.ToIntPtr(GCHandle.Alloc(new RendererState { Project = managed, Target = target }));
			if (project->Renderer == null) project->Renderer = r;
			r->ViewPort.PixelSize = 1;
			var size = target?.ClientSize ?? System.Drawing.Size.Empty;
			BravaZa_Renderer_Resize(r, size.Width, size.Height);
			return r;
		}

		internal static void BravaZa_Renderer_Destruct(GdiplusRenderer* r)
		{
			var s = S(r);
			if (r->Project != null && r->Project->Renderer == r) r->Project->Renderer = null;
			s.Image.Dispose();
			foreach (var c in s.Canvases) c.Bitmap.Dispose();
			GCHandle.FromIntPtr(r->State).Free();
			r->State = IntPtr.Zero;
		}

		/// <summary>Stops a running draw: raises the cancel flag and waits until the drawing pass has let go.</summary>
		internal static void IntThreadControls(GdiplusRenderer* r)
		{
			var s = S(r);
			s.Cancel = true;
			lock (s.DrawLock) s.Cancel = false;
		}

		static ShowConfig* Config(ShowConfig* configs) => ((ShowConfigVector*)configs)->_Myfirst;
		internal static byte BravaZa_Renderer_GetBackColor(ShowConfig* c) => Config(c)->Default;
		internal static void BravaZa_Renderer_SetBackColor(ShowConfig* c, byte value) => Config(c)->Default = value;
		internal static bool BravaZa_Renderer_GetShowPointNo(ShowConfig* c) => Config(c)->Flags.ShowPointNumber != 0;
		internal static void BravaZa_Renderer_SetShowPointNo(ShowConfig* c, bool value) => Config(c)->Flags.ShowPointNumber = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetShowPointKod(ShowConfig* c) => Config(c)->Flags.ShowPointCode != 0;
		internal static void BravaZa_Renderer_SetShowPointKod(ShowConfig* c, bool value) => Config(c)->Flags.ShowPointCode = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetShowPointZ(ShowConfig* c) => Config(c)->Flags.ShowPointHeight != 0;
		internal static void BravaZa_Renderer_SetShowPointZ(ShowConfig* c, bool value) => Config(c)->Flags.ShowPointHeight = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetShowPolygonDatas(ShowConfig* c) => Config(c)->Flags.ShowLabel != 0;
		internal static void BravaZa_Renderer_SetShowPolygonDatas(ShowConfig* c, bool value) => Config(c)->Flags.ShowLabel = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetShowBalastro(ShowConfig* c) => Config(c)->Flags.ShowBalastro != 0;
		internal static void BravaZa_Renderer_SetShowBalastro(ShowConfig* c, bool value) => Config(c)->Flags.ShowBalastro = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetShowSharpCurve(ShowConfig* c) => Config(c)->Flags.ShowTurnPoint != 0;
		internal static void BravaZa_Renderer_SetShowSharpCurve(ShowConfig* c, bool value) => Config(c)->Flags.ShowTurnPoint = value ? 1u : 0u;
		internal static bool BravaZa_Renderer_GetFillPolygon(GdiplusRenderer* r) => r->FillPolygon != 0;
		internal static void BravaZa_Renderer_SetFillPolygon(GdiplusRenderer* r, bool value) => r->FillPolygon = value ? 1 : 0;
		internal static bool BravaZa_Renderer_GetDrawThickLine(GdiplusRenderer* r) => r->DrawThickLine != 0;
		internal static void BravaZa_Renderer_SetDrawThickLine(GdiplusRenderer* r, bool value) => r->DrawThickLine = value ? 1 : 0;
		internal static bool BravaZa_Renderer_GetFillTriangle(GdiplusRenderer* r) => r->FillTriangle != 0;
		internal static void BravaZa_Renderer_SetFillTriangle(GdiplusRenderer* r, bool value) => r->FillTriangle = value ? 1 : 0;
		internal static bool BravaZa_Renderer_GetShowLineZ(GdiplusRenderer* r) => r->ShowLineZ != 0;
		internal static void BravaZa_Renderer_SetShowLineZ(GdiplusRenderer* r, bool value) => r->ShowLineZ = value ? 1 : 0;

		#region view
		/// <summary>Places the view: the map point (left, top) at pixel (0, 0), pixel map units per pixel.</summary>
		internal static void SetView(GdiplusRenderer* r, double left, double top, double pixel)
		{
			T.ViewPort* v = &r->ViewPort;
			v->PixelSize = pixel;
			v->Left = left;
			v->Top = top;
			v->Width = v->ScreenWidth * pixel;
			v->Height = v->ScreenHeight * pixel;
			v->Right = left + v->Width;
			v->Bottom = top - v->Height;
		}

		static bool SameView(T.Extent a, T.Extent b) => a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;

		/// <summary>Records the current view for ViewportUndo (once per distinct view) and forgets the redo views.</summary>
		internal static void BravaZa_Renderer_StoreViewport(GdiplusRenderer* r) => Store(r, r->extent);

		static void Store(GdiplusRenderer* r, T.Extent view)
		{
			var s = S(r);
			if (s.Undo.Count == 0 || !SameView(s.Undo.Peek(), view)) s.Undo.Push(view);
			s.Redo.Clear();
		}

		static void Restore(GdiplusRenderer* r, T.Extent e)
		{
			double pixel = r->ViewPort.ScreenWidth > 0 ? (e.Right - e.Left) / r->ViewPort.ScreenWidth : r->ViewPort.PixelSize;
			SetView(r, e.Left, e.Top, pixel > 0 ? pixel : r->ViewPort.PixelSize);
		}

		internal static bool BravaZa_Renderer_ViewportUndoAvaible(GdiplusRenderer* r) => S(r).Undo.Count > 0;
		internal static bool BravaZa_Renderer_ViewportRedoAvaible(GdiplusRenderer* r) => S(r).Redo.Count > 0;

		internal static void BravaZa_Renderer_ViewportUndo(GdiplusRenderer* r)
		{
			var s = S(r);
			if (s.Undo.Count == 0) return;
			s.Redo.Push(r->extent);
			Restore(r, s.Undo.Pop());
		}

		internal static void BravaZa_Renderer_ViewportRedo(GdiplusRenderer* r)
		{
			var s = S(r);
			if (s.Redo.Count == 0) return;
			s.Undo.Push(r->extent);
			Restore(r, s.Redo.Pop());
		}

		/// <summary>Zooms by scale (greater than 1 magnifies) keeping the map point under pixel (x, y) in place.</summary>
		internal static void BravaZa_Renderer_Zoom(GdiplusRenderer* r, int x, int y, double scale)
		{
			if (scale <= 0) return;
			Store(r, r->extent);
			ZoomFrom(r, r->ViewPort, x, y, scale);
		}

		static void ZoomFrom(GdiplusRenderer* r, T.ViewPort from, float x, float y, double scale)
		{
			double pixel = from.PixelSize / scale;
			double my = from.Left + x * from.PixelSize, mx = from.Top - y * from.PixelSize;
			SetView(r, my - x * pixel, mx + y * pixel, pixel);
		}

		/// <summary>Shows the extent, grown by padding map units on each side: fitted when zoom is set, else centred
		/// at the current scale. Returns whether the view changed.</summary>
		internal static bool BravaZa_Renderer_SetViewPort(GdiplusRenderer* r, T.Extent* e, double padding, bool zoom)
		{
			var before = r->extent;
			Place(r, e, padding, zoom);
			if (SameView(before, r->extent)) return false;
			Store(r, before);
			return true;
		}

		internal static void Place(GdiplusRenderer* r, T.Extent* e, double padding, bool zoom)
		{
			double left = Math.Min(e->Left, e->Right) - padding, right = Math.Max(e->Left, e->Right) + padding;
			double bottom = Math.Min(e->Bottom, e->Top) - padding, top = Math.Max(e->Bottom, e->Top) + padding;
			T.ViewPort* v = &r->ViewPort;
			double pixel = v->PixelSize;
			if (zoom && v->ScreenWidth > 0 && v->ScreenHeight > 0 && (right > left || top > bottom))
				pixel = Math.Max((right - left) / v->ScreenWidth, (top - bottom) / v->ScreenHeight);
			double cy = (left + right) / 2, cx = (bottom + top) / 2;
			SetView(r, cy - v->ScreenWidth * pixel / 2, cx + v->ScreenHeight * pixel / 2, pixel);
		}

		internal static void BravaZa_Renderer_FitToProjectExtent(GdiplusRenderer* r)
		{
			var ext = S(r).Project.Extent();
			if (ext == null || !ext.IsValid) return;
			var e = new T.Extent { Left = ext.Left, Right = ext.Right, Bottom = ext.Bottom, Top = ext.Top };
			BravaZa_Renderer_SetViewPort(r, &e, Math.Max(ext.Width, ext.Height) * 0.05, true);
		}

		/// <summary>New screen size: the map point at pixel (0, 0) and the scale stay; the image and canvases follow.</summary>
		internal static void BravaZa_Renderer_Resize(GdiplusRenderer* r, int width, int height)
		{
			var s = S(r);
			width = Math.Max(width, 1);
			height = Math.Max(height, 1);
			lock (s.DrawLock)
			{
				r->ViewPort.ScreenWidth = width;
				r->ViewPort.ScreenHeight = height;
				SetView(r, r->ViewPort.Left, r->ViewPort.Top, r->ViewPort.PixelSize);
				s.Image.Dispose();
				s.Image = new Bitmap(width, height);
				foreach (var c in s.Canvases)
				{
					c.Bitmap.Dispose();
					c.Bitmap = new Bitmap(width, height);
				}
			}
		}

		internal static void BravaZa_Renderer_InteractionBegin(GdiplusRenderer* r, int x, int y)
		{
			var s = S(r);
			s.Interacting = true;
			s.StartX = x;
			s.StartY = y;
			s.StartView = r->ViewPort;
		}

		/// <summary>Zooms the view the interaction began with by scale about pixel (x, y).</summary>
		internal static void BravaZa_Renderer_InteractionTransform_1(GdiplusRenderer* r, float x, float y, double scale)
		{
			var s = S(r);
			if (!s.Interacting) BravaZa_Renderer_InteractionBegin(r, (int)x, (int)y);
			if (scale > 0) ZoomFrom(r, s.StartView, x, y, scale);
		}

		/// <summary>Pans so that the map point under the start pixel lies under pixel (x, y).</summary>
		internal static void BravaZa_Renderer_InteractionUpdate_1(GdiplusRenderer* r, float x, float y)
		{
			var s = S(r);
			if (!s.Interacting) return;
			var v = s.StartView;
			SetView(r, v.Left - (x - s.StartX) * v.PixelSize, v.Top + (y - s.StartY) * v.PixelSize, v.PixelSize);
		}

		internal static void BravaZa_Renderer_InteractionEnd(GdiplusRenderer* r)
		{
			var s = S(r);
			if (!s.Interacting) return;
			s.Interacting = false;
			if (!SameView(s.StartView.Extent, r->extent)) Store(r, s.StartView.Extent);
		}

		internal static void BravaZa_Vp_Move(T.Extent* e, T.Vertex2D* delta)
		{
			e->Left += delta->Y;
			e->Right += delta->Y;
			e->Bottom += delta->X;
			e->Top += delta->X;
		}

		/// <summary>Arrow keys pan a quarter of the view, Page Up/Down zoom in and out by 2 about the centre.</summary>
		internal static void BravaZa_Renderer_Move(GdiplusRenderer* r, int key)
		{
			T.ViewPort* v = &r->ViewPort;
			double dy = 0, dx = 0;
			switch ((Keys)key)
			{
				case Keys.Left: dy = -v->Width / 4; break;
				case Keys.Right: dy = v->Width / 4; break;
				case Keys.Up: dx = v->Height / 4; break;
				case Keys.Down: dx = -v->Height / 4; break;
				case Keys.PageUp: BravaZa_Renderer_Zoom(r, v->ScreenWidth / 2, v->ScreenHeight / 2, 2); return;
				case Keys.PageDown: BravaZa_Renderer_Zoom(r, v->ScreenWidth / 2, v->ScreenHeight / 2, 0.5); return;
				default: return;
			}
			Store(r, r->extent);
			SetView(r, v->Left + dy, v->Top + dx, v->PixelSize);
		}

		internal static bool BravaZa_Renderer_IsIntersectLayer(GdiplusRenderer* r, Layer* layer)
		{
			var ext = new Models.Layer(layer).Extent();
			return ext != null && ext.IsValid && !(ext.Right < r->ViewPort.Left || ext.Left > r->ViewPort.Right
				|| ext.Top < r->ViewPort.Bottom || ext.Bottom > r->ViewPort.Top);
		}
		#endregion

		#region drawing
		internal static void BravaZa_Renderer_Draw(GdiplusRenderer* r) => BravaZa_Renderer_Draw(r, DrawRequestType.All);

		/// <summary>
		/// Geometry, raster, reference or position requests repaint the image (rasters, the project's layers and its
		/// references); a command request lets each running command repaint its canvases. Then the target is updated.
		/// </summary>
		internal static void BravaZa_Renderer_Draw(GdiplusRenderer* r, DrawRequestType request)
		{
			var s = S(r);
			if ((request & ~DrawRequestType.Command) != 0)
				lock (s.DrawLock)
				{
					s.Cancel = false;
					using (var g = System.Drawing.Graphics.FromImage(s.Image))
					{
						g.Clear(Models.HostApplication.GetPaletteColor(r->Show.Default));
						var d = new Drawer(g, r, s.Project) { Cancel = () => s.Cancel };
						d.Project(s.Project, true);
						if ((s.Project as Models.Project)?.REFVisible != false)
							foreach (var reference in s.Project.ReferenceProjects) d.Project(reference, false);
					}
				}
			if ((request & DrawRequestType.Command) != 0)
				foreach (var command in s.Project.CommandManager)
					(command as Commands.AbstractCommand)?.OnDraw();
			BravaZa_Renderer_UpdateImg(r);
		}

		/// <summary>Draws another project onto a canvas, shifted by delta map units.</summary>
		internal static void BravaZa_Renderer_Draw(GdiplusRenderer* r, Project* project, int canvas, T.Vertex2D* delta)
		{
			var c = S(r).Get((uint)canvas, r);
			using (var g = System.Drawing.Graphics.FromImage(c.Bitmap))
				new Drawer(g, r, S(r).Project) { DeltaY = delta->Y, DeltaX = delta->X }.Project(Models.HostApplication.GetProject(project), false);
		}

		/// <summary>Shows the new image: the target control repaints through Update(Graphics).</summary>
		internal static void BravaZa_Renderer_UpdateImg(GdiplusRenderer* r) => S(r).Target?.Invalidate();

		/// <summary>Paints the image and then the canvases (in the order of their ids) onto a GDI+ graphics.</summary>
		internal static void BravaZa_Renderer_UpdateImg(GdiplusRenderer* r, void* gpGraphics)
		{
			var s = S(r);
			var g = Gdiplus.Interop.View((nint)gpGraphics);
			lock (s.DrawLock)
			{
				s.DropDeletedCanvases();
				g.DrawImageUnscaled(s.Image, 0, 0);
				foreach (var c in s.Canvases) g.DrawImageUnscaled(c.Bitmap, 0, 0);
			}
		}

		/// <summary>A sample of the project's line type index across the graphics' visible area.</summary>
		internal static void BravaZa_Renderer_DrawLineType(GdiplusRenderer* r, void* gpGraphics, int index)
		{
			var g = Gdiplus.Interop.View((nint)gpGraphics);
			var bounds = g.VisibleClipBounds;
			using (var pen = new Pen(Color.Black, 1))
			{
				var pattern = Drawer.DashPattern(r, index, 1);
				if (pattern != null) pen.DashPattern = pattern;
				float y = bounds.Top + bounds.Height / 2;
				g.DrawLine(pen, bounds.Left, y, bounds.Right, y);
			}
		}

		/// <summary>A new context drawing on a canvas; the renderer remembers it as current for DrawArticle.</summary>
		internal static GraphicsContext* BravaZa_Renderer_BeginContext(GdiplusRenderer* r, int canvas)
		{
			var s = S(r);
			var g = System.Drawing.Graphics.FromImage(s.Get((uint)canvas, r).Bitmap);
			GC.SuppressFinalize(g);
			var gp = (Gdiplus.Graphics*)global::Module1.GdipAlloc((nuint)sizeof(Gdiplus.Graphics));
			gp->nativeGraphics = Gdiplus.Interop.HandleOf(g);
			gp->lastResult = Gdiplus.Status.Ok;
			var ctx = (GraphicsContext*)global::Module1.@new((uint)sizeof(GraphicsContext));
			ctx->Graphics = gp;
			ctx->Owns = 1;
			ctx->Canvas = (uint)canvas;
			s.Current = ctx;
			return ctx;
		}

		#endregion
	}
}

internal static unsafe partial class Module1
{
	static BravaZa.GeoCAD.RendererState S(BravaZa.GeoCAD.GdiplusRenderer* r) => r->Managed;

	static System.Drawing.Graphics ContextGraphics(BravaZa.GeoCAD.GraphicsContext* ctx) => Gdiplus.Interop.View(ctx->Graphics->nativeGraphics);

	/// <summary>DrawArticle: the helper shapes of the command owning the current context's canvas.</summary>
	internal static void guv(BravaZa.GeoCAD.GdiplusRenderer* r)
	{
		var s = S(r);
		var ctx = s.Current;
		if (ctx == null) return;
		var d = new BravaZa.GeoCAD.Drawer(ContextGraphics(ctx), r, s.Project);
		foreach (var helper in Articles(ctx->Canvas)) d.Helper(helper);
	}

	/// <summary>Draws a project into a context, shifted by delta map units.</summary>
	internal static void hig(BravaZa.GeoCAD.GdiplusRenderer* r, BravaZa.GeoCAD.Project* project, BravaZa.GeoCAD.GraphicsContext* ctx, BravaZa.GeoCAD.Types.Vertex2D* delta)
	{
		new BravaZa.GeoCAD.Drawer(ContextGraphics(ctx), r, S(r).Project) { DeltaY = delta->Y, DeltaX = delta->X }
			.Project(BravaZa.GeoCAD.Models.HostApplication.GetProject(project), false);
	}

	/// <summary>Ends a drawing pass: the context is no longer current and the target shows the canvases.</summary>
	internal static void hif(BravaZa.GeoCAD.GdiplusRenderer* r)
	{
		S(r).Current = null;
		BravaZa.GeoCAD.RendererNative.BravaZa_Renderer_UpdateImg(r);
	}

	internal static void RendererContextDraw(BravaZa.GeoCAD.GdiplusRenderer* r, BravaZa.GeoCAD.GraphicsContext* ctx, IGeometry geometry, BravaZa.GeoCAD.Types.GeometryDrawParameter parameter)
		=> new BravaZa.GeoCAD.Drawer(ContextGraphics(ctx), r, S(r).Project).Geometry(geometry, parameter);

	internal static void RendererContextDraw(BravaZa.GeoCAD.GdiplusRenderer* r, BravaZa.GeoCAD.GraphicsContext* ctx, IHelperObject helper)
		=> new BravaZa.GeoCAD.Drawer(ContextGraphics(ctx), r, S(r).Project).Helper(helper);

	/// <summary>Rotates later drawing of the context by angle degrees about a map point.</summary>
	internal static Gdiplus.Status RendererContextRotate(BravaZa.GeoCAD.GdiplusRenderer* r, BravaZa.GeoCAD.GraphicsContext* ctx, BravaZa.GeoCAD.Types.Vertex2D* center, double angle)
	{
		var p = BravaZa.GeoCAD.Drawer.Screen(r, center->Y, center->X);
		nint g = ctx->Graphics->nativeGraphics;
		var st = GdipTranslateWorldTransform(g, p.X, p.Y, Gdiplus.MatrixOrder.MatrixOrderPrepend);
		if (st == Gdiplus.Status.Ok) st = GdipRotateWorldTransform(g, (float)angle, Gdiplus.MatrixOrder.MatrixOrderPrepend);
		if (st == Gdiplus.Status.Ok) st = GdipTranslateWorldTransform(g, -p.X, -p.Y, Gdiplus.MatrixOrder.MatrixOrderPrepend);
		return st;
	}

	/// <summary>The map extent of a helper text as the context would draw it.</summary>
	internal static BravaZa.GeoCAD.Types.Extent RendererMeasureText(BravaZa.GeoCAD.GdiplusRenderer* r, BravaZa.GeoCAD.GraphicsContext* ctx, IHelperText text)
	{
		var size = ContextGraphics(ctx).MeasureString(text.Text ?? "", BravaZa.GeoCAD.Drawer.LabelFont);
		double pixel = r->ViewPort.PixelSize;
		return new BravaZa.GeoCAD.Types.Extent { Left = text.Y, Top = text.X, Right = text.Y + size.Width * pixel, Bottom = text.X - size.Height * pixel };
	}

	/// <summary>Prints a project onto a GDI+ graphics: the renderer's view (or the project's extent) fitted to the
	/// graphics' visible area.</summary>
	internal static void ProjectPrint(BravaZa.GeoCAD.Project* project, void* gpGraphics)
	{
		var g = Gdiplus.Interop.View((nint)gpGraphics);
		var managed = BravaZa.GeoCAD.Models.HostApplication.GetProject(project);
		var bounds = g.VisibleClipBounds;
		var r = (BravaZa.GeoCAD.GdiplusRenderer*)@new((uint)sizeof(BravaZa.GeoCAD.GdiplusRenderer));
		try
		{
			r->configs._Myfirst = &r->Show;
			r->DrawThickLine = 1;
			if (project->Renderer != null) { *r = *project->Renderer; r->configs._Myfirst = &r->Show; }
			r->ViewPort.ScreenWidth = (int)bounds.Width;
			r->ViewPort.ScreenHeight = (int)bounds.Height;
			var ext = project->Renderer != null ? project->Renderer->extent : default;
			if (project->Renderer == null)
			{
				var e = managed.Extent();
				if (e != null && e.IsValid) ext = new BravaZa.GeoCAD.Types.Extent { Left = e.Left, Right = e.Right, Bottom = e.Bottom, Top = e.Top };
			}
			r->ViewPort.PixelSize = 1;
			BravaZa.GeoCAD.RendererNative.Place(r, &ext, 0, true);
			var state = g.Save();
			g.TranslateTransform(bounds.Left, bounds.Top);
			new BravaZa.GeoCAD.Drawer(g, r, managed).Project(managed, true);
			g.Restore(state);
		}
		finally { delete(r); }
	}
}
