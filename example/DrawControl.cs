// The example host's drawing window: owns the project's renderer and forwards its input, size and paint to them.
using System;
using System.Drawing;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;

namespace BravaZa.GeoCAD.UI
{
	/// <summary>
	/// Implements IDrawControl by passing drawing calls to the renderer and activation to the
	/// project, while the WinForms events below supply the project's input.
	/// </summary>
	public class DrawControl : Control, IDrawControl
	{
		public DrawControl(IProject project)
		{
			// AllPaintingInWmPaint with UserPaint sends every paint through OnPaint with no
			// separate background erase, and Selectable lets the control take focus so key events
			// reach it.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			Project = project;
			Renderer = new Models.GdiplusRenderer(project, this);
			// Registering the control and making it the project's ActiveControl lets
			// MainForm.ActiveProjectChanged find this window when its project becomes active.
			project.Add(this);
			project.ActiveControl = this;
		}

		public IGDIRenderer Renderer { get; }
		public IProject Project { get; }

		public void Draw() => Renderer.Draw();
		public void UpdateDraw() => Invalidate();
		public void Activate() => Project.ActiveControl = this;
		void IDrawControl.Focus() => Focus();
		public void UpdateText() => FindForm()?.Invalidate(true);

		public Bitmap GetThumbnailImage()
		{
			// Math.Max keeps each side at least 1 pixel because a Bitmap cannot be 0 wide or high,
			// as a minimized control's client area can be.
			var bitmap = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			using (var g = Graphics.FromImage(bitmap)) Renderer.Update(g);
			return bitmap;
		}

		protected override void OnPaint(PaintEventArgs e) => Renderer.Update(e.Graphics);

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A resize that arrives before the constructor has set Renderer is ignored.
			if (Renderer == null) return;
			// The renderer is resized and drawn before Invalidate, so the paint it raises shows
			// the new size.
			Renderer.Resize(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			Renderer.Draw();
			Invalidate();
		}

		/// <summary>The library reads the map position of the mouse from the project; the host sets it.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The map position is stored before Project.MouseMove runs, so the running command
			// reads the current point.
			Project.MousePosition = Renderer.PointToVertex(e.Location);
			Project.MouseMove(e);
		}

		/// <summary>
		/// Focus is taken first so later key presses reach this control and through it the project.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) { Focus(); base.OnMouseDown(e); Project.MouseDown(e); }
		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Project.MouseUp(e); }
		protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); Project.KeyDown(e); }
		protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); Project.KeyUp(e); }

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Wheel up (positive Delta) zooms by 1.25 around the cursor and wheel down by 0.8,
			// which undoes one step since 1.25 × 0.8 = 1.
			Renderer.Zoom(e.X, e.Y, e.Delta > 0 ? 1.25 : 0.8);
			Renderer.Draw();
		}
	}
}
