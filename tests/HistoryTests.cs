// Undo/redo and snapping.
using System.Collections.Generic;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using Xunit;

namespace GeoCAD.Tests
{
	/// <summary>
	/// Tests of the project's history manager, covering recording, undo, redo, suspend and resume,
	/// and of its snap settings and snapping; each test opens its own project through
	/// ProjectTests.Open and disposes it at the end.
	/// </summary>
	public class HistoryTests
	{
		[Fact]
		public void ChangesAreRecordedWithCountsIdsAndEvents()
		{
			var p = ProjectTests.Open();
			var h = p.HistoryManager;
			var appended = new List<IGeometry>();
			// OnAppendGeometry hands over a collection of geometries; AddRange gathers them so the
			// test can check that one Append reports exactly the appended line.
			h.OnAppendGeometry += appended.AddRange;
			// A line made with false is not yet in the layer; the layer holds it only after the
			// history Append below.
			var line = p.ActiveLayer.CreateLine(false);
			h.Append(line);
			Assert.Same(line, appended.Single());
			Assert.Equal(1, p.ActiveLayer.Lines.Count);
			// Update and Remove inside one BeginBlock/EndBlock make a single entry, so together
			// with the earlier Append the undo count and version are 2, not 3.
			h.BeginBlock();
			h.Update(line);
			h.Remove(line);
			h.EndBlock();
			Assert.Equal(2u, h.UndoCount);
			Assert.Equal(2u, h.Version);
			Assert.True(h.LastUndoId > 0 && h.UndoAvaible && !h.RedoAvaible);
			// Recording the Remove also applied it: the line is already out of the layer.
			Assert.True(p.ActiveLayer.Empty);
			// While suspended, undo is reported unavailable and Undo returns false; after one
			// Suspend and two Resume calls the test expects undo to be available again.
			h.Suspend();
			Assert.False(h.UndoAvaible);
			Assert.False(h.Undo());
			h.Resume();
			h.Resume();
			Assert.True(h.UndoAvaible);
			p.Dispose();
		}

		[Fact]
		public void UndoAndRedoRestoreAppendsBlocksAndMoves()
		{
			var p = ProjectTests.Open();
			var h = p.HistoryManager;
			var undone = new List<HistoryType>();
			// Only the entry type of each undo is kept, to check the order in which entries are
			// undone.
			h.OnUndo += (list, type) => undone.Add(type);
			var line = p.ActiveLayer.CreateLine(false);
			// Vertex3D takes Y first, then X, so after the redo First must read Y=1, X=2 and Last
			// Y=4, X=5.
			line.First = new Vertex3D(1, 2, 3);
			line.Last = new Vertex3D(4, 5, 6);
			h.Append(line);
			Assert.True(h.Undo());
			Assert.True(p.ActiveLayer.Empty);
			// The redone line is read back from the layer, not through the old reference.
			Assert.True(h.Redo());
			var back = p.ActiveLayer.Lines.Single();
			Assert.Equal((1.0, 2.0, 4.0, 5.0), (back.First.Y, back.First.X, back.Last.Y, back.Last.X));
			var square = ProjectTests.Square(p.ActiveLayer, 0, 0, 10);
			var list = p.CreateList<IGeometry>();
			list.Add(square);
			// Move shifts each listed geometry by the offset, Y by 100 and X by 200, so the
			// square's first corner goes from (0,0) to Y=100.
			h.Move(list, new Vertex2D(100, 200));
			Assert.Equal(100, square[0][0].Y);
			// Both removals form one Block entry, so a single Undo restores both objects and the
			// total becomes 2.
			h.BeginBlock();
			h.Remove(line);
			h.Remove(square);
			h.EndBlock();
			Assert.True(h.Undo());
			Assert.Equal(2, p.GetTotalObjectCount());
			// The second Undo reverts the move; by now the undone types are Append, Block and
			// TransformMove, in that order.
			Assert.True(h.Undo());
			Assert.Equal((0.0, 0.0), (square[0][0].Y, square[0][0].X));
			Assert.Equal(new List<HistoryType> { HistoryType.Append, HistoryType.Block, HistoryType.TransformMove }, undone);
			// Redo replays in reverse: first the move (X back to 200), then the block removal,
			// after which nothing is left to redo.
			Assert.True(h.Redo());
			Assert.Equal(200, square[0][0].X);
			Assert.True(h.Redo());
			Assert.False(h.Redo());
			// The test relies on construction registering the command; since it claims the undo,
			// Undo calls it once and leaves history untouched, so the count stays 0.
			var command = new UndoingCommand(p);
			Assert.True(h.Undo());
			Assert.Equal((1, 0), (command.Undos, p.GetTotalObjectCount()));
			p.Dispose();
		}

