// Engine stand-in (stubs/engine): CAD output of road design: an alignment as lines, arcs, spirals, station ticks and texts; cross-section drawing settings (models, stations) and the cross-section sheets.
// Sizes given in millimetres are paper sizes: map units = mm × project scale / 1000 (1 when the project has no scale).
// Cross-section files have no known format here: adding one is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using G = BravaZa.GeoCAD;
using T = BravaZa.GeoCAD.Types;
using NtvAlignment = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment;
using NtvAlignmentElement = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignmentElement;
using AlignmentCadOptions = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.AlignmentCadOptions;
using Host = BravaZa.GeoCAD.Models.HostApplication;
using LabelSettings = BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionValueLabelSettings;

internal static unsafe partial class Module1
{
	#region drawing helpers
	static G.Geometries* NewList() => grr((G.Geometries*)@new((uint)sizeof(G.Geometries)), 0);

	static G.Line3D* DrawLine(G.Geometries* list, G.Layer* layer, double y0, double x0, double y1, double x1, double z = 0)
	{
		var l = Host.geoLine3D_CreateInLayer(layer, 1);
		l->mPoint1 = new T.Vertex3D { Y = y0, X = x0, Z = (float)z };
		l->mPoint2 = new T.Vertex3D { Y = y1, X = x1, Z = (float)z };
		list->Add((G.Geometry*)l);
		return l;
	}

	static G.Polyline3D* DrawPolyline(G.Geometries* list, G.Layer* layer, IList<(double y, double x)> pts)
	{
		var p = Host.geoPolyline3D_CreateInLayer(layer, (uint)pts.Count, 1);
		var d = grq(&p->mArray);
		for (int i = 0; i < pts.Count; i++) { d[i].Y = pts[i].y; d[i].X = pts[i].x; }
		list->Add((G.Geometry*)p);
		return p;
	}

	/// <summary>Text at (y, x): angle in grads (0 runs towards +Y), height in map units.</summary>
	static G.Text3D* DrawText(G.Geometries* list, G.Layer* layer, string text, double y, double x, double angle, double height, string font = null)
	{
		var t = Host.geoText3D_CreateInLayer(layer, 1);
		t->Vertex = new T.Vertex3D { Y = y, X = x };
		t->Angle = (float)angle;
		t->Height = (float)height;
		StringAssign(&t->Text, text);
		if (!string.IsNullOrEmpty(font)) StringAssign(&t->FontFamily, font);
		Update_handle(t);
		Update_handle2(t);
		list->Add((G.Geometry*)t);
		return t;
	}

	static void DrawPoint(G.Geometries* list, G.Layer* layer, double y, double x, double z, string no)
	{
		var p = Host.geoPoint3D_CreateInLayer(layer, 1);
		p->Vertex = new T.Vertex3D { Y = y, X = x, Z = (float)z };
		if (no != null) StringAssign(&p->No, no);
		list->Add((G.Geometry*)p);
	}

	static double PaperUnit(G.Project* project) => project != null && project->scale > 0 ? project->scale / 1000 : 1;

	static string Fixed(double v, int digits) => v.ToString("F" + Math.Max(0, Math.Min(12, digits)), CultureInfo.InvariantCulture);

	/// <summary>Station as km+metres, e.g. 1+234.500.</summary>
	static string StationText(double st, int digits)
	{
		double rs = Math.Round(st, Math.Max(0, Math.Min(12, digits))), km = Math.Floor(rs / 1000), m = rs - km * 1000;
		return km.ToString(CultureInfo.InvariantCulture) + "+" + Fixed(m, digits).PadLeft(Math.Max(0, digits) > 0 ? 4 + digits : 3, '0');
	}

	static G.Layer* LayerByName(G.Project* project, string name)
	{
		if (project == null) return null;
		if (!string.IsNullOrEmpty(name))
			for (var l = project->layers._Myfirst; l < project->layers._Mylast; l++)
				if (*l != null && StringValue(&(*l)->Name) == name) return *l;
		return project->activeLayer;
	}
	#endregion

