/*
 * Shows an about and license dialog: the constructor builds the layout, loads license and module
 * data, then shows the host application's product version and trademark. License data arrives as
 * JSON, which ParseLicenses turns into LicenseViewItem rows, each carrying its own module list;
 * fields are read through tolerant helpers that fall back to empty, zero or false. The upper grid
 * lists licenses, and when its focused row changes the lower grid is rebound to that license's
 * modules and its columns are rebuilt and relabeled. The host's current license key, compared
 * case-insensitively, picks the focused row and the text of the header label and window title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using System.Web.Script.Serialization;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using BravaZa.GeoCAD.Models;

using DevExpress.Utils;
using DevExpress.XtraBars;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using System.Diagnostics;

namespace BravaZa.GeoCAD.Utils
{
    public partial class About : Form
    {
        /// <summary>
        /// While true, ModuleTree_FocusedNodeChanged ignores node changes, so the release notes
        /// memo is not reloaded.
        /// </summary>
        private bool beginUpdate = false;
        /// <summary>
        /// Read from the root of the license JSON, not from any single license, during
        /// ParseLicenses.
        /// </summary>
        private string _customerTitle;
        /// <summary>
        /// The grids and views are declared in this half of the partial class; InitializeComponent
        /// in the other half creates them and lays them out.
        /// </summary>
        private GridControl gridLicenses;
        private GridView viewLicenses;
        private GridControl gridModules;
        private GridView viewModules;
        /// <summary>
        /// Parsed license rows searched by UpdateCurrentLicenseInfo; while null, that search is
        /// skipped and only the raw key is shown.
        /// </summary>
        private List<LicenseViewItem> _licenses;

        public About()
        {
            InitializeComponent();
            LoadLicenses();
            LoadModules();
            // The handler is attached only after the data loads, so focus changes made during
            // loading do not rebind the module grid through it; FocusCurrentLicenseRow binds the
            // modules itself for that reason.
            viewLicenses.FocusedRowChanged += viewLicenses_FocusedRowChanged;

            FileVersionInfo fvi;
            // Version details come from the file of the main form's assembly, so the dialog shows
            // the host product's version rather than this assembly's own.
            fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(HostApplication.MainForm.GetType().Assembly.Location);

            // Overwrites the placeholder texts set on these labels in InitializeComponent.
            lbVersion.Text = fvi.ProductVersion;
            lbTrademark.Text = fvi.LegalTrademarks;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ModuleTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A null node can arrive when focus is cleared; it is skipped so that node.Tag is
            // never read from null.
            if (!beginUpdate && e.Node != null)
                UpdateWhatsNew(e.Node);
        }

        private void UpdateWhatsNew(TreeListNode node)
        {
            // The node's Tag is taken as a folder path; a Tag that is not a string makes this cast
            // throw.
            var path = Path.Combine((string)node.Tag, "NelerYeni.txt");

            // A missing notes file clears the memo instead of leaving the previous module's notes.
            // The notes are written in the Turkish ANSI code page (1254); a BOM still wins.
            if (File.Exists(path))
                meWhatsNew.Text = File.ReadAllText(path, Encoding.GetEncoding(1254));
            else
                meWhatsNew.Text = "";
        }
        /// <summary>
        /// Column names match LicenseViewItem properties, so this must run after the grid is bound
        /// and its columns exist; each null check skips a column that the bound type does not
        /// expose.
        /// </summary>
        private void PrepareLicenseGridColumns()
        {
            viewLicenses.OptionsView.ShowGroupPanel = false;
            viewLicenses.OptionsDetail.EnableMasterViewMode = false;
            viewLicenses.OptionsBehavior.Editable = false;
            viewLicenses.OptionsBehavior.ReadOnly = true;

            // Identifiers, internal version numbers and the nested module list are hidden; the
            // modules are shown in the lower grid instead.
            if (viewLicenses.Columns["LicenseId"] != null)
                viewLicenses.Columns["LicenseId"].Visible = false;

            if (viewLicenses.Columns["LicenseVersion"] != null)
                viewLicenses.Columns["LicenseVersion"].Visible = false;

            if (viewLicenses.Columns["HasActivation"] != null)
                viewLicenses.Columns["HasActivation"].Visible = false;

            if (viewLicenses.Columns["ActivationId"] != null)
                viewLicenses.Columns["ActivationId"].Visible = false;

            if (viewLicenses.Columns["Modules"] != null)
                viewLicenses.Columns["Modules"].Visible = false;

            if (viewLicenses.Columns["ContactId"] != null)
                viewLicenses.Columns["ContactId"].Visible = false;

            // VisibleIndex values 0 to 9 fix the left-to-right order of the shown columns,
            // whatever order the properties have on the type.
            if (viewLicenses.Columns["LicenseKey"] != null)
            {
                viewLicenses.Columns["LicenseKey"].Caption = "Lisans Anahtarı";
                viewLicenses.Columns["LicenseKey"].VisibleIndex = 0;
            }

            if (viewLicenses.Columns["DisplayName"] != null)
            {
                viewLicenses.Columns["DisplayName"].Caption = "Lisans Adı";
                viewLicenses.Columns["DisplayName"].VisibleIndex = 1;
            }

            if (viewLicenses.Columns["ContactName"] != null)
            {
                viewLicenses.Columns["ContactName"].Caption = "Kullanıcı";
                viewLicenses.Columns["ContactName"].VisibleIndex = 2;
            }

            if (viewLicenses.Columns["ContactEmail"] != null)
            {
                viewLicenses.Columns["ContactEmail"].Caption = "E-posta";
                viewLicenses.Columns["ContactEmail"].VisibleIndex = 3;
            }

            if (viewLicenses.Columns["LicenseTypeName"] != null)
            {
                viewLicenses.Columns["LicenseTypeName"].Caption = "Tip";
                viewLicenses.Columns["LicenseTypeName"].VisibleIndex = 4;
            }

            if (viewLicenses.Columns["IsActive"] != null)
            {
                viewLicenses.Columns["IsActive"].Caption = "Aktif";
                viewLicenses.Columns["IsActive"].VisibleIndex = 5;
            }

            if (viewLicenses.Columns["ActivationStatus"] != null)
            {
                viewLicenses.Columns["ActivationStatus"].Caption = "Aktivasyon Durumu";
                viewLicenses.Columns["ActivationStatus"].VisibleIndex = 6;
            }

            if (viewLicenses.Columns["MachineName"] != null)
            {
                viewLicenses.Columns["MachineName"].Caption = "Bilgisayar";
                viewLicenses.Columns["MachineName"].VisibleIndex = 7;
            }

            if (viewLicenses.Columns["LastRunAtUtc"] != null)
            {
                viewLicenses.Columns["LastRunAtUtc"].Caption = "Son Çalışma";
                viewLicenses.Columns["LastRunAtUtc"].VisibleIndex = 8;
            }

            if (viewLicenses.Columns["LastValidatedAtUtc"] != null)
            {
                viewLicenses.Columns["LastValidatedAtUtc"].Caption = "Son Doğrulama";
                viewLicenses.Columns["LastValidatedAtUtc"].VisibleIndex = 9;
            }

            // Column widths are fitted to the rows loaded at this moment, so the call only helps
            // once data is bound.
            viewLicenses.BestFitColumns();
        }
        /// <summary>
        /// PopulateColumns recreates the module columns, which drops earlier captions and
        /// visibility, so this has to run after each PopulateColumns call.
        /// </summary>
        private void PrepareModuleGridColumns()
        {
            viewModules.OptionsBehavior.Editable = false;
            viewModules.OptionsBehavior.ReadOnly = true;

            if (viewModules.Columns["ModuleId"] != null)
                viewModules.Columns["ModuleId"].Visible = false;

            if (viewModules.Columns["ModuleName"] != null)
            {
                viewModules.Columns["ModuleName"].Caption = "Modül";
                viewModules.Columns["ModuleName"].VisibleIndex = 0;
            }

            if (viewModules.Columns["ModuleCode"] != null)
            {
                viewModules.Columns["ModuleCode"].Caption = "Kod";
                viewModules.Columns["ModuleCode"].VisibleIndex = 1;
            }

            if (viewModules.Columns["ClientModuleId"] != null)
            {
                viewModules.Columns["ClientModuleId"].Caption = "Modül No";
                viewModules.Columns["ClientModuleId"].VisibleIndex = 2;
            }

            if (viewModules.Columns["BeginAtUtc"] != null)
            {
                viewModules.Columns["BeginAtUtc"].Caption = "Başlangıç";
                viewModules.Columns["BeginAtUtc"].VisibleIndex = 3;
            }

            if (viewModules.Columns["WarningAtUtc"] != null)
            {
                viewModules.Columns["WarningAtUtc"].Caption = "Uyarı";
                viewModules.Columns["WarningAtUtc"].VisibleIndex = 4;
            }

            if (viewModules.Columns["EndAtUtc"] != null)
            {
                viewModules.Columns["EndAtUtc"].Caption = "Bitiş";
                viewModules.Columns["EndAtUtc"].VisibleIndex = 5;
            }

            if (viewModules.Columns["IsActive"] != null)
            {
                viewModules.Columns["IsActive"].Caption = "Aktif";
                viewModules.Columns["IsActive"].VisibleIndex = 6;
            }

            viewModules.BestFitColumns();
        }
        private void FocusCurrentLicenseRow()
        {
            string currentLicenseKey;
            int i;
            LicenseViewItem item;

            // An empty or null key leaves the focus where the grid put it and leaves the module
            // grid unbound.
            currentLicenseKey = HostApplication.GetCurrentActiveLicenseKey();
            if (!string.IsNullOrEmpty(currentLicenseKey))
            {
                // Loop index i is used directly as a row handle; without grouping, handle i is the
                // i-th data row. Only the first match is used, so a duplicate key further down is
                // never focused.
                for (i = 0; i < viewLicenses.RowCount; i++)
                {
                    item = viewLicenses.GetRow(i) as LicenseViewItem;

                    // The case-insensitive compare treats "ab12-cd" and "AB12-CD" as the same
                    // license.
                    if (item != null && string.Compare(item.LicenseKey, currentLicenseKey, true) == 0)
                    {
                        viewLicenses.FocusedRowHandle = i;

                        // Setting the source to null first makes the grid drop the old list before
                        // the new one is bound.
                        gridModules.DataSource = null;
                        gridModules.DataSource = item.Modules;

                        // Columns are rebuilt from the new source and then relabeled; doing these
                        // two in the reverse order would leave raw property names as captions.
                        viewModules.PopulateColumns();
                        PrepareModuleGridColumns();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a JSON object such as {"CustomerTitle": "...", "Licenses": [ ... ]}; an empty
        /// string, a top-level array, a missing or non-array Licenses value all give an empty list,
        /// and entries that are not objects are skipped.
        /// </summary>
        private List<LicenseViewItem> ParseLicenses(string json)
        {
            object[] array;
            Dictionary<string, object> root;
            Dictionary<string, object> licenseDict;
            Dictionary<string, object> moduleDict;
            JavaScriptSerializer serializer;
            LicenseViewItem item;
            LicenseModuleViewItem module;

            List<LicenseViewItem> result;
            result = new List<LicenseViewItem>();

            if (string.IsNullOrWhiteSpace(json))
                return result;

            serializer = new JavaScriptSerializer();
            // JavaScriptSerializer gives JSON objects as Dictionary<string, object> and JSON
            // arrays as object[], which is why the casts below use those types.
            root = serializer.DeserializeObject(json) as Dictionary<string, object>;
            if (root == null)
                return result;

            if (root.ContainsKey("Licenses") && root["Licenses"] != null)
            {
                object[] licenses;
                licenses = root["Licenses"] as object[];
                if (licenses == null)
                    return result;

                for (int i = 0; i < licenses.Length; i++)
                    {
                    licenseDict = licenses[i] as Dictionary<string, object>;
                    if (licenseDict != null)
                    {
                        item = new LicenseViewItem();

                        // Assigned once per license object found, always from the same root value;
                        // if no entry is an object, the previous title stays.
                        _customerTitle = GetString(root, "CustomerTitle");

                        item.LicenseId = GetInt64(licenseDict, "LicenseId");
                        item.LicenseKey = GetString(licenseDict, "LicenseKey");
                        item.DisplayName = GetString(licenseDict, "DisplayName");
                        item.LicenseTypeName = GetString(licenseDict, "LicenseTypeName");
                        item.IsActive = GetBool(licenseDict, "IsActive");

                        item.LicenseVersion = GetInt32(licenseDict, "LicenseVersion");
                        // An ActivationId key that is missing or null gives HasActivation false,
                        // and GetInt64 below then gives ActivationId 0; an ActivationId of 0 in
                        // the JSON still counts as an activation.
                        item.HasActivation = licenseDict.ContainsKey("ActivationId") && licenseDict["ActivationId"] != null;

                        item.ActivationId = GetInt64(licenseDict, "ActivationId");
                        item.ActivationStatus = GetString(licenseDict, "ActivationStatus");
                        item.MachineName = GetString(licenseDict, "MachineName");
                        // Dates are kept as the text form of the JSON value, not parsed, so they
                        // show exactly as received.
                        item.LastRunAtUtc = GetString(licenseDict, "LastRunAtUtc");
                        item.LastValidatedAtUtc = GetString(licenseDict, "LastValidatedAtUtc");

                        // A license without a usable Modules array is still added, just with no
                        // modules; item.Modules must already exist for the Add below.
                        if (licenseDict.ContainsKey("Modules") && licenseDict["Modules"] != null)
                        {
                            array = licenseDict["Modules"] as object[];
                            if (array != null)
                            {
                                for (int j = 0; j < array.Length; j++)
                                {
                                    moduleDict = array[j] as Dictionary<string, object>;
                                    if (moduleDict != null)
                                    {
                                        module = new LicenseModuleViewItem();

                                        module.ModuleId = GetInt64(moduleDict, "ModuleId");
                                        module.ModuleCode = GetString(moduleDict, "ModuleCode");
                                        module.ModuleName = GetString(moduleDict, "ModuleName");

                                        module.ClientModuleId = GetInt64(moduleDict, "ClientModuleId");
                                        module.BeginAtUtc = GetString(moduleDict, "BeginAtUtc");
                                        module.WarningAtUtc = GetString(moduleDict, "WarningAtUtc");
                                        module.EndAtUtc = GetString(moduleDict, "EndAtUtc");
                                        module.IsActive = GetBool(moduleDict, "IsActive");

                                        item.Modules.Add(module);
                                    }
                                }
                            }
                        }
                        result.Add(item);
                    }
                }

                // Both exits give the same list; this one is reached only after the Licenses array
                // was walked.
                return result;
            }

            return result;
        }

        private void UpdateCurrentLicenseInfo()
        {
            LicenseViewItem current;
            string currentKey;

            // Three outcomes: the key is found in _licenses, giving key and display name; the key
            // is not found, giving the key alone; or there is no key, giving a message that the
            // license could not be read. Each also sets the window title, replacing the designer's
            // title.
            if (lblCurrentLicense != null)
            {
                currentKey = HostApplication.GetCurrentActiveLicenseKey();

                if (!string.IsNullOrEmpty(currentKey))
                {
                    current = null;

                    if (_licenses != null)
                    {
                        for (int i = 0; i < _licenses.Count; i++)
                        {
                            // Uses the same case-insensitive match as FocusCurrentLicenseRow, so
                            // the label and the focused row agree.
                            if (_licenses[i] != null &&
                                string.Compare(_licenses[i].LicenseKey, currentKey, true) == 0)
                            {
                                current = _licenses[i];
                                break;
                            }
                        }
                    }

                    if (current != null)
                    {
                        lblCurrentLicense.Text =
                            "Aktif Lisans: " + current.LicenseKey + " - " + current.DisplayName;

                        this.Text = "Lisanslarım - " + current.LicenseKey;
                    }
                    else
                    {
                        lblCurrentLicense.Text =
                            "Aktif Lisans: " + currentKey;

                        this.Text = "Lisanslarım - " + currentKey;
                    }
                }
                else
                {
                    lblCurrentLicense.Text = "Lisans bilgisi okunamadı.";
                    this.Text = "Lisanslarım";
                }
            }
        }

        /// <summary>
        /// A missing key, a null value or a null dictionary all give an empty string, never null;
        /// other values go through ToString, so the number 5 becomes "5".
        /// </summary>
        private static string GetString(Dictionary<string, object> dict, string key)
        {
            if (dict == null)
                return string.Empty;

            if (dict.ContainsKey(key) && dict[key] != null)
                return dict[key].ToString();

            return string.Empty;
        }
        /// <summary>
        /// Falls back to 0 when the key is missing, the value is null or the conversion throws:
        /// "42" gives 42 and "abc" gives 0. A 0 result therefore cannot be told apart from a real
        /// 0.
        /// </summary>
        private static long GetInt64(Dictionary<string, object> dict, string key)
        {
            if (dict == null)
                return 0;

            if (dict.ContainsKey(key) && dict[key] != null)
            {
                try
                {
                    // A JSON fraction arrives as decimal and is rounded to even, so 2.5 gives 2
                    // and 3.5 gives 4.
                    return Convert.ToInt64(dict[key]);
                }
                catch
                {
                    return 0;
                }
            }

            return 0;
        }
        private static int GetInt32(Dictionary<string, object> dict, string key)
        {
            if (dict == null)
                return 0;

            if (dict.ContainsKey(key) && dict[key] != null)
            {
                try
                {
                    // A value beyond int range, such as 3000000000, throws OverflowException, and
                    // the catch turns that into 0.
                    return Convert.ToInt32(dict[key]);
                }
                catch
                {
                    return 0;
                }
            }

            return 0;
        }
        private static bool GetBool(Dictionary<string, object> dict, string key)
        {
            if (dict == null)
                return false;

            if (dict.ContainsKey(key) && dict[key] != null)
            {
                try
                {
                    // Strings must read "true" or "false" in any case, so "yes" throws and gives
                    // false; numbers give true when non-zero.
                    return Convert.ToBoolean(dict[key]);
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }

        private void viewLicenses_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The focused row can be a non-data row or nothing at all, so the cast can give null;
            // the module grid is then cleared.
            var focusedObject = viewLicenses.GetFocusedRow();
            LicenseViewItem item = focusedObject as LicenseViewItem;

            if (item == null)
                gridModules.DataSource = null;
            else
            {
                // Rebinding and then rebuilding and relabeling columns on each change keeps the
                // module grid in step with the focused license, the same way
                // FocusCurrentLicenseRow does.
                gridModules.DataSource = null;
                gridModules.DataSource = item.Modules;

                viewModules.PopulateColumns();
                PrepareModuleGridColumns();
            }
        }
    }
}
