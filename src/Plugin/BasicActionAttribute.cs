/*
 * Base for method attributes that change a bar item in Apply, which PluginManager calls with the
 * owning module's ResourceManager.
 */
using System;
using System.Resources;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

public abstract class BasicActionAttribute : Attribute
{
	public abstract void Apply(IBarItem item, ResourceManager resourceManager);
}