	#region alignment
	static void DrawElement(G.Geometries* list, NtvAlignmentElement* e, AlignmentCadOptions* o)
	{
		switch ((AlignmentElementKind)e->kind)
		{
			case AlignmentElementKind.Line:
				if (o->drawLines != 0 && o->lineLayer != null) DrawLine(list, o->lineLayer, e->startY, e->startX, e->endY, e->endX, e->startZ)->mPoint2.Z = (float)e->endZ;
				break;
			case AlignmentElementKind.Arc:
				if (o->drawArcs == 0 || o->arcLayer == null) break;
				var a = Host.geoArc3D_CreateInLayer(o->arcLayer, 1);
				a->Vertex = new T.Vertex3D { Y = e->centerY, X = e->centerX, Z = (float)e->startZ };
				a->Radius = e->startRadius;
				a->StartAngle = RdGrad(Azimuth(e->centerY, e->centerX, e->startY, e->startX));
				a->SweepAngle = e->turn * e->length / e->startRadius * 200 / Math.PI;
				list->Add((G.Geometry*)a);
				break;
			default:
				if (o->drawSpirals == 0 || o->spiralLayer == null) break;
				var s = Host.geoSpiral_CreateInLayer(o->spiralLayer, 1);
				bool rising = e->startRadius == 0;
				double y0 = rising ? e->startY : e->endY, x0 = rising ? e->startX : e->endX, az = rising ? e->startAzimuth : e->endAzimuth + Math.PI;
				s->Sign = rising ? e->turn : -e->turn;
				s->Axis = e->spiralA;
				s->Perimeter = e->length;
				s->StartCoord = new T.Vertex3D { Y = y0, X = x0, Z = (float)(rising ? e->startZ : e->endZ) };
				s->CoordForCalculate = new T.Vertex2D { Y = y0 + Math.Sin(az), X = x0 + Math.Cos(az) };
				s->CreatePolyLine();
				if (!rising) std.algorithm.reverse(s->vert_container.begin(), s->vert_container.end());
				list->Add((G.Geometry*)s);
				break;
		}
	}

	static G.Geometries* DrawAlignment(NtvAlignment* a, AlignmentCadOptions* o, G.Project* project)
	{
		var list = NewList();
		for (var e = a->elements._Myfirst; e < a->elements._Mylast; e++) DrawElement(list, e, o);
		double unit = PaperUnit(project), h = o->textHeight * unit, gap = o->labelGap * unit, tick = o->tickLength * unit;
		int side = o->labelsOnLeft != 0 ? -1 : 1;
		if (a->elements.Count > 0 && o->stationLayer != null && o->stationInterval > 0 && (o->drawStationTicks != 0 || o->drawStationTexts != 0))
			for (double st = Math.Ceiling(a->startStation / o->stationInterval) * o->stationInterval; st <= gvm(a) + 1e-9; st += o->stationInterval)
			{
				AlignmentPointAt(a, st, out var y, out var x, out var az);
				FramePoint(y, x, az, side, 0, tick / 2, out var ty, out var tx);
				FramePoint(y, x, az, -side, 0, tick / 2, out var by, out var bx);
				if (o->drawStationTicks != 0) DrawLine(list, o->stationLayer, by, bx, ty, tx);
				FramePoint(y, x, az, side, 0, tick / 2 + gap, out var ly, out var lx);
				if (o->drawStationTexts != 0) DrawText(list, o->stationLayer, StationText(st, o->stationDigits), ly, lx, RdGrad(az + side * Math.PI / 2 - Math.PI / 2), h);
			}
		if (o->someLayer != null)
			for (var p = a->somePoints._Myfirst; p < a->somePoints._Mylast; p++)
				if (o->drawSomeTexts != 0) DrawText(list, o->someLayer, RdStrGet(&p->no), p->y + gap, p->x + gap, 0, h);
		if (o->curveLayer != null)
			for (var e = a->elements._Myfirst; e < a->elements._Mylast; e++)
			{
				if (o->drawCurveTexts != 0 && e->kind == (int)AlignmentElementKind.Arc)
				{
					ElementPoint(e, e->length / 2, out var y, out var x, out var az);
					FramePoint(y, x, az, -e->turn, 0, gap, out var ty, out var tx);
					DrawText(list, o->curveLayer, "R=" + Fixed(e->startRadius, o->lengthDigits) + " L=" + Fixed(e->length, o->lengthDigits), ty, tx, RdGrad(az - Math.PI / 2), h);
				}
				if (o->drawElementJoints != 0 && e > a->elements._Myfirst) DrawPoint(list, o->curveLayer, e->startY, e->startX, e->startZ, null);
			}
		if (o->drawEndpoints != 0 && a->elements.Count > 0 && o->someLayer != null)
		{
			var f = a->elements._Myfirst; var l = a->elements._Mylast - 1;
			DrawPoint(list, o->someLayer, f->startY, f->startX, f->startZ, StationText(f->startStation, o->stationDigits));
			DrawPoint(list, o->someLayer, l->endY, l->endX, l->endZ, StationText(l->endStation, o->stationDigits));
		}
		return list;
	}

