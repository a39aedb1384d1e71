/*
 * Checks the renderer on an off-screen 200 x 100 TestDrawControl for a new project whose active
 * layer draws in red; each instance builds its own control and project, and Dispose releases both.
 * Pixel takes a fresh snapshot on every call, and the tests call project.Draw before reading
 * colours. The tests cover coordinate mapping, zoom, pan, viewport undo and redo, fitting to the
 * project extent, layer visibility, stroke, fill and text, raster drawing, background colour,
 * printing and the line type sample.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using Xunit;

namespace GeoCAD.Tests
{
	public class RenderTests : IDisposable
	{
		static readonly int Red = Color.Red.ToArgb();
		readonly IProject project = Host.NewProject();
		readonly TestDrawControl control;
		readonly ILayer layer;

		public RenderTests()
		{
			control = new TestDrawControl(project, 200, 100);
			layer = project.ActiveLayer;
			layer.ColorValue = Color.Red;
			// 200 x 100 map units on the 200 x 100 pixel control: one unit a pixel, X (north) upwards.
			control.Renderer.SetViewPort(new Extent(0, 0, 100, 200), true);
		}

		public void Dispose()
		{
			control.Dispose();
			HostApplication.CloseProject(project);
		}

		/// <summary>
		/// Lines go through ProjectTests.Line on this test's red layer, with coordinates given as
		/// (Y, X) pairs.
		/// </summary>
		ILine3D Line(double y1, double x1, double y2, double x2) => ProjectTests.Line(layer, y1, x1, y2, x2);

		int Pixel(int x, int y)
		{
			using (var image = control.Snapshot()) return image.GetPixel(x, y).ToArgb();
		}

		[Fact]
		public void ViewMapsNorthUpAndZoomsPansAndUndoes()
		{
			var r = control.Renderer;
			// Y 150 becomes pixel column 150, and X 75 becomes pixel row 100 - 75 = 25, since X
			// grows upwards.
			Assert.Equal(new Point(150, 25), project.VertexToPoint(new Vertex2D(150, 75)));
			var v = project.PointToVertex(new Point(150, 25));
			Assert.Equal(150, v.Y, 6);
			Assert.Equal(75, v.X, 6);
			Assert.Equal(10, project.PixelToDistance(10), 6);

			// Zooming by 2 about pixel (150, 25) keeps that map point under it, while 10 pixels
			// shrink to 5 units.
			r.Zoom(150, 25, 2);
			Assert.Equal(5, project.PixelToDistance(10), 6);
			Assert.Equal(new Point(150, 25), project.VertexToPoint(new Vertex2D(150, 75)));
			Assert.Equal(20, project.DistanceToPixel(10));

			// Dragging 10 pixels right and 10 up carries the point from (150, 25) to (160, 15).
			r.InteractionBegin(100, 50);
			r.InteractionUpdate(110f, 40f);
			r.InteractionEnd(false);
			Assert.Equal(new Point(160, 15), project.VertexToPoint(new Vertex2D(150, 75)));

			// Two undos step back over the pan and the zoom to the starting view; redo then brings
			// the zoom back.
			r.ViewportUndo();
			r.ViewportUndo();
			Assert.Equal(0, r.ViewPort.Left, 6);
			Assert.Equal(200, r.ViewPort.Right, 6);
			Assert.True(r.ViewportRedoAvaible);
			r.ViewportRedo();
			Assert.Equal(5, project.PixelToDistance(10), 6);

			double left = r.ViewPort.Left, width = r.ViewPort.Width;
			// A Right key pans by a quarter of the view width and, as a new view change, drops the
			// redo step.
			r.Move(Keys.Right);
			Assert.Equal(left + width / 4, r.ViewPort.Left, 6);
			Assert.False(r.ViewportRedoAvaible);
		}

		[Fact]
		public void FitShowsTheWholeProjectAndSetViewPortReportsChange()
		{
			Line(1000, 2000, 1400, 2100);
			control.Renderer.FitToProjectExtent();
			var a = project.VertexToPoint(new Vertex2D(1000, 2000));
			var b = project.VertexToPoint(new Vertex2D(1400, 2100));
			Assert.InRange(a.X, 0, 199);
			Assert.InRange(b.X, 0, 199);
			Assert.InRange(a.Y, 0, 99);
			Assert.InRange(b.Y, 0, 99);
			// SetViewPort reports false when the extent equals the current one and true when it
			// changes.
			Assert.False(control.Renderer.SetViewPort(control.Renderer.ViewPort, true));
			Assert.True(control.Renderer.SetViewPort(new Extent(0, 0, 10, 10), false));
		}

		[Fact]
		public void LayerFlagsStrokeAndFillAreHonoured()
		{
			Line(20, 60, 180, 60);
			layer.StrokeWidth = 5;
			project.Draw();
			// The line at X 60 lies on pixel row 40; with stroke width 5, row 42 is still inside
			// it.
			Assert.Equal(Red, Pixel(100, 42));

			layer.Visible = false;
			project.Draw();
			Assert.NotEqual(Red, Pixel(100, 40));
			layer.Visible = true;

			var polygon = layer.CreatePolygon(4, true);
			// The polygon spans pixel columns 20..60 and rows 70..90, so (40, 80) is inside; with
			// hatching off it stays unpainted until FillPolygon is set.
			var corners = new[] { new Vertex2D(20, 10), new Vertex2D(60, 10), new Vertex2D(60, 30), new Vertex2D(20, 30) };
			for (int i = 0; i < 4; i++) polygon[0][i].set(corners[i]);
			layer.IsShowAreaHatch = false;
			project.Draw();
			Assert.NotEqual(Red, Pixel(40, 80));
			control.Renderer.FillPolygon = true;
			project.Draw();
			Assert.Equal(Red, Pixel(40, 80));

			var text = layer.CreateText(true);
			text.Text = "HH";
			text.Height = 10;
			text.Angle = 100;
			// The text is anchored at pixel (120, 50); the check only looks for some red in the 9
			// x 14 pixel window just right of and below that point.
			text.Y = 120;
			text.X = 50;
			project.Draw();
			using (var image = control.Snapshot())
				Assert.Contains(Red, Enumerable.Range(121, 9).SelectMany(x => Enumerable.Range(51, 14).Select(y => image.GetPixel(x, y).ToArgb())));
		}

		[Fact]
		public void RastersAreDrawnOnTheirPlacementUnlessHiddenOrOnlyFrame()
		{
			string png = Path.Combine(Path.GetTempPath(), "geocad-render-" + Guid.NewGuid().ToString("N") + ".png");
			using (var bitmap = new Bitmap(4, 2))
			{
				using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.Lime);
				bitmap.SetPixel(0, 0, Color.Blue);
				bitmap.Save(png, ImageFormat.Png);
			}
			var raster = project.OpenRaster(png);
			File.Delete(png);
			// Ten map units a pixel: the image covers Y 0..40, X 100..80, i.e. pixels (0..40, 0..20).
			raster.ImageToMap = new RasterAffineMatrix { A = 10, E = -10, F = 100 };
			project.Draw();
			// Pixel (5, 5) falls in image pixel (0, 0) and (35, 15) in image pixel (3, 1).
			Assert.Equal(Color.Blue.ToArgb(), Pixel(5, 5));
			Assert.Equal(Color.Lime.ToArgb(), Pixel(35, 15));
			// With OnlyFrame the image inside the frame is not drawn, and Visible false drops the
			// raster altogether.
			raster.OnlyFrame = true;
			project.Draw();
			Assert.NotEqual(Color.Blue.ToArgb(), Pixel(5, 5));
			raster.OnlyFrame = false;
			raster.Visible = false;
			project.Draw();
			Assert.NotEqual(Color.Lime.ToArgb(), Pixel(35, 15));
		}

		[Fact]
		public void PrintBackColorAndLineTypeSampleDrawOnTheGivenGraphics()
		{
			Line(20, 60, 180, 60);
			// BackColor takes a palette index and sets the project's background to match; (100,
			// 80) is far from the line, so it shows the background.
			control.Renderer.BackColor = 5;
			Assert.Equal(5, project.BackgroundColor);
			project.Draw();
			Assert.Equal(HostApplication.GetPaletteColor(5).ToArgb(), Pixel(100, 80));

			using (var page = new Bitmap(400, 200))
			{
				// The 400 x 200 page is twice the control's size, and the line drawn on row 40 is
				// expected at row 80, column 200.
				using (var g = Graphics.FromImage(page)) project.Print(g);
				Assert.Equal(Red, page.GetPixel(200, 80).ToArgb());
			}
			using (var sample = new Bitmap(50, 10))
			{
				using (var g = Graphics.FromImage(sample))
				{
					g.Clear(Color.White);
					// Line type 0 is drawn into the 50 x 10 sample, and its centre pixel is
					// expected to be black on the white background.
					control.Renderer.DrawLineType(g, 0);
				}
				Assert.Equal(Color.Black.ToArgb(), sample.GetPixel(25, 5).ToArgb());
			}
		}
	}
}
