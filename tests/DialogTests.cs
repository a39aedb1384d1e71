// Dialogs and utilities that hosts and plug-ins call: licence and About, input boxes, palette, reader options, KML,
// text filters, planar maths and the GDAL tool.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace GeoCAD.Tests
{
	/// <summary>
	/// The tests share the xUnit "Windows" collection, so they run one at a time with every other
	/// class in that collection. ShowDialog blocks until the form closes, so each Ui.WhenShown hook
	/// is set before the call that shows its form.
	/// </summary>
	[Collection("Windows")]
	public class DialogTests
	{
		/// <summary>
		/// Takes Y first and X second, so V(1, 0) is Y 1, X 0. Every number pair in these tests
		/// reads in that order.
		/// </summary>
		static Vertex2D V(double y, double x) => new Vertex2D { Y = y, X = x };

		/// <summary>
		/// Calls a protected On* method of Control through reflection, so the form handles the
		/// event as if the window had sent it. GetMethod returns null for a name Control lacks, and
		/// Invoke then throws NullReferenceException.
		/// </summary>
		static void Raise(Control control, string method, EventArgs e) =>
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

		/// <summary>
		/// Builds one closed ring of five vertices, with the last vertex repeating the first. For
		/// (0, 0, 10) the ring runs (0,0), (10,0), (10,10), (0,10), (0,0), and later tests expect
		/// it not to be clockwise.
		/// </summary>
		static IPolygon3D Square(ILayer layer, double y, double x, double size)
		{
			var polygon = layer.CreatePolygon(false);
			foreach (var v in new[] { V(y, x), V(y + size, x), V(y + size, x + size), V(y, x + size), V(y, x) }) polygon[0].Add(v);
			return polygon;
		}

		[Fact]
		public void LicenceEntryAndAboutShowTheRefusedLicenceState()
		{
			// The key is typed with surrounding spaces and in lower case. The next assertion
			// expects it trimmed and upper-cased to "AB-12CD".
			Ui.WhenShown<EnterLicenseKey>(f => { Ui.Find<TextEdit>(f, "teLicenseKey").Text = "  ab-12cd "; Ui.Find<SimpleButton>(f, "btOK").PerformClick(); });
			using (var entry = new EnterLicenseKey()) Assert.Equal(DialogResult.OK, entry.ShowDialog());
			Assert.Equal("AB-12CD", EnterLicenseKey.LicenseKey);
			// An accepted entry fills only the dialog's static LicenseKey; the host's key stays
			// null.
			Assert.Null(HostApplication.LicenseKey);
			// the demo request is refused: the entry stays open and no key comes back
			Ui.WhenShown<EnterLicenseKey>(f => { Ui.Find<SimpleButton>(f, "btDemo").PerformClick(); Ui.Find<SimpleButton>(f, "btCancel").PerformClick(); });
			using (var entry = new EnterLicenseKey()) Assert.Equal(DialogResult.Cancel, entry.ShowDialog());
			// A cancelled entry clears the static key that the first run left behind.
			Assert.Null(EnterLicenseKey.LicenseKey);

			// A main form is set only when none exists, so one set earlier in the run is kept.
			if (HostApplication.MainForm == null) HostApplication.MainForm = new TestMainForm();
			string label = null, afterRelease = null;
			int rows = -1;
			// The handler reads the label and the grid's row count before pressing Release. It
			// reads the label again after Release, then closes the form with OK.
			Ui.WhenShown<About>(f =>
			{
				label = Ui.Find<LabelControl>(f, "lblCurrentLicense").Text;
				rows = ((System.Collections.IList)Ui.Find<GridControl>(f, "gridLicenses").DataSource).Count;
				Ui.Find<SimpleButton>(f, "btRelease").PerformClick();
				afterRelease = Ui.Find<LabelControl>(f, "lblCurrentLicense").Text;
				Ui.Find<SimpleButton>(f, "btOK").PerformClick();
			});
			using (var about = new About()) about.ShowDialog();
			Assert.Equal("Lisans bilgisi okunamadı.", label);
			// With no licence read, the grid lists no rows, and Release leaves the label text
			// unchanged.
			Assert.Equal((0, label), (rows, afterRelease));
		}

		/// <summary>
		/// Hooks the numeric box to type the text and press OK, then runs execute, which shows the
		/// box. The hook must come first, because execute blocks until the box closes.
		/// </summary>
		static T Typed<T>(string text, Func<T> execute)
		{
			Ui.WhenShown<InputBoxNumeric>(f => { Ui.Find<SpinEdit>(f, "seValue").Text = text; Ui.Find<SimpleButton>(f, "btOk").PerformClick(); });
			return execute();
		}

		[Fact]
		public void InputBoxesReturnTheTypedNumberAndRefuseText()
		{
			// The invariant culture makes "12.5" parse with a dot separator; under a culture such
			// as tr-TR the comma is the decimal mark.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Assert.Equal(12.5, Typed("12.5", () => InputBoxNumeric.Execute("Değer", "Sayı girin", 1.0, 2)));
			// Text that is not a number is refused, and the call returns the default passed in,
			// 3.0.
			Assert.Equal(3.0, Typed("abc", () => InputBoxNumeric.Execute("Değer", "Sayı girin", 3.0, 2)));
			Assert.Equal(42, Typed("42", () => InputBoxNumeric.Execute("Değer", "Sayı girin", 7)));
			Assert.Equal(2.5f, Typed("2.5", () => InputBoxNumeric.Execute("Değer", "Sayı girin", 1f, 1)));
			double value = 0;
			Assert.True(Typed("0.25", () => InputBoxNumeric.Execute("Değer", "Sayı girin", 1.0, 2, out value)));
			Assert.Equal(0.25, value);
			// Cancel makes the out overload return false and leaves value at the default, 5.0.
			Ui.WhenShown<InputBoxNumeric>(f => Ui.Find<SimpleButton>(f, "btCancel").PerformClick());
			Assert.False(InputBoxNumeric.Execute("Değer", "Sayı girin", 5.0, 1, out value));
			Assert.Equal(5.0, value);
			Ui.WhenShown<MessageInfoBox>(f => Ui.Find<SimpleButton>(f, "btOk").PerformClick());
			// After OK the info box hands back the number it was given.
			Assert.Equal(9, MessageInfoBox.Execute("Bilgi", "Mesaj", 9));
		}

		[Fact]
		public void ColorPalettePaintsThePaletteShowsTheHoveredColourAndAClickPicksIt()
		{
			Color painted = Color.Empty, shown = Color.Empty;
			var numberClear = false;
			Ui.WhenShown<ColorPalette>(f =>
			{
				// index 33 sits in column 2, row 1 (cells are numbered down the columns, below the 32-pixel header)
				Raise(f, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 40, 56, 0));
				// Paints the form into an offscreen bitmap of the client size. Pixel (37, 53) lies
				// inside the hovered cell, close to the mouse point, so it shows the colour drawn
				// for index 33.
				using (var bitmap = new Bitmap(f.ClientSize.Width, f.ClientSize.Height))
				{
					using (var g = Graphics.FromImage(bitmap)) Raise(f, "OnPaint", new PaintEventArgs(g, f.ClientRectangle));
					painted = bitmap.GetPixel(37, 53);
				}
				shown = Ui.Find<PanelControl>(f, "selectedColor").BackColor;
				// the hovered number, centred in the right header panel, starts clear of the left panel that lies over it
				var number = Ui.Find<LabelControl>(f, "labelControl1");
				// The text starts at the parent's left edge plus half the width the text leaves
				// free in the parent. That start must be at or right of the currentColor panel's
				// right edge.
				numberClear = number.Parent.Left + (number.Parent.Width - TextRenderer.MeasureText(number.Text, number.Font).Width) / 2 >= Ui.Find<PanelControl>(f, "currentColor").Right;
				// A left click picks the hovered index, so Execute returns 33 instead of the
				// default 5.
				Raise(f, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 40, 56, 0));
			});
			Assert.Equal(33, ColorPalette.Execute(5));
			Assert.Equal(HostApplication.GetPaletteColor(33).ToArgb(), painted.ToArgb());
			Assert.Equal(HostApplication.GetPaletteColor(33).ToArgb(), shown.ToArgb());
			Assert.True(numberClear);
			// Closing without a click returns the default unchanged.
			Ui.WhenShown<ColorPalette>(f => f.Close());
			Assert.Equal(5, ColorPalette.Execute(5));
		}

		[Fact]
		public void TeighaReaderOptionRecordsTheCheckedFlags()
		{
			Ui.WhenShown<TeighaReaderOption>(f => { Ui.Find<CheckEdit>(f, "ceExplodeBlock").Checked = true; Ui.Find<SimpleButton>(f, "btOK").PerformClick(); });
			using (var form = new TeighaReaderOption())
			{
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				// The private setting dictionary is read by reflection. Its flags are the strings
				// "1" and "0": ExplodeBlock was checked, and SkipInvisibleEntities was left clear.
				var setting = (Dictionary<string, string>)typeof(TeighaReaderOption).GetField("setting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.Equal(("1", "0"), (setting["ExplodeBlock"], setting["SkipInvisibleEntities"]));
			}
		}

		[Fact]
		public void ExportToKmlWritesTheShiftedPointsInGeographicDegreesByLayer()
		{
			var project = HostApplication.CreateProject();
			project.Datum.Name = DatumType.ITRF;
			project.Datum.Projection = ProjectionType.TM3;
			// With TM3 and DOM 30, the central meridian is 30°, which the longitude checks below
			// rely on.
			project.Datum.DOM = 30;
			var layer = project.ActiveLayer;
			// After the dialog's Y shift of 100, point 1 lands at Y 500000 and point 2 at Y
			// 510000. Y 500000 sits on the central meridian, so point 1's longitude rounds to
			// exactly 30.
			foreach (var (no, y, x, z) in new[] { ("1", 499900.0, 4400000.0, 0f), ("2", 509900.0, 4410000.0, 5f) })
			{
				var point = layer.CreatePoint(true);
				point.No = no;
				point.Y = y;
				point.X = x;
				point.Z = z;
			}
			string file = Path.Combine(Path.GetTempPath(), "geocad-" + Guid.NewGuid().ToString("N") + ".kml");
			Ui.WhenShown<ExportToKML>(f =>
			{
				Ui.Find<SpinEdit>(f, "seDeltaY").Value = 100;
				// With the zero-Z check on, point 1 (Z 0) is written as clampToGround. Point 2 (Z
				// 5) is written as relativeToGround with altitude 5.
				Ui.Find<CheckEdit>(f, "ceZeroZCheck").Checked = true;
				Ui.Find<SimpleButton>(f, "btExport").PerformClick();
			});
			using (var form = new ExportToKML(project, file)) form.ShowDialog();

			XNamespace kml = "http://www.opengis.net/kml/2.2";
			var doc = XDocument.Load(file);
			Assert.Equal(layer.Name, doc.Descendants(kml + "Folder").Single().Element(kml + "name").Value);
			var coordinates = doc.Descendants(kml + "coordinates")
				.Select(c => c.Value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray()).ToList();
			Assert.Equal(2, coordinates.Count);
			Assert.Equal(new[] { "clampToGround", "relativeToGround" }, doc.Descendants(kml + "altitudeMode").Select(a => a.Value));
			Assert.Equal((30.0, 5.0), (Math.Round(coordinates[0][0], 9), coordinates[1][2]));
			// (510000, 4410000) on GRS80, TM 3° with central meridian 30, k 1, as PROJ's tmerc gives it
			Assert.Equal((30.11680519, 39.82405620), (Math.Round(coordinates[1][0], 8), Math.Round(coordinates[1][1], 8)));
			var list = project.CreateList<IGeometry>();
			list.Add(layer.Points.First());
			// Builds a project from a one-point list with SelectColor 12. The export must succeed
			// and leave SelectColor at 12.
			using (var copy = new BravaZa.GeoCAD.Models.Project(list) { SelectColor = 12 })
			{
				Assert.True(copy.ExportToKML(file, true, 0, false, true, 0, "", 0, 0, false));
				Assert.Equal(12, copy.SelectColor);
			}
			// Writing into a folder that does not exist returns false instead of throwing.
			Assert.False(project.ExportToKML(Path.Combine(file + ".d", "a.kml"), true, 0, false, true, 0, "", 0, 0, false));
		}

		[Fact]
		public void TextFilterMatchesRangesExclusionsAndWildcardsOnTextsPolygonsAndPoints()
		{
			// The range is inclusive and ignores the surrounding spaces, so "20.0" matches. Text
			// that is not a number does not match.
			using (var f = new TextFilter(" 10..20 "))
				Assert.Equal(new[] { true, true, false, false }, new[] { "15", "20.0", "25", "abc" }.Select(f.QueryValue));
			// "-50" takes 50 out of the range 1..100; values past 100 still fail.
			using (var f = new TextFilter("1..100-50"))
				Assert.Equal(new[] { true, false, false }, new[] { "49", "50", "101" }.Select(f.QueryValue));
			// "+" separates alternatives, "*" matches any run and "?" matches one character, and
			// case is ignored. "ada 5" matches A*, "B12" matches b1?, and "C1" matches neither.
			using (var f = new TextFilter("A*+b1?"))
				Assert.Equal(new[] { true, true, false }, new[] { "ada 5", "B12", "C1" }.Select(f.QueryValue));
			// A lone exclusion matches everything except X, ignoring case, so "x" fails.
			using (var f = new TextFilter("-X"))
				Assert.Equal(new[] { true, false }, new[] { "Y", "x" }.Select(f.QueryValue));

			var layer = HostApplication.CreateProject().ActiveLayer;
			var text = layer.CreateText(true);
			text.Text = "15";
			var point = layer.CreatePoint(true);
			point.No = "25";
			var polygon = layer.CreatePolygon(true);
			polygon.Text = "12";
			// Texts are tested on Text, points on No and polygons on Text. Only the point's "25"
			// falls outside 10..20.
			using (var f = new TextFilter("10..20"))
				Assert.Equal((true, false, true), (f.QueryValue(text), f.QueryValue(point), f.QueryValue(polygon)));
		}

		[Fact]
		public void PolygonTextParserSplitsBlockAndParcels()
		{
			// The block comes before "_", the first parcel between "_" and "/", and the second
			// parcel after "/". Without "_" the second parcel is empty; without "/" it is null; a
			// leading "_" leaves the whole text as the block.
			var full = new PolygonTextParser("12_5/3");
			Assert.Equal(("12", "5", "3"), (full.Ada, full.Parsel1, full.Parsel2));
			var slash = new PolygonTextParser("12/5");
			Assert.Equal(("12", "5", ""), (slash.Ada, slash.Parsel1, slash.Parsel2));
			var underscore = new PolygonTextParser("12_5");
			Assert.Equal(("12", "5", null), (underscore.Ada, underscore.Parsel1, underscore.Parsel2));
			var plain = new PolygonTextParser("_12");
			Assert.Equal(("_12", null), (plain.Ada, plain.Parsel1));
		}

		[Fact]
		public void PlanarMathsIntersectsMeasuresAndBuildsShapes()
		{
			Assert.Equal(IntersectResult.Inline, IntersectionFinder.Find(V(0, 0), V(2, 2), V(0, 2), V(2, 0), out var p));
			Assert.Equal((1.0, 1.0), (p.Y, p.X));
			// These lines meet at (1.5, 1.5), past the end of the first segment, so the result is
			// Outline rather than Inline.
			Assert.Equal(IntersectResult.Outline, IntersectionFinder.Find(V(0, 0), V(1, 1), V(0, 3), V(3, 0), out p));
			Assert.Equal(IntersectResult.Parallel, IntersectionFinder.Find(V(0, 0), V(1, 0), V(0, 1), V(1, 1), out _));
			Assert.Equal(IntersectResult.Collinear, IntersectionFinder.Find(V(0, 0), V(1, 0), V(2, 0), V(3, 0), out _));

			// Angles are in gons, 400 to a turn: +Y from the origin gives 100, and (-1, -1) gives
			// 250.
			Assert.Equal((100.0, 250.0), (Math.Round(GMath.Angle(V(0, 0), V(1, 0)), 9), Math.Round(GMath.Angle(V(0, 0), V(-1, -1)), 9)));
			// For (3, 4) against the line from (0,0) to (10,0), the foot lies 3 along the line.
			// The perpendicular is 4 long, and the sign of -4 marks the side.
			Assert.Equal((3.0, -4.0), (GMath.DikAyak(V(0, 0), V(10, 0), V(3, 4)), GMath.DikBoy(V(0, 0), V(10, 0), V(3, 4))));
			// A point 0.001 off the line counts within the 0.01 tolerance. One lying past the end
			// at Y 11 does not.
			Assert.True(GMath.PointOnLine(V(0, 0), V(10, 0), V(5, 0.001), 0.01));
			Assert.False(GMath.PointOnLine(V(0, 0), V(10, 0), V(11, 0), 0.01));
			Vertex2D a = V(0, 0), b = V(0, 0);
			// Offsetting a line that runs along +Y by 2 puts both copies at X -2.
			GMath.MakeParallel(V(0, 0), V(10, 0), 2, a, b);
			Assert.Equal((0.0, -2.0, 10.0, -2.0), (a.Y, a.X, b.Y, b.X));
			// Returns the radius, 5, and writes the centre into a.
			Assert.Equal(5.0, GMath.MakeCircleBy3Point(V(5, 0), V(0, 5), V(-5, 0), a), 9);
			Assert.Equal((0.0, 0.0), (Math.Round(a.Y, 9), Math.Round(a.X, 9)));
			// The chord is 2 long and the radius √2, so each centre lies √(2 − 1) = 1 from the
			// chord's midpoint (1, 0). That gives (1, −1) and (1, 1).
			GMath.MakeCircle2VertexAndRadius(V(0, 0), V(2, 0), Math.Sqrt(2), a, b);
			Assert.Equal((1.0, -1.0, 1.0, 1.0), (Math.Round(a.Y, 9), Math.Round(a.X, 9), Math.Round(b.Y, 9), Math.Round(b.X, 9)));

			var layer = HostApplication.CreateProject().ActiveLayer;
			var square = Square(layer, 0, 0, 10);
			var centroid = GMath.Centroid(square[0]);
			Assert.Equal((5.0, 5.0), (centroid.Y, centroid.X));
			Assert.False(GMath.IsClockWise(square[0]));
			// Squares 0..10 and 5..15 cross each other; a 1-unit square at 20 touches neither.
			Assert.True(IntersectionFinder.Find(square, Square(layer, 5, 5, 10)[0], IntersectResult.Inline));
			Assert.False(IntersectionFinder.Find(square[0], Square(layer, 20, 20, 1)[0], IntersectResult.Inline));
			var line = layer.CreatePolyline(false);
			foreach (var v in new[] { V(0, 0), V(10, 5), V(20, 0) }) line.Add(v);
			var spline = new Vertex3DArray(0);
			// The spline through three control vertices yields 21 vertices, and index 10 falls
			// exactly on the middle control vertex. An empty polyline gives false.
			Assert.True(GMath.MakeSpline(line, spline));
			Assert.Equal(21, spline.Count);
			Assert.Equal((10.0, 5.0), (Math.Round(spline[10].Y, 9), Math.Round(spline[10].X, 9)));
			Assert.False(GMath.MakeSpline(layer.CreatePolyline(false), spline));
		}

		[Fact]
		public void PolygonHelperSplitsAndUnitesPolygons()
		{
			var project = HostApplication.CreateProject();
			var layer = project.ActiveLayer;
			var square = Square(layer, 0, 0, 10);
			var points = project.CreateList<IPoint3D>();
			// Cutting along Y = 4 gives halves of 4 × 10 = 40 and 6 × 10 = 60. The cut points land
			// on the edges at X 0 and X 10.
			var halves = PolygonHelper.SeperatePolyByLine(square, V(4, -1), V(4, 11), points);
			Assert.Equal(new[] { 40.0, 60.0 }, halves.Cast<IPolygon3D>().Select(h => Math.Round(h.Area, 6)).OrderBy(x => x));
			Assert.Equal(new[] { 0.0, 10.0 }, points.Select(q => Math.Round(q.X, 6)).OrderBy(x => x));
			// A line wholly outside the square gives null.
			Assert.Null(PolygonHelper.SeperatePolyByLine(square, V(20, -1), V(20, 11), points));
			var polies = project.CreateList<IPolygon3D>();
			PolygonHelper.SeperatePolyByLineA(square, V(-1, 5), V(11, 5), polies);
			Assert.Equal(2, polies.Count);

			// The 5..15 square overlaps the 0..10 square in a 5 × 5 = 25 patch. Splitting by it
			// leaves 25 and 100 − 25 = 75.
			Assert.Equal(25.0, PolygonHelper.SeperatePolyByPolygon(Square(layer, 5, 5, 10), square).Area, 6);
			Assert.Equal(new[] { 25.0, 75.0 }, PolygonHelper.SeperatePolygonByPolyLineIteration(Square(layer, 5, 5, 10), square)
				.Cast<IPolygon3D>().Select(h => Math.Round(h.Area, 6)).OrderBy(x => x));
			// Two squares sharing an edge unite to 200; disjoint squares give null.
			Assert.Equal(200.0, PolygonHelper.UnionPolygons(square, Square(layer, 10, 0, 10)).Area, 6);
			Assert.Null(PolygonHelper.UnionPolygons(square, Square(layer, 50, 50, 1)));
		}

		[Fact]
		public void GdalToolPlacesAndWarpsRastersThroughGdalBin()
		{
			string dir = Path.Combine(Path.GetTempPath(), "geocad-gdal-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string png = Path.Combine(dir, "image.png");
			// An 8 × 4 image, so the pixel size below is the extent divided by 8 across and by 4
			// down.
			using (var bitmap = new Bitmap(8, 4)) bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			var raster = HostApplication.CreateProject().OpenRaster(png);
			var extent = raster.Extent;
			string placed = Path.Combine(dir, "placed.tif"), warped = Path.Combine(dir, "warped.tif");
			Assert.True(GDALHelper.ConvertToGTif(raster, placed));
			// Rows run downward, so the Y pixel size is negative.
			Assert.Equal(Invariant($"Origin = ({extent.Left:F15},{extent.Top:F15})|Pixel Size = ({extent.Width / 8:F15},{-extent.Height / 4:F15})"), GdalInfo(placed));
			// Eight columns move Y from 100 to 180, and four rows move X from 400 to 360. That is
			// 10 units a pixel each way, and gdalinfo lists the origin with Y first.
			var points = new[] { (0, 0, 400, 100), (8, 0, 400, 180), (0, 4, 360, 100), (8, 4, 360, 180) }
				.Select(t => new GCPoint { PixelX = t.Item1, PixelY = t.Item2, X = t.Item3, Y = t.Item4 }).ToArray();
			Assert.True(GDALHelper.Warp(raster, warped, points));
			Assert.Equal("Origin = (100.000000000000000,400.000000000000000)|Pixel Size = (10.000000000000000,-10.000000000000000)", GdalInfo(warped));
			// Writing into a missing folder returns false.
			Assert.False(GDALHelper.ConvertToGTif(raster, Path.Combine(dir, "missing", "x.tif")));
		}

		/// <summary>
		/// Formats with the invariant culture, so F15 uses a dot, as gdalinfo's output does.
		/// </summary>
		static string Invariant(FormattableString s) => FormattableString.Invariant(s);

		/// <summary>
		/// Needs gdalinfo on the PATH. The output is read to the end before WaitForExit, so a full
		/// pipe cannot stall the child. Only the Origin and Pixel Size lines are kept, joined by
		/// "|".
		/// </summary>
		static string GdalInfo(string file)
		{
			using (var process = Process.Start(new ProcessStartInfo("gdalinfo", "\"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				var lines = process.StandardOutput.ReadToEnd().Split('\n').Where(l => l.StartsWith("Origin") || l.StartsWith("Pixel Size"));
				process.WaitForExit();
				return string.Join("|", lines);
			}
		}
	}
}
