// Geometry: wrappers over the engine's records, made through a project's layer or standing alone.
using System;
using System.Collections.Generic;
using System.Linq;
using GMath = BravaZa.GeoCAD.GMath;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using Xunit;
using ApplicationPoint = BravaZa.GeoCAD.Types.ApplicationPoint;
using ClipOp = BravaZa.GeoCAD.Types.ClipOp;
using EndType = BravaZa.GeoCAD.Types.EndType;
using GeometryLocation = BravaZa.GeoCAD.Types.GeometryLocation;
using JoinType = BravaZa.GeoCAD.Types.JoinType;
using ObjectType = BravaZa.GeoCAD.Types.ObjectType;
using RingState = BravaZa.GeoCAD.Types.RingState;
using Vertex2D = BravaZa.GeoCAD.Models.Vertex2D;
using Vertex3D = BravaZa.GeoCAD.Models.Vertex3D;

namespace GeoCAD.Tests
{
	/// <summary>
	/// NewLayer gives each test the active layer of a newly opened project, so tests share no
	/// geometry.
	/// </summary>
	public class GeometryTests
	{
		static ILayer NewLayer() => ProjectTests.Open(false).ActiveLayer;

		/// <summary>
		/// Reads the numbers in (Y, X) pairs; an odd count indexes past the array and throws. The
		/// ring is closed only when the caller repeats the first pair.
		/// </summary>
		static ILinearRing Ring(RingState state, params double[] yx)
		{
			var ring = new LinearRing(0, state);
			for (int i = 0; i < yx.Length; i += 2) ring.Add(new Vertex2D(yx[i], yx[i + 1]));
			return ring;
		}

		/// <summary>
		/// Every vertex gets Z 1.
		/// </summary>
		static IPolyline3D Polyline(ILayer layer, params double[] yx)
		{
			var p = layer.CreatePolyline(true);
			for (int i = 0; i < yx.Length; i += 2) p.Add(new Vertex3D(yx[i], yx[i + 1], 1f));
			return p;
		}

		/// <summary>
		/// Moves each vertex by +1 in Y and +2 in X. The arc tests use it to check that a transform
		/// moves the centre but keeps the angles.
		/// </summary>
		sealed class Shift : ITransform
		{
			public void Transform<T>(IEnumerable<T> array) where T : class, IVertex2D { foreach (var v in array) Transform(v); }
			public void Transform(IVertex2D v) { v.Y += 1; v.X += 2; }
		}

		/// <summary>
		/// Doubles both coordinates, which doubles an arc's radius.
		/// </summary>
		sealed class Double : ITransform
		{
			public void Transform<T>(IEnumerable<T> array) where T : class, IVertex2D { foreach (var v in array) Transform(v); }
			public void Transform(IVertex2D v) { v.Y *= 2; v.X *= 2; }
		}

		[Fact]
		public void FactoryWrapsEachKindAndSharesTheRecord()
		{
			var layer = NewLayer();
			var point = layer.CreatePoint(true);
			var arc = layer.CreateArc(true);
			// The wrapper made from a handle shares its record with the first one: setting Y
			// through it shows in point. A zero handle gives null.
			var again = TabObjectFactory.Create(point.Handle);
			Assert.IsAssignableFrom<IPoint3D>(again);
			Assert.IsAssignableFrom<IArc3D>(TabObjectFactory.Create(arc.Handle));
			((IPoint3D)again).Y = 42;
			Assert.Equal(42, point.Y);
			Assert.Null(TabObjectFactory.Create(IntPtr.Zero));
			Assert.IsAssignableFrom<IArc3D>(layer[ObjectType.Arc][0]);
		}

