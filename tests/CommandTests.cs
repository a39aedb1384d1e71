/*
 * Drives a project's command stack through test commands and checks how commands stack, suspend,
 * resume and hand back results. A test command records every suspend, resume, execute and
 * mouse-down it gets. A fixture gives each test a fresh project on a small drawing control and
 * simulates clicks: it sets the project's mouse position, then sends a move, a press and a
 * release. Constructing a command puts it on top of the project's command manager. Several
 * creation commands report through a callback after a right click, so those tests pump the message
 * loop until the callback has run, then check the stack is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommandFlags = BravaZa.GeoCAD.CommandFlags;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using GeometryDrawParameter = BravaZa.GeoCAD.Types.GeometryDrawParameter;
using Xunit;

namespace GeoCAD.Tests
{
	/// <summary>A plug-in command: its flags are fixed when it is made; it counts what the stack does to it.</summary>
	public sealed class TestCommand : AbstractCommand
	{
		/// <summary>
		/// Carries the flags from Next, which runs as the base-constructor argument, to the first
		/// read of CommandFlag. A derived field cannot be set from a constructor parameter before
		/// the base constructor runs, and the base may read CommandFlag. ThreadStatic keeps tests
		/// on other threads from seeing each other's flags.
		/// </summary>
		[ThreadStatic] static CommandFlags next;
		/// <summary>
		/// Null until CommandFlag is first read. It is then fixed from next, so later constructions
		/// that overwrite next leave this command's flags alone.
		/// </summary>
		CommandFlags? flags;
		/// <summary>
		/// Each counter is raised only by the matching override below.
		/// </summary>
		public int Suspends, Resumes, Executes, Downs;
		/// <summary>
		/// Answer returned by QuerySelectGeometry. The default accepts every geometry; selector
		/// tests swap it to reject one handle.
		/// </summary>
		public Func<IGeometry, bool> Veto = g => true;

		/// <summary>
		/// Next runs before the base constructor body, so next already holds this command's flags
		/// if the base reads CommandFlag while registering.
		/// </summary>
		public TestCommand(IProject project, CommandFlags flags) : base(Next(project, flags), (ICommand)null) { }
		static IProject Next(IProject project, CommandFlags f) { next = f; return project; }

		/// <summary>
		/// The first read latches the thread-static value, so each instance keeps the flags it was
		/// built with.
		/// </summary>
		public override CommandFlags CommandFlag => flags ??= next;
		/// <summary>
		/// Reported as CommandScope. Tests narrow it to points to limit what a select-all may
		/// return.
		/// </summary>
		public BravaZa.GeoCAD.Types.ObjectQuery Scope = BravaZa.GeoCAD.Types.ObjectQuery.All;
		public override BravaZa.GeoCAD.Types.ObjectQuery CommandScope => Scope;
		public override void Suspend() => Suspends++;
		public override void Resume() => Resumes++;
		public override void Execute() => Executes++;
		public override void MouseDown(MouseEventArgs e) => Downs++;
		public override bool QuerySelectGeometry(IGeometry geometry) => Veto(geometry);
	}

	/// <summary>A project on a 200 x 100 pixel drawing control, one map unit a pixel, with point snapping on.</summary>
	public abstract class CommandFixture : IDisposable
	{
		protected readonly IProject project = Host.NewProject();
		protected readonly TestDrawControl control;
		protected readonly ILayer layer;

		protected CommandFixture()
		{
			// Installs a Windows Forms synchronization context on the test thread, so work posted
			// through it runs when the message loop is pumped here.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			control = new TestDrawControl(project, 200, 100);
			control.Renderer.SetViewPort(new Extent(0, 0, 100, 200), true);
			layer = project.ActiveLayer;
			// With point snapping on, a click half a unit from an existing point lands on that
			// point. The polyline test depends on this.
			project.Snap.Point = true;
		}

		/// <summary>
		/// Disposing the top command takes it off the stack, so the loop empties the stack from the
		/// top down before the control and project go.
		/// </summary>
		public virtual void Dispose()
		{
			while (project.CommandManager.Count > 0) project.CommandManager.Last.Dispose();
			control.Dispose();
			HostApplication.CloseProject(project);
		}

		/// <summary>
		/// Arguments are (y, x), the same order as the Vertex constructors used throughout these
		/// tests.
		/// </summary>
		protected IPoint3D Point(double y, double x)
		{
			var p = layer.CreatePoint(true);
			p.Y = y;
			p.X = x;
			return p;
		}

		/// <summary>
		/// Reads flat (y, x) pairs into ring 0, so yx.Length / 2 is the vertex count. For example,
		/// (10,10, 50,10, 50,50, 10,50) gives a four-corner square. Update runs after every vertex
		/// is written.
		/// </summary>
		protected IPolygon3D Polygon(params double[] yx)
		{
			var polygon = layer.CreatePolygon(yx.Length / 2, true);
			for (int i = 0; i < yx.Length / 2; i++) polygon[0][i].set(new Vertex2D(yx[2 * i], yx[2 * i + 1]));
			polygon.Update();
			return polygon;
		}

		/// <summary>The host's routing of a move to (y, x) and a press and release of a button there.</summary>
		protected void Click(double y, double x, MouseButtons button = MouseButtons.Left)
		{
			// The map position is set on the project before the events are sent. The event
			// arguments carry zero coordinates, so commands must read the position from the
			// project.
			project.MousePosition = new Vertex3D(y, x, 0);
			project.MouseMove(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
			// A single click count. The same arguments serve the press and the release.
			var e = new MouseEventArgs(button, 1, 0, 0, 0);
			project.MouseDown(e);
			project.MouseUp(e);
		}

		/// <summary>
		/// Waits up to 400 rounds of about 5 ms (roughly two seconds) and stops early once done is
		/// true. It does not fail on timeout; the caller's next assert does.
		/// </summary>
		protected static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 400 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}
	}

	public class CommandTests : CommandFixture
	{
		[Fact]
		public void CommandsStackSuspendResumeAndLeaveTheStackWhenDisposed()
		{
			var a = new TestCommand(project, CommandFlags.Default);
			var b = new TestCommand(project, CommandFlags.Default);
			// Under Default flags, pushing b suspends a beneath it.
			Assert.Equal(1, a.Suspends);
			// A command carrying SelectCommand goes on top without suspending b, and disposing it
			// does not resume b.
			var selector = new TestCommand(project, CommandFlags.AddToCommandList | CommandFlags.SelectCommand);
			Assert.Equal(0, b.Suspends);
			Assert.Same(selector, project.CommandManager.Last);
			selector.Dispose();
			Assert.Equal(0, b.Resumes);

			// Setting Message shows the text on the main form's message list.
			b.Message = "b";
			Assert.Equal("b", ((TestMainForm)HostApplication.MainForm).Messages.Last());
			// Escape ends b under Default flags. a is resumed, becomes Last again, and the project
			// remembers b's type as its last command.
			b.KeyDown(new KeyEventArgs(Keys.Escape));
			Assert.Equal(1, a.Resumes);
			Assert.Same(a, project.CommandManager.Last);
			Assert.Equal(typeof(TestCommand), project.LastCommand);
			a.Dispose();
			// A second dispose of a command already off the stack leaves the count at zero.
			a.Dispose();
			Assert.Equal(0, project.CommandManager.Count);
		}

		[Fact]
		public void EventsGoToTheNewestCommandThatCatchesThemAndEscapeOnlyEndsThoseThatAsk()
		{
			var below = new TestCommand(project, CommandFlags.AddToCommandList);
			var passive = new TestCommand(project, CommandFlags.AddToCommandList | CommandFlags.DontCatchMouseEvents);
			// The click skips passive, which has DontCatchMouseEvents, and reaches the newest
			// command that catches mouse events.
			Click(10, 10);
			Assert.Equal(1, below.Downs);
			Assert.Equal(0, passive.Downs);
			// Without a flag asking for it, Escape leaves passive on the stack.
			passive.KeyDown(new KeyEventArgs(Keys.Escape));
			Assert.Same(passive, project.CommandManager.Last);

			var inserted = new TestCommand(project, CommandFlags.None);
			// Inserting at the bottom leaves the top command running.
			project.CommandManager.Insert(0, inserted);
			Assert.Same(inserted, project.CommandManager[0]);
			Assert.Equal(0, passive.Suspends);
			// Inserting at Count puts the new command on top, which suspends passive.
			project.CommandManager.Insert(project.CommandManager.Count, new TestCommand(project, CommandFlags.None));
			Assert.Equal(1, passive.Suspends);
		}

		[Fact]
		public void SelectedGeometriesCanvasesAndPreselection()
		{
			var command = new TestCommand(project, CommandFlags.AddToCommandList);
			// A spare command supplies a geometry list of the type PreSelect takes.
			var list = new TestCommand(project, CommandFlags.None).Geometries;
			list.Add(Point(10, 10));
			// Appending the same point twice keeps one entry, and Remove then takes it out.
			command.PreSelect(list, SelectType.Append);
			command.PreSelect(list, SelectType.Append);
			Assert.Equal(1, command.Geometries.Count);
			command.PreSelect(list, SelectType.Remove);
			Assert.Equal(0, command.Geometries.Count);

			uint c1 = command.CreateCanvas(false), c2 = command.CreateCanvas(true);
			Assert.NotEqual(c1, c2);
			var line = ProjectTests.Line(layer, 20, 60, 180, 60);
			// Reads one snapshot pixel that lies on the line, to tell the layer colour from the
			// selection colour.
			int Pixel() { using (var image = control.Snapshot()) return image.GetPixel(100, 40).ToArgb(); }
			layer.ColorValue = Color.Red;
			project.Draw(line);
			int drawn = Color.Red.ToArgb(), selected = HostApplication.GetPaletteColor(project.SelectColor).ToArgb();
			Assert.Equal(drawn, Pixel());
			// Drawing onto c1 covers the layer colour with the selection colour. Clearing c1, or
			// deleting it after drawing again, brings back the plain layer colour.
			using (var ctx = command.BeginContext(c1))
			{
				ctx.Draw(line, GeometryDrawParameter.Selected);
				ctx.End(true);
			}
			Assert.Equal(selected, Pixel());
			using (var ctx = command.BeginContext(c1)) { ctx.ClearCanvas(); ctx.End(true); }
			Assert.Equal(drawn, Pixel());
			using (var ctx = command.BeginContext(c1)) { ctx.Draw(line, GeometryDrawParameter.Selected); ctx.End(true); }
			command.DeleteCanvas(c1);
			Assert.Equal(drawn, Pixel());
		}

		[Fact]
		public void HelperShapesKeepTheirValuesAndAreDrawnAsArticles()
		{
			var command = new TestCommand(project, CommandFlags.AddToCommandList);
			// The line runs from (20, 50, 0) to (180, 50, 16). Its plan length is 160, so the
			// slope is 16 / 160 = 0.1 and the middle Y is 100. A run along +Y reports angle 100.
			var line = new HelperLine(command) { StrokeColor = 12 };
			line.First = new Vertex3D(20, 50, 0);
			line.Last = new Vertex3D(180, 50, 16);
			Assert.Same(command, line.Command);
			Assert.Equal(100, line.Angle, 9);
			Assert.Equal(160, line.Perimeter, 9);
			Assert.Equal(0.1, line.HorizontalSlope, 9);
			Assert.Equal(100, line.Middle.Y, 9);
			// A point 1 unit off the line is within tolerance 2, so it counts as a hit.
			Assert.Equal(0xF00000000L, line.IsPointOnCoord(new Vertex2D(60, 51), 2));
			line.Reverse();
			Assert.Equal(180, line.First.Y);

			var arrow = new HelperLineWithArrow(command) { StrokeColor = 12, First = new Vertex3D(120, 20, 0), Last = new Vertex3D(180, 20, 0) };
			project.ActiveLayer.ColorValue = Color.Red;
			// Corners may come in any order. The extent keeps Y on Left/Right and X on Bottom/Top,
			// so (60, 40) and (20, 10) give Left 20, Right 60, Bottom 10, Top 40 and Width 60 − 20
			// = 40.
			var rect = new HelperRect(command) { First = new Vertex2D(60, 40), Last = new Vertex2D(20, 10), Filled = true, FillColor = -1 };
			IExtent extent = rect;
			Assert.Equal(new[] { 10.0, 20, 40, 60 }, new[] { extent.Bottom, extent.Left, extent.Top, extent.Right });
			Assert.Equal(40, rect.Width);
			Assert.True(rect.VertexIn(new Vertex2D(30, 20)));

			// With radius 10 and sweep 100, the arc centre's Y is 10·√0.5 ≈ 7.071.
			var arc = new HelperArc(command) { Radius = 10, SweepAngle = 100 };
			Assert.Equal(10 * Math.Sqrt(0.5), arc.ArcCenter().Y, 9);
			arc.X = 1;
			Assert.Equal(1, arc.Cross(new Vertex3D(1, 0, 0)).Z);

			var text = new HelperText(command) { Text = "ölçü" };
			Assert.Equal("ölçü", text.Text);
			var poly = new HelperPoly(command);
			poly.Add(text);
			Assert.Equal(0, poly[0].Z);

			var canvas = command.CreateCanvas(false);
			using (var ctx = command.BeginContext(canvas))
			{
				ctx.ClearCanvas();
				// Draws the command's helper shapes onto the cleared canvas. The pixel checks
				// below find the line's palette colour, the selection colour and the layer colour
				// each at its own place.
				ctx.DrawArticle();
				// The measured text box starts at (0, 0), with a positive right edge and a
				// negative bottom.
				var measured = ctx.MeasureHelperText(text);
				Assert.Equal((0.0, 0.0), (measured.Left, measured.Top));
				Assert.True(measured.Right > 0 && measured.Bottom < 0);
				ctx.End(true);
			}
			using (var image = control.Snapshot())
			{
				Assert.NotEqual(image.GetPixel(100, 80).ToArgb(), image.GetPixel(100, 50).ToArgb());
				Assert.Equal(image.GetPixel(140, 80).ToArgb(), image.GetPixel(172, 77).ToArgb());
				Assert.NotEqual(image.GetPixel(140, 80).ToArgb(), image.GetPixel(140, 77).ToArgb());
				Assert.Equal((HostApplication.GetPaletteColor(12).ToArgb(), HostApplication.GetPaletteColor(project.SelectColor).ToArgb(), project.ActiveLayer.ColorValue.ToArgb()),
					(image.GetPixel(100, 50).ToArgb(), image.GetPixel(40, 75).ToArgb(), image.GetPixel(20, 75).ToArgb()));
			}
			command.Dispose();
			// Disposing the command frees its helpers, so the line's handle reads zero.
			Assert.Equal(IntPtr.Zero, line.Handle);
		}

		[Fact]
		public void PolylineClicksUndoAndRedoDownToTheFirstPoint()
		{
			var a = Point(10, 10);
			var b = Point(60, 20);
			IPolyline3D result = null;
			var command = new CreatePolyline(project, p => result = p);
			Assert.False(command.UndoAvaible());
			// Each click is 0.5 off a point and snaps onto it. Two undos remove both vertices; two
			// redos restore them.
			Click(a.Y + 0.5, a.X);
			Click(b.Y + 0.5, b.X);
			command.Undo();
			command.Undo();
			Assert.False(command.UndoAvaible());
			Assert.True(command.RedoAvaible());
			command.Redo();
			command.Redo();
			// A right click finishes the polyline. The callback gets the two snapped points, and
			// the command leaves the stack.
			Click(150, 50, MouseButtons.Right);
			Pump(() => result != null);
			Assert.Equal(2, result.Count);
			Assert.True(result[0].IsSame(a) && result[1].IsSame(b));
			Assert.Equal(0, project.CommandManager.Count);
		}

		[Fact]
		public void HostRingInputClosesTheRingAndUnsnappedOrCancelledInputGivesNothing()
		{
			var points = new[] { Point(10, 10), Point(60, 10), Point(60, 60) };
			ILinearRing ring = null;
			HostApplication.CreateRing(r => ring = r);
			var command = (AbstractCommand)project.CommandManager.Last;
			Click(points[0].Y, points[0].X);
			Assert.True(command.UndoAvaible());
			foreach (var p in points.Skip(1)) Click(p.Y, p.X);
			// This click is far from any point and adds no vertex. The finished ring has the three
			// points plus a closing copy of the first: four vertices.
			Click(150, 90);
			Click(150, 90, MouseButtons.Right);
			Pump(() => ring != null);
			Assert.Equal(4, ring.Count);
			Assert.True(ring[0].IsSame(ring[3]));
			Assert.True(ring[2].IsSame(points[2]));
			HostApplication.CreateRing(r => ring = r);
			Click(points[0].Y, points[0].X);
			Click(points[1].Y, points[1].X);
			// Two points are too few for a ring, so the callback runs with null.
			Click(150, 90, MouseButtons.Right);
			Assert.Null(ring);

			IVertex2D picked = new Vertex2D(1, 1);
			// An unsnapped left click leaves this command waiting on the stack, and a right click
			// cancels it with null.
			new CreatePoint(project, v => picked = v, 0);
			Click(150, 90);
			Assert.NotNull(project.CommandManager.Last);
			Click(150, 90, MouseButtons.Right);
			Assert.Null(picked);
			Assert.Equal(0, project.CommandManager.Count);
			project.Snap.Point = false;
			// With snapping off, the click is taken where it falls, at Y 150.
			new CreatePoint(project, v => picked = v, 10);
			Click(150, 90);
			Assert.Equal(150.0, picked?.Y);
			// In steep mode the third click (65, 40) is set square to the first leg, which runs
			// along Y, so it lands at (60, 40). Afterwards no pixel of the 200 × 100 image still
			// shows the selection colour.
			project.SteepMode = true;
			HostApplication.CreateRing(r => ring = r);
			foreach (var (y, x) in new[] { (10.0, 10.0), (60.0, 10.0), (65.0, 40.0) }) Click(y, x);
			Click(150, 90, MouseButtons.Right);
			Pump(() => ring?.Count == 4);
			Assert.True(ring[2].IsSame(new Vertex2D(60, 40)));
			project.Draw();
			using (var image = control.Snapshot()) Assert.DoesNotContain(Enumerable.Range(0, 20000), i => image.GetPixel(i % 200, i / 200).ToArgb() == HostApplication.GetPaletteColor(project.SelectColor).ToArgb());
		}

		[Fact]
		public void PolygonPickHandsBackThePolygonClickedOnceOnTheStack()
		{
			Polygon(10, 10, 50, 10, 50, 50, 10, 50);
			var second = Polygon(100, 10, 150, 10, 150, 50, 100, 50);
			INativeList<IPolygon3D> picked = null;
			var cancelled = false;
			// A single left click inside the second square hands back just that polygon and
			// removes the picking command. A right click runs the cancel callback.
			project.SelectPolygonWithClick(list => picked = list, () => cancelled = true, true);
			Assert.Equal(1, project.CommandManager.Count);
			Click(120, 30);
			Assert.Equal(1, picked.Count);
			Assert.Equal(second.Handle, picked[0].Handle);
			Assert.Equal(0, project.CommandManager.Count);

			project.SelectPolygonWithClick(list => picked = null, () => cancelled = true, true);
			Click(120, 30, MouseButtons.Right);
			Assert.True(cancelled);
			Assert.Equal(0, project.CommandManager.Count);
		}

		[Fact]
		public void ReportHelperAnswersLeftClickTrueAndEscapeFalse()
		{
			var list = new TestCommand(project, CommandFlags.None).Geometries;
			list.Add(Point(10, 10));
			var answers = new List<(bool, int)>();
			// A left click answers true with the list, and Escape through the project answers
			// false. Each helper leaves the stack once it has answered.
			new ReportHelper(project, list, (ok, l) => answers.Add((ok, l.Count)));
			Click(50, 50);
			new ReportHelper(project, list, (ok, l) => answers.Add((ok, l.Count)));
			project.KeyUp(new KeyEventArgs(Keys.Escape));
			Assert.Equal(new[] { (true, 1), (false, 1) }, answers);
			Assert.Equal(0, project.CommandManager.Count);
		}
	}
}
