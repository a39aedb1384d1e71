// The example host: the program's main window in its plainest form. It does the host's part and no more: one
// project made active, its drawing control, the ribbon and dock manager, the plug-in manager, a status line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Plugin;
using BravaZa.GeoCAD.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;

namespace BravaZa.GeoCAD.UI
{
	/// <summary>
	/// Implements IMainForm for the library and plug-ins; the inspector members are empty and the
	/// layout files are fixed paths beside the executable.
	/// </summary>
	public class MainForm : Form, IMainForm
	{
		readonly StatusStrip status = new StatusStrip();
		readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel();
		readonly Panel drawArea = new Panel { Dock = DockStyle.Fill };
		/// <summary>
		/// Palette index returned by GetColorIndex; it starts at 1 and the Renk button replaces it
		/// with ColorPalette.Execute's result cast to byte.
		/// </summary>
		byte colorIndex = 1;

		public RibbonControl Ribbon { get; } = new RibbonControl { Dock = DockStyle.Top, Height = 110 };
		public DockManager DockManager { get; }
		public PluginManager Plugins { get; }
		/// <summary>
		/// Null when the active child is not a DrawControl, so each user below checks for null
		/// first.
		/// </summary>
		public DrawControl DrawControl => MainFormSingleton.ActiveChild as DrawControl;

		public MainForm()
		{
			Text = "GeoCAD";
			ClientSize = new System.Drawing.Size(900, 600);
			// KeyPreview lets OnKeyDown see keys before the focused DrawControl, so shortcuts work
			// whatever control has focus.
			KeyPreview = true;
			status.Items.Add(statusText);
			// The Fill panel is added before the ribbon and status strip because WinForms docks
			// later-added controls first, leaving the panel only the space they do not take.
			Controls.Add(drawArea);
			Controls.Add(Ribbon);
			Controls.Add(status);
			DockManager = new DockManager { Form = this };
			// The main form and the handler are set before CreateNewProject, so activating the
			// first project already calls ActiveProjectChanged; Plugins is still null then, which
			// that handler covers with an empty module list.
			HostApplication.MainForm = this;
			HostApplication.ActiveProjectChanged += ActiveProjectChanged;
			var page = new RibbonPage("GeoCAD");
			Ribbon.Pages.Add(page);
			var group = new RibbonPageGroup("Proje");
			page.Groups.Add(group);
			// The active project may be null here; Undo and Redo then do nothing.
			Button(group, "Geri Al", () => Undo(HostApplication.ActiveProject));
			Button(group, "Yinele", () => Redo(HostApplication.ActiveProject));
			Button(group, "Yakınlaştır", () => ZoomBy(2));
			Button(group, "Uzaklaştır", () => ZoomBy(0.5));
			Button(group, "Tümü", () => { DrawControl?.Renderer.FitToProjectExtent(); DrawControl?.Draw(); });
			Button(group, "KML", ExportKml);
			Button(group, "Renk", () => colorIndex = (byte)ColorPalette.Execute(colorIndex));
			Button(group, "Hakkında", () => { using (var about = new About()) about.ShowDialog(this); });
			// The first project exists before PluginManager.Initialize runs.
			CreateNewProject();
			Plugins = PluginManager.Initialize(Ribbon, DockManager, AppDomain.CurrentDomain.BaseDirectory);
		}

		void Button(RibbonPageGroup group, string caption, Action action)
		{
			// Ids come from the ribbon's bar manager so no two buttons share one.
			var item = new BarButtonItem { Caption = caption, Id = Ribbon.Manager.GetNewItemId() };
			item.ItemClick += (s, e) => action();
			group.ItemLinks.Add(item);
		}

		/// <summary>The history sends undo and redo to the running command first when it offers its own.</summary>
		public static void Undo(IProject project)
		{
			// Draw runs after the history step so the view shows the restored state.
			project?.HistoryManager.Undo();
			project?.Draw();
		}

		public static void Redo(IProject project)
		{
			project?.HistoryManager.Redo();
			project?.Draw();
		}

		void ZoomBy(double scale)
		{
			if (DrawControl == null) return;
			// Zooms around the control's centre: a 900 × 490 control zooms about (450, 245), by 2
			// to zoom in and 0.5 to zoom out.
			DrawControl.Renderer.Zoom(DrawControl.Width / 2, DrawControl.Height / 2, scale);
			DrawControl.Draw();
		}

