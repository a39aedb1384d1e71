// Engine stand-in (stubs/engine): the project's user-data store and its file writer. The program's own .geox is
// written as plain XML (settings, line types, layers, each geometry as its kind, attributes and WKT, user data);
// ESRI shapefiles through NetTopologySuite.IO.Esri.Shapefile; formats no available package writes are refused
// through the save action's error callback.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using BravaZa.GeoCAD.Types;
using NetTopologySuite.IO;

namespace BravaZa.GeoCAD
{
	/// <summary>A project's typed key/value store.</summary>
	internal sealed class UserDataStore
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		internal UserDataStore Copy()
		{
			var copy = new UserDataStore();
			foreach (var pair in Values) copy.Values[pair.Key] = pair.Value is byte[] b ? (byte[])b.Clone() : pair.Value;
			return copy;
		}

		internal bool Add(string key, object value)
		{
			if (key == null || value == null) return false;
			Values[key] = value;
			return true;
		}

		internal bool TryGet<T>(string key, out T value)
		{
			if (key != null && Values.TryGetValue(key, out object stored) && stored is T typed)
			{
				value = typed;
				return true;
			}
			value = default;
			return false;
		}
	}

	public unsafe partial struct Project
	{
		internal UserDataStore UserData => (UserDataStore)GCHandle.FromIntPtr(userData).Target;

		public void SaveAs(sbyte* file, WinSaveIOAction* action)
		{
			string path = Marshal.PtrToStringAnsi((IntPtr)file);
			string error = null;
			if (string.IsNullOrEmpty(path)) error = "Dosya adı verilmedi.";
			else if (!IsExtension(path, ".geox") && !IsExtension(path, ".shp"))
				error = "Bu derleme " + Path.GetExtension(path) + " biçiminde kaydedemez; yalnızca .geox ve .shp yazılabilir.";
			if (error == null)
				try
				{
					if (IsExtension(path, ".shp")) WriteShapefiles(path, action);
					else WriteGeox(path, action);
					if (file != fileName) FileName(CopyString(file));
					savedVersion = history != null ? history->Version() : 0;
					return;
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
				{
					error = e.Message;
				}
			var message = default(BravaZa.String);
			var what = default(BravaZa.String);
			global::Module1.StringAssign(&message, error);
			global::Module1.StringAssign(&what, path);
			global::Module1.cos(action, true, &message, &what);
			global::Module1.DestroyString(&message);
			global::Module1.DestroyString(&what);
		}

		static bool IsExtension(string path, string extension) => string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase);

		/// <summary>One shapefile per shape kind (points, lines, areas) with each geometry's layer and id; with more
		/// than one kind the file names get the kind as a suffix.</summary>
		void WriteShapefiles(string path, WinSaveIOAction* action)
		{
			var groups = new SortedDictionary<NetTopologySuite.Geometries.Dimension, List<NetTopologySuite.Features.IFeature>>();
			var geometries = new List<IntPtr>();
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock)) geometries.Add(g);
			global::Module1.coq(action, geometries.Count);
			int written = 0;
			foreach (IntPtr item in geometries)
			{
				var g = (Geometry*)item;
				var attributes = new NetTopologySuite.Features.AttributesTable { { "Layer", global::Module1.StringValue(&g->TheLayer->Name) }, { "Id", (long)g->Id } };
				var shape = ProjectEngine.ToNts(g);
				for (int i = 0; shape != null && i < shape.NumGeometries; i++)
				{
					var part = shape.GetGeometryN(i);
					if (part.IsEmpty || part.Dimension == NetTopologySuite.Geometries.Dimension.Surface && part.Area == 0) continue;
					if (!groups.TryGetValue(part.Dimension, out var list)) groups[part.Dimension] = list = new List<NetTopologySuite.Features.IFeature>();
					list.Add(new NetTopologySuite.Features.Feature(part, attributes));
				}
				global::Module1.cor(action, ++written);
			}
			string stem = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), Path.GetFileNameWithoutExtension(path));
			foreach (var group in groups)
				NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(group.Value, groups.Count == 1 ? path
					: stem + (group.Key == NetTopologySuite.Geometries.Dimension.Point ? "_point" : group.Key == NetTopologySuite.Geometries.Dimension.Curve ? "_line" : "_polygon") + ".shp");
			global::Module1.cot(action);
		}

		void WriteGeox(string path, WinSaveIOAction* action)
		{
			var geometries = new List<IntPtr>();
			foreach (IntPtr g in ProjectEngine.Geometries(Self, FindOption.LayerHidden | FindOption.LayerLock)) geometries.Add(g);
			global::Module1.coq(action, geometries.Count);
			var inv = CultureInfo.InvariantCulture;
			var wkt = new WKTWriter(3);
			using (var w = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
			{
				w.WriteStartElement("GeoCAD");
				w.WriteAttributeString("Scale", scale.ToString("R", inv));
				w.WriteAttributeString("Datum", datum.Name.ToString());
				w.WriteAttributeString("Projection", datum.Projection.ToString());
				w.WriteAttributeString("Zone", datum.Zone.ToString(inv));
				w.WriteAttributeString("DOM", datum.DOM.ToString(inv));
				w.WriteAttributeString("MajorAxis", datum.MajorAxis.ToString("R", inv));
				w.WriteAttributeString("MinorAxis", datum.MinorAxis.ToString("R", inv));
				for (uint i = 0; i < lineTypes.Size(); i++)
				{
					w.WriteStartElement("LineType");
					w.WriteAttributeString("Name", global::Module1.StringValue(&lineTypes[i]->Name));
					w.WriteEndElement();
				}
				int written = 0;
				for (int i = 0, n = Count(); i < n; i++)
				{
					Layer* layer = layers._Myfirst[i];
					w.WriteStartElement("Layer");
					w.WriteAttributeString("Name", global::Module1.StringValue(&layer->Name));
					if (layer->Parent != null) w.WriteAttributeString("Parent", global::Module1.StringValue(&layer->Parent->Name));
					w.WriteAttributeString("Color", layer->Show.Default.ToString(inv));
					w.WriteAttributeString("Argb", layer->Color.ToString(inv));
					w.WriteAttributeString("StrokeWidth", layer->Show.LineWidth.ToString("R", inv));
					w.WriteAttributeString("Visible", Models.HostApplication.geoLayer_IsVisible(layer) ? "1" : "0");
					w.WriteAttributeString("Locked", Models.HostApplication.geoLayer_IsLocked(layer) ? "1" : "0");
					foreach (IntPtr item in geometries)
					{
						var g = (Geometry*)item;
						if (g->TheLayer != layer) continue;
						w.WriteStartElement(g->Type.ToString());
						w.WriteAttributeString("Id", g->Id.ToString(inv));
						w.WriteAttributeString("Color", g->StyleColor.ToString(inv));
						w.WriteAttributeString("Style", g->StyleIndex.ToString(inv));
						WriteAttributes(w, g, inv);
						var shape = ProjectEngine.ToNts(g);
						if (shape != null) w.WriteString(wkt.Write(shape));
						w.WriteEndElement();
						global::Module1.cor(action, ++written);
					}
					w.WriteEndElement();
				}
				foreach (var pair in UserData.Values)
				{
					w.WriteStartElement("UserData");
					w.WriteAttributeString("Key", pair.Key);
					w.WriteAttributeString("Type", pair.Value.GetType().Name);
					w.WriteString(pair.Value is byte[] bytes ? Convert.ToBase64String(bytes)
						: pair.Value is DateTime date ? date.ToString("o", inv) : Convert.ToString(pair.Value, inv));
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			global::Module1.cot(action);
		}

		static void WriteAttributes(XmlWriter w, Geometry* g, CultureInfo inv)
		{
			switch (g->Type)
			{
				case ObjectType.Point:
					w.WriteAttributeString("No", global::Module1.StringValue(&((Point3D*)g)->No));
					w.WriteAttributeString("Kod", global::Module1.StringValue(&((Point3D*)g)->Kod));
					break;
				case ObjectType.Text:
					w.WriteAttributeString("Text", global::Module1.StringValue(&((Text3D*)g)->Text));
					w.WriteAttributeString("Height", ((Text3D*)g)->Height.ToString("R", inv));
					w.WriteAttributeString("Angle", ((Text3D*)g)->Angle.ToString("R", inv));
					break;
				case ObjectType.Polygon:
					w.WriteAttributeString("Text", global::Module1.StringValue(&((Polygon3D*)g)->Text));
					break;
				case ObjectType.Circle:
					w.WriteAttributeString("Radius", ((Circle3D*)g)->Radius.ToString("R", inv));
					break;
				case ObjectType.Arc:
					w.WriteAttributeString("Radius", ((Arc3D*)g)->Radius.ToString("R", inv));
					w.WriteAttributeString("StartAngle", ((Arc3D*)g)->StartAngle.ToString("R", inv));
					w.WriteAttributeString("SweepAngle", ((Arc3D*)g)->SweepAngle.ToString("R", inv));
					break;
				case ObjectType.Symbol:
					w.WriteAttributeString("File", g->StyleFile.ToString(inv));
					w.WriteAttributeString("Height", ((Symbol3D*)g)->Height.ToString("R", inv));
					w.WriteAttributeString("Angle", ((Symbol3D*)g)->Angle.ToString("R", inv));
					break;
			}
		}
	}
}
