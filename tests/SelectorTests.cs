/*
 * Checks the geometry selector command built over an owner command. It covers its rectangle, line,
 * polygon and select-all modes, its options dialog, its floating bar and a polygon picker form. A
 * selector collects geometries that the owner's veto and scope allow; a right click ends it, hands
 * the list to the owner, runs the owner's Execute and leaves the owner on top. Dialog tests set
 * named controls on a form as it is shown, then press its buttons. The saved-settings file is
 * deleted for each test so no earlier settings carry over. One test drags the bar with faked X
 * display input and pumps messages until the bar moves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CommandFlags = BravaZa.GeoCAD.CommandFlags;
using BravaZa.GeoCAD.CommandForms;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ObjectType = BravaZa.GeoCAD.Types.ObjectType;
using Xunit;
using Selector = BravaZa.GeoCAD.Commands.GeometrySelector;
using SelectorDialog = BravaZa.GeoCAD.CommandForms.GeometrySelector;

namespace GeoCAD.Tests
{
	public class SelectorTests : CommandFixture
	{
		/// <summary>
		/// Names of the per-type check boxes on the selector dialog. OnlyText checks the text box
		/// alone.
		/// </summary>
		static readonly string[] TypeBoxes = { "cePoint3D", "ceSymbol3D", "ceLine3D", "cePolyline3D", "cePolygon3D", "ceText3D", "ceCurve3D",
			"ceArc3D", "ceCircle3D", "ceTriangle3D", "ceMapSheet", "ceSpiral", "ceRaster", "ceBlockGeometry", "ceSmartObject" };

		/// <summary>
		/// The command every selector in these tests works for. It receives the handed geometries
		/// and counts Execute calls.
		/// </summary>
		readonly TestCommand owner;

		public SelectorTests()
		{
			owner = new TestCommand(project, CommandFlags.AddToCommandList);
			// Without a saved-settings file, a fresh dialog starts with its restore button
			// disabled.
			File.Delete(HostApplication.MainForm.ConfigurationFile.FullName);
		}

		public override void Dispose()
		{
			// Selectors can leave their bar or dialog open. These are disposed before the base
			// empties the command stack.
			foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f is GeometrySelectorBar || f is SelectorDialog).ToList()) form.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Handles of the owner's geometries, in the order handed over.
		/// </summary>
		IntPtr[] Handed() => owner.Geometries.Select(g => (IntPtr)g.Handle).ToArray();

		IText3D Text(double y, double x, string text)
		{
			var t = layer.CreateText(true);
			t.Text = text;
			t.Y = y;
			t.X = x;
			return t;
		}

		static void OnlyText(Form dialog)
		{
			foreach (var name in TypeBoxes) Ui.Find<CheckEdit>(dialog, name).Checked = name == "ceText3D";
		}

		[Fact]
		public void RectangleAroundTwoOfThreePointsHandsThoseTwoToTheOwner()
		{
			var a = Point(10, 10);
			var b = Point(30, 20);
			Point(150, 80);
			var selector = new Selector(owner);
			selector.DrawRect();
			// The rectangle from (5, 5) to (40, 30) encloses (10, 10) and (30, 20) but not (150,
			// 80). The default message then reports the count 2.
			Click(5, 5);
			Click(40, 30);
			Assert.Equal("2 adet nesne seçildi...", selector.DefaultMessage());
			// A right click ends the selection. The owner executes once, gets both points in
			// creation order, and is on top again.
			Click(100, 50, MouseButtons.Right);
			Assert.Equal(1, owner.Executes);
			Assert.Equal(new[] { a.Handle, b.Handle }, Handed());
			Assert.Same(owner, project.CommandManager.Last);
		}

		[Fact]
		public void DialogWithOnlyTextCheckedMakesSelectAllHandBackOnlyTextsThatPassItsFilters()
		{
			Point(10, 10);
			var text = Text(20, 20, "A1");
			// Only A1 passes both filters. B2 fails the "A*" pattern, and A3, with height 5, fails
			// the height limit of 2.
			Text(30, 30, "B2").Height = 1;
			Text(40, 40, "A3").Height = 5;
			text.Height = 1;
			var selector = new Selector(owner);
			Ui.WhenShown<SelectorDialog>(dialog =>
			{
				OnlyText(dialog);
				Ui.Find<TextEdit>(dialog, "teText").Text = "A*";
				Ui.Find<CheckEdit>(dialog, "ceHeight").Checked = true;
				Ui.Find<SpinEdit>(dialog, "seHeightL").Value = 2;
				Ui.Find<SimpleButton>(dialog, "simpleButton4").PerformClick();
			});
			// Space opens the dialog. Its button then selects everything that passes, and the
			// right click hands the result over.
			selector.KeyDown(new KeyEventArgs(Keys.Space));
			Click(100, 50, MouseButtons.Right);
			Assert.Equal(new[] { text.Handle }, Handed());

			// With the owner's scope narrowed to points, select-all returns only the point. The
			// texts and the new smart object are left out.
			owner.Scope = BravaZa.GeoCAD.Types.ObjectQuery.Point;
			layer.CreateSmartObject(BravaZa.GeoCAD.Types.SmartObject.Yapilasma, true);
			selector = new Selector(owner);
			Ui.WhenShown<SelectorDialog>(dialog => Ui.Find<SimpleButton>(dialog, "simpleButton4").PerformClick());
			selector.KeyDown(new KeyEventArgs(Keys.Space));
			Assert.Equal(ObjectType.Point, Assert.Single(selector.Geometries).Type);
		}

		[Fact]
		public void DialogLocationOutMakesTheRectangleTakeWhatLiesOutsideIt()
		{
			Point(10, 10);
			Point(30, 20);
			var far = Point(150, 80);
			var selector = new Selector(owner);
			Ui.WhenShown<SelectorDialog>(dialog =>
			{
				// With the outside option checked, the same rectangle as the first test takes only
				// the far point.
				Ui.Find<CheckEdit>(dialog, "ceOut").Checked = true;
				Ui.Find<SimpleButton>(dialog, "simpleButton1").PerformClick();
			});
			selector.KeyDown(new KeyEventArgs(Keys.Space));
			Click(5, 5);
			Click(40, 30);
			Assert.Equal(new[] { far.Handle }, selector.Geometries.Select(g => g.Handle));
		}

		[Fact]
		public void SavedSettingsComeBackInANewDialog()
		{
			var parent = project.CreateLayer("ana");
			var locked = project.CreateLayer("kilitli");
			((Layer)locked).SetParent(parent);
			// The locked layer is a child of "ana", so it sits on the row after its parent in the
			// layer tree.
			locked.Lock = true;
			var selector = new Selector(owner);
			var dialog = new SelectorDialog(selector);
			// The restore button stays disabled because no settings file exists yet.
			Assert.False(Ui.Find<SimpleButton>(dialog, "simpleButton14").Enabled);
			dialog.Show();
			var tree = Ui.Find<DevExpress.XtraTreeList.TreeList>(dialog, "layerTree");
			var nodes = tree.NodesIterator.All.ToList();
			var row = nodes.FindIndex(n => ((ILayer)n.Tag).Name == "ana");
			var click = typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
			// Two clicks on column 1 of the parent's row leave the parent's cell true and the
			// locked child's false.
			for (int i = 0; i < 2; i++)
				click.Invoke(tree.Controls[0], new object[] { new DataGridViewCellMouseEventArgs(1, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
			Assert.Equal((true, false), (nodes[row].GetValue(1), nodes[row + 1].GetValue(1)));
			Ui.Find<CheckButton>(dialog, "checkButton1").Checked = true;
			// After checkButton1 is checked, every control on the dialog must still fit inside its
			// client area.
			Assert.Empty(dialog.Controls.Cast<Control>().Where(c => !dialog.ClientRectangle.Contains(c.Bounds)).Select(c => c.Name));
			OnlyText(dialog);
			Ui.Find<CheckEdit>(dialog, "ceIntersect").Checked = true;
			Ui.Find<TextEdit>(dialog, "teText").Text = "A*";
			// Saving is switched on before simpleButton9 is pressed, so a new dialog finds
			// settings to restore.
			Ui.Find<CheckButton>(dialog, "ceSaveSetting").Checked = true;
			Ui.Find<SimpleButton>(dialog, "simpleButton9").PerformClick();

			var again = new SelectorDialog(selector);
			again.Show();
			// Restore reloads the type boxes, the intersect option and the text pattern saved
			// above.
			var restore = Ui.Find<SimpleButton>(again, "simpleButton14");
			Assert.True(restore.Enabled);
			restore.PerformClick();
			Assert.True(Ui.Find<CheckEdit>(again, "ceText3D").Checked);
			Assert.False(Ui.Find<CheckEdit>(again, "cePoint3D").Checked);
			Assert.False(Ui.Find<CheckEdit>(again, "ceSmartObject").Checked);
			Assert.True(Ui.Find<CheckEdit>(again, "ceIntersect").Checked);
			Assert.Equal("A*", Ui.Find<TextEdit>(again, "teText").Text);
			again.Dispose();
		}

		[Fact]
		public void BarButtonsStartTheirModesAndTheBarDragsAndCloses()
		{
			var a = Point(10, 10);
			var b = Point(30, 20);
			var inside = Point(120, 30);
			Polygon(100, 10, 150, 10, 150, 50, 100, 50);
			var selector = new Selector(owner);
			var bar = Application.OpenForms.OfType<GeometrySelectorBar>().Single();
			// Each bar button starts one mode. The bar is shown again before each button;
			// select-all finally holds all four geometries, the polygon included.
			Ui.Find<SimpleButton>(bar, "btDrawRect").PerformClick();
			Click(5, 5);
			Click(40, 30);
			Assert.Equal(2, selector.Geometries.Count);
			bar.Show();
			Ui.Find<SimpleButton>(bar, "btSelectPolygon").PerformClick();
			// A click inside the polygon adds the point lying within it, not the polygon itself.
			Click(110, 20);
			Assert.Equal(new[] { a.Handle, b.Handle, inside.Handle }, selector.Geometries.Select(g => g.Handle));
			bar.Show();
			Ui.Find<SimpleButton>(bar, "btSelectAll").PerformClick();
			Assert.Equal(4, selector.Geometries.Count);

			bar.Show();
			Application.DoEvents();
			var start = bar.Location;
			var grip = bar.PointToScreen(new System.Drawing.Point(5, 20));
			// Drags from a spot near the bar's left edge by (40, 25) screen pixels. The bar must
			// move by exactly that much.
			X.Drag(grip.X, grip.Y, grip.X + 40, grip.Y + 25);
			Pump(() => bar.Location != start);
			Assert.Equal(new System.Drawing.Point(start.X + 40, start.Y + 25), bar.Location);

			// A right click on empty map ends the selector. The bar is disposed and the owner gets
			// all four geometries.
			Click(0, 0, MouseButtons.Right);
			Assert.True(bar.IsDisposed);
			Assert.Equal(4, owner.Geometries.Count);
		}

		[Fact]
		public void OwnerVetoLastSelectionPickLineAndEscapeRules()
		{
			var a = Point(10, 10);
			var b = Point(30, 20);
			var line = ProjectTests.Line(layer, 60, 10, 60, 90);
			// The veto rejects b, so select-all yields a and the line only.
			owner.Veto = g => g.Handle != b.Handle;

			var selector = new Selector(owner);
			selector.SelectAll();
			Assert.Equal(new[] { a.Handle, line.Handle }, selector.Geometries.Select(g => g.Handle));
			// Escape without CancelOnEscape still hands the selection to the owner.
			selector.KeyUp(new KeyEventArgs(Keys.Escape));
			Assert.Equal(new[] { a.Handle, line.Handle }, Handed());

			owner.Geometries.Clear();
			selector = new Selector(owner);
			selector.DrawLine();
			// The fence from (40, 50) to (80, 50) crosses the line Y = 60 at (60, 50). The next
			// click, half a unit from a, snaps onto it.
			Click(40, 50);
			Click(80, 50);
			Click(10.5, 10);
			Assert.Equal(new[] { line.Handle, a.Handle }, selector.Geometries.Select(g => g.Handle));
			selector.Dispose();

			selector = new Selector(owner);
			// Repeats the previous selection, giving the line and a again.
			selector.ExecuteLastSelect();
			Assert.Equal(2, selector.Geometries.Count);
			// With CancelOnEscape set, Escape also ends the owner, leaving the stack empty.
			selector.CancelOnEscape = true;
			selector.KeyUp(new KeyEventArgs(Keys.Escape));
			Assert.Equal(0, project.CommandManager.Count);
		}

		[Fact]
		public void DrawnPolygonSelectsInsideAndLockedLayersAreSkipped()
		{
			var a = Point(30, 15);
			var corners = new[] { Point(10, 10), Point(40, 10), Point(40, 40) };
			var locked = project.CreateLayer("kilitli");
			var hidden = locked.CreatePoint(true);
			hidden.Y = 25;
			hidden.X = 15;
			// The point at (25, 15) is inside the triangle too, but its layer is locked, so it is
			// skipped.
			locked.Lock = true;
			var selector = new Selector(owner);
			selector.DrawPoly();
			// The corners snap onto existing points. The triangle (10,10), (40,10), (40,40) holds
			// a at (30, 15); the corner points on its edges are not taken.
			foreach (var p in corners) Click(p.Y, p.X);
			Click(60, 60, MouseButtons.Right);
			Pump(() => selector.Geometries.Count != 0);
			Assert.Equal(new[] { a.Handle }, selector.Geometries.Select(g => g.Handle));
			// After a drawn polygon the selector stays on top, and a second polygon adds to the
			// same list.
			Assert.Same(selector, project.CommandManager.Last);
			var free = Point(15, 30);
			selector.DrawPoly();
			foreach (var (y, x) in new[] { (5.0, 25.0), (25.0, 25.0), (25.0, 35.0), (5.0, 35.0) }) Click(y, x);
			Click(60, 60, MouseButtons.Right);
			Pump(() => selector.Geometries.Count > 1);
			Assert.Contains(free.Handle, selector.Geometries.Select(g => g.Handle));
		}

		[Fact]
		public void PolygonPickerHandsBackTheChosenRowCopiesAndLocatesItAndKeepsItsPlace()
		{
			var list = new List<IPolygon3D> { Polygon(10, 10, 50, 10, 50, 50, 10, 50), Polygon(100, 10, 150, 10, 150, 50, 100, 50) };
			Ui.WhenShown<PolygonSelectorForm>(f =>
			{
				((GridView)Ui.Find<GridControl>(f, "gridControl").MainView).FocusedRowHandle = 1;
				// With locate on, choosing row 1 centres the view on the second square's middle
				// (125, 30). That maps to pixel (100, 50), the centre of the 200 × 100 control.
				Ui.Find<CheckButton>(f, "btLocateObject").Checked = true;
				Ui.Find<SimpleButton>(f, "btCopy").PerformClick();
				f.Location = new System.Drawing.Point(120, 70);
				Ui.Find<SimpleButton>(f, "btSelect").PerformClick();
			});
			Assert.Same(list[1], PolygonSelectorForm.Execute(list, owner));
			Assert.Equal(new System.Drawing.Point(100, 50), project.VertexToPoint(new Vertex2D(125, 30)));
			// Copy puts a one-polygon project in the copy container, with its reference at the
			// polygon's first vertex.
			Assert.True(HostApplication.CopyContainer.Reference.IsSame(list[1][0][0]));
			Assert.Equal(1, HostApplication.CopyContainer.Project.GetObjectCount(ObjectType.Polygon));

			var unchosen = DialogResult.OK;
			Ui.WhenShown<PolygonSelectorForm>(f =>
			{
				((GridView)Ui.Find<GridControl>(f, "gridControl").MainView).FocusedRowHandle = -1;
				// With no focused row, select leaves the result at None, and cancel makes Execute
				// return null.
				Ui.Find<SimpleButton>(f, "btSelect").PerformClick();
				unchosen = f.DialogResult;
				Ui.Find<SimpleButton>(f, "btCancel").PerformClick();
			});
			Assert.Null(PolygonSelectorForm.Execute(list, owner));
			Assert.Equal(DialogResult.None, unchosen);

			var shown = new List<IPolygon3D>();
			var place = System.Drawing.Point.Empty;
			Ui.WhenShown<PolygonSelectorForm>(f =>
			{
				// The form reopens where it was moved to in the first run.
				place = f.Location;
				((GridView)Ui.Find<GridControl>(f, "gridControl").MainView).FocusedRowHandle = 1;
				Ui.Find<SimpleButton>(f, "btCancel").PerformClick();
			});
			// The query callback gets each focused polygon: list[0], then list[1], ending with
			// null.
			Assert.Null(PolygonSelectorForm.ExecuteQuery(list, owner, shown.Add));
			Assert.Equal(new System.Drawing.Point(120, 70), place);
			Assert.Equal(new[] { list[0].Handle, list[1].Handle, IntPtr.Zero }, shown.Select(p => p?.Handle ?? IntPtr.Zero));
		}

		[Fact]
		public void ComparersMatchByVerticesDirectionAndNames()
		{
			var ab = ProjectTests.Line(layer, 0, 0, 10, 10);
			var ba = ProjectTests.Line(layer, 10, 10.0005, 0, 0);
			// The endpoints differ by 0.0005, within tolerance 0.001. The reversed line matches in
			// V and VLT but not in VD. At tolerance 0 the V comparer no longer matches.
			GeometryComparer.Tolerance = 0.001;
			Assert.True(new Line3DComparerV().Equals(ab, ba));
			Assert.False(new Line3DComparerVD().Equals(ab, ba));
			Assert.True(new Line3DComparerVLT().Equals(ab, ba));
			GeometryComparer.Tolerance = 0;
			Assert.False(new Line3DComparerV().Equals(ab, ba));

			var p = Point(5, 5);
			var q = Point(5, 5);
			// Same place and same No, but different Kod: VN matches, NK does not.
			p.No = q.No = "12";
			p.Kod = "A";
			q.Kod = "B";
			Assert.True(new Point3DComparerVN().Equals(p, q));
			Assert.False(new Point3DComparerNK().Equals(p, q));

			var square = Polygon(0, 0, 10, 0, 10, 10, 0, 10);
			// The same square listed from another starting corner matches. Moving one corner by 1
			// does not.
			Assert.True(new Polygon3DComparerV().Equals(square, Polygon(10, 10, 0, 10, 0, 0, 10, 0)));
			Assert.False(new Polygon3DComparerV().Equals(square, Polygon(0, 0, 10, 0, 10, 10, 0, 11)));
			Assert.True(new Text3DComparerVT().Equals(Text(1, 1, "x"), Text(1, 1, "x")));
			Assert.False(new Text3DComparerT().Equals(Text(1, 1, "x"), Text(1, 1, "y")));
		}

		/// <summary>The user's hand on the X display (XTest): press, move and release the left button.</summary>
		static class X
		{
			[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
			[DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
			[DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
			[DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

			/// <summary>
			/// Opens the default display, moves the pointer to the start, presses button 1 and
			/// flushes. A second thread moves after 300 ms and releases 100 ms later, so the test
			/// thread is free to pump the drag's messages. Screen −1 means the current screen.
			/// </summary>
			public static void Drag(int x0, int y0, int x1, int y1)
			{
				var d = XOpenDisplay(IntPtr.Zero);
				XTestFakeMotionEvent(d, -1, x0, y0, 0);
				XTestFakeButtonEvent(d, 1, true, 0);
				XFlush(d);
				new Thread(() =>
				{
					Thread.Sleep(300);
					XTestFakeMotionEvent(d, -1, x1, y1, 0);
					XFlush(d);
					Thread.Sleep(100);
					XTestFakeButtonEvent(d, 1, false, 0);
					XFlush(d);
				}).Start();
			}
		}
	}
}
