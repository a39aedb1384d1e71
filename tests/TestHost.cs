// Test doubles of the host program: its main window (IMainForm, a Form) and its drawing control (IDrawControl).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.UI;
using DevExpress.XtraBars;
using Xunit;

// The library keeps process-wide state (HostApplication, WinForms): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GeoCAD.Tests
{
	public static class Host
	{
		/// <summary>A new active project, with the test main form as the host's window.</summary>
		public static IProject NewProject()
		{
			if (HostApplication.MainForm == null) HostApplication.MainForm = new TestMainForm();
			var project = HostApplication.CreateProject();
			HostApplication.ActiveProject = project;
			return project;
		}
	}

	public sealed class TestMainForm : Form, IMainForm
	{
		public readonly List<string> Messages = new List<string>();

		public IDictionary<Keys, Type> Shortcut2Command { get; } = new Dictionary<Keys, Type>();
		public void CreateNewProject() => HostApplication.ActiveProject = HostApplication.CreateProject();
		public void ActiveProjectChanged(IProject prev, IProject curr) { }
		public void RefreshLayerInspector() { }
		public void RefreshRasterInspector() { }
		public void RefreshDatum() { }
		public void RefreshSnap() { }
		public void PostMessage(string message) => Messages.Add(message);
		public void CreateWindow(IProject project) { }
		public void HideAllLayerExceptThis(ILayer layer) { }
		public object Notify(int code, object value) => null;
		public ICommand CreateCommand(Type type, BarItem item) => (ICommand)Activator.CreateInstance(type, HostApplication.ActiveProject, item);
		public byte GetColorIndex() => 1;
		public ILineType GetLineStyle() => null;
		public ISymbolStyle GetSymbolStyle() => null;
		public FileInfo DockMgrFile => new FileInfo(Path.Combine(Path.GetTempPath(), "geocad-tests-dock.xml"));
		public FileInfo BarLayoutFile => new FileInfo(Path.Combine(Path.GetTempPath(), "geocad-tests-bars.xml"));
		public FileInfo ConfigurationFile => new FileInfo(Path.Combine(Path.GetTempPath(), "geocad-tests.ini"));
		public void SaveLayerInspectorState() { }
		public void RestoreLayerInspectorState() { }
		public void RefreshReference() { }
		public bool CheckLayerToTeighaExport(IProject project) => false;
	}

	/// <summary>The example host's drawing control, counting the redraws the library asks for.</summary>
	public sealed class TestDrawControl : DrawControl, IDrawControl
	{
		public TestDrawControl(IProject project, int width = 200, int height = 100) : base(project) => ClientSize = new Size(width, height);

		public int UpdateDraws { get; private set; }
		void IDrawControl.UpdateDraw() { UpdateDraws++; UpdateDraw(); }
		public Bitmap Snapshot() => GetThumbnailImage();
	}

	/// <summary>Drives modal dialogs as a user would: acts on the first shown form of a type from inside its modal loop.</summary>
	public static class Ui
	{
		public static void WhenShown<T>(Action<T> act) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 20 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form is T t && form.Visible)
					{
						timer.Dispose();
						act(t);
						return;
					}
			};
			timer.Start();
		}

		public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];
	}

	/// <summary>Tests that show windows or change the working directory run one at a time.</summary>
	[Xunit.CollectionDefinition("Windows", DisableParallelization = true)]
	public class WindowsCollection { }
}
