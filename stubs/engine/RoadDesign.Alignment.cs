// Engine stand-in (stubs/engine): road-design data set and horizontal alignment: elements fitted to the intersection points (line, clothoid, arc, clothoid), stationing, profiles, reports and manual superelevation.
// Map coordinates: Y east, X north; azimuths in radians from +X towards +Y, reported in grads. Turn +1 is right.
// Superelevation by AASHTO 2018 or the KGM tables and the proposal of design speeds need the standards' tables,
// which this engine does not have: those calls report it (issues / NotSupportedException). The alignment file
// format is not available either (load/save refuse).
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign;
using NtvAlignment = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment;
using NtvAlignmentElement = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignmentElement;
using NtvSomePoint = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint;
using NtvProfile = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile;
using NtvProfilePoint = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint;
using SuperelevationNode = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationNode;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using SeCurve = BravaZa.GeoCAD.Interfaces.SuperelevationCurve;

namespace BravaZa.GeoCAD.Modules.RoadDesign
{
	public unsafe partial struct NtvRoadDesignDataSet
	{
		NtvRoadDesignDataSet* Self { get { fixed (NtvRoadDesignDataSet* p = &this) return p; } }

		/// <summary>Destructor: frees every alignment and the vector.</summary>
		public void Destruct()
		{
			for (nint* p = alignments._Myfirst; p < alignments._Mylast; p++) global::Module1.AlignmentDelete((NtvAlignment*)*p);
			global::Module1.VecFree(&Self->alignments);
		}

		/// <summary>Consistency check of the data set: ownership, and continuous elements (stations and points).</summary>
		public void Test()
		{
			for (nint* p = alignments._Myfirst; p < alignments._Mylast; p++)
			{
				var a = (NtvAlignment*)*p;
				if (a == null || a->owner != Self) throw new InvalidOperationException("Alignment not owned by its data set.");
				for (int i = 1; i < a->elements.Count; i++)
				{
					NtvAlignmentElement* e0 = a->elements._Myfirst + i - 1, e1 = e0 + 1;
					if (Math.Abs(e0->endStation - e1->startStation) > 1e-6 || global::Module1.Dist(e0->endY, e0->endX, e1->startY, e1->startX) > 1e-6)
						throw new InvalidOperationException("Alignment " + global::Module1.RdStrGet(&a->name) + ": element " + i + " does not join the previous one.");
				}
			}
		}
	}
}

internal static unsafe partial class Module1
{
	internal static void gvu(NtvRoadDesignDataSet* ds) => ds->Destruct();

	internal static nint VecAt(ArrayStyleVector<nint>* v, int index) => (uint)index < (uint)v->Count ? v->_Myfirst[index] : throw new ArgumentOutOfRangeException(nameof(index));

	#region data set
	internal static NtvAlignment* RoadDesignCreateAlignment(NtvRoadDesignDataSet* ds, string name)
	{
		var a = (NtvAlignment*)@new((uint)sizeof(NtvAlignment));
		a->owner = ds;
		a->name._Myres = a->description._Myres = 15;
		RdStrSet(&a->name, name);
		a->activeProfileIndex = -1;
		a->id = ++ds->nextAlignmentId;
		VecPush(&ds->alignments, (nint)a);
		return a;
	}

	/// <summary>The alignment file format is not available: nothing is read.</summary>
	internal static NtvAlignment* RoadDesignLoadAlignment(NtvRoadDesignDataSet* ds, string fileName) => null;

	/// <summary>The alignment file format is not available: nothing is written.</summary>
	internal static bool RoadDesignSaveAlignment(NtvRoadDesignDataSet* ds, NtvAlignment* a, string fileName, bool saveSome) => false;

	internal static void AlignmentDelete(NtvAlignment* a)
	{
		RdStrFree(&a->name);
		RdStrFree(&a->description);
		VecFree(&a->elements);
		for (var p = a->somePoints._Myfirst; p < a->somePoints._Mylast; p++) RdStrFree(&p->no);
		VecFree(&a->somePoints);
		for (nint* p = a->profiles._Myfirst; p < a->profiles._Mylast; p++) ProfileDelete((NtvProfile*)*p);
		VecFree(&a->profiles);
		for (var c = a->superelevation._Myfirst; c < a->superelevation._Mylast; c++) RdStrFree(&c->no);
		VecFree(&a->superelevation);
		delete(a, (uint)sizeof(NtvAlignment));
	}
	#endregion

	#region element geometry
	static double RdGrad(double radians) { double g = radians * 200 / Math.PI % 400; return g < 0 ? g + 400 : g; }
	static double Azimuth(double y0, double x0, double y1, double x1) => Math.Atan2(y1 - y0, x1 - x0);
	static double NormAngle(double a) { while (a > Math.PI) a -= 2 * Math.PI; while (a <= -Math.PI) a += 2 * Math.PI; return a; }

