// Projects and layers: the hub, projects, layers, geometry in layers, queries, edits, files, CRS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using DevExpress.XtraBars;
using Xunit;
using CommandCursor = BravaZa.GeoCAD.CommandCursor;
using CommandFlags = BravaZa.GeoCAD.CommandFlags;
using FindOption = BravaZa.GeoCAD.Types.FindOption;
using GTransform = BravaZa.GeoCAD.GTransform;
using NativeMethods = BravaZa.GeoCAD.NativeMethods;
using ObjectType = BravaZa.GeoCAD.Types.ObjectType;
using RingState = BravaZa.GeoCAD.Types.RingState;
using StringOption = BravaZa.GeoCAD.Types.StringOption;

namespace GeoCAD.Tests
{
	/// <summary>
	/// Tests of the project hub, projects and layers; the static helpers below are also used by
	/// HistoryTests.
	/// </summary>
	public class ProjectTests
	{
		/// <summary>
		/// Creates the main form once per process, then a project through HostApplication; unless
		/// control is false a TestDrawControl is attached so renderer and cursor calls work.
		/// Callers dispose the project.
		/// </summary>
		internal static IProject Open(bool control = true)
		{
			if (HostApplication.MainForm == null) HostApplication.MainForm = new TestMainForm();
			var project = HostApplication.CreateProject();
			// The control is not kept here; other tests reach it through p.ActiveControl, so its
			// constructor must link it to the project.
			if (control) new TestDrawControl(project);
			return project;
		}

		/// <summary>
		/// Arguments are in Y, X order like Vertex3D; true places the line in the layer at once.
		/// </summary>
		internal static ILine3D Line(ILayer layer, double y1, double x1, double y2, double x2)
		{
			var line = layer.CreateLine(true);
			line.First = new Vertex3D(y1, x1, 0);
			line.Last = new Vertex3D(y2, x2, 0);
			return line;
		}

		/// <summary>
		/// Four corners from (y, x) grow by size in both axes, and the polygon is placed in the
		/// layer; with size 10 its area is 100.
		/// </summary>
		internal static IPolygon3D Square(ILayer layer, double y, double x, double size)
		{
			var ring = new LinearRing(0, RingState.Positive);
			ring.Add(new Vertex2D(y, x));
			ring.Add(new Vertex2D(y + size, x));
			ring.Add(new Vertex2D(y + size, x + size));
			ring.Add(new Vertex2D(y, x + size));
			return layer.CreatePolygon(new List<ILinearRing> { ring }, true);
		}

		/// <summary>
		/// z is a float, stored into point.Z; true puts the point in the layer.
		/// </summary>
		internal static IPoint3D Point(ILayer layer, double y, double x, float z = 0)
		{
			var point = layer.CreatePoint(true);
			point.Y = y;
			point.X = x;
			point.Z = z;
			return point;
		}

		/// <summary>
		/// Records what SaveAs reports: BeginWrite's maximum, the last progress position and every
		/// error; OnError returns false and never asks to hide later messages.
		/// </summary>
		sealed class SaveAction : ISaveFileAction
		{
			public readonly List<string> Errors = new List<string>();
			public int Max = -1, Last = -1;
			public IntPtr Handle => IntPtr.Zero;
			public void BeginWrite(int max) => Max = max;
			public void Progress(int pos) => Last = pos;
			public bool OnError(string error, out bool hideMessageUntilRestart) { Errors.Add(error); hideMessageUntilRestart = false; return false; }
			public void EndWrite() { }
		}

		/// <summary>
		/// Deriving from MarshalByRefObject lets the test call it through a proxy while it runs in
		/// the child domain and reads that domain's HostApplication.
		/// </summary>
		public class HubStart : MarshalByRefObject
		{
			public string[] Recent() => HostApplication.RecentProjects.ToArray();
		}

