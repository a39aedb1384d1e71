// Engine stand-in (stubs/engine): clothoid (spiral) maths of the native Spiral record: points by length, densified vertex list, τ, ΔR, TK/TU, end ΔX/ΔY, arc centre.
// The clothoid runs from curvature 0 with R·s = A²; the spiral is its part s ∈ [OveStart, OveStart + L], placed at
// StartCoord, leaving towards CoordForCalculate, turning right for Sign ≥ 0 and left for Sign < 0 (map: Y east, X north).
// Local values (ΔX along the start tangent, ΔY across it towards the turn) are the usual clothoid-table quantities.
using System;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	public unsafe partial struct Spiral
	{
		/// <summary>Point of the clothoid at length s from its origin (Fresnel series; Simpson for long arcs).</summary>
		internal static void Clothoid(double a, double s, out double x, out double y)
		{
			if (a <= 0 || s == 0) { x = s; y = 0; return; }
			double th = s * s / (2 * a * a);
			if (th <= 3)
			{
				double sx = 0, sy = 0, term = 1;
				for (int k = 0; k < 60; k++)
				{
					if (k > 0) term *= th / k;
					double v = term / (2 * k + 1);
					if ((k & 1) == 0) sx += (k & 2) == 0 ? v : -v; else sy += (k & 2) == 0 ? v : -v;
					if (term < 1e-18) break;
				}
				x = s * sx;
				y = s * sy;
				return;
			}
			const int n = 4000;
			double h = s / n, cx = 0, cy = 0;
			for (int i = 0; i <= n; i++)
			{
				double u = i * h, t = u * u / (2 * a * a), w = i == 0 || i == n ? 1 : (i & 1) == 1 ? 4 : 2;
				cx += w * Math.Cos(t);
				cy += w * Math.Sin(t);
			}
			x = cx * h / 3;
			y = cy * h / 3;
		}

		/// <summary>Point at distance d from the start, in the start frame (x along the start tangent, y towards the turn).</summary>
		internal void Local(double d, out double x, out double y)
		{
			double s0 = OveStart, t0 = Axis > 0 ? s0 * s0 / (2 * Axis * Axis) : 0;
			Clothoid(Axis, s0, out var x0, out var y0);
			Clothoid(Axis, s0 + d, out var x1, out var y1);
			double dx = x1 - x0, dy = y1 - y0;
			x = dx * Math.Cos(t0) + dy * Math.Sin(t0);
			y = -dx * Math.Sin(t0) + dy * Math.Cos(t0);
		}

		/// <summary>Start frame to map: (Y, X) of the local point.</summary>
		internal void ToMap(double lx, double ly, out double y, out double x)
		{
			double ty = CoordForCalculate.Y - StartCoord.Y, tx = CoordForCalculate.X - StartCoord.X, l = Math.Sqrt(ty * ty + tx * tx);
			if (l == 0) { ty = 0; tx = 1; } else { ty /= l; tx /= l; }
			// right of the direction (ty, tx) on the map is (tx, -ty) in (Y, X)
			double side = Sign < 0 ? -1 : 1, ny = side * tx, nx = side * -ty;
			y = StartCoord.Y + lx * ty + ly * ny;
			x = StartCoord.X + lx * tx + ly * nx;
		}

		double EndLength => OveStart + Perimeter;
		/// <summary>Radius at the end (A²/s); infinite when the end has curvature 0.</summary>
		internal double EndRadius => Axis > 0 && EndLength > 0 ? Axis * Axis / EndLength : double.PositiveInfinity;

		/// <summary>Tangent angle turned along the spiral, τ = (s1² − s0²)/(2A²), in radians.</summary>
		public double GetSpiralAngle() => Axis > 0 ? (EndLength * EndLength - OveStart * OveStart) / (2 * Axis * Axis) : 0;

		public double GetLastDeltaX() { Local(Perimeter, out var x, out _); return x; }

		public double GetLastDeltaY() { Local(Perimeter, out _, out var y); return y; }

		/// <summary>Shift ΔR of the end circle from the start tangent: ΔY − R(1 − cos τ).</summary>
		public double GetShiftOfCurve()
		{
			double r = EndRadius;
			return double.IsInfinity(r) ? 0 : GetLastDeltaY() - r * (1 - Math.Cos(GetSpiralAngle()));
		}

		/// <summary>Short tangent: from the end point to the meeting point of the two tangents, ΔY / sin τ.</summary>
		public double GetTK()
		{
			double tau = GetSpiralAngle();
			return tau == 0 ? 0 : GetLastDeltaY() / Math.Sin(tau);
		}

		/// <summary>Long tangent: from the start point to the meeting point of the two tangents, ΔX − ΔY / tan τ.</summary>
		public double GetTU()
		{
			double tau = GetSpiralAngle();
			return tau == 0 ? GetLastDeltaX() : GetLastDeltaX() - GetLastDeltaY() / Math.Tan(tau);
		}

		/// <summary>Greatest distance between the spiral and the chords of its vertex list (one chord when the list has fewer than 2 vertices).</summary>
		public double GetFlatness()
		{
			int n = Math.Max(1, (int)vert_container.Size - 1);
			double h = Perimeter / n, worst = 0;
			for (int i = 0; i < n; i++)
			{
				Local(i * h, out var ax, out var ay);
				Local((i + 1) * h, out var bx, out var by);
				Local((i + 0.5) * h, out var mx, out var my);
				worst = Math.Max(worst, global::Module1.SegmentDistance(my, mx, ay, ax, by, bx));
			}
			return worst;
		}

		/// <summary>Map point at distance d along the spiral (Z of the start).</summary>
		internal T.Vertex3D PointAt(double d)
		{
			Local(d, out var lx, out var ly);
			ToMap(lx, ly, out var y, out var x);
			return new T.Vertex3D { Y = y, X = x, Z = StartCoord.Z };
		}

		/// <summary>Centre of the circle of the end curvature, on the map (the start point when the end is straight).</summary>
		internal T.Vertex3D ArcCentre()
		{
			double r = EndRadius, tau = GetSpiralAngle();
			if (double.IsInfinity(r)) return StartCoord;
			ToMap(GetLastDeltaX() - r * Math.Sin(tau), GetLastDeltaY() + r * Math.Cos(tau), out var y, out var x);
			return new T.Vertex3D { Y = y, X = x, Z = StartCoord.Z };
		}

		/// <summary>Refills the vertex list from start to end: a vertex every unit of length, at least 8 segments; stores the arc centre.</summary>
		public void CreatePolyLine()
		{
			vert_container.Clear();
			int n = (int)Math.Min(5000, Math.Max(8, Math.Ceiling(Perimeter)));
			for (int i = 0; i <= n; i++) vert_container.PushBack(PointAt(Perimeter * i / n));
			var c = ArcCentre();
			CoordForArcCenter.Y = c.Y;
			CoordForArcCenter.X = c.X;
		}

		/// <summary>A free-standing copy with its own vertex list.</summary>
		public Spiral* Clone() { fixed (Spiral* self = &this) return (Spiral*)global::Module1.GeometryClone((Geometry*)self); }
	}
}

internal static unsafe partial class Module1
{
	/// <summary>New 20-byte vertex: the point the distance along the spiral.</summary>
	internal static BravaZa.GeoCAD.Types.Vertex3D* SpiralCoordByDistance(BravaZa.GeoCAD.Spiral* s, double distance)
	{
		var v = (BravaZa.GeoCAD.Types.Vertex3D*)@new(20u);
		*v = s->PointAt(distance);
		return v;
	}

	/// <summary>New 20-byte vertex: the centre of the spiral's end circle.</summary>
	internal static BravaZa.GeoCAD.Types.Vertex3D* SpiralArcCentre(BravaZa.GeoCAD.Spiral* s)
	{
		var v = (BravaZa.GeoCAD.Types.Vertex3D*)@new(20u);
		*v = s->ArcCentre();
		return v;
	}
}