	/// <summary>Point of a frame at (y0, x0) heading az: lx ahead, ly to the side (+1 right).</summary>
	static void FramePoint(double y0, double x0, double az, int side, double lx, double ly, out double y, out double x)
	{
		double sy = Math.Sin(az), sx = Math.Cos(az);
		y = y0 + lx * sy + side * ly * sx;
		x = x0 + lx * sx - side * ly * sy;
	}

	/// <summary>Point (and azimuth) of the element at distance d from its start.</summary>
	internal static void ElementPoint(NtvAlignmentElement* e, double d, out double y, out double x, out double az)
	{
		d = Math.Max(0, Math.Min(e->length, d));
		switch ((AlignmentElementKind)e->kind)
		{
			case AlignmentElementKind.Line:
				FramePoint(e->startY, e->startX, e->startAzimuth, 1, d, 0, out y, out x);
				az = e->startAzimuth;
				break;
			case AlignmentElementKind.Arc:
				double r = e->startRadius, phi = d / r;
				FramePoint(e->startY, e->startX, e->startAzimuth, e->turn, r * Math.Sin(phi), r * (1 - Math.Cos(phi)), out y, out x);
				az = e->startAzimuth + e->turn * phi;
				break;
			default:
				double a = e->spiralA;
				if (e->startRadius == 0)
				{
					BravaZa.GeoCAD.Spiral.Clothoid(a, d, out var lx, out var ly);
					FramePoint(e->startY, e->startX, e->startAzimuth, e->turn, lx, ly, out y, out x);
					az = e->startAzimuth + e->turn * d * d / (2 * a * a);
				}
				else
				{
					double rest = e->length - d;
					BravaZa.GeoCAD.Spiral.Clothoid(a, rest, out var lx, out var ly);
					FramePoint(e->endY, e->endX, e->endAzimuth + Math.PI, -e->turn, lx, ly, out y, out x);
					az = e->endAzimuth - e->turn * rest * rest / (2 * a * a);
				}
				break;
		}
	}

	/// <summary>Point of the alignment at a station (clamped to its ends).</summary>
	internal static bool AlignmentPointAt(NtvAlignment* a, double station, out double y, out double x, out double az)
	{
		y = x = az = 0;
		int n = a->elements.Count;
		if (n == 0) return false;
		for (int i = 0; i < n; i++)
		{
			var e = a->elements._Myfirst + i;
			if (station <= e->endStation || i == n - 1) { ElementPoint(e, station - e->startStation, out y, out x, out az); return true; }
		}
		return false;
	}

	internal static double gvm(NtvAlignment* a) => a->elements.Count == 0 ? a->startStation : a->elements._Mylast[-1].endStation;

	struct CurveFit { public bool curve; public int turn; public double r, delta, l1, l2, t1, t2, tau1, tau2, p1, p2, k1, k2, a1, a2, azIn, azOut; }

	static CurveFit FitCurve(NtvSomePoint* prev, NtvSomePoint* pi, NtvSomePoint* next)
	{
		var f = new CurveFit { azIn = Azimuth(prev->y, prev->x, pi->y, pi->x), azOut = Azimuth(pi->y, pi->x, next->y, next->x) };
		double d = NormAngle(f.azOut - f.azIn);
		f.turn = d > 0 ? 1 : -1;
		f.delta = Math.Abs(d);
		if (pi->radius <= 0 || f.delta < 1e-12) return f;
		f.curve = true;
		f.r = pi->radius;
		f.l1 = Math.Max(0, pi->gl1);
		f.l2 = Math.Max(0, pi->gl2);
		f.tau1 = f.l1 / (2 * f.r);
		f.tau2 = f.l2 / (2 * f.r);
		if (f.tau1 + f.tau2 > f.delta)
			throw new InvalidOperationException("Intersection point " + RdStrGet(&pi->no) + ": the spirals turn more than the deflection.");
		f.a1 = Math.Sqrt(f.r * f.l1);
		f.a2 = Math.Sqrt(f.r * f.l2);
		BravaZa.GeoCAD.Spiral.Clothoid(f.a1, f.l1, out var x1, out var y1);
		BravaZa.GeoCAD.Spiral.Clothoid(f.a2, f.l2, out var x2, out var y2);
		f.p1 = y1 - f.r * (1 - Math.Cos(f.tau1));
		f.k1 = x1 - f.r * Math.Sin(f.tau1);
		f.p2 = y2 - f.r * (1 - Math.Cos(f.tau2));
		f.k2 = x2 - f.r * Math.Sin(f.tau2);
		f.t1 = f.k1 + (f.r + f.p2) / Math.Sin(f.delta) - (f.r + f.p1) / Math.Tan(f.delta);
		f.t2 = f.k2 + (f.r + f.p1) / Math.Sin(f.delta) - (f.r + f.p2) / Math.Tan(f.delta);
		return f;
	}

