/*
 * Makes an action's item start disabled; PluginManager.EnableButton can turn it on later by type
 * and action Id.
 */
using System;
using System.Resources;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class DefaultDisabledAttribute : BasicActionAttribute
{
	public override void Apply(IBarItem item, ResourceManager resourceManager)
	{
		item.Enabled = false;
	}
}