		/// <summary>A running command with an undo of its own.</summary>
		sealed class UndoingCommand : BravaZa.GeoCAD.Commands.AbstractCommand
		{
			/// <summary>
			/// Counts calls to Undo so the test can see the undo was handed to this command.
			/// </summary>
			public int Undos;
			public UndoingCommand(IProject project) : base(project, null) { }
			/// <summary>
			/// UndoAvaible always answering true makes this command take the next undo.
			/// </summary>
			public override BravaZa.GeoCAD.CommandFlags CommandFlag => BravaZa.GeoCAD.CommandFlags.AddToCommandList;
			public override bool UndoAvaible() => true;
			public override void Undo() => Undos++;
		}

		[Fact]
		public void SnapFlagsShareOneWordAndCanBeSavedResetAndRestored()
		{
			var p = ProjectTests.Open();
			var snap = p.Snap;
			// A new project starts with no snap mode set.
			Assert.True(snap.Empty);
			snap.VertexPoint = true;
			snap.Auto = true;
			snap.ApplicationPoint = true;
			Assert.True(snap.VertexPoint && snap.Auto && snap.ApplicationPoint && !snap.Point && !snap.Empty);
			// Save packs all flags into one int; Reset returns that same value and clears
			// everything, Auto included, and Restore writes it back.
			int state = snap.Save();
			Assert.Equal(state, snap.Reset());
			Assert.True(snap.Empty && !snap.Auto);
			snap.Restore(state);
			// Read back through p.Snap again, the restored value has VertexPoint on and Object
			// off.
			Assert.True(p.Snap.VertexPoint && !p.Snap.Object);
			p.Dispose();
		}

		[Fact]
		public void SnappingFindsVerticesAndIntersectionsWithinTheAperture()
		{
			var p = ProjectTests.Open();
			var control = (TestDrawControl)p.ActiveControl;
			// The viewport gives PixelToDistance a scale; px is the map length of one pixel, and
			// At places points by pixel offsets from Y=100, X=50.
			p.ActiveRenderer.SetViewPort(new Extent(0, 0, 100, 200), false);
			double px = p.PixelToDistance(1);
			Vertex3D At(double y, double x) => new Vertex3D(100 + y * px, 50 + x * px, 0);
			// One line runs 40 pixels along Y from (100,50); the other crosses it at Y=100+20px,
			// spanning 20 pixels on each side in X, so the crossing is at (100+20px, 50).
			ProjectTests.Line(p.ActiveLayer, 100, 50, 100 + 40 * px, 50);
			ProjectTests.Line(p.ActiveLayer, 100 + 20 * px, 50 - 20 * px, 100 + 20 * px, 50 + 20 * px);
			p.Snap.VertexPoint = true;
			// One pixel off in each axis from the first line's start, the mouse point is moved in
			// place onto that vertex.
			var mouse = At(1, 1);
			Assert.True(p.CheckSnap(mouse));
			Assert.Equal((100.0, 50.0), (mouse.Y, mouse.X));
			// 23 pixels along is 3 from the crossing but 17 from the nearest vertex: vertex
			// snapping alone fails, while with Intersect also on the point moves to Y=100+20px.
			Assert.False(p.CheckSnap(At(23, 0)));
			p.Snap.Intersect = true;
			var cross = At(23, 0);
			Assert.True(p.CheckSnap(cross));
			Assert.Equal(100 + 20 * px, cross.Y, 9);
			// The point (70,40) is far from both lines, so nothing snaps.
			Assert.False(p.CheckSnap(At(70, 40)));
			// AutoSnap works on MousePosition: with nothing in reach the control is not redrawn,
			// while at 39 pixels the position snaps to the end at Y=100+40px and the control
			// redraws exactly once.
			p.Snap.Auto = true;
			int draws = control.UpdateDraws;
			p.MousePosition = At(70, 40);
			p.AutoSnap();
			Assert.Equal(draws, control.UpdateDraws);
			p.MousePosition = At(39, 0);
			p.AutoSnap();
			Assert.Equal(draws + 1, control.UpdateDraws);
			Assert.Equal(100 + 40 * px, p.MousePosition.Y, 9);
			p.Dispose();
		}
	}
}