		[Fact] // Geometries.CopyTo offset
		public void NativeListsEditAndMeasure()
		{
			var layer = NewLayer();
			var points = layer.Points;
			var a = layer.CreatePoint(false); a.Y = 1; a.X = 2;
			var b = layer.CreatePoint(false); b.Y = 5; b.X = -3;
			points.Add(a);
			// Inserting at 0 puts b ahead of a.
			points.InsertRange(0, new[] { b });
			Assert.Equal(new[] { b.Handle, a.Handle }, points.Select(p => p.Handle));
			Assert.Equal(1, points.IndexOf(a));
			var copy = new IPoint3D[3];
			// Copying at offset 1 leaves copy[0] null, puts b in copy[1] and puts a in copy[2].
			points.CopyTo(copy, 1);
			Assert.Null(copy[0]);
			Assert.Equal(a.Handle, copy[2].Handle);
			var e = points.Extent();
			// Left and Right span the Y values 1..5; Bottom and Top span the X values −3..2.
			Assert.Equal((1.0, 5.0, -3.0, 2.0), (e.Left, e.Right, e.Bottom, e.Top));
			layer.CreatePolyline(true);                             // an empty polyline adds nothing to its list's extent
			Polyline(layer, 0, 0, 10, 0);
			Assert.Equal((0.0, 10.0), (layer.Polylines.Extent().Left, layer.Polylines.Extent().Right));
			Assert.Equal(a.Handle, points.PopBack().Handle);
			Assert.True(points.Remove(b));
			Assert.False(points.Contains(b));
			// After the pop and the remove the list is empty, so index 0 throws.
			Assert.Throws<ArgumentOutOfRangeException>(() => points[0]);
			var c = layer.CreatePoint(false);
			points.Add(a); points.Add(b); points.Add(c);
			points.Insert(0, layer.CreatePoint(false));
			Assert.Equal(new[] { a.Handle, b.Handle, c.Handle }, points.Skip(1).Select(p => p.Handle));   // the tail moves up intact
		}

		[Fact]
		public void CommonAttributesLiveInTheRecord()
		{
			var layer = NewLayer();
			var p = layer.CreatePoint(true);
			// The tuple below shows the storage types: byte colour, sbyte file (which keeps −2),
			// short index (which keeps 300).
			p.No = "P1"; p.StyleColor = 7; p.StyleFile = -2; p.StyleIndex = 300; p.StyleWidth = 1.5f;
			var q = layer.Points[0];
			// ToString joins the display type with the number in brackets.
			Assert.Equal((ObjectType.Point, "Nokta", "Nokta [P1]"), (q.Type, q.DisplayType, q.ToString()));
			Assert.Equal(((byte)7, (sbyte)-2, (short)300, 1.5f), (q.StyleColor, q.StyleFile, q.StyleIndex, q.StyleWidth));
			Assert.Equal(layer.Name, q.LayerName);
			Assert.Equal(layer.Handle, q.Layer.Handle);
			Assert.False(q.IsSelected);
			Assert.True(p.Equals(q));
			Assert.Equal(p.GetHashCode(p), q.GetHashCode(q));
			Assert.Null(q.Command);
			p.Dispose();                                            // a wrapper never frees a record its layer holds
			Assert.Equal("P1", layer.Points[0].No);
		}

		[Fact]
		public void FileReferencesAddFindRemove()
		{
			var g = NewLayer().CreateLine(true);
			g.AddFileReference("a.pdf");
			g.AddFileReference("/belgeler/tapu-senedi-2024.tif");
			Assert.Equal(new[] { "a.pdf", "/belgeler/tapu-senedi-2024.tif" }, g.FileReferences);
			// The description counts the references.
			Assert.Equal("2 Adet Dosya", g.FileReferencesDesc);
			Assert.True(g.RemoveFileReference("a.pdf"));
			// The second removal finds nothing and returns false.
			Assert.False(g.RemoveFileReference("a.pdf"));
			Assert.Equal("/belgeler/tapu-senedi-2024.tif", g.GetFileReference(0));
			// Only one reference is left, so index 1 throws.
			Assert.Throws<IndexOutOfRangeException>(() => g.GetFileReference(1));
			g.ClearReferenceFiles();
			Assert.Equal(0, g.GetFileReferenceCount());
		}

