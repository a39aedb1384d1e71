// Engine stand-in (stubs/engine): how the renderer draws each geometry kind, raster and helper shape with
// System.Drawing, honouring the layer's colour, stroke width, fill and show flags. Angles are grads (400 a turn),
// measured from north (X) towards east (Y).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	internal sealed unsafe class Drawer
	{
		internal static readonly Font LabelFont = new Font(FontFamily.GenericSansSerif, 8f);
		const double Grad = Math.PI / 200;
		readonly Graphics g;
		readonly GdiplusRenderer* r;
		readonly IProject owner;
		internal double DeltaY, DeltaX;
		internal Func<bool> Cancel = () => false;
		// Local-to-map affine of the geometry being drawn (blocks): y' = A y + B x + C, x' = D y + E x + F.
		double A = 1, B, C, D, E = 1, F;
		GeometryDrawParameter parameter;

		internal Drawer(Graphics g, GdiplusRenderer* r, IProject owner)
		{
			this.g = g;
			this.r = r;
			this.owner = owner;
			g.SmoothingMode = SmoothingMode.None;
		}

		internal static PointF Screen(GdiplusRenderer* r, double y, double x)
		{
			double p = r->ViewPort.PixelSize > 0 ? r->ViewPort.PixelSize : 1;
			return new PointF((float)((y - r->ViewPort.Left) / p), (float)((r->ViewPort.Top - x) / p));
		}

		PointF P(double y, double x)
		{
			double my = A * y + B * x + C + DeltaY, mx = D * y + E * x + F + DeltaX;
			if (parameter != null)
			{
				if (parameter.ScaleReference != null && parameter.ScaleRate != 1.0)
				{
					my = parameter.ScaleReference.Y + (my - parameter.ScaleReference.Y) * parameter.ScaleRate;
					mx = parameter.ScaleReference.X + (mx - parameter.ScaleReference.X) * parameter.ScaleRate;
				}
				if (parameter.MoveDelta != null)
				{
					my += parameter.MoveDelta.Y;
					mx += parameter.MoveDelta.X;
				}
			}
			return Screen(r, my, mx);
		}

		PointF P(IVertex2D v) => P(v.Y, v.X);
		float Pixels(double distance) => (float)(distance * Math.Sqrt(Math.Abs(A * E - B * D)) / (r->ViewPort.PixelSize > 0 ? r->ViewPort.PixelSize : 1));
		ShowFlags Show => r->configs._Myfirst->Flags;

		/// <summary>The dash pattern of the project's line type index for a pen of width pixels, or null (solid).</summary>
		internal static float[] DashPattern(GdiplusRenderer* r, int index, float width)
		{
			Project* p = r->Project;
			if (p == null || index < 0 || index >= p->lineTypes.Size()) return null;
			byte* block = p->lineTypes[(uint)index]->Pattern;
			int n = global::Module1.ArrCount(&block);
			if (n < 2) return null;
			double* lengths = (double*)global::Module1.ArrData(&block);
			double pixel = r->ViewPort.PixelSize > 0 ? r->ViewPort.PixelSize : 1;
			var pattern = new float[n - n % 2];
			for (int i = 0; i < pattern.Length; i++) pattern[i] = (float)Math.Max(0.1, Math.Abs(lengths[i]) / pixel / width);
			return pattern;
		}

		#region project, layers
		internal void Project(IProject project, bool rasters)
		{
			if (project == null || !project.Visible) return;
			if (rasters)
				foreach (var raster in project.Rasters)
				{
					if (Cancel()) return;
					Raster(raster);
				}
			if (!project.CADVisible) return;
			for (int i = 0; i < project.Count; i++)
			{
				if (Cancel()) return;
				var layer = project[i];
				if (layer.Visible && InScale(layer)) Layer(layer);
			}
		}

		/// <summary>The display scale 1:N (at 96 pixels an inch) lies in the layer's visible range.</summary>
		bool InScale(ILayer layer)
		{
			if (!layer.IsVisibleForScale) return true;
			double scale = r->ViewPort.PixelSize * 96 / 0.0254;
			return scale >= layer.MinVisibleScale && (layer.MaxVisibleScale <= 0 || scale <= layer.MaxVisibleScale);
		}

		static readonly ObjectType[] Order =
		{
			ObjectType.Raster, ObjectType.Polygon, ObjectType.Triangle, ObjectType.MapSheet, ObjectType.Line, ObjectType.Polyline,
			ObjectType.Curve, ObjectType.Arc, ObjectType.Circle, ObjectType.Spiral, ObjectType.Collection, ObjectType.Block,
			ObjectType.SmartObject, ObjectType.Symbol, ObjectType.Point, ObjectType.Text
		};

		void Layer(ILayer layer)
		{
			foreach (var type in Order)
			{
				var list = layer[type];
				for (int i = 0; i < list.Count; i++)
				{
					if (Cancel()) return;
					Geometry(list[i], null, layer);
				}
			}
		}
		#endregion

		#region geometry
		Color colour;
		float width;
		ILayer layer;

		Pen NewPen(IGeometry geometry)
		{
			var pen = new Pen(colour, width);
			var lineType = geometry.LineType;
			var pattern = lineType != null ? DashPattern(r, lineType.Index, width) : null;
			if (pattern != null) pen.DashPattern = pattern;
			return pen;
		}

		static ILayer LayerOf(IGeometry geometry)
		{
			try { return geometry.Layer; }
			catch (Exception) { return null; }
		}

		internal void Geometry(IGeometry geometry, GeometryDrawParameter parameter) => Geometry(geometry, parameter, LayerOf(geometry));

		void Geometry(IGeometry geometry, GeometryDrawParameter parameter, ILayer layer)
		{
			this.parameter = parameter;
			this.layer = layer;
			bool selected = parameter?.DrawSelected == true || geometry.IsSelected;
			colour = selected ? Models.HostApplication.GetPaletteColor(owner?.SelectColor ?? 0) : layer?.ColorValue ?? Color.Black;
			bool thick = r->DrawThickLine != 0 && (r->PenWidthStartMetric <= 0 || r->ViewPort.PixelSize <= r->PenWidthStartMetric);
			float stroke = layer == null || (!layer.AllWidthByLayer && geometry.StyleWidth > 0) ? geometry.StyleWidth : layer.StrokeWidth;
			width = parameter != null && parameter.StrokeWidth > 0 ? parameter.StrokeWidth : thick ? Math.Max(1f, stroke) : 1f;
			Draw(geometry);
		}

		void Draw(IGeometry geometry)
		{
			switch (geometry)
			{
				case IRaster raster: Raster(raster); break;
				case IText3D text: Text(text); break;
				case IArc3D arc: Lines(geometry, ArcPoints(arc.Y, arc.X, arc.Radius, arc.StartAngle, arc.SweepAngle), false); break;
				case ICircle3D circle: Lines(geometry, ArcPoints(circle.Y, circle.X, circle.Radius, 0, 400), true); break;
				case ISymbol3D symbol: Symbol(symbol); break;
				case IPoint3D point: Point(point); break;
				case IBlockGeometry block: Block(block); break;
				case ILine3D line: Lines(geometry, new[] { P(line.First), P(line.Last) }, false, new IVertex3D[] { line.First, line.Last }); break;
				case IPolygon3D polygon: Polygon(polygon); break;
				case IPolyline3D polyline: Lines(geometry, polyline.Select(v => P(v)).ToArray(), false, polyline.Cast<IVertex3D>().ToArray()); break;
				case ICurve3D curve: Curve(curve); break;
				case ITriangle3D triangle:
					Area(geometry, new[] { new[] { P(triangle.First), P(triangle.Second), P(triangle.Third) } }, r->FillTriangle != 0);
					break;
				case IMapSheet sheet: MapSheet(sheet); break;
				case ISpiral spiral: Lines(geometry, spiral.Select(v => P(v)).ToArray(), false); break;
				case IGeometryCollection collection:
					foreach (var item in collection.ToArray()) Geometry(item, parameter, layer);
					break;
				default:
					var segments = new List<ILineSegment>();
					if (geometry.GetLineSegments(segments))
						using (var pen = NewPen(geometry))
							foreach (var s in segments) g.DrawLine(pen, P(s.First), P(s.Last));
					break;
			}
		}

		/// <summary>Points of an arc about (cy, cx): start and sweep in grads, one point every 4 grads at least.</summary>
		PointF[] ArcPoints(double cy, double cx, double radius, double start, double sweep)
		{
			int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(sweep) / 4) + 1);
			var points = new PointF[n];
			for (int i = 0; i < n; i++)
			{
				double a = (start + sweep * i / (n - 1)) * Grad;
				points[i] = P(cy + radius * Math.Sin(a), cx + radius * Math.Cos(a));
			}
			return points;
		}

		void Lines(IGeometry geometry, PointF[] points, bool closed, IVertex3D[] vertices = null)
		{
			if (points.Length == 0) return;
			using (var pen = NewPen(geometry))
			{
				if (points.Length == 1) g.FillRectangle(pen.Brush, points[0].X, points[0].Y, 1, 1);
				else if (closed) g.DrawPolygon(pen, points);
				else g.DrawLines(pen, points);
			}
			if (vertices != null) VertexLabels(points, vertices);
		}

		/// <summary>Vertex marks (DrawVertex) and heights (the layer's or the renderer's line-Z flag, or DrawZ).</summary>
		void VertexLabels(PointF[] points, IVertex3D[] vertices)
		{
			bool z = parameter?.DrawZ == true || r->ShowLineZ != 0 || layer?.ShowLineZ == true;
			using (var brush = new SolidBrush(colour))
				for (int i = 0; i < points.Length; i++)
				{
					if (parameter?.DrawVertex == true) g.FillRectangle(brush, points[i].X - 2, points[i].Y - 2, 5, 5);
					if (z && vertices != null && i < vertices.Length)
						g.DrawString(vertices[i].Z.ToString("0.00", CultureInfo.InvariantCulture), LabelFont, brush, points[i].X + 2, points[i].Y + 2);
				}
		}

		void Area(IGeometry geometry, IEnumerable<PointF[]> rings, bool fill)
		{
			using (var path = new GraphicsPath(FillMode.Alternate))
			{
				foreach (var ring in rings)
					if (ring.Length > 1) path.AddPolygon(ring);
				if (fill)
				{
					int alpha = layer != null && layer.AreaHatchFillAlpha > 0 ? Math.Min(255, layer.AreaHatchFillAlpha) : 255;
					using (var brush = new SolidBrush(Color.FromArgb(alpha, colour))) g.FillPath(brush, path);
				}
				if (!fill || layer == null || layer.IsDrawAreaBorder)
					using (var pen = NewPen(geometry)) g.DrawPath(pen, path);
			}
		}

		void Polygon(IPolygon3D polygon)
		{
			var rings = polygon.Select(ring => ring.Select(v => P(v)).ToArray()).ToArray();
			bool fill = r->FillPolygon != 0 || layer?.IsShowAreaHatch == true || parameter?.DrawHatch == true;
			Area(polygon, rings, fill);
			if (parameter?.DrawVertex == true)
				foreach (var ring in rings) VertexLabels(ring, null);
			if ((Show.ShowLabel != 0 || layer?.ShowPolygonText == true) && rings.Length > 0 && rings[0].Length > 0 && !string.IsNullOrEmpty(polygon.Text))
				Label(polygon.Text, new PointF(rings[0].Average(p => p.X), rings[0].Average(p => p.Y)));
		}

		void Curve(ICurve3D curve)
		{
			var points = curve.Select(v => P(v)).ToArray();
			if (points.Length < 3) { Lines(curve, points, false); return; }
			using (var pen = NewPen(curve)) g.DrawCurve(pen, points);
		}

		void MapSheet(IMapSheet sheet)
		{
			var corners = sheet.Select(v => P(v)).ToArray();
			Lines(sheet, corners, false);
			if (corners.Length > 0 && !string.IsNullOrEmpty(sheet.Name))
				Label(sheet.Name, new PointF(corners.Take(4).Average(p => p.X), corners.Take(4).Average(p => p.Y)));
		}

		void Label(string text, PointF at)
		{
			using (var brush = new SolidBrush(colour)) g.DrawString(text, LabelFont, brush, at);
		}

		void Point(IPoint3D point)
		{
			var at = P(point);
			float size = layer != null && layer.PointSize > 0 ? layer.PointSize : 3;
			using (var brush = new SolidBrush(colour))
			{
				g.FillRectangle(brush, at.X - size / 2, at.Y - size / 2, size, size);
				var texts = new List<string>();
				if ((Show.ShowPointNumber != 0 || layer?.ShowPointNo == true) && parameter?.HidePointNo != true) texts.Add(point.No);
				if (Show.ShowPointCode != 0 || layer?.ShowPointKod == true) texts.Add(point.Kod);
				if (Show.ShowPointHeight != 0 || layer?.ShowPointZ == true || parameter?.DrawZ == true) texts.Add(point.Z.ToString("0.00", CultureInfo.InvariantCulture));
				float y = at.Y + size / 2;
				foreach (var text in texts.Where(t => !string.IsNullOrEmpty(t)))
				{
					g.DrawString(text, LabelFont, brush, at.X + size / 2 + 1, y);
					y += LabelFont.GetHeight(g);
				}
			}
		}

		/// <summary>A symbol is shown as a circle of its height around the insertion point.</summary>
		void Symbol(ISymbol3D symbol)
		{
			var at = P(symbol);
			float radius = Math.Max(2f, Pixels(symbol.Height) / 2);
			using (var pen = NewPen(symbol)) g.DrawEllipse(pen, at.X - radius, at.Y - radius, 2 * radius, 2 * radius);
		}

		/// <summary>The text at its point, its height in map units, turned by its angle (grads, clockwise).</summary>
		void Text(IText3D text)
		{
			if (string.IsNullOrEmpty(text.Text)) return;
			float height = Pixels(text.Height);
			if (height < 1) return;
			var at = P(text);
			var style = (text.Bold ? System.Drawing.FontStyle.Bold : 0) | (text.Italic ? System.Drawing.FontStyle.Italic : 0)
				| (text.Underline ? System.Drawing.FontStyle.Underline : 0) | (text.Strikethrough ? System.Drawing.FontStyle.Strikeout : 0);
			FontFamily family;
			try { family = string.IsNullOrEmpty(text.FontFamily) ? FontFamily.GenericSansSerif : new FontFamily(text.FontFamily); }
			catch (ArgumentException) { family = FontFamily.GenericSansSerif; }
			using (var font = new Font(family, height, style, GraphicsUnit.Pixel))
			using (var brush = new SolidBrush(colour))
			{
				var state = g.Save();
				g.TranslateTransform(at.X, at.Y);
				g.RotateTransform(text.Angle * 0.9f);
				g.DrawString(text.Text, font, brush, 0, -height);
				g.Restore(state);
			}
		}

		/// <summary>The definition's geometries placed at the insertion point, scaled and turned (grads, clockwise).</summary>
		void Block(IBlockGeometry block)
		{
			double a0 = A, b0 = B, c0 = C, d0 = D, e0 = E, f0 = F;
			double angle = block.Angle * Grad, cos = Math.Cos(angle), sin = Math.Sin(angle);
			double sy = block.ScaleFactorY, sx = block.ScaleFactorX;
			// local (y, x) -> scaled, turned and moved to the insertion point, then through the outer affine
			double la = cos * sy, lb = sin * sx, lc = block.Y, ld = -sin * sy, le = cos * sx, lf = block.X;
			A = a0 * la + b0 * ld; B = a0 * lb + b0 * le; C = a0 * lc + b0 * lf + c0;
			D = d0 * la + e0 * ld; E = d0 * lb + e0 * le; F = d0 * lc + e0 * lf + f0;
			try
			{
				var saved = (colour, width, layer, parameter);
				for (int i = 0; i < block.Count; i++)
				{
					Draw(block.GetGeometry(i));
					(colour, width, layer, parameter) = saved;
				}
			}
			finally { A = a0; B = b0; C = c0; D = d0; E = e0; F = f0; }
		}
		#endregion

		#region raster
		/// <summary>The image on its corners (masks applied), or only its frame; a bold raster gets a heavy frame.</summary>
		internal void Raster(IRaster raster)
		{
			if (!raster.Visible || raster.ImageWidth <= 0) return;
			var corners = Enumerable.Range(0, 4).Select(i => raster[i]).Select(v => P(v)).ToArray();
			if (!raster.OnlyFrame)
				using (var bitmap = raster.GetRasterBitmap())
					if (bitmap != null) Image(bitmap, corners[0], corners[1], corners[3]);
			if (raster.OnlyFrame || raster.Bold)
				using (var pen = new Pen(layer?.ColorValue ?? Color.Black, raster.Bold ? 3 : 1)) g.DrawPolygon(pen, corners);
		}

		/// <summary>
		/// Draws the image with its top-left, top-right and bottom-left corners at p0, p1 and p3: each screen pixel
		/// takes the image pixel its centre falls on (nearest neighbour, so map pixels keep their colours).
		/// </summary>
		void Image(Bitmap image, PointF p0, PointF p1, PointF p3)
		{
			int w = image.Width, h = image.Height;
			double ax = (p1.X - p0.X) / w, ay = (p1.Y - p0.Y) / w, bx = (p3.X - p0.X) / h, by = (p3.Y - p0.Y) / h;
			double det = ax * by - bx * ay;
			if (det == 0) return;
			var xs = new[] { p0.X, p1.X, p3.X, p1.X + p3.X - p0.X };
			var ys = new[] { p0.Y, p1.Y, p3.Y, p1.Y + p3.Y - p0.Y };
			var clip = g.VisibleClipBounds;
			int x0 = (int)Math.Max(Math.Floor(xs.Min()), Math.Floor(clip.Left)), y0 = (int)Math.Max(Math.Floor(ys.Min()), Math.Floor(clip.Top));
			int x1 = (int)Math.Min(Math.Ceiling(xs.Max()), Math.Ceiling(clip.Right)), y1 = (int)Math.Min(Math.Ceiling(ys.Max()), Math.Ceiling(clip.Bottom));
			if (x1 <= x0 || y1 <= y0) return;
			using (var tile = new Bitmap(x1 - x0, y1 - y0, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
			{
				var from = image.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				var to = tile.LockBits(new Rectangle(0, 0, tile.Width, tile.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				try
				{
					for (int y = 0; y < tile.Height; y++)
					{
						int* row = (int*)((byte*)to.Scan0 + y * to.Stride);
						for (int x = 0; x < tile.Width; x++)
						{
							double dx = x0 + x + 0.5 - p0.X, dy = y0 + y + 0.5 - p0.Y;
							int col = (int)Math.Floor((dx * by - dy * bx) / det), line = (int)Math.Floor((ax * dy - ay * dx) / det);
							row[x] = (uint)col < (uint)w && (uint)line < (uint)h ? ((int*)((byte*)from.Scan0 + line * from.Stride))[col] : 0;
						}
					}
				}
				finally
				{
					image.UnlockBits(from);
					tile.UnlockBits(to);
				}
				g.DrawImageUnscaled(tile, x0, y0);
			}
		}
		#endregion

		#region helper shapes
		internal void Helper(IHelperObject helper)
		{
			if (!helper.Visible) return;
			var c = HelperColor(helper.StrokeColor);
			using (var pen = new Pen(c, Math.Max(1, helper.StrokeWidth)) { DashStyle = helper.PenStyle })
			using (var brush = new SolidBrush(c))
				switch (helper)
				{
					case IHelperText text:
						if (!string.IsNullOrEmpty(text.Text)) g.DrawString(text.Text, LabelFont, brush, Screen(r, text.Y, text.X));
						break;
					case IHelperRect rect:
						var a = Screen(r, rect.Left, rect.Top);
						var b = Screen(r, rect.Right, rect.Bottom);
						var box = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
						if (rect.Filled) using (var fill = new SolidBrush(HelperColor(rect.FillColor))) g.FillRectangle(fill, box);
						g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
						break;
					case IHelperCircle circle:
						var centre = Screen(r, circle.Y, circle.X);
						float radius = circle.PixelRadius ? (float)circle.Radius : Pixels(circle.Radius);
						if (circle.Filled) using (var fill = new SolidBrush(HelperColor(circle.FillColor))) g.FillEllipse(fill, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
						g.DrawEllipse(pen, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
						break;
					case IHelperArc arc:
						g.DrawLines(pen, ArcPoints(arc.Y, arc.X, arc.Radius, arc.StartAngle, arc.SweepAngle));
						break;
					case IHelperPolyline polyline:
						var points = polyline.Select(v => Screen(r, v.Y, v.X)).ToArray();
						if (points.Length > 1) g.DrawLines(pen, points);
						break;
					case IHelperLine line:
						var from = Screen(r, line.First.Y, line.First.X);
						var to = Screen(r, line.Last.Y, line.Last.X);
						g.DrawLine(pen, from, to);
						if (line is Commands.HelperLineWithArrow arrow) Arrow(arrow, from, to, brush);
						break;
				}
		}

		/// <summary>The head at the last end, and the end points with their numbers when asked for.</summary>
		void Arrow(Commands.HelperLineWithArrow arrow, PointF from, PointF to, Brush brush)
		{
			double dx = to.X - from.X, dy = to.Y - from.Y, length = Math.Sqrt(dx * dx + dy * dy);
			if (length > 0)
			{
				float ux = (float)(dx / length), uy = (float)(dy / length), size = 4f + 2 * Math.Max(1, arrow.StrokeWidth);
				g.FillPolygon(brush, new[] { to, new PointF(to.X - size * (2 * ux - uy), to.Y - size * (2 * uy + ux)), new PointF(to.X - size * (2 * ux + uy), to.Y - size * (2 * uy - ux)) });
			}
			if (!arrow.ShowPoint) return;
			float half = Math.Max(1, arrow.PointSize) / 2f;
			using (var point = new SolidBrush(Models.HostApplication.GetPaletteColor(arrow.PointColor)))
				foreach (var (at, no) in new[] { (from, arrow.FirstPointNo), (to, arrow.LastPointNo) })
				{
					g.FillEllipse(point, at.X - half, at.Y - half, 2 * half, 2 * half);
					if (arrow.ShowPointNo && !string.IsNullOrEmpty(no)) g.DrawString(no, LabelFont, point, at.X + half + 1, at.Y + half + 1);
				}
		}

		/// <summary>A helper's colour as AbstractCommand gives it: a palette index; 0 the active layer's colour, -1 the select colour, -2 the background, -3 its inverse.</summary>
		Color HelperColor(int value)
		{
			switch (value)
			{
				case 0: return owner?.ActiveLayer?.ColorValue ?? Color.Black;
				case -1: return Models.HostApplication.GetPaletteColor(owner?.SelectColor ?? 0);
				case -2: return Models.HostApplication.GetPaletteColor(r->Show.Default);
				case -3: var back = Models.HostApplication.GetPaletteColor(r->Show.Default); return Color.FromArgb(255 - back.R, 255 - back.G, 255 - back.B);
				default: return Models.HostApplication.GetPaletteColor((byte)value);
			}
		}
		#endregion
	}
}