	static NtvAlignmentElement* AddElement(NtvAlignment* a, AlignmentElementKind kind, int some, int turn, double length, double y0, double x0, double az0)
	{
		var e = VecPush(&a->elements, default(NtvAlignmentElement));
		e->kind = (int)kind;
		e->sourceSomeIndex = some;
		e->turn = turn;
		e->length = length;
		e->startStation = e == a->elements._Myfirst ? a->startStation : e[-1].endStation;
		e->endStation = e->startStation + length;
		e->startY = y0;
		e->startX = x0;
		e->startAzimuth = az0;
		return e;
	}

	static void EndElement(NtvAlignment* a, NtvAlignmentElement* e)
	{
		if (e->kind == (int)AlignmentElementKind.Spiral && e->startRadius != 0) e->endAzimuth = e->startAzimuth + e->turn * e->length / (2 * e->startRadius);
		else ElementPoint(e, e->length, out e->endY, out e->endX, out e->endAzimuth);
		e->startZ = ProfileElevation(a, a->activeProfileIndex, e->startStation, out _) ?? 0;
		e->endZ = ProfileElevation(a, a->activeProfileIndex, e->endStation, out _) ?? 0;
	}

	/// <summary>Fits the elements to the intersection points: tangent lines, and at each point with a radius an arc between its entry and exit clothoids.</summary>
	internal static void AlignmentRebuild(NtvAlignment* a)
	{
		a->elements._Mylast = a->elements._Myfirst;
		int n = a->somePoints.Count;
		if (n < 2) return;
		NtvSomePoint* p = a->somePoints._Myfirst;
		var fits = new CurveFit[n];
		for (int i = 1; i + 1 < n; i++) fits[i] = FitCurve(p + i - 1, p + i, p + i + 1);
		for (int i = 1; i < n; i++)
			if (fits[i - 1].t2 + fits[i].t1 > Dist(p[i - 1].y, p[i - 1].x, p[i].y, p[i].x) + 1e-9)
				throw new InvalidOperationException("Intersection points " + RdStrGet(&p[i - 1].no) + " and " + RdStrGet(&p[i].no) + ": the curves overlap.");
		double cy = p[0].y, cx = p[0].x;
		for (int i = 1; i < n; i++)
		{
			var f = fits[i];
			double azIn = Azimuth(p[i - 1].y, p[i - 1].x, p[i].y, p[i].x);
			FramePoint(p[i].y, p[i].x, azIn, 1, -f.t1, 0, out var ty, out var tx);
			double lineLength = Dist(cy, cx, ty, tx);
			if (lineLength > 1e-9) EndElement(a, AddElement(a, AlignmentElementKind.Line, i - 1, 0, lineLength, cy, cx, azIn));
			if (!f.curve) { cy = p[i].y; cx = p[i].x; continue; }
			double y0 = ty, x0 = tx, az = azIn;
			if (f.l1 > 0)
			{
				var s = AddElement(a, AlignmentElementKind.Spiral, i, f.turn, f.l1, y0, x0, az);
				s->spiralA = f.a1;
				s->endRadius = f.r;
				EndElement(a, s);
				y0 = s->endY; x0 = s->endX; az = s->endAzimuth;
			}
			double arcAngle = f.delta - f.tau1 - f.tau2;
			if (arcAngle * f.r > 1e-9)
			{
				var arc = AddElement(a, AlignmentElementKind.Arc, i, f.turn, arcAngle * f.r, y0, x0, az);
				arc->startRadius = arc->endRadius = f.r;
				FramePoint(y0, x0, az, f.turn, 0, f.r, out arc->centerY, out arc->centerX);
				EndElement(a, arc);
				y0 = arc->endY; x0 = arc->endX; az = arc->endAzimuth;
			}
			FramePoint(p[i].y, p[i].x, f.azOut, 1, f.t2, 0, out cy, out cx);
			if (f.l2 > 0)
			{
				var s = AddElement(a, AlignmentElementKind.Spiral, i, f.turn, f.l2, y0, x0, az);
				s->spiralA = f.a2;
				s->startRadius = f.r;
				s->endY = cy; s->endX = cx;
				EndElement(a, s);
			}
		}
	}
	#endregion

