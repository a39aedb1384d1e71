// Plug-in manager: the manifest and the licence gate, and (behind the gate) the ribbon built from a module's attributes.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Plugin;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using Xunit;

namespace GeoCAD.Tests
{
	/// <summary>
	/// The attribute gives module id 7 and the page caption "Deneme Modülü"; its Guid is the one
	/// written into the manifest entry with Id 7.
	/// </summary>
	[Module(7, "Deneme Modülü", Guid = TestModule.Id)]
	public class TestModule : IGeoCADModule
	{
		/// <summary>
		/// The same string goes into the manifest's Guid attribute, tying that entry to this class.
		/// </summary>
		public const string Id = "6f1c2b1e-5a3d-4c41-9a57-0d1e2f3a4b5c";
		public int Draws, Children;

		/// <summary>
		/// The manager argument is accepted and not kept.
		/// </summary>
		public TestModule(PluginManager manager) { }

		/// <summary>
		/// Icon names are looked up through this resource manager.
		/// </summary>
		public ResourceManager ResourceManager { get; } = new Images();
		public void ActiveProjectChanged(IProject prev, IProject curr) { }
		public bool ProjectCloseQuery(IProject project) => true;
		public bool ApplicationCloseQuery() => true;
		public object GetPopupMenu(int id, BarManager barManager) => null;

		/// <summary>
		/// Action 1 goes into group "Araçlar" on the module's page, with the "draw" icon and
		/// Ctrl+D; each click adds one to Draws.
		/// </summary>
		[Action(1, "Çiz", Group = "Araçlar"), Icon("draw"), ActionShortcut(Keys.Control | Keys.D)]
		public void Draw() => Draws++;

		/// <summary>
		/// RootAction makes action 2 a sub-item (BarSubItemEx) rather than a button.
		/// </summary>
		[Action(2, "Diğer", Group = "Araçlar"), RootAction]
		public void More() { }

		/// <summary>
		/// Child action 3 hangs under action 2 and starts disabled until EnableButton turns it on.
		/// </summary>
		[ChildAction(3, 2, "Alt İşlem"), DefaultDisabled]
		public void Child() => Children++;

		/// <summary>
		/// Returns a 16×16 bitmap for "draw" and null for any other name.
		/// </summary>
		sealed class Images : ResourceManager
		{
			public override object GetObject(string name) => name == "draw" ? new Bitmap(16, 16) : null;
		}
	}

	/// <summary>
	/// xUnit runs the tests of one collection one after another, so these WinForms and DevExpress
	/// controls are not built in parallel with other tests in "Windows".
	/// </summary>
	[Collection("Windows")]
	public class PluginTests
	{
		[Fact]
		public void ManifestModulesAreLoadedAndOfferedToTheLicenceGateWhichRefusesThem()
		{
			// A fresh temp folder holds the test assembly copied as Modules/Deneme.dll and a
			// manifest with three entries: a valid one, one whose file does not exist and one with
			// no Class element.
			string dir = Path.Combine(Path.GetTempPath(), "geocad-modules-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "Modules"));
			string dll = Path.Combine(dir, "Modules", "Deneme.dll");
			File.Copy(typeof(TestModule).Assembly.Location, dll);
			File.WriteAllText(Path.Combine(dir, "GeoCAD.modx"), $@"<Assemblies Path="""">
  <Assembly Id=""7"" Guid=""{TestModule.Id}"" File=""Deneme.dll"" Path=""Modules""><Class Name=""{typeof(TestModule).FullName}""/></Assembly>
  <Assembly Id=""8"" Guid=""x"" File=""Yok.dll"" Path=""Modules""><Class Name=""Yok.Modul""/></Assembly>
  <Assembly Id=""9"" Guid=""y"" File=""Deneme.dll"" Path=""Modules""/>
</Assemblies>");
			var ribbon = new RibbonControl();
			string cwd = Environment.CurrentDirectory;
			PluginManager manager;
			// Initialize runs with the temp folder as working directory, which finally restores
			// even if Initialize throws.
			Environment.CurrentDirectory = dir;
			try { manager = PluginManager.Initialize(ribbon, new DockManager(), dir); }
			finally { Environment.CurrentDirectory = cwd; }
			// The copied DLL gets loaded into the domain, yet no module reaches ModuleList, no
			// ribbon page is made and no buttons are listed for the type.
			Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => !a.IsDynamic && a.Location == dll);
			Assert.Empty(manager.ModuleList);
			Assert.Equal(0, ribbon.Pages.Count);
			Assert.Empty(manager.GetButtons(typeof(TestModule)));
		}

		[Fact]
		public void BehindTheGateTheRibbonFollowsTheAttributesAndClicksRunTheActions()
		{
			var ribbon = new RibbonControl();
			// This constructor reads no manifest; InitializeType builds the module straight from
			// its type, so its page, group and buttons can be checked.
			var manager = new PluginManager(ribbon, new DockManager());
			manager.InitializeType(typeof(TestModule));
			var module = Assert.IsType<TestModule>(Assert.Single(manager.ModuleList));
			var page = Assert.Single(ribbon.Pages);
			Assert.Equal("Deneme Modülü", page.Text);
			Assert.Equal("Araçlar", Assert.Single(page.Groups).Text);
			var items = manager.GetButtons(typeof(TestModule));
			// Buttons come back in action-id order 1, 2, 3.
			Assert.Equal(new[] { 1, 2, 3 }, items.Select(i => i.ActionId));
			var draw = Assert.IsType<BarButtonItemEx>(items[0]);
			Assert.Equal("Çiz", draw.Caption);
			Assert.Equal(Keys.Control | Keys.D, draw.ItemShortcut.Key);
			Assert.NotNull(draw.Glyph);
			Assert.Equal("Diğer", Assert.IsType<BarSubItemEx>(items[1]).Caption);
			var child = (BarItem)items[2];
			Assert.False(child.Enabled);

			// The child runs only once EnableButton has enabled it; DisableButton on action 1 then
			// turns draw off, so each action has run once.
			draw.PerformClick();
			manager.EnableButton(typeof(TestModule), 3);
			Assert.True(child.Enabled);
			child.PerformClick();
			manager.DisableButton(typeof(TestModule), 1);
			Assert.Equal((1, 1, false), (module.Draws, module.Children, draw.Enabled));
		}

		[Fact]
		public void DockPanelsAreCreatedWhereAskedAndFoundByName()
		{
			// The dock manager is tied to the form, so a docked panel gets the form as parent.
			using (var form = new Form())
			{
				var manager = new PluginManager(new RibbonControl(), new DockManager(form));
				var docked = manager.CreateDock(DockingStyle.Left);
				Assert.Same(form, docked.Parent);
				Assert.Equal(DockStyle.Left, docked.Dock);
				// The asserts show the first two numbers are Y then X of the floating window (10,
				// 20 gives Point(20, 10)) and the last two the panel's width and height.
				var floating = manager.CreateDock(10, 20, 150, 90);
				using (var window = floating.FindForm())
				{
					Assert.Equal(new Point(20, 10), window.Location);
					Assert.Equal(new Size(150, 90), floating.Size);
				}
				// FindDock matches the panel's Name and returns null for an unknown name.
				Assert.Same(docked, manager.FindDock(docked.Name));
				Assert.Null(manager.FindDock("yok"));
			}
		}
	}
}