	/// <summary>Lines, arcs and spirals of the alignment on three layers.</summary>
	internal static G.Geometries* RoadDesignDrawAlignment(NtvRoadDesignDataSet* ds, NtvAlignment* a, G.Layer* lineLayer, G.Layer* arcLayer, G.Layer* spiralLayer)
	{
		AlignmentCadOptions o = default;
		o.lineLayer = lineLayer; o.arcLayer = arcLayer; o.spiralLayer = spiralLayer;
		o.drawLines = o.drawArcs = o.drawSpirals = 1;
		return DrawAlignment(a, &o, null);
	}

	/// <summary>The alignment drawing the parameters ask for, on the project's layers of those names (else the active layer).</summary>
	internal static G.Geometries* RoadDesignDrawAlignment(NtvRoadDesignDataSet* ds, NtvAlignment* a, AlignmentCadParameters p, G.Project* project)
	{
		AlignmentCadOptions o = default;
		o.lineLayer = LayerByName(project, p.LineLayerName); o.arcLayer = LayerByName(project, p.ArcLayerName);
		o.spiralLayer = LayerByName(project, p.SpiralLayerName); o.stationLayer = LayerByName(project, p.StationLayerName);
		o.someLayer = LayerByName(project, p.SomeLayerName); o.curveLayer = LayerByName(project, p.CurveLayerName);
		o.drawLines = (byte)(p.DrawLines ? 1 : 0); o.drawArcs = (byte)(p.DrawArcs ? 1 : 0); o.drawSpirals = (byte)(p.DrawSpirals ? 1 : 0);
		o.drawStationTexts = (byte)(p.DrawStationTexts ? 1 : 0); o.drawStationTicks = (byte)(p.DrawStationTicks ? 1 : 0);
		o.drawEndpoints = (byte)(p.DrawEndpoints ? 1 : 0); o.drawElementJoints = (byte)(p.DrawElementJoints ? 1 : 0);
		o.drawSomeTexts = (byte)(p.DrawSomeTexts ? 1 : 0); o.drawCurveTexts = (byte)(p.DrawCurveTexts ? 1 : 0); o.labelsOnLeft = (byte)(p.LabelsOnLeft ? 1 : 0);
		o.stationInterval = p.StationInterval; o.textHeight = p.TextHeightMillimetres; o.labelGap = p.LabelGapMillimetres; o.tickLength = p.TickLengthMillimetres;
		o.stationDigits = p.StationDigits; o.lengthDigits = p.LengthDigits;
		return DrawAlignment(a, &o, project);
	}
	#endregion

	#region cross-section drawing settings
	static void LabelInit(LabelSettings* l)
	{
		l->digits = -1;
		l->caption._Myres = l->format._Myres = 15;
	}

	static void LabelFree(LabelSettings* l)
	{
		RdStrFree(&l->caption);
		RdStrFree(&l->format);
		VecFree(&l->excludedOffsets);
	}

	internal static CrossSectionCadViewInput* CadViewNew()
	{
		var v = (CrossSectionCadViewInput*)@new((uint)sizeof(CrossSectionCadViewInput));
		v->fontFamily._Myres = v->title._Myres = 15;
		v->elevationDigits = v->offsetDigits = v->coordinateDigits = v->stationDigits = 2;
		return v;
	}