	#region points and elements
	internal static AlignmentSomePoint[] AlignmentGetSomePoints(NtvAlignment* a)
	{
		var r = new AlignmentSomePoint[a->somePoints.Count];
		for (int i = 0; i < r.Length; i++)
		{
			var p = a->somePoints._Myfirst + i;
			r[i] = new AlignmentSomePoint { No = RdStrGet(&p->no), X = p->x, Y = p->y, Z = p->z, Radius = p->radius, GL1 = p->gl1, GL2 = p->gl2, Speed = p->speed,
				Dever = p->dever, DevL1 = p->devL1, DevL2 = p->devL2, DevInside1 = p->devInside1, DevInside2 = p->devInside2 };
		}
		return r;
	}

	internal static void AlignmentSetSomePoints(NtvAlignment* a, AlignmentSomePoint[] points, bool rebuild)
	{
		for (var p = a->somePoints._Myfirst; p < a->somePoints._Mylast; p++) RdStrFree(&p->no);
		a->somePoints._Mylast = a->somePoints._Myfirst;
		foreach (var s in points)
		{
			var p = VecPush(&a->somePoints, default(NtvSomePoint));
			p->no._Myres = 15;
			RdStrSet(&p->no, s.No);
			p->x = s.X; p->y = s.Y; p->z = s.Z; p->radius = s.Radius; p->gl1 = s.GL1; p->gl2 = s.GL2; p->speed = s.Speed;
			p->dever = s.Dever; p->devL1 = s.DevL1; p->devL2 = s.DevL2; p->devInside1 = s.DevInside1; p->devInside2 = s.DevInside2;
		}
		if (!rebuild) return;
		a->mode = (int)AlignmentMode.SomePoints;
		AlignmentRebuild(a);
	}

	internal static AlignmentElement[] AlignmentGetElements(NtvAlignment* a)
	{
		var r = new AlignmentElement[a->elements.Count];
		for (int i = 0; i < r.Length; i++)
		{
			var e = a->elements._Myfirst + i;
			r[i] = new AlignmentElement { Kind = (AlignmentElementKind)e->kind, Length = e->length, StartStation = e->startStation, EndStation = e->endStation,
				StartX = e->startX, StartY = e->startY, StartZ = e->startZ, EndX = e->endX, EndY = e->endY, EndZ = e->endZ, SourceSomeIndex = e->sourceSomeIndex };
		}
		return r;
	}

	/// <summary>Moves the stationing (elements, profiles, superelevation) so that the alignment starts at station.</summary>
	internal static void AlignmentChangeStartStation(NtvAlignment* a, double station)
	{
		double shift = station - a->startStation;
		a->startStation = station;
		for (var e = a->elements._Myfirst; e < a->elements._Mylast; e++) { e->startStation += shift; e->endStation += shift; }
		for (nint* p = a->profiles._Myfirst; p < a->profiles._Mylast; p++)
			for (var q = ((NtvProfile*)*p)->points._Myfirst; q < ((NtvProfile*)*p)->points._Mylast; q++) q->station += shift;
		for (var c = a->superelevation._Myfirst; c < a->superelevation._Mylast; c++) { c->startStation += shift; c->endStation += shift; }
	}
	#endregion

	#region profiles
	static void ProfileDelete(NtvProfile* p)
	{
		RdStrFree(&p->name);
		for (var q = p->points._Myfirst; q < p->points._Mylast; q++) RdStrFree(&q->description);
		VecFree(&p->points);
		delete(p, (uint)sizeof(NtvProfile));
	}

	internal static AlignmentProfile[] AlignmentGetProfiles(NtvAlignment* a)
	{
		var r = new AlignmentProfile[a->profiles.Count];
		for (int i = 0; i < r.Length; i++)
		{
			var p = (NtvProfile*)a->profiles._Myfirst[i];
			var pts = new AlignmentProfilePoint[p->points.Count];
			for (int j = 0; j < pts.Length; j++)
			{
				var q = p->points._Myfirst + j;
				pts[j] = new AlignmentProfilePoint { Station = q->station, Elevation = q->elevation, CurveLength = q->curveLength, CircularRadius = q->circularRadius,
					CurveKind = (AlignmentVerticalCurveKind)q->curveKind, Description = RdStrGet(&q->description) };
			}
			r[i] = new AlignmentProfile { Name = RdStrGet(&p->name), Kind = (AlignmentProfileKind)p->kind, Points = pts };
		}
		return r;
	}