		[Fact]
		public void EditsMoveScaleRotateRoundMirrorTransformClone()
		{
			var layer = NewLayer();
			var p = Polyline(layer, 0, 0, 10, 0);
			// Moving (1, 2) turns the polyline (0,0)–(10,0) into (1,2)–(11,2). Scaling by 2 about
			// (1, 2) then sends the far end's Y to 1 + 2 × 10 = 21.
			p.Move(1, 2, true);
			Assert.Equal((1.0, 2.0, 11.0, 2.0), (p[0].Y, p[0].X, p[1].Y, p[1].X));
			p.Scale(new Vertex2D(1, 2), 2, true);
			Assert.Equal(21, p[1].Y, 9);
			p.Rotate(new Vertex2D(1, 2), 100, true);            // clockwise: east becomes south
			// Rotating by 100 gon about (1, 2) turns the offset (20, 0) into (0, −20), giving (1,
			// −18).
			Assert.Equal((1.0, -18.0), (Math.Round(p[1].Y, 9), Math.Round(p[1].X, 9)));
			p.Move(0.123456, 0, false);
			// After the move, Y is 1.123456, and rounding to 2 places gives 1.12.
			p.RoundYX(2, true);
			Assert.Equal(1.12, p[0].Y);
			var axis = layer.CreateLine(false);
			axis.First = new Vertex3D(0, 0, 0); axis.Last = new Vertex3D(10, 0, 0);
			// The axis runs along Y at X 0, so mirroring negates X. The mirror is a new geometry
			// with its own handle.
			var mirrored = (IPolyline3D)p.Mirror(axis, true);
			Assert.Equal(-p[1].X, mirrored[1].X, 9);
			Assert.NotEqual(p.Handle, mirrored.Handle);
			var arc = layer.CreateArc(true);
			arc.Radius = 5; arc.StartAngle = 50; arc.SweepAngle = 100;
			arc.Transform(new Shift());
			// Shift moves the centre from (0, 0) to (1, 2) and leaves both angles as they were.
			Assert.Equal((1.0, 2.0, 50.0, 100.0), (arc.Y, arc.X, Math.Round(arc.StartAngle, 9), Math.Round(arc.SweepAngle, 9)));
			arc.Transform(new Double());
			Assert.Equal(10, arc.Radius, 9);
		}

		[Fact] // also the hit code GMath decodes
		public void HitTestsAndLocations()
		{
			var layer = NewLayer();
			var square = layer.CreatePolygon(new List<ILinearRing> { Ring(RingState.Positive, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0), Ring(RingState.Negative, 4, 4, 6, 4, 6, 6, 4, 6, 4, 4) }, true);
			long onHoleEdge = square.IsPointOnCoord(new Vertex2D(5, 4), 0.01);
			// (5, 4) lies on the hole's first edge, from (4,4) to (6,4). The code therefore gives
			// ring 1, on a line, index 0.
			Assert.Equal((1, true, 0), (GMath.GetRingIndex(onHoleEdge), GMath.IsVertexOnLine(onHoleEdge), GMath.GetVertexIndex(onHoleEdge)));
			long vertex = square.IsPointOnCoord(new Vertex2D(10, 10.001), 0.01, true);
			// (10, 10.001) is within 0.01 of ring 0's vertex 2, so it counts as a vertex hit, not
			// a line hit.
			Assert.Equal((0, false, 2), (GMath.GetRingIndex(vertex), GMath.IsVertexOnLine(vertex), GMath.GetVertexIndex(vertex)));
			// An interior point off every edge gives −1.
			Assert.Equal(-1, square.IsPointOnCoord(new Vertex2D(3, 3), 0.01));
			Assert.True(square.VertexIn(new Vertex2D(2, 2)));
			// (5, 5) lies inside the hole, so it is not in the polygon.
			Assert.False(square.VertexIn(new Vertex2D(5, 5)));
			var line = ProjectTests.Line(layer, 1, 1, 3, 3);
			Assert.True(line.LocationForPolygon(square, GeometryLocation.In));
			Assert.True(line.LocationForExtent(new Extent(2, 2, 20, 20), GeometryLocation.Intersect));
			Assert.False(line.LocationForRing(Ring(RingState.Positive, 20, 20, 30, 20, 30, 30), GeometryLocation.All));
			Assert.Equal((0.0, 10.0), (square.Extent.Left, square.Extent.Top));
			var crossings = new List<IVertex3D>();
			ProjectTests.Line(layer, 2, 5, 2, 20).Intersect(square, crossings);
			// The line leaves the square through the edge at X 10, and that is its only crossing.
			Assert.Equal((2.0, 10.0), (crossings.Single().Y, crossings.Single().X));
		}

		[Fact]
		public void ConvertsToWkbExplodesAndCrops()
		{
			var layer = NewLayer();
			var point = layer.CreatePoint(true);
			point.Y = 3; point.X = 4; point.Z = 5;
			var wkb = point.ToWKB();
			// A 3D WKB point is 1 byte-order byte, a 4-byte type and three 8-byte doubles: 1 + 4 +
			// 24 = 29. Y, X and Z sit at offsets 5, 13 and 21.
			Assert.Equal(29, wkb.Length);
			Assert.Equal((3.0, 4.0, 5.0), (BitConverter.ToDouble(wkb, 5), BitConverter.ToDouble(wkb, 13), BitConverter.ToDouble(wkb, 21)));
			var p = Polyline(layer, 0, 0, 10, 0, 10, 10);
			var parts = layer[ObjectType.Line];
			// Three vertices explode into two lines; the second runs (10,0)–(10,10) and is 10
			// long.
			Assert.True(p.Explode(parts, 0, 0, false, false, false));
			Assert.Equal(2, parts.Count);
			Assert.Equal(10, ((ILine3D)parts[1]).Perimeter, 9);
			// A point has nothing to explode, so the call returns false.
			Assert.False(point.Explode(parts, 0, 0, false, false, false));
			var square = ProjectTests.Square(layer, 0, 0, 10);
			var cropped = layer[ObjectType.Polygon];
			square.CropByRing(Ring(RingState.Positive, 5, 5, 15, 5, 15, 15, 5, 15), cropped);
			// The crop ring overlaps the square in a 5 × 5 patch, which is appended last to the
			// list.
			Assert.Equal(25, ((IPolygon3D)cropped.Last()).Area, 6);
			Assert.NotEmpty(square.ToBuffer());
		}