	internal static void CadViewDelete(CrossSectionCadViewInput* v)
	{
		for (var m = v->models._Myfirst; m < v->models._Mylast; m++) coe(m);
		VecFree(&v->models);
		VecFree(&v->selectedStations);
		RdStrFree(&v->fontFamily);
		RdStrFree(&v->title);
		delete(v, (uint)sizeof(CrossSectionCadViewInput));
	}

	/// <summary>No cross-section file format is known: nothing is read.</summary>
	internal static bool CadViewAddFile(CrossSectionCadViewInput* v, string file) => false;

	/// <summary>A new model with its own copy of the set (name and source from the set; colour automatic).</summary>
	internal static void CadViewAddModel(CrossSectionCadViewInput* v, NtvCrossSectionSet* set, int sourceIndex)
	{
		var m = VecPush(&v->models, default(CrossSectionModelViewInput));
		m->entityWrapper._Myres = m->sourceFileName._Myres = 15;
		RdStrCopy(&m->entityWrapper, &set->ModelName);
		RdStrCopy(&m->sourceFileName, &set->SourcePath);
		m->visible = m->drawLines = true;
		m->colorIndex = -1;
		m->sourceIndex = sourceIndex;
		LabelInit(&m->elevation); LabelInit(&m->offset); LabelInit(&m->coordinate); LabelInit(&m->code);
		m->sections = CrossSectionSetClone(set);
	}

	internal static void CadViewRemoveModel(CrossSectionCadViewInput* v, int index)
	{
		coe(v->models._Myfirst + index);
		VecErase(&v->models, index);
	}

	internal static void CadViewMoveModel(CrossSectionCadViewInput* v, int index, int destination)
	{
		var m = v->models._Myfirst[index];
		VecErase(&v->models, index);
		VecInsert(&v->models, destination, m);
	}

	/// <summary>The stations of the drawing: each visible model's sections, merged within the station tolerance, in order.</summary>
	static List<(double station, List<(int model, int section)> sections)> CadViewStationList(CrossSectionCadViewInput* v)
	{
		var all = new List<(double st, int model, int section)>();
		for (int i = 0; i < v->models.Count; i++)
		{
			var m = v->models._Myfirst + i;
			if (!m->visible || m->sections == null) continue;
			for (int k = 0; k < m->sections->sections.Count; k++) all.Add((m->sections->sections._Myfirst[k].Sta, i, k));
		}
		var r = new List<(double, List<(int, int)>)>();
		foreach (var s in all.OrderBy(s => s.st))
			if (r.Count > 0 && s.st - r[r.Count - 1].Item1 <= v->stationTolerance) r[r.Count - 1].Item2.Add((s.model, s.section));
			else r.Add((s.st, new List<(int, int)> { (s.model, s.section) }));
		v->stationCount = r.Count;
		return r;
	}

	internal static double[] CadViewStations(CrossSectionCadViewInput* v) => CadViewStationList(v).Select(s => s.station).ToArray();

	/// <summary>Selects the drawing's stations that lie within the station tolerance of the given ones.</summary>
	internal static void CadViewSelectStations(CrossSectionCadViewInput* v, double[] stations)
	{
		var list = CadViewStations(v);
		v->selectedStations._Mylast = v->selectedStations._Myfirst;
		for (int i = 0; i < list.Length; i++)
			if (stations.Any(s => Math.Abs(s - list[i]) <= v->stationTolerance)) VecPush(&v->selectedStations, i);
		v->selectStations = true;
	}
	#endregion

