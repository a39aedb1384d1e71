// Engine stand-in (stubs/engine): the engine's KML export of a project (coordinates to geographic degrees through the
// project's datum), and the thread's last-error slot that the polygon picker clears and reads around its INI writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;

namespace BravaZa.GeoCAD
{
	public unsafe partial struct Project
	{
		public bool ExportToKML(sbyte* fileName, bool zByObject, byte showZStyle, bool checkZeroZ, bool byLayer, double fixedZ, sbyte* folderName,
			double yShift, double xShift, bool fill)
		{
			fixed (Project* p = &this)
				return global::Module1.ExportToKML(p, fileName, zByObject, showZStyle, checkZeroZ, byLayer, fixedZ, folderName, yShift, xShift, fill);
		}
	}
}

internal static unsafe partial class Module1
{
	[ThreadStatic] static uint lastError;

	internal static void SetLastError(uint code) => lastError = code;

	/// <summary>
	/// Unlike the Win32 GetLastError, which also reports the last failing system call on the
	/// calling thread, this stub returns only the value last passed to SetLastError on the same
	/// thread, or 0 if that thread never set one.
	/// </summary>
	internal static uint GetLastError() => lastError;

	/// <summary>
	/// Writes the project's points, texts, lines, polylines and polygons as KML placemarks: one folder per layer
	/// (byLayer) or one folder named folderName; the shifts are added before the conversion to degrees; Z from the
	/// objects or fixed; showZStyle 0 clamps to the ground, 1 is above sea level, 2 above the ground; with
	/// checkZeroZ an object whose heights are all 0 is clamped to the ground; fill paints polygon areas.
	/// </summary>
	internal static bool ExportToKML(BravaZa.GeoCAD.Project* native, sbyte* fileName, bool zByObject, byte showZStyle, bool checkZeroZ, bool byLayer,
		double fixedZ, sbyte* folderName, double yShift, double xShift, bool fill)
	{
		int selectColor = native->selectColor;
		IProject project = HostApplication.GetProject(native) ?? new BravaZa.GeoCAD.Models.Project(native, false);
		native->selectColor = selectColor; // a new wrapper's constructor sets its own
		string file = Marshal.PtrToStringAnsi((IntPtr)fileName);
		if (string.IsNullOrEmpty(file) || !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)))) return false;
		IDatum datum = project.Datum;
		string mode = showZStyle == 0 ? "clampToGround" : showZStyle == 1 ? "absolute" : "relativeToGround";
		var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
		using (var w = XmlWriter.Create(file, settings))
		{
			w.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
			w.WriteStartElement("Document");
			w.WriteElementString("name", project.Title);
			for (int i = 0; i < project.Count; i++)
			{
				ILayer layer = project[i];
				System.Drawing.Color c = layer.ColorValue;
				w.WriteStartElement("Style");
				w.WriteAttributeString("id", "L" + i);
				w.WriteStartElement("LineStyle");
				w.WriteElementString("color", KmlColor(255, c));
				w.WriteEndElement();
				w.WriteStartElement("PolyStyle");
				w.WriteElementString("color", KmlColor(layer.AreaHatchFillAlpha, c));
				w.WriteElementString("fill", fill ? "1" : "0");
				w.WriteEndElement();
				w.WriteEndElement();
			}
			if (!byLayer)
			{
				w.WriteStartElement("Folder");
				w.WriteElementString("name", Marshal.PtrToStringAnsi((IntPtr)folderName) ?? "");
			}
			for (int i = 0; i < project.Count; i++)
			{
				ILayer layer = project[i];
				if (byLayer)
				{
					w.WriteStartElement("Folder");
					w.WriteElementString("name", layer.Name);
				}
				string style = "#L" + i;
				foreach (IPoint3D p in layer.Points)
					KmlPlacemark(w, p.DisplayNo, style, "Point", null, new[] { (IVertex3D)p }, datum, zByObject, fixedZ, checkZeroZ, mode, yShift, xShift);
				foreach (IText3D t in layer.Texts)
					KmlPlacemark(w, t.Text, style, "Point", null, new[] { (IVertex3D)t }, datum, zByObject, fixedZ, checkZeroZ, mode, yShift, xShift);
				foreach (ILine3D l in layer.Lines)
					KmlPlacemark(w, null, style, "LineString", null, new[] { l.First, l.Last }, datum, zByObject, fixedZ, checkZeroZ, mode, yShift, xShift);
				foreach (IPolyline3D l in layer.Polylines)
					KmlPlacemark(w, l.Text, style, "LineString", null, l.Cast<IVertex3D>().ToArray(), datum, zByObject, fixedZ, checkZeroZ, mode, yShift, xShift);
				foreach (IPolygon3D g in layer.Polygons)
				{
					var rings = g.Select(r => r.Cast<IVertex3D>().ToArray()).Where(r => r.Length > 0).ToList();
					if (rings.Count > 0)
						KmlPlacemark(w, g.Text, style, "Polygon", rings.Skip(1), rings[0], datum, zByObject, fixedZ, checkZeroZ, mode, yShift, xShift);
				}
				if (byLayer) w.WriteEndElement();
			}
			if (!byLayer) w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
		}
		return true;
	}

	static string KmlColor(int alpha, System.Drawing.Color c) => $"{alpha:x2}{c.B:x2}{c.G:x2}{c.R:x2}";

	static void KmlPlacemark(XmlWriter w, string name, string style, string kind, IEnumerable<IVertex3D[]> holes, IVertex3D[] vertices,
		IDatum datum, bool zByObject, double fixedZ, bool checkZeroZ, string mode, double yShift, double xShift)
	{
		bool zero = checkZeroZ && vertices.All(v => (zByObject ? v.Z : fixedZ) == 0);
		w.WriteStartElement("Placemark");
		if (!string.IsNullOrEmpty(name)) w.WriteElementString("name", name);
		w.WriteElementString("styleUrl", style);
		w.WriteStartElement(kind);
		w.WriteElementString("altitudeMode", zero ? "clampToGround" : mode);
		if (kind == "Polygon")
		{
			KmlRing(w, "outerBoundaryIs", vertices, datum, zByObject, fixedZ, yShift, xShift);
			foreach (var hole in holes) KmlRing(w, "innerBoundaryIs", hole, datum, zByObject, fixedZ, yShift, xShift);
		}
		else
			w.WriteElementString("coordinates", KmlCoordinates(vertices, datum, zByObject, fixedZ, yShift, xShift));
		w.WriteEndElement();
		w.WriteEndElement();
	}

	static void KmlRing(XmlWriter w, string boundary, IVertex3D[] ring, IDatum datum, bool zByObject, double fixedZ, double yShift, double xShift)
	{
		if (ring.Length > 0 && (ring[0].Y != ring[ring.Length - 1].Y || ring[0].X != ring[ring.Length - 1].X))
			ring = ring.Concat(new[] { ring[0] }).ToArray();
		w.WriteStartElement(boundary);
		w.WriteStartElement("LinearRing");
		w.WriteElementString("coordinates", KmlCoordinates(ring, datum, zByObject, fixedZ, yShift, xShift));
		w.WriteEndElement();
		w.WriteEndElement();
	}

	/// <summary>"longitude,latitude,height" triples: Y (east) and X (north) in degrees after the datum's conversion.</summary>
	static string KmlCoordinates(IVertex3D[] vertices, IDatum datum, bool zByObject, double fixedZ, double yShift, double xShift)
	{
		var sb = new StringBuilder();
		foreach (var v in vertices)
		{
			using (var g = new BravaZa.GeoCAD.Models.Vertex2D())
			{
				g.Y = v.Y + yShift;
				g.X = v.X + xShift;
				GTransform.UTMToGeographic(g, datum);
				if (sb.Length > 0) sb.Append(' ');
				sb.Append(string.Format(CultureInfo.InvariantCulture, "{0:0.#########},{1:0.#########},{2:0.###}", g.Y, g.X, zByObject ? v.Z : fixedZ));
			}
		}
		return sb.ToString();
	}
}