		[Fact] // SingleVertexGeometry.Cross keeps Y and X
		public void PointsAndVertexMaths()
		{
			var p = NewLayer().CreatePoint(true);
			Assert.Null(p.No);
			// With no number, DisplayNo falls back to a "#" label.
			Assert.StartsWith("#", p.DisplayNo);
			p.No = "Nokta-ğüş"; p.Kod = "K1"; p.Y = 3; p.X = 4;
			Assert.Equal(("Nokta-ğüş", "K1", "Nokta-ğüş"), (p.No, p.Kod, p.DisplayNo));
			Assert.Equal(5, p.Distance(new Vertex2D(0, 0)));
			var d = p.Delta(new Vertex2D(1, 1));
			Assert.Equal((2.0, 3.0), (d.Y, d.X));
			// The 0.05 difference passes with tolerance 0.1 but fails the default tolerance.
			Assert.True(p.IsSame(new Vertex2D(3.05, 4), 0.1));
			Assert.False(p.IsSame(new Vertex2D(3.05, 4)));
			var c = p.Cross(new Vertex3D(0, 0, 1));                // (x 4, y 3, z 0) × (0, 0, 1) = (x 3, y -4, z 0)
			Assert.Equal((-4.0, 3.0), (c.Y, c.X));
			// (3, 4, 0) + (1, 2, 3) − (1, 1, 1) = (3, 5, 2).
			var s = p.Add(new Vertex3D(1, 2, 3)).Subtract(new Vertex3D(1, 1, 1));
			Assert.Equal((3.0, 5.0, 2f), (s.Y, s.X, s.Z));
		}

		[Fact]
		public void LinesAndSegments()
		{
			var layer = NewLayer();
			var line = ProjectTests.Line(layer, 0, 0, 0, 10);      // due north
			line.Last = new Vertex3D(0, 10, 2);
			Assert.Equal((0.0, 10.0), (line.Angle, line.Perimeter));
			// A rise of 2 over 10 gives a slope of 0.2, and the 3D length is √(10² + 2²) = √104.
			Assert.Equal((0.2, Math.Sqrt(104)), (line.HorizontalSlope, line.AngularDistance));
			Assert.Equal(5, line.Middle.X);
			((ILineSegment)line).Perimeter = 4;
			Assert.Equal(4, line.Last.X);
			((IReversibleGeometry)line).Reverse();
			Assert.Equal(4, line.First.X);
			// Segment 1 of (0,0), (3,4), (3,10) runs (3,4)–(3,10). It points along +X, so its
			// angle is 0, its length 6 and its middle (3, 7).
			var segment = Polyline(layer, 0, 0, 3, 4, 3, 10).GetSegment(1);
			Assert.Equal((3.0, 4.0, 6.0), (segment.First.Y, segment.First.X, segment.Perimeter));
			Assert.Equal(0, segment.Angle, 9);
			Assert.Equal((3.0, 7.0), (segment.Middle.Y, segment.Middle.X));
		}