		void ExportKml()
		{
			// The export dialog opens only after a file name is confirmed, and both dialogs are
			// disposed when they close.
			using (var dialog = new SaveFileDialog { Filter = "KML|*.kml" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					using (var export = new ExportToKML(HostApplication.ActiveProject, dialog.FileName))
						export.ShowDialog(this);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// A registered key creates its command with no ribbon item, and Handled stops the key
			// from also reaching the focused DrawControl.
			if (Shortcut2Command.TryGetValue(e.KeyData, out var type))
			{
				CreateCommand(type, null);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			var modules = Plugins?.ModuleList ?? new List<IGeoCADModule>();
			// Closing is cancelled if any module refuses any open project or the application; Any
			// stops at the first refusal, and with no plug-in manager nothing can refuse.
			e.Cancel = HostApplication.Projects.Any(p => modules.Any(m => !m.ProjectCloseQuery(p)))
				|| modules.Any(m => !m.ApplicationCloseQuery());
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The handler is removed first so closing the projects below does not call back into
			// this form, and State is Closing before any project closes.
			HostApplication.ActiveProjectChanged -= ActiveProjectChanged;
			HostApplication.State = ApplicationState.Closing;
			// ToList copies the projects so the loop does not enumerate the collection that
			// CloseProject works on.
			foreach (var project in HostApplication.Projects.ToList()) HostApplication.CloseProject(project);
			HostApplication.CloseApplication();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Maps a key combination to the command type that OnKeyDown creates through CreateCommand.
		/// </summary>
		public IDictionary<Keys, Type> Shortcut2Command { get; } = new Dictionary<Keys, Type>();

		public void CreateNewProject()
		{
			var project = HostApplication.CreateProject();
			// CreateWindow runs before ActiveProject is set, so ActiveProjectChanged finds the new
			// control as the project's ActiveControl.
			CreateWindow(project);
			HostApplication.ActiveProject = project;
		}

		public void CreateWindow(IProject project)
		{
			var control = new DrawControl(project) { Dock = DockStyle.Fill };
			drawArea.Controls.Add(control);
			// All controls in the panel fill it, so only the front one is visible.
			control.BringToFront();
			MainFormSingleton.ActiveChild = control;
		}

		public void ActiveProjectChanged(IProject prev, IProject curr)
		{
			// A project whose active control is not a DrawControl leaves the shown window
			// unchanged; modules are told of the change either way.
			if (curr?.ActiveControl is DrawControl control)
			{
				control.BringToFront();
				MainFormSingleton.ActiveChild = control;
			}
			foreach (var module in Plugins?.ModuleList ?? new List<IGeoCADModule>())
				module.ActiveProjectChanged(prev, curr);
		}

		// This host has no layer, raster, datum, snap or reference inspectors: there is nothing to refresh.
		public void RefreshLayerInspector() { }
		public void RefreshRasterInspector() { }
		public void RefreshDatum() { }
		public void RefreshSnap() { }
		public void RefreshReference() { }
		public void SaveLayerInspectorState() { }
		public void RestoreLayerInspectorState() { }

		public void PostMessage(string message) => statusText.Text = message;

		public object Notify(int code, object value)
		{
			// Only ShowStatusText is handled, with a bool value that shows or hides the status
			// line; other codes are ignored and every call returns null.
			if (code == (int)MainFormNotification.ShowStatusText) status.Visible = (bool)value;
			return null;
		}

		public void HideAllLayerExceptThis(ILayer layer)
		{
			// Each layer of the active project stays visible only if it equals the given one, so a
			// null layer hides every layer.
			foreach (var other in HostApplication.ActiveProject) other.Visible = other.Equals(layer);
			DrawControl?.Draw();
		}

		/// <summary>
		/// The type needs a constructor taking the project and a BarButtonItem; an item of another
		/// kind, or the null from OnKeyDown, arrives as null.
		/// </summary>
		public ICommand CreateCommand(Type type, BarItem item) =>
			(ICommand)Activator.CreateInstance(type, HostApplication.ActiveProject, item as BarButtonItem);

		public byte GetColorIndex() => colorIndex;
		/// <summary>
		/// Null when there is no active project or it has no active layer.
		/// </summary>
		public ILineType GetLineStyle() => HostApplication.ActiveProject?.ActiveLayer?.ActiveLineType;
		public ISymbolStyle GetSymbolStyle() => HostApplication.ActiveProject?.ActiveLayer?.ActiveSymbolStyle;

		/// <summary>
		/// Layout and configuration files live in AppDomain.CurrentDomain.BaseDirectory beside the
		/// executable.
		/// </summary>
		static FileInfo Beside(string name) => new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
		public FileInfo DockMgrFile => Beside("GeoCAD.dock.xml");
		public FileInfo BarLayoutFile => Beside("GeoCAD.bars.xml");
		public FileInfo ConfigurationFile => Beside("GeoCAD.ini");

		/// <summary>This build has no DWG/DXF writer, so no project can be exported that way.</summary>
		public bool CheckLayerToTeighaExport(IProject project) => false;

		/// <summary>
		/// WinForms and its dialogs need a single-threaded COM apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
