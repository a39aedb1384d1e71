/*
 * A DevExpress sub-menu item that also implements IBarItem, so PluginManager can style it like a
 * button and attach child actions to its ItemLinks. ActionId holds the Id of the action that
 * created it.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

public class BarSubItemEx : BarSubItem, IBarItem
{
	protected int _ActionId;
	private Container components;

	public BarSubItemEx()
	{
		// If InitializeComponent throws, the flag stays false and the finally block disposes the
		// half-built item before the exception leaves the constructor.
		bool initialized = false;
		try
		{
			InitializeComponent();
			initialized = true;
		}
		finally
		{
			if (!initialized)
			{
				base.Dispose(true);
			}
		}
	}

	public new RibbonItemStyles RibbonStyle
	{
		get
		{
			return base.RibbonStyle;
		}
		set
		{
			base.RibbonStyle = value;
		}
	}

	public int ActionId
	{
		get
		{
			return _ActionId;
		}
		set
		{
			_ActionId = value;
		}
	}

	private void DisposeComponents()
	{
		Container container = components;
		if (container != null)
		{
			((IDisposable)container).Dispose();
		}
	}

	private void InitializeComponent()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// The finally block lets base disposal run even when disposing the container throws.
		if (disposing)
		{
			try
			{
				DisposeComponents();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
