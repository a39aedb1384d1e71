/*
 * Shows a list of polygons in a modal DevExpress grid so the user can pick one, with side actions
 * to locate it on the map, change its layer's hatch transparency, inspect, delete and copy it.
 * Execute returns the pick through the static _index, while ExecuteQuery runs a preview mode in
 * which every focus change is sent to a caller callback through PublishQueryFocus and the focused
 * row at close is returned. The window position is read from an INI section through Win32
 * profile-string calls on load and written back on close. While the form is modal, a message
 * filter sends mouse-wheel messages over the main window on to its active child window.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Utils
{
    public partial class PolygonSelectorForm
        : XtraForm, IMessageFilter
    {
        /// <summary>
        /// Static, so shared by every instance: Execute resets it to -1, btSelect_Click sets it to
        /// the focused polygon's list index, and cancelling or deleting the last row sets it back
        /// to -1.
        /// </summary>
        private static int _index = -1;
        /// <summary>
        /// Section name passed to every profile read and write made by this form.
        /// </summary>
        private readonly string _settingSectionName;
        /// <summary>
        /// Host command that supplies the project, renderer and selection canvas; both entry points
        /// set it before ShowDialog.
        /// </summary>
        private ICommand _command;
        /// <summary>
        /// True only for forms created by ExecuteQuery; each event handler checks it first to pick
        /// the preview branch.
        /// </summary>
        private bool _isQueryPreview;
        /// <summary>
        /// Set in OnShown and cleared by StopQueryPreview; while false, PublishQueryFocus returns
        /// at once, so focus changes raised while the grid is bound and filled before the dialog
        /// appears are not reported.
        /// </summary>
        private bool _queryPreviewActive;
        /// <summary>
        /// True only around the programmatic trackbar update in PublishQueryFocus, so
        /// tbTransparent_EditValueChanged skips writing the same alpha back and redrawing.
        /// </summary>
        private bool _syncQueryTransparency;
        /// <summary>
        /// Caller callback from ExecuteQuery; it receives the focused polygon, or null when no row
        /// is focused, when the preview ends, or just before a row is deleted.
        /// </summary>
        private Action<IPolygon3D> _queryPreviewChanged;

        /// <summary>
        /// Returns the focused row's object, or null for a negative handle, which is not a data
        /// row, or for a row that is not an IPolygon3D.
        /// </summary>
        private IPolygon3D FocusedQueryPolygon()
        {
            int handle = polyView.FocusedRowHandle;
            return handle >= 0 ? polyView.GetRow(handle) as IPolygon3D : null;
        }

        /// <summary>
        /// Only the first call after activation sends null, so OnClosed and the finally block in
        /// ExecuteQuery can both call it without notifying twice.
        /// </summary>
        private void StopQueryPreview()
        {
            if (!_queryPreviewActive)
                return;

            _queryPreviewActive = false;
            _queryPreviewChanged(null);
        }

        /// <summary>
        /// locate asks to pan the map to the focused polygon; refreshMap forces a redraw after a
        /// transparency change and also skips the trackbar sync, since the trackbar is then the
        /// source of the value. Steps run as sync trackbar, pan, notify, then at most one Draw.
        /// </summary>
        private void PublishQueryFocus(bool locate, bool refreshMap)
        {
            if (!_queryPreviewActive)
                return;

            // Reflect the focused grid row in Transparent without re-entering
            // tbTransparent_EditValueChanged (which writes the same value).
            if (FocusedQueryPolygon() is { } sync && !refreshMap)
            {
                _syncQueryTransparency = true;
                // The trackbar shows the inverse of alpha: an alpha of 200 puts it at 55.
                try { tbTransparent.Value = 255 - sync.Layer.AreaHatchFillAlpha; }
                finally { _syncQueryTransparency = false; }
            }

            var renderer = _command.Project.ActiveRenderer;
            // Short-circuiting means SetViewPort is called only when locate is on and a row is
            // focused; its result tells whether the view moved and a redraw is needed.
            bool pan = locate && FocusedQueryPolygon() is { } focused
                       && renderer.SetViewPort(focused.Extent, true);
            _queryPreviewChanged(FocusedQueryPolygon());

            // A single Draw covers both a pan and a transparency change.
            if (pan || refreshMap)
                renderer.Draw();
        }

        #region Ip Actions
        /// <summary>
        /// Used by PreFilterMessage to find the window under the cursor and to pass a wheel message
        /// on to another window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(Point pt);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        #endregion
        #region INI
        /// <summary>
        /// The wide-character API is bound under a different managed name, and
        /// GetPrivateProfileString binds as Unicode too.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileStringX(string section, string key,
          string value, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key,
          string Default, System.Text.StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Reads a key from this form's section of the host's configuration file with an empty
        /// default and a 255-character buffer, so a missing key and an empty value both come back
        /// as an empty string.
        /// </summary>
        private string Read(string key)
        {
            var builder = new System.Text.StringBuilder(255);
            var configurationFile = HostApplication.MainForm.ConfigurationFile
                .FullName;
            GetPrivateProfileString(_settingSectionName, key, "", builder, 255,
                configurationFile);
            return builder.ToString();
        }
        /// <summary>
        /// Each typed reader falls back to def when the key is missing, empty or fails to parse.
        /// </summary>
        protected string ReadString(string key, string def)
        {
            string value = Read(key);
            return string.IsNullOrEmpty(value) ? def : value;
        }
        protected bool ReadBoolean(string key, bool def)
        {
            if (!bool.TryParse(Read(key), out var converted))
                return def;
            return converted;
        }
        protected int ReadInt32(string key, int def)
        {
            if (!int.TryParse(Read(key), out var converted))
                return def;
            return converted;
        }
        protected double ReadDouble(string key, double def)
        {
            return double.TryParse(Read(key), out var value) ? value : def;
        }
        protected float ReadFloat(string key, float def)
        {
            return float.TryParse(Read(key), out var value) ? value : def;
        }
        /// <summary>
        /// Writes the text into this form's section of the host configuration file, clearing the
        /// last-error value before the native call and reading it after.
        /// </summary>
        protected void Write(string key, string value)
        {
            Module1.SetLastError(0);
            var configurationFile = HostApplication.MainForm.ConfigurationFile
                .FullName;
            WritePrivateProfileStringX(_settingSectionName, key, value,
                configurationFile);
            var error = Module1.GetLastError();
            // Keeps this form reachable until the native write has returned.
            GC.KeepAlive(this);
        }
        /// <summary>
        /// float and double are written with the invariant culture; int and bool use their default
        /// ToString, and bool's "True"/"False" text is what bool.TryParse reads back.
        /// </summary>
        protected void Write(string key, float value)
        {
            Write(key, value.ToString(System.Globalization.CultureInfo
                .InvariantCulture));
        }
        protected void Write(string key, double value)
        {
            Write(key, value.ToString(System.Globalization.CultureInfo
                .InvariantCulture));
        }
        protected void Write(string key, int value)
        {
            Write(key, value.ToString());
        }
        protected void Write(string key, bool value)
        {
            Write(key, value.ToString());
        }
        /// <summary>
        /// A key counts as present only when it holds a non-empty value.
        /// </summary>
        protected bool KeyExists(string key)
        {
            return !string.IsNullOrEmpty(Read(key));
        }
        #endregion

        /// <summary>
        /// The filter and the saved position apply only at run time; StartPosition is Manual so Top
        /// and Left set here stay in effect, and the KeyExists checks keep the designed position
        /// when nothing was saved.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                Application.AddMessageFilter(this);

                if (KeyExists("Top")) Top = ReadInt32("Top", Top);
                if (KeyExists("Left")) Left = ReadInt32("Left", Left);
            }
        }

        /// <summary>
        /// _queryPreviewActive must be set before PublishQueryFocus, which returns early otherwise;
        /// focusing the first row first means the callback gets a starting polygon when the list is
        /// not empty.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_isQueryPreview)
            {
                if (polyView.FocusedRowHandle < 0 && polyView.DataRowCount > 0)
                    polyView.MoveFirst();
                _queryPreviewActive = true;
                PublishQueryFocus(btLocateObject.Checked, false);
            }
        }

        /// <summary>
        /// Unregisters the filter, ends any preview with a null notification, then saves the
        /// position for the next OnLoad.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            StopQueryPreview();

            int top = Top;
            Write("Top", top);

            int left = Left;
            Write("Left", left);

            base.OnClosed(e);
        }
        /// <summary>
        /// Handles only WM_MOUSEWHEEL while the form is modal; returning true swallows the message,
        /// false lets it go on as usual.
        /// </summary>
        public virtual bool PreFilterMessage(ref Message m)
        {
            if (this.Modal && m.Msg == 0x20a) // WM_MOUSEWHEEL
            {
                IntPtr hWnd;
                Control control;

                // Check if the cursor is currently over a .NET control. If it is, we shouldn't
                // do anything because Windows already sent the message to the control.
                int param = (int)m.LParam.ToInt64();
                // lParam packs screen coordinates, x in the low 16 bits and y in the high; the
                // Int16 casts keep negative coordinates on multi-monitor setups, e.g. 0xFFF60064
                // gives x 100 and y -10.
                var targetPoint = new Point((Int16)param, (Int16)(param >> 16));
                hWnd = WindowFromPoint(targetPoint);
                if (hWnd == IntPtr.Zero)
                {
                    return false;  // The cursor is not over a .NET control.
                }

                control = Control.FromHandle(hWnd);
                if (control == null)
                {
                    return false;  // The cursor is not over a .NET control.
                }

                // Check if the cursor is over the main window outside of this dialog.
                var pointInActive = base.PointToClient(targetPoint);
                const string primaryId = "BravaZa.GeoCAD.UI.MainForm";
                if (control.GetType().FullName == primaryId
                    &&(pointInActive.X < 0 || pointInActive.Y < 0 || pointInActive.X > this.Bounds.Width || pointInActive.Y > this.Bounds.Height))
                {
                    // Forward the same message to the active child window.
                        if (MainFormSingleton.ActiveChild != null)
                        {
                            IntPtr wParam = m.WParam;
                            IntPtr lParam = m.LParam;
                            // The original message is swallowed after forwarding, so the wheel
                            // scrolls the active child rather than the main window itself.
                            SendMessage(MainFormSingleton.ActiveChild.Handle, m.Msg, wParam, lParam);
                            return true;
                        }
                    }
                }

            return false; // No message filtering

        }

        #region Queries
        /// <summary>
        /// Throws when the callback is null. The caller's list is bound directly, so deletions in
        /// the dialog remove items from it; the finally block makes sure the callback ends with
        /// null even if ShowDialog throws.
        /// </summary>
        public static IPolygon3D ExecuteQuery(IList<IPolygon3D> list,
            ICommand command,
            Action<IPolygon3D> focusedPolygonChanged)
        {
            if (focusedPolygonChanged == null)
                throw new ArgumentNullException(nameof(focusedPolygonChanged));

            using (var form = new PolygonSelectorForm())
            {
                try
                {
                    form._command = command;
                    form._isQueryPreview = true;
                    form._queryPreviewChanged = focusedPolygonChanged;
                    form.gridControl.DataSource = form._polygonList = list;
                    if (form.ShowDialog() != DialogResult.OK)
                        return null;

                    return form.FocusedQueryPolygon();
                }
                finally
                {
                    form.StopQueryPreview();
                }
            }
        }
        #endregion
        /// <summary>
        /// DialogResult OK comes only from btSelect, whose handler sets _index to a valid list
        /// index before closing, so list[_index] is in range here.
        /// </summary>
        public static IPolygon3D Execute(IList<IPolygon3D> list, ICommand command)
        {
            _index = -1;
            using (var form = new PolygonSelectorForm())
            {
                form._command = command;
                form._polygonList = list;
                form.gridControl.DataSource = list;
                if (form.ShowDialog() != DialogResult.OK)
                    return null;

                // _index is static, so it holds the list index of the row chosen by the last
                // Select click.
                return list[_index];
            }
        }
        private GridControl gridControl;
        private GridView polyView;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private SimpleButton btQuery;
        private SimpleButton btDelete;
        private SimpleButton btCopy;
        private GridColumn gridColumn3;
        private TrackBarControl tbTransparent;
        private RepositoryItemSpinEdit riseAreaEditor;
        /// <summary>
        /// The caller's own list object, also the grid's data source; btDelete_Click removes items
        /// from it.
        /// </summary>
        private IList<IPolygon3D> _polygonList;
        private GridColumn gridColumn4;
        private CheckButton btLocateObject;
        private SimpleButton btSelect;
        private SimpleButton btCancel;
        private SimpleButton btExportToKML;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The components container is disposed only on an explicit dispose, and base.Dispose runs
        /// even if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        private void DisposeComponents()
        {
            System.ComponentModel.Container formUccs = this.components;
            if (formUccs != null)
            {
                formUccs.Dispose();
            }
        }
        /// <summary>
        /// Designer layout: the LayerName column is unbound and filled by
        /// polyView_CustomUnboundColumnData, btLocateObject's CheckedChanged is wired to
        /// btLocateObject_Click, and the trackbar runs from 0 to 250.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PolygonSelectorForm));
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.polyView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btLocateObject = new DevExpress.XtraEditors.CheckButton();
            this.btSelect = new DevExpress.XtraEditors.SimpleButton();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btExportToKML = new DevExpress.XtraEditors.SimpleButton();
            this.btQuery = new DevExpress.XtraEditors.SimpleButton();
            this.btDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btCopy = new DevExpress.XtraEditors.SimpleButton();
            this.tbTransparent = new DevExpress.XtraEditors.TrackBarControl();
            this.riseAreaEditor = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.polyView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseAreaEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.gridControl.Location = new System.Drawing.Point(12, 12);
            this.gridControl.MainView = this.polyView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riseAreaEditor});
            this.gridControl.Size = new System.Drawing.Size(601, 228);
            this.gridControl.TabIndex = 5;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.polyView});
            // 
            // polyView
            // 
            this.polyView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.polyView.GridControl = this.gridControl;
            this.polyView.Name = "polyView";
            this.polyView.OptionsView.ShowGroupPanel = false;
            this.polyView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.polyView_PopupMenuShowing);
            this.polyView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.polyView_FocusedRowChanged);
            this.polyView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.polyView_CustomUnboundColumnData);
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn1.Caption = "Adı";
            this.gridColumn1.FieldName = "Text";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 86;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn2.Caption = "Yüzölçüm";
            this.gridColumn2.DisplayFormat.FormatString = "f2";
            this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn2.FieldName = "Area";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 86;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn3.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn3.Caption = "Tapu Alan";
            this.gridColumn3.ColumnEdit = this.riseAreaEditor;
            this.gridColumn3.FieldName = "TapuAlan";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Width = 86;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn4.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn4.Caption = "Tabaka";
            this.gridColumn4.FieldName = "LayerName";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.UnboundDataType = typeof(string);
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 3;
            this.gridColumn4.Width = 86;
            // 
            // btLocateObject
            // 
            this.btLocateObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btLocateObject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btLocateObject.ImageOptions.Image")));
            this.btLocateObject.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btLocateObject.Location = new System.Drawing.Point(12, 246);
            this.btLocateObject.Name = "btLocateObject";
            this.btLocateObject.Size = new System.Drawing.Size(32, 23);
            this.btLocateObject.TabIndex = 10;
            this.btLocateObject.ToolTip = "Alana Konumlan";
            this.btLocateObject.CheckedChanged += new System.EventHandler(this.btLocateObject_Click);
            // 
            // btSelect
            // 
            this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.ImageOptions.Image")));
            this.btSelect.Location = new System.Drawing.Point(457, 246);
            this.btSelect.Name = "btSelect";
            this.btSelect.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btSelect.Size = new System.Drawing.Size(75, 23);
            this.btSelect.TabIndex = 9;
            this.btSelect.Text = "Seç";
            this.btSelect.Click += new System.EventHandler(this.btSelect_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.ImageOptions.Image")));
            this.btCancel.Location = new System.Drawing.Point(538, 246);
            this.btCancel.Name = "btCancel";
            this.btCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Vazgeç";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btExportToKML
            // 
            this.btExportToKML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btExportToKML.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btExportToKML.ImageOptions.Image")));
            this.btExportToKML.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btExportToKML.Location = new System.Drawing.Point(50, 246);
            this.btExportToKML.Name = "btExportToKML";
            this.btExportToKML.Size = new System.Drawing.Size(32, 23);
            this.btExportToKML.TabIndex = 11;
            this.btExportToKML.ToolTip = "KML Kaydet";
            this.btExportToKML.Click += new System.EventHandler(this.btExportToKML_Click);
            // 
            // btQuery
            // 
            this.btQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btQuery.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btQuery.ImageOptions.Image")));
            this.btQuery.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btQuery.Location = new System.Drawing.Point(88, 246);
            this.btQuery.Name = "btQuery";
            this.btQuery.Size = new System.Drawing.Size(32, 23);
            this.btQuery.TabIndex = 12;
            this.btQuery.ToolTip = "Alan Özellikleri";
            this.btQuery.Click += new System.EventHandler(this.btQuery_Click);
            // 
            // btDelete
            // 
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btDelete.ImageOptions.Image")));
            this.btDelete.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btDelete.Location = new System.Drawing.Point(126, 246);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(32, 23);
            this.btDelete.TabIndex = 13;
            this.btDelete.ToolTip = "Seçili Alanı Sil";
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btCopy
            // 
            this.btCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCopy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btCopy.ImageOptions.Image")));
            this.btCopy.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btCopy.Location = new System.Drawing.Point(164, 246);
            this.btCopy.Name = "btCopy";
            this.btCopy.Size = new System.Drawing.Size(32, 23);
            this.btCopy.TabIndex = 14;
            this.btCopy.ToolTip = "Seçili Alanı Kopyala";
            this.btCopy.Click += new System.EventHandler(this.CopySinglePolygon);
            // 
            // tbTransparent
            // 
            this.tbTransparent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTransparent.EditValue = null;
            this.tbTransparent.Location = new System.Drawing.Point(202, 242);
            this.tbTransparent.Name = "tbTransparent";
            this.tbTransparent.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tbTransparent.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.tbTransparent.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tbTransparent.Properties.Maximum = 250;
            this.tbTransparent.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbTransparent.Size = new System.Drawing.Size(249, 45);
            this.tbTransparent.TabIndex = 15;
            this.tbTransparent.ToolTip = "Tabaka için Alan tarama şeffaflığını ayarla...";
            this.tbTransparent.EditValueChanged += new System.EventHandler(this.tbTransparent_EditValueChanged);
            // 
            // riseAreaEditor
            // 
            this.riseAreaEditor.AutoHeight = false;
            this.riseAreaEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riseAreaEditor.Name = "riseAreaEditor";
            // 
            // PolygonSelectorForm
            // 
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(629, 281);
            this.Controls.Add(this.tbTransparent);
            this.Controls.Add(this.btCopy);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.btQuery);
            this.Controls.Add(this.btExportToKML);
            this.Controls.Add(this.btLocateObject);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.gridControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PolygonSelectorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Alan Seç";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.polyView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseAreaEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Because btSelect has DialogResult OK, the form's result is already OK when this runs;
        /// resetting it to None keeps the dialog open when no row maps to a polygon.
        /// </summary>
        private void btSelect_Click(object sender, EventArgs e)
        {
            if (_isQueryPreview)
            {
                // In preview mode any focused polygon is accepted; ExecuteQuery reads it again
                // after ShowDialog.
                if (FocusedQueryPolygon() != null)
                    Close();
                else
                    this.DialogResult = DialogResult.None;
            }
            else
            {
                // The focused row is looked up in the list, since a sorted or filtered grid's row
                // handle is not a list index.
                _index = _polygonList.IndexOf(FocusedQueryPolygon());
                if (_index > -1)
                    Close();
                else
                    this.DialogResult = DialogResult.None;
            }

            // Runs whether or not the dialog closes, clearing the hatch that
            // polyView_FocusedRowChanged drew on the selection canvas.
            if (!_isQueryPreview)
                _command.ClearCanvas(_command.SelectedCanvas);
        }

        /// <summary>
        /// Setting _index to -1 before closing means a stale index from an earlier Select is never
        /// used.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            _index = -1;
            Close();
            if (!_isQueryPreview)
                _command.ClearCanvas(_command.SelectedCanvas);
        }

        /// <summary>
        /// Wired to CheckedChanged, so it runs on both check and uncheck; outside preview mode only
        /// checking acts, panning to the focused polygon and adding it to SelectedPolygons for one
        /// UpdateDraw so it is drawn as selected, then removing it again.
        /// </summary>
        private void btLocateObject_Click(object sender, EventArgs e)
        {
            if (_isQueryPreview)
            {
                PublishQueryFocus(btLocateObject.Checked, false);
                return;
            }

            if (btLocateObject.Checked)
            {
                if (polyView.FocusedRowHandle != -1)
                {
                    var polygon = FocusedQueryPolygon();
                    var renderer = _command.Project.ActiveRenderer;
                    if (renderer.SetViewPort(polygon.Extent, true))
                        renderer.Draw();

                    _command.Project.SelectedPolygons.Add(polygon);
                    _command.Project.ActiveControl.UpdateDraw();
                    _command.Project.SelectedPolygons.Remove(polygon);
                }
            }
        }

        /// <summary>
        /// Outside preview mode, it syncs the trackbar, pans when locate is on, then redraws the
        /// selection canvas so only the focused polygon is hatched.
        /// </summary>
        private void polyView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (_isQueryPreview)
            {
                PublishQueryFocus(btLocateObject.Checked, false);
                return;
            }

            if (e.FocusedRowHandle >= 0)
            {
                var polygon = FocusedQueryPolygon();

                var renderer = _command.Project.ActiveRenderer;
                // Setting the value raises tbTransparent_EditValueChanged, which writes the same
                // alpha back to the layer.
                tbTransparent.Value = 255 - polygon.Layer.AreaHatchFillAlpha;
                if (btLocateObject.Checked)
                {
                    if (renderer.SetViewPort(polygon.Extent, true))
                        renderer.Draw();

                }
                // End(true) finishes drawing before the using block disposes the context.
                IRendererContext context;
                using (context = _command.Project.ActiveRenderer
                    .BeginContext(_command.SelectedCanvas))
                {
                    context.ClearCanvas();
                    context.Draw(polygon, GeometryDrawParameter.Hatch);
                    context.End(true);
                }
            }

        }

        /// <summary>
        /// Only row menus are changed: the default items are replaced by two copy entries, and in
        /// preview mode focus first moves to the right-clicked row.
        /// </summary>
        private void polyView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Row)
                return;

            var view = (GridView)sender;
            int handle = e.HitInfo.RowHandle;
            if (_isQueryPreview)
                polyView.FocusedRowHandle = handle;

            ((DevExpress.Utils.Menu.DXSubMenuItem)(e.Menu)).Items.Clear();
            DevExpress.Utils.Menu.DXMenuItem item2;
            ((DevExpress.Utils.Menu.DXSubMenuItem)(e.Menu)).Items.Add(item2 = new DevExpress.Utils.Menu.DXMenuItem("Seçili Alanı Kopyala", new EventHandler(CopySinglePolygon)));
            ((DevExpress.Utils.Menu.DXSubMenuItem)(e.Menu)).Items.Add(item2 = new DevExpress.Utils.Menu.DXMenuItem("Bütün Alanları Kopyala", new EventHandler(CopyAllPolygon)));
        }

        /// <summary>
        /// Passed to the geometry inspector; the grid reloads only when the inspector reports a
        /// change, and preview mode republishes focus without panning.
        /// </summary>
        private void SingleGeometryInspectorCallback(bool changed)
        {
            if (changed)
                gridControl.RefreshDataSource();

            if (_isQueryPreview)
                PublishQueryFocus(false, false);
        }

        /// <summary>
        /// The alpha is stored on the polygon's layer, not the polygon; trackbar 0 to 250 maps to
        /// alpha 255 down to 5. Outside preview mode no redraw is made here.
        /// </summary>
        private void tbTransparent_EditValueChanged(object sender, EventArgs e)
        {
            if (_isQueryPreview)
            {
                // The user is changing transparency, not moving the grid; the
                // sync flag exists so this setter does not re-enter itself.
                if (_queryPreviewActive && !_syncQueryTransparency
                    && FocusedQueryPolygon() is { } focused)
                {
                    focused.Layer.AreaHatchFillAlpha = 255 - tbTransparent.Value;
                    PublishQueryFocus(false, true);
                }
                return;
            }
            if (polyView.FocusedRowHandle >= 0)
            {
                var polygon = FocusedQueryPolygon();
                polygon.Layer.AreaHatchFillAlpha = 255 - tbTransparent.Value;
            }
        }
        /// <summary>
        /// Copies every listed polygon into a new project held by the copy container; it needs at
        /// least one polygon, since the reference point is read from the first.
        /// </summary>
        private void CopyAllPolygon(object sender, EventArgs e)
        {
            var s = new Geometries<IGeometry>(_command,
            ObjectFactory.Default);
            foreach (var polygon in _polygonList)
                s.Add(polygon);
            HostApplication.CopyContainer.Project = new Models.Project(s);
            HostApplication.CopyContainer.Reference = _polygonList[0][0][0];
        }

        /// <summary>
        /// The inspector gets the polygon's layer project and SingleGeometryInspectorCallback,
        /// which refreshes the grid after edits.
        /// </summary>
        private void btQuery_Click(object sender, EventArgs e)
        {
            if (polyView.FocusedRowHandle != -1)
            {
                var polygon = FocusedQueryPolygon();
                if (polygon != null)
                    HostApplication.SingleGeometryInspectorExecutor.Invoke(polygon.Layer
                        .Project, polygon, SingleGeometryInspectorCallback);
            }
        }

        /// <summary>
        /// Removes the focused polygon from the caller's list and from its project's history after
        /// confirmation; only Yes or No can be returned, so any answer but No deletes.
        /// </summary>
        private void btDelete_Click(object sender, EventArgs e)
        {
            int rowHandle;
            IPolygon3D focusedPolygon = FocusedQueryPolygon();

            // The row handle is not used as a list index; the focused object is looked up in the
            // list instead.
            rowHandle = focusedPolygon == null ? -1 : _polygonList.IndexOf(focusedPolygon);
            if (rowHandle != -1)
            {
                DialogResult result = MessageBox.Show("Seçili alanı silmek istediğinize emin misiniz?", "Sil Onay", MessageBoxButtons.YesNo);
                if (result != DialogResult.No)
                {
                        // 1. Clear the preview before the list changes
                        if (_queryPreviewActive)
                            _queryPreviewChanged(null);

                        gridControl.BeginUpdate();

                        // 2. Unbind the GridControl from the polygon list
                        gridControl.DataSource = null;

                        // The index comes from IndexOf, not the row handle: with list [A, B, C]
                        // sorted so C shows first, focusing C gives 2 and removes C, not A.
                        IPolygon3D polygon = _polygonList[rowHandle];
                        _polygonList.RemoveAt(rowHandle);
                        polygon.Layer.Project.HistoryManager.Remove(polygon);

                        if (_polygonList.Count == 0)
                        {
                            // Cancel makes both entry points return null once the last polygon is
                            // gone.
                            this.DialogResult = DialogResult.Cancel;
                            _index = -1;
                            Close();
                        }

                        if (!_isQueryPreview)
                        {
                            _command.ClearCanvas(_command.SelectedCanvas);
                            _command.Project.Draw();
                        }

                        // 3. Rebind the updated list to the GridControl
                        gridControl.DataSource = _polygonList;

                        gridControl.RefreshDataSource();
                        gridControl.EndUpdate();

                        if (_isQueryPreview)
                        {
                            // The grid has moved focus to another row, so the callback and map are
                            // updated to it.
                            PublishQueryFocus(false, false);
                            _command.Project.Draw();
                        }
                    }
            }
        }

        /// <summary>
        /// Supplies the unbound LayerName column from each polygon's LayerName on reads only; the
        /// column is not editable, so no set path is needed.
        /// </summary>
        private void polyView_CustomUnboundColumnData(object sender,
            CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (string.Equals(e.Column.FieldName, "LayerName"))
                {
                    var polygon = (IPolygon3D)e.Row;
                    e.Value = polygon.LayerName;
                }
            }
        }

    }
}