	/// <summary>Stores a copy of the profile at index (index = count appends); false for a bad index.</summary>
	internal static bool AlignmentSetProfile(NtvAlignment* a, int index, AlignmentProfile profile)
	{
		if (index < 0 || index > a->profiles.Count) return false;
		var p = (NtvProfile*)@new((uint)sizeof(NtvProfile));
		p->name._Myres = 15;
		RdStrSet(&p->name, profile.Name);
		p->kind = (int)profile.Kind;
		foreach (var s in profile.Points ?? new AlignmentProfilePoint[0])
		{
			var q = VecPush(&p->points, default(NtvProfilePoint));
			q->station = s.Station; q->elevation = s.Elevation; q->curveLength = s.CurveLength; q->circularRadius = s.CircularRadius; q->curveKind = (int)s.CurveKind;
			q->description._Myres = 15;
			RdStrSet(&q->description, s.Description);
		}
		if (index == a->profiles.Count) VecPush(&a->profiles, (nint)p);
		else { ProfileDelete((NtvProfile*)a->profiles._Myfirst[index]); a->profiles._Myfirst[index] = (nint)p; }
		if (a->activeProfileIndex < 0) a->activeProfileIndex = index;
		return true;
	}

	internal static bool AlignmentRemoveProfile(NtvAlignment* a, int index)
	{
		if ((uint)index >= (uint)a->profiles.Count) return false;
		ProfileDelete((NtvProfile*)a->profiles._Myfirst[index]);
		VecErase(&a->profiles, index);
		if (a->activeProfileIndex == index) a->activeProfileIndex = a->profiles.Count > 0 ? 0 : -1;
		else if (a->activeProfileIndex > index) a->activeProfileIndex--;
		return true;
	}

	static double Grade(NtvProfilePoint* p, int i) => (p[i + 1].elevation - p[i].elevation) / (p[i + 1].station - p[i].station);

	/// <summary>Length of the vertical curve at PVI i (parabolic: its length; circular: R·|Δg|).</summary>
	static double VerticalCurveLength(NtvProfilePoint* p, int i, int n)
	{
		if (i == 0 || i == n - 1) return 0;
		return p[i].curveKind == (int)AlignmentVerticalCurveKind.Circular ? p[i].circularRadius * Math.Abs(Grade(p, i) - Grade(p, i - 1)) : Math.Max(0, p[i].curveLength);
	}

	/// <summary>Elevation of profile index (-1: the active one) at a station: grade lines between the PVIs, rounded by their vertical curves.</summary>
	internal static double? ProfileElevation(NtvAlignment* a, int index, double station, out string status)
	{
		if (index < 0) index = a->activeProfileIndex;
		if ((uint)index >= (uint)a->profiles.Count) { status = "NoProfile"; return null; }
		var prof = (NtvProfile*)a->profiles._Myfirst[index];
		int n = prof->points.Count;
		NtvProfilePoint* p = prof->points._Myfirst;
		if (n == 0 || station < p[0].station - 1e-9 || station > p[n - 1].station + 1e-9) { status = "OutOfRange"; return null; }
		status = "";
		if (n == 1) return p[0].elevation;
		int k = 0;
		while (k < n - 2 && station > p[k + 1].station) k++;
		double z = p[k].elevation + Grade(p, k) * (station - p[k].station);
		for (int i = Math.Max(1, k); i <= Math.Min(n - 2, k + 1); i++)
		{
			double l = VerticalCurveLength(p, i, n), b = p[i].station - l / 2;
			if (l <= 0 || station < b || station > b + l) continue;
			double g1 = Grade(p, i - 1), g2 = Grade(p, i);
			return p[i].elevation - g1 * l / 2 + g1 * (station - b) + (g2 - g1) / (2 * l) * (station - b) * (station - b);
		}
		return z;
	}

	internal static AlignmentProfileReportRow[] AlignmentGetProfileReport(NtvAlignment* a, int profileIndex)
	{
		if (profileIndex < 0) profileIndex = a->activeProfileIndex;
		if ((uint)profileIndex >= (uint)a->profiles.Count) return new AlignmentProfileReportRow[0];
		var prof = (NtvProfile*)a->profiles._Myfirst[profileIndex];
		int n = prof->points.Count;
		NtvProfilePoint* p = prof->points._Myfirst;
		var r = new AlignmentProfileReportRow[n];
		for (int i = 0; i < n; i++)
		{
			string d = RdStrGet(&p[i].description);
			double l = VerticalCurveLength(p, i, n);
			r[i] = new AlignmentProfileReportRow { Point = d.Length > 0 ? d : (i + 1).ToString(), Station = p[i].station, Elevation = p[i].elevation,
				Info = l > 0 ? (p[i].curveKind == (int)AlignmentVerticalCurveKind.Circular ? "R=" + p[i].circularRadius + " L=" : "L=") + Math.Round(l, 3) : "",
				HasGradeIn = i > 0, GradeIn = i > 0 ? Grade(p, i - 1) * 100 : 0, HasGradeOut = i < n - 1, GradeOut = i < n - 1 ? Grade(p, i) * 100 : 0 };
		}
		return r;
	}

