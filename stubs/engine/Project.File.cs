// Engine stand-in (stubs/engine): the project's user-data store and its file writer. The program's own .geox is
// written as plain XML (settings, line types, layers, each geometry as its kind, attributes and WKT, user data);
// formats no available package writes are refused through the save action's error callback.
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

		/// <summary>Writes the project to its file name through the save action's callbacks.</summary>
		public void Save(WinSaveIOAction* action) => SaveAs(FileName(), action);

		public void SaveAs(sbyte* file, WinSaveIOAction* action)
		{
			string path = Marshal.PtrToStringAnsi((IntPtr)file);
			string error = null;
			if (string.IsNullOrEmpty(path)) error = "Dosya adı verilmedi.";
			else if (!string.Equals(Path.GetExtension(path), ".geox", StringComparison.OrdinalIgnoreCase))
				error = "Bu derleme " + Path.GetExtension(path) + " biçiminde kaydedemez; yalnızca .geox yazılabilir.";
			if (error == null)
				try
				{
					WriteGeox(path, action);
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