		[Fact] // Polyline3D CopyTo/Remove
		public void Polylines()
		{
			var layer = NewLayer();
			var p = Polyline(layer, 0, 0, 4, 0, 4, 3);
			p.Text = "Sınır";
			Assert.Equal(("Sınır", "Sınır"), (p.Text, p.DisplayText));
			// The length is 4 + 3 = 7. Area 6 is the triangle closed by the vertices: 4 × 3 / 2.
			Assert.Equal(7, p.Perimeter);
			Assert.Equal(6, p.Area);
			var ring = p.ToRing();
			// The ring repeats the first vertex at the end, so three vertices become four.
			Assert.Equal(4, ring.Count);
			Assert.Equal(p.First().Y, ring.Last().Y);
			var buffer = p.CreatePolygon(1);
			// A buffer of width 1 covers at least a band 2 wide along the length of 7, and at most
			// that plus a full circle of area π for the ends.
			Assert.InRange(buffer.Area, 7 * 2, 7 * 2 + Math.PI);
			// (4, 1.5) lies on the second segment; (9, 9) lies off the line.
			var near = ProjectTests.Point(layer, 4, 1.5);
			ProjectTests.Point(layer, 9, 9);
			var onIt = layer.Project.CreateList<IPoint3D>();                // a free list: a layer's list would own the point twice
			p.GetPoints(onIt, 0.01);
			Assert.Equal(near.Handle, onIt.Single().Handle);
			var all = p.ToArray();
			Assert.Equal(3, all.Length);
			Assert.True(p.Remove(all[1]));
			p.Reverse();
			// Removing the middle vertex leaves (0,0)–(4,3), and reversing puts (4, 3) first.
			Assert.Equal((4.0, 3.0), (p[0].Y, p[0].X));
		}

		[Fact]
		public void PolygonsAndRings()
		{
			var layer = NewLayer();
			var polygon = layer.CreatePolygon(new List<ILinearRing> { Ring(RingState.Positive, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0), Ring(RingState.Negative, 4, 4, 6, 4, 6, 6, 4, 6, 4, 4) }, true);
			Assert.Equal((5.0, 5.0), (Math.Round(polygon.Centroid.Y, 9), Math.Round(polygon.Centroid.X, 9)));   // set when made
			polygon.Update();
			// The area is 100 − 2 × 2 = 96, and the perimeter is 40 for the outer ring plus 8 for
			// the hole.
			Assert.Equal((96.0, 48.0), (polygon.Area, polygon.Perimeter));
			Assert.Equal((5.0, 5.0), (Math.Round(polygon.Centroid.Y, 9), Math.Round(polygon.Centroid.X, 9)));
			var clipped = polygon.ClipPolygon(Ring(RingState.Positive, 5, -5, 15, -5, 15, 15, 5, 15), ClipOp.Int, 0.001);
			// The half-plane Y ≥ 5 cuts both rings in half: (100 − 4) / 2 = 48.
			Assert.Equal(48, clipped.Area, 6);
			// A ring that misses the polygon gives null.
			Assert.Null(polygon.ClipPolygon(Ring(RingState.Positive, 50, 50, 60, 50, 60, 60), ClipOp.Int, 0.001));
			Assert.False(polygon.ClipPolygon(Ring(RingState.Positive, -1, -1, 20, -1, 20, 20, -1, 20), ClipOp.Int, 0.001).ClockwiseCorrection());   // rings run as their states say
			// Growing by 1 with round joins gives 100 + 4 × 10 + π. The 2 × 2 hole shrinks by 1 on
			// each side to nothing, so the result is 140 + π.
			Assert.Equal(140 + Math.PI, polygon.Offset(1, JoinType.Round, EndType.ClosedPolygon).Area, 1);
			double grown = polygon.Offset(0.5, JoinType.Miter, EndType.ClosedPolygon).Area;   // the hole runs the outer ring's way round
			Assert.True(polygon.ClockwiseCorrection());
			Assert.Equal((120.0, 120.0), (Math.Round(grown, 9), Math.Round(polygon.Offset(0.5, JoinType.Miter, EndType.ClosedPolygon).Area, 9)));   // 11 x 11 less the 1 x 1 hole, however the rings run
			Assert.True(polygon[0].IsClockWise);
			Assert.False(polygon[1].IsClockWise);
			var ring = Ring(RingState.Positive, 0, 0, 2, 0, 2, 2, 0, 2);
			// A 2 × 2 ring has area 4 and perimeter 8.
			Assert.Equal((4.0, 8.0), (ring.Area, ring.Perimeter));
			Assert.True(ring.IsPointIn(1, 1));
			Assert.True(ring.IsPointOn(2, 1.05, 0.1, false));
			// (2, 1.05) is within 0.1 of the edge at Y 2; with the last argument true it is no
			// longer counted.
			Assert.False(ring.IsPointOn(2, 1.05, 0.1, true));
			var pieces = ring.Clip(Ring(RingState.Positive, 1, 1, 3, 1, 3, 3, 1, 3), ClipOp.Diff, 0.001);
			// The 2 × 2 ring less its 1 × 1 overlap with the other ring leaves 3.
			Assert.Equal(3, pieces.Sum(r => r.Area), 6);
			polygon.RemoveAt(1);
			// Removing the hole restores the full 100.
			Assert.Equal(100, polygon.Area);
		}

