/*
 * Marks a module method as a ribbon action. PluginManager reads Id, Group, BeginGroup and
 * ButtonStyle when it places the item, while Apply copies only Caption and RibbonStyle onto it.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using BravaZa.GeoCAD.Interfaces;
using System.Resources;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public partial class ActionAttribute : BasicActionAttribute
{
	private int _id;

	private string _group;

	private string _caption;

	private bool _beginGroup;

	/// <summary>
	/// Both styles start at Default, and Group stays null unless a named argument sets it.
	/// PluginManager passes Group to FindGroup for top-level items.
	/// </summary>
	public ActionAttribute(int id, string caption)
	{
		Id = id;
		Caption = caption;
		ButtonStyle = BarButtonStyle.Default;
		RibbonStyle = RibbonItemStyles.Default;
	}

	/// <summary>
	/// Orders a module's actions, lower first. It is also the key that ChildActionAttribute.Parent,
	/// EnableButton and DisableButton match against.
	/// </summary>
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

	public string Group
	{
		get
		{
			return _group;
		}
		set
		{
			_group = value;
		}
	}

	public string Caption
	{
		get
		{
			return _caption;
		}
		set
		{
			_caption = value;
		}
	}

	public BarButtonStyle ButtonStyle { get; }

	/// <summary>
	/// This type derives from BasicActionAttribute, so this runs in the same loop as the method's
	/// other action attributes.
	/// </summary>
	public override void Apply(IBarItem item, ResourceManager resourceManager)
	{
		item.Caption = Caption;
		item.RibbonStyle = RibbonStyle;
	}

	public RibbonItemStyles RibbonStyle { get; }

	public bool BeginGroup
	{
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get
		{
			return _beginGroup;
		}
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set
		{
			_beginGroup = value;
		}
	}
}