	internal static AlignmentReportStation[] AlignmentGetReportStations(NtvAlignment* a, double[] stations, int profileIndex)
	{
		var r = new AlignmentReportStation[stations.Length];
		for (int i = 0; i < r.Length; i++)
		{
			AlignmentPointAt(a, stations[i], out var y, out var x, out _);
			var z = ProfileElevation(a, profileIndex, stations[i], out var status);
			r[i] = new AlignmentReportStation { Station = stations[i], X = x, Y = y, HasElevation = z.HasValue, Elevation = z ?? 0, ElevationStatus = status };
		}
		return r;
	}
	#endregion

	#region report
	internal static AlignmentReportData AlignmentGetReportData(NtvAlignment* a)
	{
		var elements = new List<AlignmentReportElement>();
		for (var e = a->elements._Myfirst; e < a->elements._Mylast; e++)
		{
			var r = new AlignmentReportElement { Kind = (AlignmentElementKind)e->kind, SourceSomeIndex = e->sourceSomeIndex, StartX = e->startX, StartY = e->startY, StartZ = e->startZ,
				EndX = e->endX, EndY = e->endY, EndZ = e->endZ, StartStation = e->startStation, EndStation = e->endStation, Length = e->length,
				StartBearingGrad = RdGrad(e->startAzimuth), EndBearingGrad = RdGrad(e->endAzimuth), DeflectionGrad = Math.Abs(e->endAzimuth - e->startAzimuth) * 200 / Math.PI,
				StartRadius = e->startRadius, EndRadius = e->endRadius, SpiralA = e->spiralA, Turn = e->turn };
			if (e->kind == (int)AlignmentElementKind.Arc) { r.HasCenter = true; r.CenterX = e->centerX; r.CenterY = e->centerY; r.CenterZ = e->startZ; }
			if (e->kind == (int)AlignmentElementKind.Spiral)
			{
				double l = e->length, rad = Math.Max(e->startRadius, e->endRadius), tau = l / (2 * rad);
				BravaZa.GeoCAD.Spiral.Clothoid(e->spiralA, l, out var lx, out var ly);
				r.HasSpiralShift = true;
				r.SpiralShift = ly - rad * (1 - Math.Cos(tau));
				r.SpiralTangentOffset = lx - rad * Math.Sin(tau);
			}
			double dAz = NormAngle(e->endAzimuth - e->startAzimuth);
			if (Math.Abs(dAz) > 1e-12)
			{
				// meeting point of the start and end tangents
				double sy = Math.Sin(e->startAzimuth), sx = Math.Cos(e->startAzimuth), ey = Math.Sin(e->endAzimuth), ex = Math.Cos(e->endAzimuth);
				double den = sy * ex - sx * ey, qy = e->endY - e->startY, qx = e->endX - e->startX;
				double t = (qy * ex - qx * ey) / den;
				r.HasTangentIntersection = true;
				r.TangentY = e->startY + t * sy;
				r.TangentX = e->startX + t * sx;
				r.TangentZ = (e->startZ + e->endZ) / 2;
				r.TangentIn = t;
				r.TangentOut = Dist(r.TangentY, r.TangentX, e->endY, e->endX);
			}
			elements.Add(r);
		}
		int n = a->somePoints.Count;
		var somes = new AlignmentReportSome[n];
		var curves = new List<AlignmentReportCurve>();
		for (int i = 0; i < n; i++)
		{
			var p = a->somePoints._Myfirst + i;
			var s = somes[i] = new AlignmentReportSome { No = RdStrGet(&p->no), X = p->x, Y = p->y, Z = p->z, Radius = p->radius, GL1 = p->gl1, GL2 = p->gl2, Speed = p->speed, Dever = p->dever };
			if (i == 0 || i == n - 1) continue;
			var f = FitCurve(p - 1, p, p + 1);
			s.HasAngle = true;
			s.DeflectionGrad = f.delta * 200 / Math.PI;
			s.Turn = f.turn;
			if (!f.curve) continue;
			s.HasCurve = s.HasBisector = true;
			s.TangentIn = f.t1;
			s.TangentOut = f.t2;
			s.ArcLength = f.r * (f.delta - f.tau1 - f.tau2);
			s.CurveLength = f.l1 + s.ArcLength + f.l2;
			int first = -1, arc = -1, last = -1;
			for (int k = 0; k < a->elements.Count; k++)
			{
				var e = a->elements._Myfirst + k;
				if (e->sourceSomeIndex != i || e->kind == (int)AlignmentElementKind.Line) continue;
				if (first < 0) first = k;
				last = k;
				if (e->kind == (int)AlignmentElementKind.Arc) { arc = k; s.Bisector = Dist(p->y, p->x, e->centerY, e->centerX) - f.r; }
			}
			if (first >= 0) { s.StartStation = a->elements._Myfirst[first].startStation; s.EndStation = a->elements._Myfirst[last].endStation; }
			if (arc < 0) s.Bisector = 0;
			curves.Add(new AlignmentReportCurve { FirstElement = first, ArcElement = arc, LastElement = last, SourceSomeIndex = i, HasPI = true, PIX = p->x, PIY = p->y, PIZ = p->z });
		}
		var slopes = new List<AlignmentReportSlope>();
		if (a->superelevationDefined != 0)
			foreach (var node in SuperelevationNodes(a)) slopes.Add(new AlignmentReportSlope { Station = node.station, Left = node.left, Right = node.right });
		return new AlignmentReportData { Name = RdStrGet(&a->name), SuperelevationDefined = a->superelevationDefined != 0, NormalCrown = a->normalCrown,
			Elements = elements.ToArray(), Somes = somes, Curves = curves.ToArray(), Slopes = slopes.ToArray() };
	}
	#endregion