		[Fact] // Arc3D.Transform keeps the sweep a span
		public void ArcsAndCircles()
		{
			var layer = NewLayer();
			var arc = layer.CreateArc(true);
			arc.Radius = 10; arc.StartAngle = 0; arc.SweepAngle = 100;
			// A sweep of 100 gon is a quarter turn, so the arc is 2π × 10 / 4 = 5π long. Per gon
			// that is 20π / 400 = 10π / 200.
			Assert.Equal(5 * Math.PI, arc.Perimeter, 9);
			Assert.Equal((100.0, 10 * Math.PI / 200), (arc.TotalAngle, arc.Perimeter1Degree));
			Assert.Equal((0.0, 10.0), (Math.Round(arc.StartVertex.Y, 9), arc.StartVertex.X));
			// The start at angle 0 lies on +X and the sweep end at 100 on +Y, both 10 from the
			// centre.
			Assert.Equal((10.0, 0.0), (arc.SweepVertex.Y, Math.Round(arc.SweepVertex.X, 9)));
			arc.Radius = 2;
			arc.CalculateFor2Tangent(new Vertex2D(0, 10), new Vertex2D(0, 0), new Vertex2D(10, 0));
			// A fillet of radius 2 in the corner at the origin between the two legs puts the
			// centre at (2, 2).
			Assert.Equal((2.0, 2.0, -100.0), (Math.Round(arc.Y, 9), Math.Round(arc.X, 9), Math.Round(arc.SweepAngle, 9)));   // south then east: counter-clockwise
			arc.Transform(new Shift());
			Assert.Equal(-100, arc.SweepAngle, 9);
			arc.CalculateFor2Tangent(new Vertex2D(0, 0), new Vertex2D(0.1, 0.3), new Vertex2D(0.2, 0.6));   // collinear: no fillet, the arc stays
			// The fillet centre (2, 2) moved by Shift is (3, 4), and the collinear call leaves it
			// there.
			Assert.Equal((3.0, 4.0, -100.0), (Math.Round(arc.Y, 9), Math.Round(arc.X, 9), Math.Round(arc.SweepAngle, 9)));
			var circle = layer.CreateCircle(true);
			circle.Radius = 10;
			// A full circle sweeps 400 gon.
			Assert.Equal((20 * Math.PI, 400.0), (circle.Perimeter, circle.SweepAngle));
			Assert.Equal(-10, circle.Extent.Left);
			Assert.NotEqual(-1, ((IGeometry)circle).IsPointOnCoord(new Vertex2D(10, 0), 0.01));
		}

		[Fact] // Curve3D.First/Last
		public void Curves()
		{
			var curve = NewLayer().CreateCurve(true);
			curve.Add(new CurveVertex(new Vertex2D(0, 0), true));
			curve.Add(new CurveVertex(new Vertex2D(3, 4), false));
			curve.Add(new CurveVertex(new Vertex2D(3, 10), true));
			curve.Z = 7;
			// The segments are 5 long from (0,0) to (3,4) and 6 long from (3,4) to (3,10), so the
			// length is 11.
			Assert.Equal((0.0, 10.0, 7f, 11.0), (curve.First().Y, curve.Last().X, curve.Z, curve.Perimeter));
			Assert.False(curve[1].Visible);
			curve.Reverse();
			Assert.Equal(10, curve.First().X);
			Assert.True(curve.Remove(curve[1]));
			Assert.Equal(2, curve.Count);
		}

		[Fact]
		public void TextLayout()
		{
			var text = NewLayer().CreateText(true);
			text.Text = "Ölçü 12";
			text.Height = 2;
			text.Bold = true;
			text.ApplicationType = ApplicationPoint.Center;
			text.Update();
			Assert.Equal(("Ölçü 12", 2.0), (text.Text, text.TextHeight));
			Assert.InRange(text.TextWidth, 4, 20);
			// The first two corners differ only in Y by the text width, so the text runs along Y.
			Assert.Equal(text.TextWidth, text[1].Y - text[0].Y, 9);
			// The Center application point sits half the width along Y and half the height of 2
			// along X.
			Assert.Equal((text.TextWidth / 2, 1.0), (text.ApplicationPoint.Y, text.ApplicationPoint.X));
			text.ApplicationPoint = new Vertex2D(100, 100);
			// Setting the application point moves the anchor Y back by half the width.
			Assert.Equal(100 - text.TextWidth / 2, text.Y, 9);
			using (var widths = new GlyphAdvanceWidths(2, "DejaVu Sans"))
			{
				text.Update(widths);
				Assert.InRange(text.TextWidth, 4, 20);
			}
			// The text has corners 0..3 only.
			Assert.Throws<ArgumentOutOfRangeException>(() => text[4]);
		}