		[Fact]
		public void HubReadsRecentProjectsFromDataFolderOfWorkingDirectory()
		{
			// The recent list sits in Data/RecentProjects.dat under a temp folder with two names.
			string dir = Path.Combine(Path.GetTempPath(), "geocad-hub-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "Data"));
			File.WriteAllLines(Path.Combine(dir, "Data", "RecentProjects.dat"), new[] { "a.geox", "b.geox" });
			string cwd = Environment.CurrentDirectory;
			// The current directory is process-wide, so switching it after creating the hub object
			// also affects the child domain before Recent is called.
			var domain = AppDomain.CreateDomain("hub", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				var hub = (HubStart)domain.CreateInstanceAndUnwrap(typeof(HubStart).Assembly.FullName, typeof(HubStart).FullName);
				Environment.CurrentDirectory = dir;
				Assert.Equal(new[] { "a.geox", "b.geox" }, hub.Recent());
			}
			finally
			{
				// The directory is restored and the domain unloaded even if the assert fails.
				Environment.CurrentDirectory = cwd;
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void ProjectsAreCreatedSwitchedAndClosed()
		{
			var created = new List<IProject>();
			var changes = new List<(IProject, IProject)>();
			// The handlers are kept in locals so finally can detach the same delegates from the
			// static events.
			Action<IProject> onCreate = created.Add;
			ActiveProjectChangedEventHandler onChange = (a, b) => changes.Add((a, b));
			HostApplication.OnCreateProject += onCreate;
			HostApplication.ActiveProjectChanged += onChange;
			try
			{
				// Each new project raises OnCreateProject, in creation order.
				IProject a = Open(false), b = Open(false);
				Assert.True(created.SequenceEqual(new[] { a, b }));
				HostApplication.ActiveProject = a;
				HostApplication.ActiveProject = b;
				Assert.Equal((a, b), changes.Last());
				Assert.StartsWith("( & ) ", a.Title);
				Assert.Equal("Yeni Proje", b.Title);
				// Disposing the active project clears ActiveProject, reports (b, null) as the
				// change and drops b from Projects.
				b.Dispose();
				Assert.Null(HostApplication.ActiveProject);
				Assert.Equal((b, (IProject)null), changes.Last());
				Assert.False(HostApplication.Projects.Contains(b));
				Point(a.ActiveLayer, 1, 2);
				// Clone copies the point (count 1) as a new object with its own handle.
				var clone = a.Clone();
				Assert.Equal(1, clone.GetTotalObjectCount());
				Assert.NotEqual(a.ActiveLayer.Points[0].Handle, clone.ActiveLayer.Points[0].Handle);
				clone.Dispose();
				a.Dispose();
			}
			finally
			{
				HostApplication.OnCreateProject -= onCreate;
				HostApplication.ActiveProjectChanged -= onChange;
			}
		}

		public sealed class ProbeCommand : AbstractCommand
		{
			/// <summary>
			/// Counts constructions across all tests, so tests compare before and after values, not
			/// totals.
			/// </summary>
			public static int Created;
			public readonly List<string> Events = new List<string>();

			public ProbeCommand(IProject project, BarButtonItem button) : base(project, button)
			{
				Created++;
				// Draw and Snap cursor flags select the DrawWithSnap pair: index 0 with no snap
				// mode, index 1 once one is on.
				Cursor = CommandCursor.Draw | CommandCursor.Snap;
			}

			/// <summary>
			/// SetToLastCommand lets a later left click with no command running start a new one of
			/// this type.
			/// </summary>
			public override CommandFlags CommandFlag => CommandFlags.AddToCommandList | CommandFlags.SetToLastCommand;
			public override void MouseDown(MouseEventArgs e) => Events.Add("down");
			public override void MouseMove(MouseEventArgs e) => Events.Add("move");
			public override void KeyDown(KeyEventArgs e) => Events.Add("key");
		}

		[Fact]
		public void InputReachesTheLatestCommandAndALeftClickRestartsTheLastOne()
		{
			var p = Open();
			var command = new ProbeCommand(p, null);
			Assert.Same(HostApplication.Cursors.DrawWithSnap[0], p.Cursor);
			p.Snap.VertexPoint = true;
			Assert.Same(HostApplication.Cursors.DrawWithSnap[1], p.ActiveControl.Cursor);
			var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
			// Move, down and key input all reach the newest command, in order.
			p.MouseMove(click);
			p.MouseDown(click);
			p.KeyDown(new KeyEventArgs(Keys.A));
			Assert.Equal(new[] { "move", "down", "key" }, command.Events);
			// After moving the command into the host's global manager, a left click still reaches
			// it.
			var global = p.CommandManager.Last;
			p.CommandManager.Remove(global);
			HostApplication.CommandManager.Add(global);
			p.MouseDown(click);
			HostApplication.CommandManager.Remove(global);
			Assert.Equal(new[] { "move", "down", "key", "down" }, command.Events);
			// Once the command is removed the cursor goes back to default; a right click then
			// creates nothing, while a left click builds a new ProbeCommand that becomes Last.
			p.Remove(command);
			Assert.Same(Cursors.Default, p.Cursor);
			int created = ProbeCommand.Created;
			p.MouseDown(new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			Assert.Equal(created, ProbeCommand.Created);
			p.MouseDown(click);
			Assert.Equal(created + 1, ProbeCommand.Created);
			Assert.IsType<ProbeCommand>(p.CommandManager.Last);
			p.Dispose();
		}

		[Fact]
		public void DocumentPropertiesReadBackAndTitleMarksChanges()
		{
			var p = Open();
			HostApplication.ActiveProject = p;
			// The title shows the file name, and " *" is added once a history Append marks the
			// project changed.
			p.FileName = "ada.geox";
			p.Scale = 500;
			p.LastPointNo = "P12";
			p.BackgroundColor = 3;
			Assert.Equal(500, p.Scale);
			Assert.Equal("P12", p.LastPointNo);
			Assert.Equal(3, p.BackgroundColor);
			// IncreasePointNo raises the trailing number and keeps its width: "P12" gives "P13",
			// "A009" gives "A010".
			Assert.Equal("P13", p.IncreasePointNo(p.LastPointNo));
			Assert.Equal("A010", p.IncreasePointNo("A009"));
			Assert.Equal("ada.geox", p.Title);
			p.HistoryManager.Append(Point(p.ActiveLayer, 1, 1));
			Assert.Equal("ada.geox *", p.Title);
			p.Dispose();
		}

		/// <summary>
		/// Open(false) attaches no control, so the colour must be kept by the project itself.
		/// </summary>
		[Fact]
		public void BackgroundColorWithoutRendererUsesTheProjectsOwn()
		{
			var p = Open(false);
			p.BackgroundColor = 5;
			Assert.Equal(5, p.BackgroundColor);
			p.Dispose();
		}

		[Fact]
		public void LayersAreListedFoundAndMadeFromDefaults()
		{
			// A new project already holds layer "0", so "A" is second, at index 1.
			var p = Open();
			var a = p.CreateLayer("A");
			Assert.Equal(a, p.FindLayer("A"));
			Assert.Null(p.FindLayer("B"));
			Assert.Equal(2, p.Count);
			Assert.Equal(1, p.IndexOf(a));
			// PopBack takes off the last layer and Insert(0, …) puts it in front; done twice the
			// order is B, A, 0.
			p.Insert(0, p.PopBack());
			Assert.Equal("A", p[0].Name);
			p.CreateLayer("B");
			p.Insert(0, p.PopBack());
			Assert.Equal(new[] { "B", "A", "0" }, p.Select(l => l.Name));
			p.ActiveLayer = a;
			// LayerFromCode makes the layer for a code once; the second call returns the same
			// layer, found by name.
			var made = HostApplication.DefaultLayers.LayerFromCode(p, DefaultLayerCode.M2_YAZI);
			Assert.Equal("Alan m² Yaz", made.Name);
			Assert.Equal(made, p.FindLayer("Alan m² Yaz"));
			Assert.Equal(made, HostApplication.DefaultLayers.LayerFromCode(p, DefaultLayerCode.M2_YAZI));
			Assert.True(p.Remove(made));
			Assert.Null(p.FindLayer("Alan m² Yaz"));
			p.Dispose();
		}

		[Fact]
		public void GeometryGoesIntoLayersAndComesBack()
		{
			var p = Open();
			var layer = p.ActiveLayer;
			// The point and square are created with true and counted; loose, made with false,
			// stays outside until added to another layer.
			var point = Point(layer, 10, 20, 5);
			var square = Square(layer, 0, 0, 10);
			var loose = layer.CreateLine(false);
			Assert.Equal(1, layer.Points.Count);
			Assert.Equal(4, square[0].Count);
			Assert.Equal(2, p.GetTotalObjectCount());
			// FindGeometryById returns the same object, with an equal Handle.
			Assert.Equal(point.Handle, layer.FindGeometryById(point.Id).Handle);
			// Top is 20, the point's X, while the largest Y is 10, so Top follows X.
			Assert.Equal(20, layer.Extent().Top);
			Assert.Equal(square.Handle, layer.PointInPolygon(new Vertex2D(5, 5)).Handle);
			Assert.Null(layer.PointInPolygon(new Vertex2D(50, 50)));
			Assert.Null(p.PointInPolygon(new Vertex2D(50, 50)));
			var other = p.CreateLayer("other");
			// Adding to another layer moves the object: the first layer keeps no point.
			other.Add(point);
			other.Add(loose);
			Assert.Equal(0, layer.GetObjectCount(ObjectType.Point));
			Assert.Equal(1, other.Lines.Count);
			other.Remove(point);
			layer.Remove(square);
			Assert.True(layer.Empty);
			p.Dispose();
		}

		[Fact]
		public void LayerLookFlagsAndHierarchyPassThrough()
		{
			var p = Open();
			var layer = p.ActiveLayer;
			// Color picks a palette index and ColorValue returns that palette colour; an explicit
			// ARGB colour can then be set over it.
			layer.Color = 1;
			Assert.Equal(HostApplication.GetPaletteColor(1), layer.ColorValue);
			layer.ColorValue = System.Drawing.Color.FromArgb(255, 0, 0, 255);
			Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0, 255).ToArgb(), layer.ColorValue.ToArgb());
			layer.IsShowAreaHatch = false;
			Assert.False(layer.IsShowAreaHatch);
			layer.IsShowAreaHatch = true;
			Assert.True(layer.IsShowAreaHatch);
			layer.ShowPointNo = true;
			layer.Lock = true;
			Assert.True(layer.ShowPointNo && layer.Lock && !layer.ShowPointZ);
			layer.Name = "renamed";
			Assert.Equal("renamed", p.FindLayer("renamed").Name);
			// The child is linked with SetParent on the concrete Layer and unlinked by setting
			// Parent to null.
			var child = p.CreateLayer("child");
			((Layer)child).SetParent(layer);
			Assert.Equal(1, layer.ChildLayerCount);
			child.Parent = null;
			Assert.Equal(0, layer.ChildLayerCount);
			// Equals with null is false; the layer found again by its new name is equal and hashes
			// the same.
			Assert.False(layer.Equals(layer, null));
			Assert.True(layer.Equals(layer, p.FindLayer("renamed")));
			Assert.Equal(layer.GetHashCode(), p.FindLayer("renamed").GetHashCode());
			p.Dispose();
		}

		[Fact]
		public void SpatialQueriesFindPolygonsFromLinesPointsAndGeometriesAtCoordinates()
		{
			var p = Open();
			var layer = p.ActiveLayer;
			// Four lines close a 10 by 10 square; the polygon built around (5,5) has area 100
			// (Math.Abs drops the sign), and none is found at (50,50).
			Line(layer, 0, 0, 10, 0);
			Line(layer, 10, 0, 10, 10);
			Line(layer, 10, 10, 0, 10);
			Line(layer, 0, 10, 0, 0);
			var polygon = p.FindPolygonFromLines(new Vertex2D(5, 5));
			Assert.Equal(100, Math.Abs(polygon[0].Area), 6);
			Assert.Null(p.FindPolygonFromLines(new Vertex2D(50, 50)));
			Assert.Single(p.FindPolygonsFromLines(p.ActiveLayer[ObjectType.Line]));
			var point = Point(layer, 3, 3);
			point.No = "N7";
			// The coordinate search uses tolerance 0.1; (3.05, 3) lies 0.05 from the point.
			Assert.Single(p.FindPoint(new Vertex2D(3.05, 3), 0.1, false));
			var found = p.CreateList<IPoint3D>();
			// Equal finds "N7" from "n7", so case is ignored; EndWidth with "N" finds nothing
			// since "N7" ends in 7.
			Assert.True(p.FindPoint(found, "n7", FindOption.None, StringOption.Equal));
			Assert.False(p.FindPoint(p.CreateList<IPoint3D>(), "N", FindOption.None, StringOption.EndWidth));
			var hits = p.CreateList<IGeometry>();
			// (5, 0.01) is 0.01 from the first line, within 0.1, and only that line is hit.
			Assert.True(p.GetGeometriesByCoordOn(hits, new Vertex2D(5, 0.01), false, 0.1, null));
			Assert.Single(hits);
			Assert.True(p.QueryBelongToProject(point));
			p.Dispose();
		}

		[Fact]
		public void HeightsComeFromTrianglesAndNearestPoints()
		{
			var p = Open();
			// With corners at Y,X (0,0), (10,0), (0,10) and Z 10, 20, 30 the plane is Z = 10 + Y +
			// 2X, so (2,2) gets 16.
			var t = p.ActiveLayer.CreateTriangle(true);
			t.First = new Vertex3D(0, 0, 10);
			t.Second = new Vertex3D(10, 0, 20);
			t.Third = new Vertex3D(0, 10, 30);
			var v = new Vertex3D(2, 2, 0);
			Assert.True(p.TryAssignZFromTriangles(v));
			Assert.Equal(16, v.Z, 4);
			var outside = new Vertex3D(20, 20, 0);
			// (20,20) is outside the triangle, so interpolation fails; after a point at (20,21)
			// with Z 7 is added, the nearest-point method copies 7.
			Assert.False(p.ZInterpolation(outside));
			Point(p.ActiveLayer, 20, 21, 7);
			Assert.True(p.TryAssignZFromNearestPoints(outside));
			Assert.Equal(7, outside.Z, 4);
			p.Dispose();
		}

		[Fact]
		public void WholeProjectMovesAndCropsByRing()
		{
			var p = Open();
			Square(p.ActiveLayer, 0, 0, 10);
			Point(p.ActiveLayer, 20, 20);
			// Moving by (5, -3) takes the square's corner from (0,0) to (5,-3), which becomes the
			// extent's Left and Bottom.
			p.MoveProject(5, -3, false);
			var e = p.Extent();
			Assert.Equal(5, e.Left, 6);
			Assert.Equal(-3, e.Bottom, 6);
			// The ring spans Y 0..10 and X -10..10; the moved square spans Y 5..15, X -3..7, so
			// the crop keeps 5 by 10, area 50, and the moved point (25,17) is dropped.
			var ring = new LinearRing(0, RingState.Positive);
			ring.Add(new Vertex2D(0, -10));
			ring.Add(new Vertex2D(10, -10));
			ring.Add(new Vertex2D(10, 10));
			ring.Add(new Vertex2D(0, 10));
			var crop = p.CropByRing(ring);
			Assert.Equal(0, crop.GetObjectCount(ObjectType.Point));
			Assert.Equal(50, Math.Abs(crop[0].Polygons[0][0].Area), 6);
			crop.Dispose();
			p.Dispose();
		}

		[Fact]
		public void LineTypesAreFoundRemovedAndRemapped()
		{
			IProject p = Open(), q = Open(false);
			// A new project has "Continuous" at index 0.
			Assert.Equal(0, p.FindLineTypeIndex("Continuous"));
			var line = Line(p.ActiveLayer, 0, 0, 1, 1);
			// q receives p's single line.
			q.Combine(p, true);
			Assert.Equal(1, q.GetTotalObjectCount());
			// Index 3 names no line type, so the check fails with index 3 marked WrongReference,
			// and the highest used index reads 3.
			var bad = new Dictionary<int, LineTypeStatus>();
			((Geometry)line).StyleIndex = 3;
			Assert.False(p.CheckLineTypes(bad));
			Assert.Equal(LineTypeStatus.WrongReference, bad[3]);
			Assert.Equal(3u, p.GetMaxUsedLineTypeIndex());
			q.Add(p.GetLineType(0));
			p.ClearLineTypes();
			Assert.True(p.CheckLineTypes(new Dictionary<int, LineTypeStatus>()));
			p.Dispose();
			Assert.Equal("Continuous", q.GetLineType(q.GetLineTypeCount() - 1).Name);   // q keeps its own copy
			q.Dispose();
		}

		[Fact]
		public void BlockDefinitionsAreAddedUsedAndRemovedWhenUnused()
		{
			var p = Open();
			// Definitions are keyed by name: a second "kapi" is refused.
			var definition = p.CreateBlockGeometryDefinition("kapi");
			Assert.True(p.Add(definition));
			Assert.False(p.Add(p.CreateBlockGeometryDefinition("kapi")));
			Assert.Equal("kapi", p.FindDefinition("kapi").Name);
			// While a block uses it, the definition is not removed as unused; renaming updates the
			// block's Definition, and once the block is gone one definition is removed, leaving
			// none.
			var block = p.ActiveLayer.CreateBlock(definition, 2, true);
			Assert.Equal(0, p.RemoveUnusedBlockDefinition());
			Assert.True(p.RenameBlockDefinition(definition, "pencere"));
			Assert.Equal("pencere", block.Definition);
			p.ActiveLayer.Remove(block);
			Assert.Equal(1, p.RemoveUnusedBlockDefinition());
			Assert.Equal(0, p.GetBlockGeometryDefCount());
			p.Dispose();
		}

		[Fact]
		public void ReferencesAreOneLevelDeep()
		{
			IProject p = Open(false), r = Open(false), s = Open(false);
			// AddReference sets the parent; r, itself a reference, accepts none, so references go
			// one level deep.
			p.AddReference(r);
			Assert.Same(p, r.ParentProject);
			r.AddReference(s);
			Assert.Empty(r.ReferenceProjects);
			// The clone gets its own reference whose parent is the clone, with the same one-level
			// limit.
			var copy = p.Clone();
			Assert.Same(copy, copy.ReferenceProjects.Single().ParentProject);
			copy.ReferenceProjects.Single().AddReference(s);
			Assert.Empty(copy.ReferenceProjects.Single().ReferenceProjects);
			copy.Dispose();
			p.RemoveReference(r);
			Assert.Null(r.ParentProject);
			s.Dispose();
			r.Dispose();
			p.Dispose();
		}

		[Fact]
		public void SaveWritesGeoxAndShapefilesAndRefusesOtherFormatsThroughOnError()
		{
			// The point number, geometry kind and user-data key must all show up in the .geox XML;
			// Max is 1 for the single object.
			var p = Open();
			Point(p.ActiveLayer, 1, 2).No = "K1";
			p.AddUserData("owner", "ada");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".geox");
			var action = new SaveAction();
			p.SaveAs(file, new Dictionary<string, string>(), action);
			Assert.Empty(action.Errors);
			Assert.Equal(1, action.Max);
			string xml = File.ReadAllText(file);
			Assert.Contains("No=\"K1\"", xml);
			Assert.Contains("POINT", xml);
			Assert.Contains("Key=\"owner\"", xml);
			// Saving sets FileName and clears Changed.
			Assert.Equal(file, p.FileName);
			Assert.False(p.Changed);
			var line = p.ActiveLayer.CreateLine(true);
			line.Last = new Vertex3D(5, 5, 0);
			string shp = Path.ChangeExtension(file, ".shp");
			p.ActiveLayer.CreateText(true);
			// A .shp save writes one file per kind with _point and _line suffixes and none for the
			// absent polygons; the point's Y=1, X=2 comes back as shapefile coordinate (1, 2),
			// with the layer name in its Layer attribute.
			p.SaveAs(shp, null, action);
			Assert.False(File.Exists(Path.ChangeExtension(file, null) + "_polygon.shp"));
			var points = NetTopologySuite.IO.Esri.Shapefile.ReadAllFeatures(Path.ChangeExtension(file, null) + "_point.shp");
			Assert.Equal(new NetTopologySuite.Geometries.Coordinate(1, 2), points.Single().Geometry.Coordinate);
			Assert.Equal(p.ActiveLayer.Name, points.Single().Attributes["Layer"]);
			Assert.Single(NetTopologySuite.IO.Esri.Shapefile.ReadAllGeometries(Path.ChangeExtension(file, null) + "_line.shp"));
			// Any other extension, such as .dwg, is refused through OnError with a message naming
			// it; the shapefile save raised none.
			p.SaveAs(Path.ChangeExtension(file, ".dwg"), null, action);
			Assert.Contains(".dwg", Assert.Single(action.Errors));
			File.Delete(file);
			p.Dispose();
		}

		[Fact]
		public void UserDataIsTypedPerKey()
		{
			var p = Open(false);
			// Each key holds one typed value: an int cannot be read as a string, and adding again
			// under the same key replaces it with a value of a new type.
			Assert.True(p.AddUserData("n", 42));
			Assert.True(p.TryGetUserData("n", out int n));
			Assert.Equal(42, n);
			Assert.False(p.TryGetUserData("n", out string s));
			Assert.True(p.AddUserData("n", new DateTime(2020, 1, 2)));
			Assert.True(p.TryGetUserData("n", out DateTime d) && d.Day == 2);
			Assert.True(p.RemoveUserData("n"));
			Assert.False(p.UserDataExists("n"));
			p.Dispose();
		}

		[Fact]
		public void CrsFollowsDatumAndTransformsZoneToGeographicAndBack()
		{
			var p = Open();
			// TM3 with DOM 30 puts the central meridian at 30; 500000, the easting on that
			// meridian, maps to Y = 30.
			var datum = p.Datum;
			datum.Projection = ProjectionType.TM3;
			datum.DOM = 30;
			var fresh = new Vertex2D(500000, 4400000);
			GTransform.UTMToGeographic(fresh, datum);
			Assert.Equal(30, fresh.Y, 6);
			datum.Name = DatumType.ITRF;
			// After the switch to ITRF the system reads as projected with central meridian 30,
			// scale factor 1 and slice 10; the variant from WithProjection has the UTM scale
			// factor 0.9996.
			using (var crs = p.CoordinateReferenceSystem)
			{
				Assert.True(crs.IsProjected);
				Assert.Equal(30, crs.CentralMeridian);
				Assert.Equal(1, crs.ScaleFactor);
				Assert.Equal(10, crs.Slice);
				using (var utm = crs.WithProjection(36, 33, true))
					Assert.Equal(0.9996, utm.ScaleFactor);
			}
			// Y carries longitude and X latitude; converting back returns the input within three
			// decimals.
			var v = new Vertex2D(500000, 4400000);
			GTransform.UTMToGeographic(v, datum);
			Assert.Equal(30, v.Y, 6);
			Assert.Equal(39.7340495594, v.X, 9);
			GTransform.GeographicToUTM(v, datum);
			Assert.Equal(500000, v.Y, 3);
			Assert.Equal(4400000, v.X, 3);
			var point = Point(p.ActiveLayer, 500000, 4400000);
			var list = p.CreateList<IGeometry>();
			list.Add(point);
			// UtmToGeo changes the listed geometries through the history manager, so one Undo puts
			// the point back at Y=500000.
			using (var crs = p.CoordinateReferenceSystem)
				Assert.True(GTransform.UtmToGeo(p, list, crs, true));
			Assert.Equal(30, point.Y, 6);
			Assert.True(p.HistoryManager.Undo());
			Assert.Equal(500000, point.Y, 6);
			p.Dispose();
		}

		[Fact]
		public void ConfigChangesReachTheirListeners()
		{
			int changes = 0;
			// After the handler is detached, the second ConfigChanged no longer reaches it, so the
			// count stays 1.
			Action onChange = () => changes++;
			HostApplication.OnConfigChanged += onChange;
			HostApplication.ConfigChanged();
			HostApplication.OnConfigChanged -= onChange;
			HostApplication.ConfigChanged();
			Assert.Equal(1, changes);
		}

		[Fact]
		public void PluginHelpersCorrectPointsAndObjects()
		{
			var p = Open();
			var layer = p.ActiveLayer;
			// A two-vertex polyline is made and its second vertex set to Y=10; point correction
			// with tolerance 0.1 snaps the nearby point onto Y=10.
			var line = layer.CreatePolyline(2, true);
			line[1].Y = 10;
			var near = Point(layer, 10.05, 0.02);
			var list = p.CreateList<IGeometry>();
			list.Add(line);
			list.Add(near);
			Assert.True(NativeMethods.PointCorrectionOnObject(list, 0.1, true));
			Assert.Equal(10, near.Y, 9);
			// A point 0.01 off the middle of the line makes ObjectCorrectionByPoint add a vertex
			// there, giving 3.
			var onLine = Point(layer, 5, 0.01);
			list.Add(onLine);
			Assert.True(NativeMethods.ObjectCorrectionByPoint(list, 0.1, true));
			Assert.Equal(3, line.Count);
			// One length text per segment: the two halves are 5 each, shown with two decimals.
			NativeMethods.CreateTextFromLines(list, layer, 1);
			Assert.Equal(new[] { "5.00", "5.00" }, layer.Texts.Select(t => t.Text));
			var slanted = p.CreateList<IGeometry>();
			// The first line runs 10 along Y with X fixed; the second goes 3 in Y and 4 in X, so
			// it is 5 long and its text sits at the midpoint (1.5, 42) with angle 340.97.
			slanted.Add(Line(layer, 100, 200, 110, 200));
			slanted.Add(Line(layer, 0, 40, 3, 44));
			NativeMethods.CreateTextFromLines(slanted, layer, 1);
			Assert.Equal(0f, layer.Texts[layer.Texts.Count - 2].Angle);   // due east: 0, not 400 from the float rounding
			var length = layer.Texts.Last();
			Assert.Equal((1.5, 42.0, 340.97, true), (Math.Round(length.ApplicationPoint.Y, 9), Math.Round(length.ApplicationPoint.X, 9), Math.Round(length.Angle, 2), length.TextWidth > 0));
			p.Dispose();
		}
	}
}
