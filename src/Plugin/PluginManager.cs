/*
 * Loads plugin modules listed in the GeoCAD.modx manifest and builds their ribbon items.
 * Initialize reads the manifest, InitializeAssembly loads each listed file and filters its
 * classes, and InitializeType creates one instance per module type and turns each action method
 * into a button or sub item. FindGroup works on the page InitializeType last chose, so groups land
 * on the page of the module being built. Two shared maps tie it together: _typeButtons lists each
 * type's items by action Id, and _buttonMethod links each item to the method its click invokes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin;

public sealed class PluginManager
{
	/// <summary>
	/// Pairs an item with its action Id inside _typeButtons, so items can be found by Id for child
	/// placement and enable or disable calls.
	/// </summary>
	private class ButtonPair
	{
		private int _id;

		private IBarItem _button;

		public ButtonPair(int id, IBarItem button)
		{
			_id = id;
			_button = button;
		}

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

		public IBarItem Button
		{
			get
			{
				return _button;
			}
			set
			{
				_button = value;
			}
		}
	}

	/// <summary>
	/// Holds the action method and the module instance it is invoked on when its item is clicked.
	/// </summary>
	private class MethodPair
	{
		private MethodBase _method;

		private object _instance;

		public MethodPair(MethodBase method, object instance)
		{
			_method = method;
			_instance = instance;
		}

		public MethodBase Method
		{
			get
			{
				return _method;
			}
			set
			{
				_method = value;
			}
		}

		public object Instance
		{
			get
			{
				return _instance;
			}
			set
			{
				_instance = value;
			}
		}
	}

	/// <summary>
	/// Sorts action methods by ActionAttribute.Id and then by ordinal method name. For example, Ids
	/// 5 and 3 put the Id 3 method first, and two Id 2 methods named Open and Close put Close
	/// first.
	/// </summary>
	public class MethodComparer : IComparer<MethodInfo>
	{
		public virtual int Compare(MethodInfo x, MethodInfo y)
		{
			ActionAttribute xAction = x.GetCustomAttributes(typeof(ActionAttribute), inherit: false).First() as ActionAttribute;
			ActionAttribute yAction = y.GetCustomAttributes(typeof(ActionAttribute), inherit: false).First() as ActionAttribute;
			int? xId = xAction?.Id;
			int? yId = yAction?.Id;
			int byId = ((!xId.HasValue || !yId.HasValue) ? (-1) : xId.GetValueOrDefault().CompareTo(yId.GetValueOrDefault()));
			if (byId != 0)
			{
				return byId;
			}
			return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
		}
	}

	private readonly DockManager _dockManager;

	private readonly RibbonControl _ribbonControl;

	/// <summary>
	/// Created per type by InitializeType. CreateButton and CreateSubItem index it directly, so
	/// they throw KeyNotFoundException for a type InitializeType has not registered.
	/// </summary>
	private readonly Dictionary<Type, List<ButtonPair>> _typeButtons;

	/// <summary>
	/// Read by both click handlers. An item missing from this map makes their indexer throw
	/// KeyNotFoundException.
	/// </summary>
	private readonly Dictionary<BarItem, MethodPair> _buttonMethod;

	private readonly List<IGeoCADModule> _ModuleList;

	/// <summary>
	/// Set by InitializeType before any item is created; FindGroup dereferences it, so calling
	/// FindGroup before any InitializeType call throws NullReferenceException.
	/// </summary>
	private RibbonPage _activeRibbonPage;

	private static readonly Type ModuleType = typeof(IGeoCADModule);

	/// <summary>
	/// Static, so it is shared by every PluginManager. Initialize clears it, and InitializeAssembly
	/// adds each file that yields at least one module.
	/// </summary>
	internal static readonly List<string> ModulePath = new List<string>();

	public DockManager DockManager => _dockManager;

	public List<IGeoCADModule> ModuleList => _ModuleList;

	public PluginManager(RibbonControl ribbonControl, DockManager dockManager)
	{
		_ribbonControl = ribbonControl;
		_dockManager = dockManager;
		_typeButtons = new Dictionary<Type, List<ButtonPair>>();
		_buttonMethod = new Dictionary<BarItem, MethodPair>();
		_ModuleList = new List<IGeoCADModule>();
	}

	/// <summary>
	/// Finds the first page whose text matches exactly, or creates and appends a new page with that
	/// caption, so repeated captions reuse one page.
	/// </summary>
	public RibbonPage FindPage(string pageCaption)
	{
		for (int i = 0; i < _ribbonControl.Pages.Count; i++)
		{
			if (_ribbonControl.Pages[i].Text == pageCaption)
			{
				return _ribbonControl.Pages[i];
			}
		}
		RibbonPage ribbonPage = new RibbonPage(pageCaption);
		_ribbonControl.Pages.Add(ribbonPage);
		return ribbonPage;
	}

	/// <summary>
	/// Same find-or-create search as FindPage, limited to the active page. New groups hide their
	/// caption button.
	/// </summary>
	public RibbonPageGroup FindGroup(string groupCaption)
	{
		for (int i = 0; i < _activeRibbonPage.Groups.Count; i++)
		{
			if (_activeRibbonPage.Groups[i].Text == groupCaption)
			{
				return _activeRibbonPage.Groups[i];
			}
		}
		RibbonPageGroup ribbonPageGroup = new RibbonPageGroup(groupCaption)
		{
			ShowCaptionButton = false
		};
		_activeRibbonPage.Groups.Add(ribbonPageGroup);
		return ribbonPageGroup;
	}

	/// <summary>
	/// Handler for drop-down style buttons: after the action runs, the item's Down state is reset
	/// to false.
	/// </summary>
	public void CheckItemClickEvent(object sender, ItemClickEventArgs e)
	{
		MethodPair methodPair = _buttonMethod[e.Item];
		methodPair.Method.Invoke(methodPair.Instance, null);
		((BarButtonItem)e.Item).Down = false;
	}

	public void ButtonItemClickEvent(object sender, ItemClickEventArgs e)
	{
		MethodPair methodPair = _buttonMethod[e.Item];
		methodPair.Method.Invoke(methodPair.Instance, null);
	}

	/// <summary>
	/// Action methods are invoked with no arguments, so they must be parameterless.
	/// </summary>
	public void CreateButton(Type type, MethodBase method, IGeoCADModule instance)
	{
		ActionAttribute actionAttribute = method.GetCustomAttributes(typeof(ActionAttribute), inherit: false)[0] as ActionAttribute;
		BarButtonItemEx barButtonItemEx = new BarButtonItemEx
		{
			Id = _ribbonControl.Manager.GetNewItemId(),
			Manager = _ribbonControl.Manager
		};
		// Names the item after the type and method; for example, type Tools and method Measure
		// give Tools_Measure.
		barButtonItemEx.Name = string.Format("{0}_{1}", type.Name, method.Name);
		barButtonItemEx.ActionId = actionAttribute.Id;
		_buttonMethod.Add(barButtonItemEx, new MethodPair(method, instance));
		// The ActionAttribute itself is included here because it derives from
		// BasicActionAttribute, so caption and ribbon style are applied together with any icon,
		// shortcut or disabled attributes.
		object[] customAttributes = method.GetCustomAttributes(typeof(BasicActionAttribute), inherit: false);
		for (int i = 0; i < customAttributes.Length; i++)
		{
			((BasicActionAttribute)customAttributes[i]).Apply(barButtonItemEx, instance.ResourceManager);
		}
		// Drop-down styles need a popup from the module; if GetPopupMenu does not return a
		// PopupControl, the item is disposed and nothing is placed.
		if (actionAttribute.ButtonStyle != BarButtonStyle.CheckDropDown && actionAttribute.ButtonStyle != BarButtonStyle.DropDown)
		{
			barButtonItemEx.ItemClick += ButtonItemClickEvent;
		}
		else
		{
			PopupControl popupMenu = instance.GetPopupMenu(actionAttribute.Id, _ribbonControl.Manager) as PopupControl;
			if (popupMenu == null)
			{
				barButtonItemEx?.Dispose();
				return;
			}
			barButtonItemEx.DropDownControl = popupMenu;
			barButtonItemEx.ItemClick += CheckItemClickEvent;
		}
		if (actionAttribute is ChildActionAttribute childActionAttribute)
		{
			// Only a parent that is a BarSubItemEx can hold children. If the matching entry is
			// another kind, the method returns before this item is recorded in _typeButtons.
			foreach (ButtonPair current in _typeButtons[type])
			{
				if (current.Id != childActionAttribute.Parent)
				{
					continue;
				}
				if (!(current.Button is BarSubItemEx barSubItemEx))
				{
					return;
				}
				barSubItemEx.ItemLinks.Add(barButtonItemEx).BeginGroup = actionAttribute.BeginGroup;
			}
		}
		else
		{
			FindGroup(actionAttribute.Group).ItemLinks.Add(barButtonItemEx).BeginGroup = actionAttribute.BeginGroup;
		}
		// Recording the item last lets later children find it as a parent and lets EnableButton
		// and DisableButton reach it by Id.
		_typeButtons[type].Add(new ButtonPair(actionAttribute.Id, barButtonItemEx));
	}

	/// <summary>
	/// Builds a BarSubItemEx for a RootActionAttribute method. It follows the same steps as
	/// CreateButton, but without the drop-down branch and with no BeginGroup on its link.
	/// </summary>
	public void CreateSubItem(Type type, MethodBase method, IGeoCADModule instance)
	{
		ActionAttribute actionAttribute = method.GetCustomAttributes(typeof(ActionAttribute), inherit: false).First() as ActionAttribute;
		BarSubItemEx barSubItemEx = new BarSubItemEx
		{
			Id = _ribbonControl.Manager.GetNewItemId(),
			Manager = _ribbonControl.Manager
		};
		barSubItemEx.Name = $"{type.Name}_{method.Name}";
		barSubItemEx.ActionId = actionAttribute.Id;
		object[] customAttributes = method.GetCustomAttributes(typeof(BasicActionAttribute), inherit: false);
		for (int i = 0; i < customAttributes.Length; i++)
		{
			((BasicActionAttribute)customAttributes[i]).Apply(barSubItemEx, instance.ResourceManager);
		}
		_buttonMethod.Add(barSubItemEx, new MethodPair(method, instance));
		barSubItemEx.ItemClick += ButtonItemClickEvent;
		if (actionAttribute is ChildActionAttribute childActionAttribute)
		{
			foreach (ButtonPair current in _typeButtons[type])
			{
				if (current.Id != childActionAttribute.Parent)
				{
					continue;
				}
				if (!(current.Button is BarSubItemEx barSubItemEx2))
				{
					return;
				}
				barSubItemEx2.ItemLinks.Add(barSubItemEx);
			}
		}
		else
		{
			FindGroup(actionAttribute.Group).ItemLinks.Add(barSubItemEx);
		}
		_typeButtons[type].Add(new ButtonPair(actionAttribute.Id, barSubItemEx));
	}

	/// <summary>
	/// Reads GeoCAD.modx from the current directory and loads each manifest entry found on disk.
	/// For example, a path of bin, a Path of mods and a File of a.dll resolve to bin\mods\a.dll,
	/// and a missing file is skipped without error.
	/// </summary>
	public static PluginManager Initialize(RibbonControl ribbonControl, DockManager dockManager, string path)
	{
		ModulePath.Clear();
		XAssemblies xAssemblies = XAssemblies.FromFile("GeoCAD.modx");
		PluginManager pluginManager = new PluginManager(ribbonControl, dockManager);
		XAssembly[] assemblies = xAssemblies.Assemblies;
		for (int i = 0; i < assemblies.Length; i++)
		{
			XAssembly xAssembly = assemblies[i];
			string file = xAssembly.File;
			string folder = xAssembly.Path;
			string fullPath = System.IO.Path.Combine(path, folder, file);
			if (System.IO.File.Exists(fullPath))
			{
				pluginManager.InitializeAssembly(fullPath, xAssembly);
			}
		}
		return pluginManager;
	}

	/// <summary>
	/// Class names must match Assembly.GetType names exactly, including the namespace, or the type
	/// comes back null and is skipped.
	/// </summary>
	public unsafe void InitializeAssembly(string fileName, XAssembly _assembly)
	{
		Assembly assembly = Assembly.LoadFile(fileName);
		List<Type> moduleTypes = new List<Type>();
		XClass[] classes = _assembly.Classes;
		for (int i = 0; i < classes.Length; i++)
		{
			XClass xClass = classes[i];
			Type type = assembly.GetType(xClass.Name);
			if (type == null || type.IsAbstract || type.IsInterface || !ModuleType.IsAssignableFrom(type) || type.GetCustomAttributes(typeof(ModuleAttribute), inherit: false).Length == 0)
			{
				continue;
			}
			ModuleAttribute moduleAttribute = (ModuleAttribute)type.GetCustomAttributes(typeof(ModuleAttribute), inherit: false)[0];
			// The type's ModuleAttribute must agree with the manifest entry on both Id and Guid,
			// otherwise the class is ignored.
			if (moduleAttribute.Id != _assembly.Id || !string.Equals(moduleAttribute.Guid, _assembly.Guid, StringComparison.Ordinal))
			{
				continue;
			}
			// Module1.hnv takes the Id and an ANSI copy of the Guid in unmanaged memory; only
			// types for which it returns true are kept. The buffer is freed after the call.
			IntPtr intPtr = Marshal.StringToHGlobalAnsi(moduleAttribute.Guid);
			sbyte* ptr = (sbyte*)intPtr.ToPointer();
			if (Module1.hnv((uint)moduleAttribute.Id, ptr))
			{
				moduleTypes.Add(type);
			}
			Marshal.FreeHGlobal(intPtr);
		}
		// Types are initialized in manifest order, after all classes of this file have been
		// checked.
		if (moduleTypes.Count > 0)
		{
			ModulePath.Add(fileName);
			using List<Type>.Enumerator enumerator = moduleTypes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				InitializeType(enumerator.Current);
			}
		}
		else
		{
			(assembly as IDisposable)?.Dispose();
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Builds one module: it selects its ribbon page, collects and sorts its action methods,
	/// creates one instance, and then creates items in sorted order so that parents with lower Ids
	/// exist before their children.
	/// </summary>
	public void InitializeType(Type type)
	{
		ModuleAttribute moduleAttribute = type.GetCustomAttributes(typeof(ModuleAttribute), inherit: false)[0] as ModuleAttribute;
		_activeRibbonPage = FindPage(moduleAttribute.Group);
		List<MethodInfo> actionMethods = new List<MethodInfo>();
		// GetMethods returns public methods, including inherited ones; only those carrying
		// ActionAttribute directly are taken.
		MethodInfo[] methods = type.GetMethods();
		foreach (MethodInfo methodInfo in methods)
		{
			if (methodInfo.IsPublic && !methodInfo.IsAbstract && methodInfo.GetCustomAttributes(typeof(ActionAttribute), inherit: false).Length != 0)
			{
				actionMethods.Add(methodInfo);
			}
		}
		actionMethods.Sort(new MethodComparer());
		// A type with no actions is neither instantiated nor registered, so GetButtons returns an
		// empty list for it.
		if (actionMethods.Count == 0)
		{
			return;
		}
		object[] args = new object[1] { this };
		// The module's constructor must take a single PluginManager argument, otherwise Activator
		// throws. Initializing the same type twice makes _typeButtons.Add throw ArgumentException.
		IGeoCADModule instance = Activator.CreateInstance(type, args) as IGeoCADModule;
		_ModuleList.Add(instance);
		_typeButtons.Add(type, new List<ButtonPair>());
		using List<MethodInfo>.Enumerator enumerator = actionMethods.GetEnumerator();
		while (enumerator.MoveNext())
		{
			MethodInfo current = enumerator.Current;
			if (current.GetCustomAttributes(typeof(RootActionAttribute), inherit: false).Length != 0)
			{
				CreateSubItem(type, current, instance);
			}
			else if (current.GetCustomAttributes(typeof(ActionAttribute), inherit: false).Length != 0)
			{
				CreateButton(type, current, instance);
			}
		}
	}

	/// <summary>
	/// Point takes x first, so left becomes x and top becomes y, the reverse of the parameter
	/// order.
	/// </summary>
	public DockPanel CreateDock(int top, int left)
	{
		return _dockManager.AddPanel(new Point(left, top));
	}

	public DockPanel CreateDock(int top, int left, int width, int height)
	{
		DockPanel dockPanel = _dockManager.AddPanel(new Point(left, top));
		dockPanel.Width = width;
		dockPanel.Height = height;
		return dockPanel;
	}

	public DockPanel CreateDock(DockingStyle dockStyle)
	{
		return _dockManager.AddPanel(dockStyle);
	}

	/// <summary>
	/// Matches panel names exactly and case-sensitively, and returns null when no panel matches.
	/// </summary>
	public DockPanel FindDock(string name)
	{
        foreach (DockPanel panel in _dockManager.Panels)
        {
            if (panel.Name.Equals(name, StringComparison.Ordinal))
            {
                return panel;
            }
        }
        return null;
    }

	/// <summary>
	/// A null or unregistered type is ignored, and only the first item with the given Id changes.
	/// </summary>
	public void DisableButton(Type type, int id)
	{
		if (!(type == null) && _typeButtons.ContainsKey(type))
		{
			foreach (ButtonPair item in _typeButtons[type])
			{
				if (item.Id == id)
				{
					item.Button.Enabled = false;
					break;
				}
			}
		}
	}

	public void EnableButton(Type type, int id)
	{
		if (!(type == null) && _typeButtons.ContainsKey(type))
		{
			foreach (ButtonPair item in _typeButtons[type])
			{
				if (item.Id == id)
				{
					item.Button.Enabled = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns a new list of the type's items in creation order, so callers can change the list
	/// without touching the manager's own list. An unregistered type gives an empty list, and a
	/// null type makes TryGetValue throw ArgumentNullException.
	/// </summary>
	public List<IBarItem> GetButtons(Type type)
	{
        List<IBarItem> buttons = new List<IBarItem>();
        if (_typeButtons.TryGetValue(type, out var pairs))
        {
            foreach (ButtonPair item in pairs)
            {
                buttons.Add(item.Button);
            }
        }
        return buttons;
    }
}