		[Fact]
		public void SymbolsAndStyles()
		{
			var symbol = NewLayer().CreateSymbol(true);
			symbol.Style = "3:17";
			// A "file:index" string sets both parts and reads back the same.
			Assert.Equal(((sbyte)3, (short)17, "3:17"), (symbol.StyleFile, symbol.StyleIndex, symbol.Style));
		}

		[Fact]
		public void BlocksPlaceTheirDefinition()
		{
			var layer = NewLayer();
			var definition = layer.Project.CreateBlockGeometryDefinition("Ağaç");
			definition.Add(ProjectTests.Line(layer, 0, 0, 1, 0));
			layer.Project.Add(definition);
			var block = layer.CreateBlock(definition, 2, true);
			block.Y = 10; block.Angle = 100; block.Update();
			Assert.Equal(("Ağaç", 1), (block.Definition, block.Count));
			var part = (ILine3D)block.GetGeometry(0);
			// The definition's line (0,0)–(1,0) is scaled 2 and turned 100 gon clockwise, so +Y
			// becomes −X. Placed at Y 10, it runs from (10, 0) to (10, −2).
			Assert.Equal((10.0, 0.0, 10.0, -2.0), (part.First.Y, part.First.X, Math.Round(part.Last.Y, 9), Math.Round(part.Last.X, 9)));
			// Index 1 is past the single part, so the call gives null.
			Assert.Null(block.GetGeometry(1));
			definition.Name = "Çam";
			var copy = definition.Clone();
			Assert.Equal(("Çam", 1), (copy.Name, copy.Count));
			// The point list is empty, so the definition is left with no geometries.
			definition.ReplaceGeometries(layer[ObjectType.Point]);
			Assert.Equal(0, definition.Count);
			var direk = layer.Project.CreateBlockGeometryDefinition("Direk");
			direk.Add(ProjectTests.Line(layer, 0, 0, 0, 5));
			var circle = layer.CreateCircle(true); circle.X = 5; circle.Radius = 2; direk.Add(circle);
			layer.Project.Add(direk);
			var pole = layer.CreateBlock(direk, 1, true);
			pole.Y = 10; pole.Update();
			// The circle centred at X 5 with radius 2 reaches X 7. The block sits at Y 10, so Y
			// spans 8..12.
			Assert.Equal((8.0, 12.0, 0.0, 7.0), (pole.Extent.Left, pole.Extent.Right, pole.Extent.Bottom, pole.Extent.Top));   // the circle's extent, not its centre
		}

		[Fact] // Triangle3D.Count
		public void Triangles()
		{
			var t = NewLayer().CreateTriangle(true);
			t.First = new Vertex3D(0, 0, 0); t.Second = new Vertex3D(3, 0, 3); t.Third = new Vertex3D(0, 4, 4);
			// The legs are 3 and 4 and the hypotenuse 5, so the area is 6 and the perimeter 12.
			// The vertices' Z equals Y + X, which tilts the surface above the flat area.
			Assert.Equal((6.0, 12.0, 3), (t.Area, t.Perimeter, t.Count));
			Assert.True(t.SurfaceArea > t.Area);
			double z = 0;
			Assert.True(t.TryZInterpolation(new Vertex2D(1, 1), ref z, 0));
			// Z = Y + X at (1, 1) gives 2. (5, 5) lies outside the triangle, so the call returns
			// false.
			Assert.Equal(2, z, 9);
			Assert.False(t.TryZInterpolation(new Vertex2D(5, 5), ref z, 0));
			var polygon = t.ToPolygon();
			Assert.Equal(6, polygon.Area, 9);
			var segments = new List<ILineSegment>();
			Assert.True(t.GetLineSegments(segments));
			Assert.Equal(3, segments.Count);
		}

		[Fact]
		public void SmartObjectFeatures()
		{
			var smart = NewLayer().CreateSmartObject(BravaZa.GeoCAD.Types.SmartObject.Yapilasma, true);
			smart.ScaleFactor = 500;
			smart.Move(1, 2, true);
			var copy = (ISmartObject)smart.Clone();
			// The clone keeps the type, the scale and the moved position, but gets its own handle.
			Assert.Equal((BravaZa.GeoCAD.Types.SmartObject.Yapilasma, 500.0, 1.0, 2.0), (copy.SmartType, copy.ScaleFactor, copy.Y, copy.X));
			Assert.NotEqual(smart.Handle, copy.Handle);
		}