	#region cross-section sheets
	/// <summary>
	/// Cross-section sheets in the project's active layer: per station a panel (sections of the visible models as
	/// polylines at 1/horizontalScale and 1/verticalScale, reference line, zero axis, labels, station text, frame);
	/// panels stack in columns up to maximumColumnHeight. Returns the geometries made.
	/// </summary>
	internal static G.Geometries* GenerateCrossSectCadView(NtvRoadDesignDataSet* ds, CrossSectionCadViewInput* v, G.Project* project)
	{
		var list = NewList();
		var layer = project != null ? project->activeLayer : null;
		if (layer == null) return list;
		double unit = PaperUnit(project), hf = v->horizontalScale > 0 ? 1000 / v->horizontalScale * unit : unit, vf = v->verticalScale > 0 ? 1000 / v->verticalScale * unit : unit;
		double th = (v->textHeight > 0 ? v->textHeight : 2) * unit, colX = 0, rowY = 0, colWidth = 0, maxH = v->maximumColumnHeight * unit;
		string font = RdStrGet(&v->fontFamily);
		var stations = CadViewStationList(v);
		var selected = new HashSet<int>();
		for (int* i = v->selectedStations._Myfirst; i < v->selectedStations._Mylast; i++) selected.Add(*i);
		if (v->drawTitle) { DrawText(list, layer, RdStrGet(&v->title), colX, th * 2, 0, th * 1.5, font); }
		if (v->drawScaleText) DrawText(list, layer, "1/" + v->horizontalScale.ToString(CultureInfo.InvariantCulture) + " - 1/" + v->verticalScale.ToString(CultureInfo.InvariantCulture), colX, th * 0.5, 0, th, font);
		for (int n = 0; n < stations.Count; n++)
		{
			if (v->selectStations && !selected.Contains(n)) continue;
			var pts = new List<(nint m, nint s)>();
			foreach (var (mi, si) in stations[n].sections) pts.Add(((nint)(v->models._Myfirst + mi), (nint)(v->models._Myfirst[mi].sections->sections._Myfirst + si)));
			double minO = double.MaxValue, maxO = double.MinValue, minZ = double.MaxValue, maxZ = double.MinValue;
			foreach (var (mp, sp) in pts)
				for (var l = ((NtvCrossSection*)sp)->lines._Myfirst; l < ((NtvCrossSection*)sp)->lines._Mylast; l++)
					for (nint* p = l->points._Myfirst; p < l->points._Mylast; p++)
					{
						var q = (NtvSectionPoint*)*p;
						if (v->limitOffsets && (q->Offset < v->leftLimit || q->Offset > v->rightLimit)) continue;
						minO = Math.Min(minO, q->Offset); maxO = Math.Max(maxO, q->Offset); minZ = Math.Min(minZ, q->Z); maxZ = Math.Max(maxZ, q->Z);
					}
			if (minO > maxO) continue;
			double refZ = v->referenceMode == (int)ReferenceElevationMode.Fixed ? v->fixedReferenceElevation
				: v->referenceRounding > 0 ? Math.Floor((minZ - v->referenceDrop) / v->referenceRounding) * v->referenceRounding : minZ - v->referenceDrop;
			var boxRows = new SortedDictionary<int, (string caption, double height)>();
			foreach (var (mp, sp) in pts)
				foreach (var lab in Labels((CrossSectionModelViewInput*)mp))
					if (lab->enabled && lab->location == (int)SectionValueLocation.InBox) boxRows[lab->boxOrder] = (RdStrGet(&lab->caption), (lab->boxHeight > 0 ? lab->boxHeight * unit : th * 2));
			double boxH = boxRows.Values.Sum(r => r.height), panelW = (maxO - minO) * hf + 2 * th, panelH = (Math.Max(maxZ, refZ) - refZ) * vf + boxH + 4 * th;
			if (maxH > 0 && rowY > 0 && rowY + panelH > maxH) { colX += colWidth + v->horizontalSpacing * unit; rowY = 0; colWidth = 0; }
			double oy = colX + th - minO * hf, ox = -(rowY + panelH) + boxH + th;
			double Y(double o) => oy + o * hf;
			double X(double z) => ox + (z - refZ) * vf;
			if (v->drawFrame) DrawPolyline(list, layer, new[] { (colX, -rowY), (colX + panelW, -rowY), (colX + panelW, -rowY - panelH), (colX, -rowY - panelH), (colX, -rowY) });
			if (v->drawReferenceLine) DrawLine(list, layer, Y(minO), X(refZ), Y(maxO), X(refZ));
			if (v->drawReferenceValue) DrawText(list, layer, Fixed(refZ, v->elevationDigits), Y(minO), X(refZ) + th / 2, 0, th, font);
			if (v->drawZeroAxis && minO <= 0 && maxO >= 0) DrawLine(list, layer, Y(0), X(refZ), Y(0), X(Math.Max(maxZ, refZ)));
			string head = (v->drawSectionNumber ? (n + 1) + "  " : "") + (v->drawStationText ? StationText(stations[n].station, v->stationDigits) : "");
			if (head.Length > 0) DrawText(list, layer, head, colX + th, -rowY - th * 1.5, 0, th, font);
			double rowTop = X(refZ);
			var rowAt = new Dictionary<int, double>();
			foreach (var r in boxRows)
			{
				rowAt[r.Key] = rowTop - r.Value.height / 2;
				DrawLine(list, layer, Y(minO), rowTop - r.Value.height, Y(maxO), rowTop - r.Value.height);
				if (r.Value.caption.Length > 0) DrawText(list, layer, r.Value.caption, colX + th / 4, rowTop - r.Value.height / 2, 0, th * 0.8, font);
				rowTop -= r.Value.height;
			}
			foreach (var (mp, sp) in pts)
				for (var l = ((NtvCrossSection*)sp)->lines._Myfirst; l < ((NtvCrossSection*)sp)->lines._Mylast; l++)
				{
					var m = (CrossSectionModelViewInput*)mp;
					var line = new List<(double, double)>();
					for (nint* p = l->points._Myfirst; p < l->points._Mylast; p++)
					{
						var q = (NtvSectionPoint*)*p;
						if (v->limitOffsets && (q->Offset < v->leftLimit || q->Offset > v->rightLimit)) continue;
						line.Add((Y(q->Offset), X(q->Z)));
						SectionLabels(list, layer, v, m, q, Y(q->Offset), X(q->Z), X(refZ), rowAt, th, unit, font);
					}
					if (m->drawLines && line.Count > 1)
					{
						var pl = DrawPolyline(list, layer, line);
						if (m->colorIndex >= 0) pl->Base.StyleColor = (byte)m->colorIndex;
					}
				}
			rowY += panelH + v->verticalSpacing * unit;
			colWidth = Math.Max(colWidth, panelW);
		}
		return list;
	}

