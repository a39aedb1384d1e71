// Road design: the spiral (clothoid) object made in a layer as a host makes it, and the clothoid rules it rests on.
using System;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using Xunit;

namespace GeoCAD.Tests
{
	public class RoadDesignTests
	{
		/// <summary>A spiral in the active layer: A, L, turn side, start point, and a point on the start tangent (north of the start).</summary>
		static ISpiral Spiral(IProject project, double a, double l, int sign, double oveStart = 0)
		{
			var s = project.ActiveLayer.CreateSpiral(true);
			s.Axis = a;
			s.Perimeter = l;
			s.Sign = sign;
			s.OveStart = oveStart;
			s.StartCoord = new Vertex3D(1000, 2000, 5);
			s.CoordForCalculate = new Vertex2D(1000, 2100);
			s.CreatePolyLine();
			return s;
		}

		static void Near(double expected, double actual, double tol = 1e-6) => Assert.InRange(actual, expected - tol, expected + tol);

		// A = 100, L = 50 (R = 200): values of the clothoid table (integrated independently).
		[Fact]
		public void SpiralFromLayerGivesTheClothoidValues()
		{
			var project = Host.NewProject();
			var s = Spiral(project, 100, 50, 1);
			Assert.Contains(project.ActiveLayer.Spirals, g => g.Handle == s.Handle);
			Near(0.125, s.GetSpiralAngle(), 1e-12);
			Near(49.9219314936603, s.GetLastDeltaX());
			Near(2.08100934017736, s.GetLastDeltaY());
			Near(0.520542786043174, s.GetShiftOfCurve());
			Near(16.6915082444759, s.GetTK());
			Near(33.3606559509521, s.GetTU());
			// densified from start to end; a right turn from north bends towards +Y (east)
			Assert.True(s.Count > 50);
			Near(1000, s.First().Y); Near(2000, s.First().X); Near(5, s.First().Z);
			Near(1000 + 2.08100934017736, s.Last().Y); Near(2000 + 49.9219314936603, s.Last().X);
			Near(s.Last().X, s.ToArray()[s.Count - 1].X);
			var end = s.CoordByDistance(50);
			Near(s.Last().Y, end.Y); Near(s.Last().X, end.X);
			Assert.NotEqual(-1L, s.IsPointOnCoord(s.CoordByDistance(25), 0.01, false));   // hit tests (a click-select) see the spiral
			// the arc centre lies R from the end, at the shifted circle's place (Xm, R + ΔR)
			var c = s.GetArcCentroid();
			Near(1000 + 200.520542786043, c.Y); Near(2000 + 24.9869848166147, c.X);
			Near(200, Math.Sqrt(Math.Pow(c.Y - end.Y, 2) + Math.Pow(c.X - end.X, 2)));
			Near(c.Y, s.CoordForArcCenter.Y); Near(c.X, s.CoordForArcCenter.X);
			var segments = new System.Collections.Generic.List<ILineSegment>();
			Assert.True(s.GetLineSegments(segments));
			Assert.Equal(s.Count - 1, segments.Count);
			var clone = (ISpiral)s.Clone();
			Assert.NotEqual(s.Handle, clone.Handle);
			clone.Clear();
			Assert.Equal(s.Count, segments.Count + 1);
			s.Transform(new Shift());
			Near(1010, s.First().Y); Near(1995, s.First().X); Near(1010 + 2.08100934017736, s.Last().Y);
			project.MoveProject(1, 2, true);
			Assert.Equal((1011.0, 1997.0), (Math.Round(project.Extent().Left, 9), Math.Round(project.Extent().Bottom, 9)));   // the spiral's own extent, moved
		}

		/// <summary>The caller's transform (the library makes none): a shift by (10, -5).</summary>
		sealed class Shift : ITransform
		{
			public void Transform<T>(System.Collections.Generic.IEnumerable<T> array) where T : class, IVertex2D { foreach (var v in array) Transform(v); }
			public void Transform(IVertex2D v) { v.Y += 10; v.X -= 5; }
		}

		[Fact]
		public void ClothoidRules()
		{
			var project = Host.NewProject();
			var right = Spiral(project, 100, 50, 1);
			var left = Spiral(project, 100, 50, -1);
			Near(1000 - 2.08100934017736, left.Last().Y);
			Near(right.Last().X, left.Last().X);
			// a spiral starting 30 along the clothoid is the tail of the longer one
			var tau0 = 30.0 * 30 / (2 * 100 * 100);
			var start = right.CoordByDistance(30);
			var tail = project.ActiveLayer.CreateSpiral(true);
			tail.Axis = 100; tail.Perimeter = 20; tail.Sign = 1; tail.OveStart = 30;
			tail.StartCoord = start;
			tail.CoordForCalculate = new Vertex2D(start.Y + Math.Sin(tau0), start.X + Math.Cos(tau0));
			tail.CreatePolyLine();
			Near(right.Last().Y, tail.Last().Y); Near(right.Last().X, tail.Last().X);
			Near(0.125 - tau0, tail.GetSpiralAngle(), 1e-12);
			// long spiral (τ = 4.5 rad, past the series' range): still ends on a circle of radius A²/L about its centre
			var loop = Spiral(project, 10, 30, 1);
			var c = loop.GetArcCentroid();
			Near(10.0 * 10 / 30, Math.Sqrt(Math.Pow(c.Y - loop.Last().Y, 2) + Math.Pow(c.X - loop.Last().X, 2)), 1e-5);
			// the vertex list follows the length; flatness is the largest chord deviation
			double chords = 0;
			for (int i = 1; i < loop.Count; i++) chords += Math.Sqrt(Math.Pow(loop[i].Y - loop[i - 1].Y, 2) + Math.Pow(loop[i].X - loop[i - 1].X, 2));
			Assert.InRange(chords, 30 - 0.05, 30);
			Assert.InRange(right.GetFlatness(), 1e-6, 0.01);
			var mid = right.CoordByDistance(25);
			right.Clear();
			double dy = right.GetLastDeltaY(), dx = right.GetLastDeltaX();
			double sagitta = Math.Abs(dx * (mid.Y - 1000) - dy * (mid.X - 2000)) / Math.Sqrt(dx * dx + dy * dy);
			Near(sagitta, right.GetFlatness());
			// straight when A is 0
			var straight = Spiral(project, 0, 10, 1);
			Near(10, straight.GetLastDeltaX()); Near(0, straight.GetLastDeltaY()); Near(0, straight.GetShiftOfCurve());
		}
	}
}
