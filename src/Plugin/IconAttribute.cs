/*
 * Sets an action's glyph from the module's resources. Path is the resource name passed to
 * ResourceManager.GetObject, a missing name gives a null glyph, and a non-image resource fails the
 * Image cast.
 */
using System;
using System.Drawing;
using System.Resources;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class IconAttribute : BasicActionAttribute
{
	private string _path;

	public IconAttribute(string path)
	{
		Path = path;
	}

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

	public override void Apply(IBarItem item, ResourceManager resourceManager)
	{
		item.Glyph = (Image)resourceManager.GetObject(Path);
	}
}
