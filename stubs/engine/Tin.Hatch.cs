// Engine stand-in (stubs/engine): slope hatching (şev taraması) of SevOppNtv: hatch lines between a crest and a toe line, and radial hatching of mounds (tümsek) and pits (çukur).
// Hatch lines start on the high side; long and short lines alternate. Each line is a Line3D in the layer and in the hatch list.
using System;
using NetTopologySuite.Geometries;
using NetTopologySuite.LinearReferencing;
using NetTopologySuite.Operation.Distance;
using G = BravaZa.GeoCAD;
using NLine = NetTopologySuite.Geometries.LineSegment;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Modules.Halihazir
{
	public unsafe partial struct SevOppNtv
	{
		static LineString Chain(void* polyline) => (LineString)global::Module1.ToNts((G.Geometry*)polyline);

		static void Hatch(void* layer, void* list, Coordinate from, Coordinate to)
		{
			var l = Models.HostApplication.geoLine3D_CreateInLayer((G.Layer*)layer, 1);
			l->mPoint1 = new T.Vertex3D { Y = from.X, X = from.Y, Z = (float)(double.IsNaN(from.Z) ? 0 : from.Z) };
			l->mPoint2 = new T.Vertex3D { Y = to.X, X = to.Y, Z = (float)(double.IsNaN(to.Z) ? 0 : to.Z) };
			if (list != null) ((G.Geometries*)list)->Add((G.Geometry*)l);
		}

		/// <summary>
		/// Every ADa along the crest (SevUst) a line down to the nearest point of the toe (SevAlt): full length and
		/// AShortLine long (at most the full length) in turn.
		/// </summary>
		public void SevTara_Normal(void* toe, void* crest, double ADa, double AShortLine, void* layer, void* list)
		{
			if (ADa <= 0) throw new ArgumentOutOfRangeException(nameof(ADa));
			LineString bottom = Chain(toe), top = Chain(crest);
			var along = new LengthIndexedLine(top);
			int i = 0;
			for (double s = 0; s <= top.Length + 1e-9; s += ADa, i++)
			{
				var p = along.ExtractPoint(s);
				var foot = DistanceOp.NearestPoints(top.Factory.CreatePoint(p), bottom)[1];
				var seg = new NLine(p, foot);
				double full = seg.Length, len = i % 2 == 0 ? full : Math.Min(full, AShortLine);
				var end = full == 0 ? foot : seg.PointAlong(len / full);
				end.Z = full == 0 ? foot.Z : p.Z + (foot.Z - p.Z) * len / full;
				Hatch(layer, list, p, end);
			}
		}

		/// <summary>Radial lines between the border's vertices and the centre, full and half length in turn, from the high side.</summary>
		static void Radial(void* border, void* centerVertex2D, void* layer, void* list, bool centreHigh)
		{
			var ring = Chain(border);
			var c = (T.Vertex2D*)centerVertex2D;
			var centre = new CoordinateZ(c->Y, c->X, double.NaN);
			int n = ring.IsClosed ? ring.NumPoints - 1 : ring.NumPoints;
			for (int i = 0; i < n; i++)
			{
				var b = ring.GetCoordinateN(i);
				centre.Z = b.Z;
				Coordinate high = centreHigh ? centre : b, low = centreHigh ? b : centre;
				var end = new NLine(high, low).PointAlong(i % 2 == 0 ? 1 : 0.5);
				end.Z = b.Z;
				Hatch(layer, list, high, end);
			}
		}

		/// <summary>Mound: the centre is the top.</summary>
		public void SevTara_Tumsek(void* border, void* centerVertex2D, void* layer, void* list) => Radial(border, centerVertex2D, layer, list, true);

		/// <summary>Pit: the border is the top.</summary>
		public void SevTara_Cukur(void* border, void* centerVertex2D, void* layer, void* list) => Radial(border, centerVertex2D, layer, list, false);
	}
}
