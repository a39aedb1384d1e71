/*
 * Gives an action's bar item a keyboard shortcut: Apply wraps the stored Keys value, such as
 * Keys.Control | Keys.S, in a new BarShortcut.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraBars;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class ActionShortcutAttribute : BasicActionAttribute
{
	private Keys _shortcut;

	public ActionShortcutAttribute(Keys shortcut)
	{
		Shortcut = shortcut;
	}

	public Keys Shortcut
	{
		get
		{
			return _shortcut;
		}
		set
		{
			_shortcut = value;
		}
	}

	public override void Apply(IBarItem item, ResourceManager resourceManager)
	{
		item.ItemShortcut = new BarShortcut(Shortcut);
	}
}
