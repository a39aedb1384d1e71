/*
 * Exercises rasters and map sheets, each test with its own fresh project and a unique temp
 * directory; Dispose closes the project and deletes the directory. Png writes a small test image
 * into that directory, and Open loads it with the shared Placement, so the map coordinates
 * asserted below follow from that matrix and the 4 x 2 image size. The tests cover placement,
 * scaling, moving and cropping, the raster list, mask rings, saving a world file, the save-as
 * dialog driven through its controls, and map sheet geometry and cloning.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using NetTopologySuite.IO;
using Xunit;

namespace GeoCAD.Tests
{
	public class RasterTests : IDisposable
	{
		readonly IProject project = Host.NewProject();
		/// <summary>
		/// A unique directory per test instance, so image files never clash between tests; Dispose
		/// removes it with everything written into it.
		/// </summary>
		readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "geocad-raster-" + Guid.NewGuid().ToString("N"))).FullName;
		// Y = 2 col + 100, X = -3 row + 500: two units a pixel east, three south.
		static readonly RasterAffineMatrix Placement = new RasterAffineMatrix { A = 2, C = 100, E = -3, F = 500 };

		public void Dispose()
		{
			// The project is closed first, as its rasters were opened from files in this
			// directory.
			HostApplication.CloseProject(project);
			Directory.Delete(dir, true);
		}

		/// <summary>A 4 x 2 PNG: blue at pixel (0, 0), green elsewhere.</summary>
		string Png(string name = "map.png")
		{
			string path = Path.Combine(dir, name);
			using (var bitmap = new Bitmap(4, 2))
			{
				// The whole bitmap is filled with Lime before one pixel is set Blue, so the colour
				// of any pixel tells which image pixel a rendered or cropped result came from.
				using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.Lime);
				bitmap.SetPixel(0, 0, Color.Blue);
				bitmap.Save(path, ImageFormat.Png);
			}
			return path;
		}

		IRaster Open()
		{
			// Each call to Png rewrites map.png at the same path.
			var raster = project.OpenRaster(Png());
			raster.ImageToMap = Placement;
			return raster;
		}

		/// <summary>
		/// Extent is null here, so the extent checks in the mask test read the ring the raster
		/// hands back, not this object.
		/// </summary>
		sealed class Ring : IRasterRing
		{
			public string Name { get; set; }
			public bool Visible { get; set; } = true;
			public RasterRingType Type { get; set; }
			public IVertex2D[] Vertices { get; set; }
			public IExtent Extent => null;
		}

		/// <summary>A mask ring around the map area of pixel (0, 0).</summary>
		static Ring FirstPixel(RasterRingType type) => new Ring
		{
			Name = "a", Type = type,
			Vertices = new IVertex2D[] { new Vertex2D(99, 501), new Vertex2D(102.5, 501), new Vertex2D(102.5, 496.5), new Vertex2D(99, 496.5) }
		};

		[Fact]
		public void OpenedImageIsPlacedInMapCoordinates()
		{
			var raster = Open();
			project.ActiveRaster = raster;
			Assert.Equal(raster.Handle, project.ActiveRaster.Handle);
			Assert.Equal(raster.Handle, project.Rasters.Single().Handle);
			Assert.Equal(4, raster.ImageWidth);
			Assert.Equal(2, raster.ImageHeight);
			// Corner 2 is the image's far corner, column 4 and row 2: Y = 2 * 4 + 100 = 108 and X
			// = -3 * 2 + 500 = 494.
			Assert.Equal(108, raster[2].Y, 9);
			Assert.Equal(494, raster[2].X, 9);
			// Y 103 is column (103 - 100) / 2 = 1.5 and X 496 is row (500 - 496) / 3 ≈ 1.33; both
			// come out as 1.
			Assert.Equal(new Point(1, 1), raster.VertexToPoint(new Vertex2D(103, 496)));
			Assert.Equal(false, raster.HasEmbeddedImagePlacement);
			using (var bitmap = raster.GetRasterBitmap()) Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
			// Opening a file that does not exist may throw ArgumentException; either way the list
			// must still hold just the first raster.
			try { project.OpenRaster(Path.Combine(dir, "yok.png")); } catch (ArgumentException) { }
			Assert.Single(project.Rasters);

			// Scaling by 2 along Y about (100, 500) stretches the 8-unit width to 16, so corner 2
			// moves to Y 116 while X stays 494.
			raster.Scale(new Vertex2D(100, 500), 2, 1, false);
			Assert.Equal(116, raster[2].Y, 9);
			Assert.Equal(494, raster[2].X, 9);
			// Moving by 10 along Y and -4 along X puts corner 2 at (126, 490) and the origin at
			// (110, 496).
			raster.Move(10, -4, false);
			Assert.Equal(126, raster[2].Y, 9);
			Assert.Equal(490, raster[2].X, 9);

			var area = project.ActiveLayer.CreatePolygon(4, false);
			// After the move a pixel is 4 units wide and 3 tall from origin (110, 496): Y 118..126
			// is columns 2..4 and X 496..490 is rows 0..2, giving a 2 x 2 crop whose first pixel
			// is Lime.
			var corners = new[] { new Vertex2D(118, 496), new Vertex2D(126, 496), new Vertex2D(126, 490), new Vertex2D(118, 490) };
			for (int i = 0; i < 4; i++) area[0][i].set(corners[i]);
			var crop = raster.Crop(area[0]);
			Assert.Equal(2, crop.ImageWidth);
			Assert.Equal(2, crop.ImageHeight);
			Assert.Equal(118, crop[0].Y, 9);
			using (var bitmap = crop.GetRasterBitmap()) Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());

			// For this 4 x 2 image the answer turns from true to false between 7 and 8; a missing
			// file gives false.
			Assert.True(Raster.NeedsPyramidCache(Png(), 7));
			Assert.False(Raster.NeedsPyramidCache(Png(), 8));
			Assert.False(Raster.NeedsPyramidCache(Path.Combine(dir, "missing.png")));

			string tif = Path.Combine(dir, "geo.tif");
			// gdal_translate is started by name, so it must be on the path; -a_ullr writes the
			// same bounds as Placement into the GeoTIFF, with Y as the first value of each pair.
			Process.Start(new ProcessStartInfo("gdal_translate", $"-q -a_ullr 100 500 108 494 \"{Png()}\" \"{tif}\"") { UseShellExecute = false }).WaitForExit();
			var geo = project.OpenRaster(tif);
			Assert.Equal((true, 108.0, 494.0), (geo.HasEmbeddedImagePlacement == true, geo[2].Y, geo[2].X));
			string point = Path.Combine(dir, "point.tif");
			// The AREA_OR_POINT=Point tag must not shift the placement: corner 0 still lands on
			// the given upper-left, (100, 500).
			Process.Start(new ProcessStartInfo("gdal_translate", $"-q -mo AREA_OR_POINT=Point -a_ullr 100 500 108 494 \"{Png()}\" \"{point}\"") { UseShellExecute = false }).WaitForExit();
			geo = project.OpenRaster(point);
			Assert.Equal((100.0, 500.0), (geo[0].Y, geo[0].X));
		}

		static void SetCorners(IMapSheet sheet, double left, double top, double right, double bottom)
		{
			// Five corners in top-left, top-right, bottom-right, bottom-left order, the last
			// repeating the first; each pair is (Y, X).
			var corners = new[] { (left, top), (right, top), (right, bottom), (left, bottom), (left, top) };
			for (int i = 0; i < 5; i++) sheet[i] = new Vertex3D(corners[i].Item1, corners[i].Item2, 0);
		}

		[Fact]
		public void RasterListIndexesAddsRemovesCopiesAndEnumerates()
		{
			var list = project.Rasters;
			// Created with false, none of these is in the list until Add or Insert, which the
			// count of 3 below relies on.
			IRaster a = project.CreateRaster(false), b = project.CreateRaster(false), c = project.CreateRaster(false);
			list.Add(a);
			list.Add(c);
			list.Insert(1, b);
			Assert.Equal(3, list.Count);
			Assert.Equal(new[] { a.Handle, b.Handle, c.Handle }, list.Select(x => x.Handle));
			Assert.Equal(2, list.IndexOf(c));
			Assert.True(list.Contains(b));
			var copy = new IRaster[4];
			// CopyTo at index 1 leaves slot 0 null and writes the three rasters in list order
			// after it.
			list.CopyTo(copy, 1);
			Assert.Null(copy[0]);
			Assert.Equal(new[] { a.Handle, b.Handle, c.Handle }, copy.Skip(1).Select(x => x.Handle));
			Assert.True(list.Remove(b));
			// With b gone, removing index 0 drops a and leaves c alone at index 0.
			list.RemoveAt(0);
			Assert.Equal(c.Handle, list[0].Handle);
			Assert.False(list.Contains(a));
			Assert.Throws<ArgumentOutOfRangeException>(() => list[1]);
			list.Clear();
			Assert.Empty(list);
		}

		[Fact]
		public void MaskRingsHidePixelsAndAreAddedInsertedRemovedAndRestored()
		{
			var raster = Open();
			// The ring encloses the centre of image pixel (0, 0), at Y 101 and X 498.5, and no
			// other pixel centre, so only that pixel should change.
			raster.AddRing(FirstPixel(RasterRingType.InTransparent));
			Assert.True(raster.HasMaskChanges);
			// Name edits on the returned ring show on later GetRing calls, and its Extent comes
			// from the vertices: Left 99, Top 501.
			var ring = raster.GetRing(0);
			Assert.Equal("a", ring.Name);
			ring.Name = "b";
			Assert.Equal("b", raster.GetRing(0).Name);
			Assert.Equal(4, ring.Vertices.Length);
			Assert.Equal(99, ring.Extent.Left);
			Assert.Equal(501, ring.Extent.Top);
			using (var bitmap = raster.GetRasterBitmap())
			{
				// InTransparent clears alpha inside the ring; OutTransparent below inverts that,
				// and a hidden ring masks nothing.
				Assert.Equal(0, bitmap.GetPixel(0, 0).A);
				Assert.Equal(255, bitmap.GetPixel(3, 1).A);
			}
			ring.Type = RasterRingType.OutTransparent;
			using (var bitmap = raster.GetRasterBitmap())
			{
				Assert.Equal(255, bitmap.GetPixel(0, 0).A);
				Assert.Equal(0, bitmap.GetPixel(3, 1).A);
			}
			ring.Visible = false;
			using (var bitmap = raster.GetRasterBitmap()) Assert.Equal(255, bitmap.GetPixel(3, 1).A);

			// The inserted ring leaves Type at its default; only the order of names is checked.
			raster.InsertRing(0, new Ring { Name = "first", Vertices = ring.Vertices });
			Assert.Equal(new[] { "first", "b" }, Enumerable.Range(0, raster.GetRingCount()).Select(i => raster.GetRing(i).Name));
			Assert.True(raster.RemoveRing(raster.GetRing(1)));
			// A new ring object that was never added is not found, even with the same vertices as
			// the remaining ring.
			Assert.False(raster.RemoveRing(FirstPixel(RasterRingType.InTransparent)));
			raster.RemoveRingAt(0);
			Assert.Equal(0, raster.GetRingCount());
			Assert.Throws<ArgumentOutOfRangeException>(() => raster.GetRing(0));

			// The shell covers the whole image, and the hole is a triangle whose closing point
			// repeats its first. Restoring turns the shell into an OutTransparent ring and the
			// hole into a 3-vertex InTransparent ring, and leaves the mask counted as unchanged.
			var wkb = new WKBWriter().Write(new WKTReader().Read("POLYGON ((100 500, 108 500, 108 494, 100 494, 100 500), (101 499, 103 499, 103 497, 101 499))"));
			raster.RestoreProjectMasks(wkb);
			Assert.False(raster.HasMaskChanges);
			Assert.Equal(new[] { RasterRingType.OutTransparent, RasterRingType.InTransparent }, new[] { raster.GetRing(0).Type, raster.GetRing(1).Type });
			Assert.Equal(3, raster.GetRing(1).Vertices.Length);
			raster.RemoveRingAt(1);
			raster.AddRing(FirstPixel(RasterRingType.InTransparent));
			// The shell covers every pixel and hides nothing, so only pixel (0, 0) goes
			// transparent; pixels are read row by row, i % 4 the column and i / 4 the row.
			using (var bitmap = raster.GetRasterBitmap())
				Assert.Equal(new[] { 0, 255, 255, 255, 255, 255, 255, 255 }, Enumerable.Range(0, 8).Select(i => (int)bitmap.GetPixel(i % 4, i / 4).A));
			// Each rectangle covers one pixel, (0, 0) and (3, 1). Restoring replaces all rings set
			// so far, so the InTransparent ring added above no longer hides (0, 0) and only those
			// two pixels stay opaque.
			raster.RestoreProjectMasks(new WKBWriter().Write(new WKTReader().Read("MULTIPOLYGON (((100 500, 102 500, 102 497, 100 497, 100 500)), ((106 497, 108 497, 108 494, 106 494, 106 497)))")));
			using (var bitmap = raster.GetRasterBitmap())
				Assert.Equal(new[] { 255, 0, 0, 0, 0, 0, 0, 255 }, Enumerable.Range(0, 8).Select(i => (int)bitmap.GetPixel(i % 4, i / 4).A));
		}

		[Fact]
		public void SavedReferenceReopensWithTheSamePlacement()
		{
			var raster = Open();
			// Setting ImageToMap in Open counts as an unsaved reference change.
			Assert.True(raster.HasReferenceChanges);
			string image = Path.Combine(dir, "copy.png"), reference = Path.Combine(dir, "copy.pgw");
			// With true the image is also written at the given path; afterwards the saved
			// placement becomes the base matrix and the change flag clears.
			raster.SaveReference(reference, image, true);
			Assert.False(raster.HasReferenceChanges);
			Assert.Equal(Placement, raster.BaseImageToMap);
			Assert.True(File.Exists(image));

			// Reopening the copied image picks up copy.pgw beside it, so the placement comes back
			// without setting ImageToMap.
			var again = project.OpenRaster(image);
			Assert.True(again.HasImageToMap);
			Assert.Equal(Placement.A, again.ImageToMap.A, 9);
			Assert.Equal(Placement.F, again.ImageToMap.F, 9);
		}

		[Fact]
		public void SaveAsRasterDialogWritesTheChosenGeoTiff()
		{
			var raster = Open();
			string target = Path.Combine(dir, "out.tif");
			// The dialog type is looked up by name through reflection and built with the raster as
			// its constructor argument.
			var type = typeof(Raster).Assembly.GetType("BravaZa.GeoCAD.SaveAsRaster");
			using (var form = (Form)Activator.CreateInstance(type, raster))
			{
				form.Show();
				var format = form.Controls.Find("cbRasterFormat", false).Cast<DevExpress.XtraEditors.ComboBoxEdit>().Single();
				var ok = form.Controls.Find("btOK", false).Cast<DevExpress.XtraEditors.SimpleButton>().Single();
				form.Controls.Find("beFilePath", false).Single().Text = target;
				// Clicking OK with format index 0 leaves DialogResult at None; with index 2 it
				// writes the target file and sets a result.
				format.SelectedIndex = 0;
				ok.PerformClick();
				Assert.Equal(DialogResult.None, form.DialogResult);
				format.SelectedIndex = 2;
				ok.PerformClick();
				Assert.True(File.Exists(target));
				Assert.NotEqual(DialogResult.None, form.DialogResult);
			}
		}

		[Fact]
		public void MapSheetCornersSegmentsRingPolygonAndClone()
		{
			var sheet = project.ActiveLayer.CreateMapsheet(true);
			SetCorners(sheet, 1000, 2000, 1500, 1800);
			sheet.Name = "H23-a";
			sheet.Ust = "top";
			sheet.B = 40.5;
			sheet.Scale = 5000;
			// Segment 1 runs from the top-right to the bottom-right corner, so it starts at Y 1500
			// and ends at X 1800.
			Assert.Equal(1500, sheet.GetSegment(1).First.Y);
			Assert.Equal(1800, sheet.GetSegment(1).Last.X);
			var ring = sheet.ToRing();
			Assert.Equal(5, ring.Count);
			Assert.Equal(1800, ring[2].X);
			// The width 1500 - 1000 and the height 2000 - 1800 give 500 * 200.
			Assert.Equal(500 * 200, sheet.ToPolygon().Area, 6);
			Assert.Equal(1000, sheet.Extent.Left);
			Assert.Equal(2000, sheet.Extent.Top);

			// The clone is independent: renaming it and moving its vertex 1 leave the sheet as it
			// was, while Ust, B and Scale carry over.
			var clone = (IMapSheet)sheet.Clone();
			clone.Name = "other";
			clone[1] = new Vertex3D(1600, 2000, 0);
			Assert.Equal("H23-a", sheet.Name);
			Assert.Equal("top", clone.Ust);
			Assert.Equal(1500, sheet[1].Y);
			Assert.Equal(40.5, clone.B);
			Assert.Equal(5000, clone.Scale);
		}
	}
}
