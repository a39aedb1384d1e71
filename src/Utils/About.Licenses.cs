using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Plugin;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace BravaZa.GeoCAD.Utils
{
    public partial class About
    {
        private TreeList moduleTree;

        /// <summary>
        /// Fills the licence grid from the licence module's list (JSON), then the labels, the focused row
        /// and its modules.
        /// </summary>
        private unsafe void LoadLicenses()
        {
            sbyte* json = Module1.LicenseListJson();
            _licenses = ParseLicenses(json == null ? null : Marshal.PtrToStringAnsi((IntPtr)json));
            gridLicenses.DataSource = _licenses;
            viewLicenses.PopulateColumns();
            PrepareLicenseGridColumns();
            UpdateCurrentLicenseInfo();
            FocusCurrentLicenseRow();
            lblCustomer.Text = _customerTitle;
        }

        /// <summary>
        /// Lists the loaded module files beside the release notes; a node's Tag is its module folder.
        /// </summary>
        private void LoadModules()
        {
            moduleTree = new TreeList();
            var column = new TreeListColumn { FieldName = "Module", Name = "colModule", Visible = true, VisibleIndex = 0 };
            moduleTree.Columns.AddRange(new[] { column });
            moduleTree.OptionsView.ShowColumns = false;
            moduleTree.OptionsView.ShowIndicator = false;
            moduleTree.Location = meWhatsNew.Location;
            moduleTree.Size = new System.Drawing.Size(180, meWhatsNew.Height);
            meWhatsNew.Left += 186;
            meWhatsNew.Width -= 186;
            Controls.Add(moduleTree);
            beginUpdate = true;
            moduleTree.BeginUnboundLoad();
            foreach (var file in PluginManager.ModulePath)
                moduleTree.Nodes.Add(new object[] { System.IO.Path.GetFileNameWithoutExtension(file) }).Tag = System.IO.Path.GetDirectoryName(file);
            moduleTree.EndUnboundLoad();
            beginUpdate = false;
            moduleTree.FocusedNodeChanged += ModuleTree_FocusedNodeChanged;
            if (moduleTree.FocusedNode != null)
                UpdateWhatsNew(moduleTree.FocusedNode);
        }

        /// <summary>
        /// Asks the licence module to release the active licence, then shows the licence state again.
        /// </summary>
        private unsafe void btRelease_Click(object sender, EventArgs e)
        {
            IntPtr key = Marshal.StringToHGlobalAnsi(HostApplication.GetCurrentActiveLicenseKey() ?? "");
            try
            {
                Module1.LicenseRelease((sbyte*)key);
            }
            finally
            {
                Marshal.FreeHGlobal(key);
            }
            LoadLicenses();
        }
    }
}
