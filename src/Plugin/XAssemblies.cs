/*
 * XmlSerializer shapes for the module manifest: an Assemblies root with a Path attribute, repeated
 * Assembly elements carrying Id, Guid, File, Path and Order, and repeated Class elements naming
 * types inside each assembly. PluginManager combines an entry's Path and File to find the file,
 * then matches Id and Guid against each class's ModuleAttribute.
 */
using System.IO;
using System.Xml.Serialization;

namespace BravaZa.GeoCAD.Plugin;

[XmlRoot(ElementName = "Class")]
public class XClass
{
	private string _name;

	/// <summary>
	/// The full type name, including the namespace, that PluginManager passes to Assembly.GetType.
	/// </summary>
	[XmlAttribute(AttributeName = "Name")]
	public string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}
}
[XmlRoot(ElementName = "Assembly")]
public class XAssembly
{
	private XClass[] _classes;

	private int _id;

	private string _guid;

	private string _file;

	private string _path;

	private int _order;

	[XmlElement(ElementName = "Class")]
	public XClass[] Classes
	{
		get
		{
			return _classes;
		}
		set
		{
			// Mono's XmlSerializer sets null when the entry lists no Class.
			_classes = value ?? new XClass[0];
		}
	}

	/// <summary>
	/// Deserialize fails with InvalidOperationException if this attribute is not an integer.
	/// </summary>
	[XmlAttribute(AttributeName = "Id")]
	public int Id
	{
		get
		{
			return _id;
		}
		set
		{
			_id = value;
		}
	}

	[XmlAttribute(AttributeName = "Guid")]
	public string Guid
	{
		get
		{
			return _guid;
		}
		set
		{
			_guid = value;
		}
	}

	[XmlAttribute(AttributeName = "File")]
	public string File
	{
		get
		{
			return _file;
		}
		set
		{
			_file = value;
		}
	}

	[XmlAttribute(AttributeName = "Path")]
	public string Path
	{
		get
		{
			return _path;
		}
		set
		{
			_path = value;
		}
	}

	[XmlAttribute(AttributeName = "Order")]
	public int Order
	{
		get
		{
			return _order;
		}
		set
		{
			_order = value;
		}
	}
}
[XmlRoot(ElementName = "Assemblies")]
public class XAssemblies
{
	private XAssembly[] _assemblies;

	private string _path;

	[XmlElement(ElementName = "Assembly")]
	public XAssembly[] Assemblies
	{
		get
		{
			return _assemblies;
		}
		set
		{
			// Mono's XmlSerializer sets null when the manifest lists no Assembly.
			_assemblies = value ?? new XAssembly[0];
		}
	}

	[XmlAttribute(AttributeName = "Path")]
	public string Path
	{
		get
		{
			return _path;
		}
		set
		{
			_path = value;
		}
	}

	/// <summary>
	/// Reads the whole manifest in one call. A missing file or malformed XML throws, and the stream
	/// is closed when the method returns or throws.
	/// </summary>
	public static XAssemblies FromFile(string fileName)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(XAssemblies));
		using FileStream stream = File.OpenRead(fileName);
		return (XAssemblies)xmlSerializer.Deserialize(stream);
	}
}