		[Fact]
		public void GeometryCollections()
		{
			var collection = NewLayer().CreateCollection(true);
			Assert.Equal(0, collection.Count);
			// On an empty collection First() gives null rather than throwing.
			Assert.Null(collection.First());
			Assert.Empty(collection.ToList());
			Assert.Equal("Geometri Koleksiyonu", collection.Clone().DisplayType);
		}

		[Fact]
		public void FreeVerticesAndArrays()
		{
			var array = new Vertex3DArray(0);
			foreach (var (y, x) in new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 10.0), (0.0, 10.0) }) array.Add(new Vertex3D(y, x, 0));
			// The array is not closed: area 100 counts the fourth side, but the perimeter of 30
			// sums only three edges.
			Assert.Equal((100.0, 30.0, 5.0, 5.0), (array.Area, array.Perimeter, array.Centroid.Y, array.Centroid.X));
			array.RemoveAt(1);
			Assert.Equal(3, array.ToArray().Length);
			var pv = new PolyVertex(new Vertex3D(1, 2, 3));
			pv.Style = 0x4005; pv.StrokeWidth = 0.25f;
			// Style reads 0x4005 back as 5, while the width and Z come back unchanged.
			Assert.Equal(((short)5, 0.25f, 3f), (pv.Style, pv.StrokeWidth, pv.Z));
		}

		[Fact] // Extent.Center with unordered bounds
		public void ExtentsAndViewPort()
		{
			var e = new Extent(10, 20, 0, 0);
			Assert.Equal((10.0, 5.0), (e.Center.Y, e.Center.X));
			Assert.False(e.IsValid);
			var ok = new Extent(0, 0, 10, 20).Inflate(1, 2);
			// Inflate(1, 2) widens Left and Right by 1 and Bottom and Top by 2. The 0..20 by 0..10
			// box therefore becomes −1..21 by −2..12.
			Assert.Equal((-1.0, -2.0, 21.0, 12.0), (ok.Left, ok.Bottom, ok.Right, ok.Top));
			Assert.True(ok.IsValid);
			// Deflate undoes the Inflate; a point on the edge counts as in, and one 0.1 outside
			// does not.
			Assert.True(ok.Deflate(1, 2).VertexIn(new Vertex2D(20, 10)));
			Assert.False(ok.Deflate(1, 2).VertexIn(new Vertex2D(20.1, 10)));
		}

		[Fact] // Datum.ToShortString
		public void Datum()
		{
			var datum = ProjectTests.Open(false).Datum.Clone();
			datum.Name = DatumType.ED50; datum.Projection = ProjectionType.UTM6; datum.DOM = 27; datum.Zone = 35;
			// ED50 takes the Hayford 1924 ellipsoid, whose semi-major axis is 6378388 m.
			Assert.Equal(6378388.0, datum.MajorAxis);
			Assert.Equal("ED50 6°", datum.ToShortString());
			Assert.Equal("Hayford 1924 (ED50) 6° DOM: 27", datum.Value);
			var copy = datum.Clone();
			copy.Name = DatumType.ITRF;
			// Changing the clone's datum leaves the original at ED50.
			Assert.Equal(("ITRF 6°", DatumType.ED50), (copy.ToShortString(), datum.Name));
		}

		[Fact]
		public void FindBoxFiltersAndFocuses()
		{
			var project = ProjectTests.Open();
			var layer = project.ActiveLayer;
			var hit = ProjectTests.Square(layer, 100, 100, 10);
			hit.Text = "Ada 7";
			ProjectTests.Square(layer, 0, 0, 10).Text = "Ada 8";
			var find = project.GeometryFilter;
			find.QueryText = "Ada 7";
			// Only the square whose text is "Ada 7" matches.
			Assert.True(find.Execute());
			Assert.Equal(hit.Handle, find.Result.Single().Handle);
			find.Focus(0);
			Assert.True(project.SelectedPolygons.Contains(hit));
			// Focus selects the result and moves the view so that it covers the square's middle,
			// (105, 105).
			Assert.True(project.ActiveRenderer.ViewPort.VertexIn(new Vertex2D(105, 105)));
			find.Execute();
			// Running the query again gives one result, not two.
			Assert.Single(find.Result);
			find.Reset();
			Assert.Empty(find.Result);
		}
	}
}
