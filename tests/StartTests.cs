// The start: the example host's window and drawing control joined to the library as the program joins them.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.UI;
using Xunit;

namespace GeoCAD.Tests
{
	[Collection("Windows")]
	public class StartTests
	{
		/// <summary>
		/// Calls a control's non-public instance handler, such as OnMouseDown, through reflection,
		/// so the test can feed it input and paint events without a real message loop.
		/// </summary>
		static void Raise(Control control, string handler, EventArgs e) =>
			control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

		[Fact]
		public void TheExampleHostStartsRoutesAClickToTheRunningCommandPaintsAndClosesCleanly()
		{
			var previous = HostApplication.MainForm;
			var cwd = Environment.CurrentDirectory;
			// Points the working directory at the test output folder while the form starts; the
			// old directory is restored in finally.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			try
			{
				var form = new MainForm();
				form.Show();
				Assert.Same(form, HostApplication.MainForm);
				var project = HostApplication.ActiveProject;
				var control = form.DrawControl;
				Assert.Same(control, project.ActiveControl);
				Assert.Same(control.Renderer, project.ActiveRenderer);
				Assert.Contains(control.Renderer, project.Renderers);
				Assert.Empty(form.Plugins.ModuleList);
				control.Dock = DockStyle.None;
				control.ClientSize = new Size(200, 100);
				// Fixes the control at 200 by 100 pixels on a known extent, so the pixel positions
				// used below map to fixed model coordinates.
				control.Renderer.SetViewPort(new Extent(0, 0, 100, 200), true);

				var point = project.ActiveLayer.CreatePoint(true);
				point.@set(new Vertex2D(50, 70));
				project.Snap.Point = true;
				IVertex2D clicked = null;
				// The callback stores the vertex that the command reports for the click.
				new CreatePoint(project, v => clicked = v, 0);
				// A click a few pixels from the point at (50, 70) comes back exactly on it because
				// point snapping is on.
				Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 52, 31, 0));
				Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 52, 31, 0));
				Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 52, 31, 0));
				Assert.NotNull(clicked);
				Assert.Equal(50, clicked.Y, 0);
				Assert.Equal(70, clicked.X, 0);

				project.ActiveLayer.ColorValue = Color.Red;
				var line = project.ActiveLayer.CreateLine(true);
				line.First = new Vertex3D(20, 60, 0);
				line.Last = new Vertex3D(180, 60, 0);
				project.Draw();
				// Paints the control into an offscreen 200 by 100 bitmap and returns the colour at
				// one pixel as ARGB.
				int Painted(int x, int y)
				{
					using (var bitmap = new Bitmap(200, 100))
					{
						using (var g = Graphics.FromImage(bitmap)) Raise(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
						return bitmap.GetPixel(x, y).ToArgb();
					}
				}
				int red = Color.Red.ToArgb();
				// The red line at X 60, running from Y 20 to 180, shows at pixel row 40 but not
				// left of its start.
				Assert.Equal((red, red), (Painted(100, 40), Painted(21, 40)));
				Assert.NotEqual(red, Painted(10, 40));
				Assert.NotEqual(red, Painted(100, 60));
				// After the wheel step at (100, 0), the line is drawn at row 50 instead.
				Raise(control, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 0, 120));
				Assert.Equal(red, Painted(100, 50));

				var other = HostApplication.CreateProject();
				form.CreateWindow(other);
				HostApplication.ActiveProject = project;
				Assert.Same(control, form.DrawControl);

				form.Close();
				Assert.True(form.IsDisposed);
				Assert.Empty(HostApplication.Projects);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				// HostApplication is shared by the whole process, so its state and main form are
				// put back even if an assertion fails.
				HostApplication.State = ApplicationState.Idle;
				HostApplication.MainForm = previous;
			}
		}
	}
}