	#region superelevation
	/// <summary>One entry per intersection point that carries a curve: radius, speed and rate of the point, stations from the first to the last element of the curve.</summary>
	internal static SeCurve[] AlignmentGetDesignCurves(NtvAlignment* a)
	{
		var r = new List<SeCurve>();
		for (int i = 0; i < a->somePoints.Count; i++)
		{
			var p = a->somePoints._Myfirst + i;
			int first = -1, last = -1, arc = -1, turn = 0;
			for (int k = 0; k < a->elements.Count; k++)
			{
				var e = a->elements._Myfirst + k;
				if (e->sourceSomeIndex != i || e->kind == (int)AlignmentElementKind.Line) continue;
				if (first < 0) first = k;
				last = k;
				turn = e->turn;
				if (e->kind == (int)AlignmentElementKind.Arc) arc = k;
			}
			if (first < 0) continue;
			r.Add(new SeCurve { ElementIndex = arc >= 0 ? arc : first, SomeIndex = i, Turn = turn, No = RdStrGet(&p->no), Radius = p->radius, Speed = p->speed, Rate = p->dever,
				StartStation = a->elements._Myfirst[first].startStation, EndStation = a->elements._Myfirst[last].endStation,
				EntryLength = p->gl1, ExitLength = p->gl2, EntryInside = p->devInside1, ExitInside = p->devInside2 });
		}
		return r.ToArray();
	}

	/// <summary>Proposing design speeds needs the speed/radius tables of the standard, which are not available.</summary>
	internal static SeCurve[] AlignmentProposeCurveSpeeds(NtvAlignment* a, SuperelevationOptions options, double ceiling) =>
		throw new NotSupportedException("Design speed tables (" + options.Method + ") are not available.");

	/// <summary>Writes each curve's speed into its intersection point (missingOnly: only where none is set).</summary>
	internal static void AlignmentAssignCurveSpeeds(NtvAlignment* a, SeCurve[] values, bool missingOnly)
	{
		foreach (var c in values)
		{
			if (c == null || (uint)c.SomeIndex >= (uint)a->somePoints.Count) continue;
			var p = a->somePoints._Myfirst + c.SomeIndex;
			if (!missingOnly || p->speed <= 0) p->speed = c.Speed;
		}
	}