	static LabelSettings*[] Labels(CrossSectionModelViewInput* m) => new[] { &m->elevation, &m->offset, &m->coordinate, &m->code };

	static void SectionLabels(G.Geometries* list, G.Layer* layer, CrossSectionCadViewInput* v, CrossSectionModelViewInput* m, NtvSectionPoint* q,
		double y, double x, double refX, Dictionary<int, double> rowAt, double th, double unit, string font)
	{
		var kinds = Labels(m);
		for (int k = 0; k < 4; k++)
		{
			var lab = kinds[k];
			if (!lab->enabled || lab->location == (int)SectionValueLocation.None) continue;
			bool excluded = false;
			for (double* e = lab->excludedOffsets._Myfirst; e < lab->excludedOffsets._Mylast; e++) excluded |= Math.Abs(*e - q->Offset) < 1e-9;
			if (excluded) continue;
			int digits = lab->digits >= 0 ? lab->digits : k == 0 ? v->elevationDigits : k == 1 ? v->offsetDigits : v->coordinateDigits;
			string text = k == 0 ? Fixed(q->Z, digits) : k == 1 ? Fixed(q->Offset, digits)
				: k == 2 ? (q->HasWorldXY != 0 ? Fixed(q->World.Y, digits) + " " + Fixed(q->World.X, digits) : null) : StringValue(&q->Code);
			if (string.IsNullOrEmpty(text)) continue;
			double h = lab->textHeight > 0 ? lab->textHeight * unit : th, gap = lab->gap * unit;
			bool vertical = lab->placement == (int)SectionTextPlacement.TopVertical || lab->placement == (int)SectionTextPlacement.BottomVertical;
			bool below = lab->placement == (int)SectionTextPlacement.BottomHorizontal || lab->placement == (int)SectionTextPlacement.BottomVertical;
			double tx = lab->location == (int)SectionValueLocation.OnSection ? x : lab->location == (int)SectionValueLocation.OnReferenceLine ? refX
				: rowAt.TryGetValue(lab->boxOrder, out var row) ? row : refX;
			tx += below ? -gap - h : gap;
			if (lab->location == (int)SectionValueLocation.InBox && v->drawVerticalHelpers) DrawLine(list, layer, y, x, y, tx);
			DrawText(list, layer, text, y, tx, vertical ? 300 : 0, h, font);
		}
	}
	#endregion
}