	/// <summary>
	/// Manual: each curve uses the rate (Dever) and runoff lengths (DevL1/DevL2, else the spiral lengths) of its point;
	/// the runoff lies in the spiral, or with OutsideFraction before the curve (DevInside1/2 ≥ 0 give the inside part);
	/// the tangent runout is runoff × crown / rate. The tabled methods need the standard's tables: every curve gets an issue.
	/// </summary>
	internal static SuperelevationResult AlignmentCalculateSuperelevation(NtvAlignment* a, SuperelevationOptions o, bool apply)
	{
		var curves = new List<SeCurve>();
		var issues = new List<SuperelevationIssue>();
		foreach (var c in AlignmentGetDesignCurves(a))
		{
			if (o.Method != SuperelevationMethod.Manual) { issues.Add(new SuperelevationIssue { Curve = c.No, Code = "NoDesignTable" }); continue; }
			var p = a->somePoints._Myfirst + c.SomeIndex;
			double rate = p->dever;
			if (rate <= 0) { issues.Add(new SuperelevationIssue { Curve = c.No, Code = "NoRate" }); continue; }
			bool spiral1 = o.UseSpirals && p->gl1 > 0, spiral2 = o.UseSpirals && p->gl2 > 0;
			c.Rate = rate;
			c.EntryLength = p->devL1 > 0 ? p->devL1 : p->gl1;
			c.ExitLength = p->devL2 > 0 ? p->devL2 : p->gl2;
			if (c.EntryLength <= 0 || c.ExitLength <= 0) { issues.Add(new SuperelevationIssue { Curve = c.No, Code = "NoRunoffLength" }); continue; }
			c.EntryInside = p->devInside1 >= 0 ? p->devInside1 : spiral1 ? c.EntryLength : c.EntryLength * (1 - o.OutsideFraction);
			c.ExitInside = p->devInside2 >= 0 ? p->devInside2 : spiral2 ? c.ExitLength : c.ExitLength * (1 - o.OutsideFraction);
			c.EntryRunout = c.EntryLength * o.NormalCrown / rate;
			c.ExitRunout = c.ExitLength * o.NormalCrown / rate;
			curves.Add(c);
		}
		if (apply && o.Method == SuperelevationMethod.Manual)
		{
			for (var c = a->superelevation._Myfirst; c < a->superelevation._Mylast; c++) RdStrFree(&c->no);
			a->superelevation._Mylast = a->superelevation._Myfirst;
			foreach (var c in curves)
			{
				var n = VecPush(&a->superelevation, default(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationCurve));
				n->elementIndex = c.ElementIndex; n->someIndex = c.SomeIndex; n->turn = c.Turn; n->radius = c.Radius; n->speed = c.Speed; n->rate = c.Rate;
				n->startStation = c.StartStation; n->endStation = c.EndStation; n->entryLength = c.EntryLength; n->exitLength = c.ExitLength;
				n->entryInside = c.EntryInside; n->exitInside = c.ExitInside; n->entryRunout = c.EntryRunout; n->exitRunout = c.ExitRunout;
				n->no._Myres = 15;
				RdStrSet(&n->no, c.No);
			}
			a->normalCrown = o.NormalCrown;
			a->superelevationDefined = 1;
		}
		return new SuperelevationResult { Curves = curves.ToArray(), Issues = issues.ToArray() };
	}

	/// <summary>Break points of the superelevation diagram (slopes in percent, negative falls away from the axis).</summary>
	static List<SuperelevationNode> SuperelevationNodes(NtvAlignment* a)
	{
		var nodes = new List<SuperelevationNode>();
		double nc = a->normalCrown;
		for (var c = a->superelevation._Myfirst; c < a->superelevation._Mylast; c++)
		{
			double s0 = c->startStation + c->entryInside - c->entryLength, s1 = c->startStation + c->entryInside;
			double s2 = c->endStation - c->exitInside, s3 = s2 + c->exitLength;
			nodes.Add(Node(s0 - c->entryRunout, -nc, -nc, c->turn));
			nodes.Add(Node(s0, 0, -nc, c->turn));
			nodes.Add(Node(s1, c->rate, -c->rate, c->turn));
			nodes.Add(Node(s2, c->rate, -c->rate, c->turn));
			nodes.Add(Node(s3, 0, -nc, c->turn));
			nodes.Add(Node(s3 + c->exitRunout, -nc, -nc, c->turn));
		}
		return nodes;
	}

	static SuperelevationNode Node(double station, double outside, double inside, int turn) =>
		turn > 0 ? new SuperelevationNode { station = station, left = outside, right = inside } : new SuperelevationNode { station = station, left = inside, right = outside };

	/// <summary>Cross slopes at a station: normal crown, or inside a curve's transition the outside edge rotated linearly and the inside edge at least the crown.</summary>
	internal static SuperelevationSlopes AlignmentGetSuperelevation(NtvAlignment* a, double station)
	{
		double nc = a->normalCrown, outside = -nc;
		int turn = 1;
		for (var c = a->superelevation._Myfirst; c < a->superelevation._Mylast; c++)
		{
			double s0 = c->startStation + c->entryInside - c->entryLength, s1 = c->startStation + c->entryInside;
			double s2 = c->endStation - c->exitInside, s3 = s2 + c->exitLength;
			double v;
			if (station < s0 - c->entryRunout || station > s3 + c->exitRunout) continue;
			if (station < s0) v = -nc + nc * (station - (s0 - c->entryRunout)) / c->entryRunout;
			else if (station < s1) v = c->rate * (station - s0) / (s1 - s0);
			else if (station <= s2) v = c->rate;
			else if (station <= s3) v = c->rate * (s3 - station) / (s3 - s2);
			else v = -nc + nc * (s3 + c->exitRunout - station) / c->exitRunout;
			outside = v;
			turn = c->turn;
			break;
		}
		double inside = -Math.Max(nc, outside);
		return turn > 0 ? new SuperelevationSlopes { Station = station, Left = outside, Right = inside } : new SuperelevationSlopes { Station = station, Left = inside, Right = outside };
	}
	#endregion
}
