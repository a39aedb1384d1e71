// Stand-in for the DevExpress WinForms controls (own code, no vendor code): the data grid, shown with a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Shows the rows of DataSource through its MainView; row handles are indices into the bound list.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = ColumnHost.NewGrid();
        object dataSource;
        BaseView mainView;
        int updates;

        public GridControl()
        {
            Size = new Size(400, 200);
            Controls.Add(Grid);
            // The DataGridView moves its current cell by itself when it is shown; only moves the user makes
            // (with the grid focused) change the focused row, and the shown grid is put back on it.
            Grid.CurrentCellChanged += (s, e) => { if (Grid.ContainsFocus) View?.OnCurrentCellChanged(); };
            Grid.VisibleChanged += (s, e) => { if (Grid.Visible && Grid.IsHandleCreated) Grid.BeginInvoke(new Action(() => View?.SyncCell())); };
            Grid.CellEndEdit += (s, e) => View?.OnCellEdited(e.RowIndex, e.ColumnIndex);
            Grid.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) View?.OnRightClick(e.Location); };
        }

        GridView View => mainView as GridView;

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
                View?.Bind(true);
            }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public object DataSource { get => dataSource; set { dataSource = value; View?.Bind(true); } }
        internal bool Locked => updates > 0;

        public void RefreshDataSource() => View?.Bind(false);
        public void BeginUpdate() => updates++;
        public void EndUpdate() { if (updates > 0 && --updates == 0) RefreshDataSource(); }
        void ISupportInitialize.BeginInit() => BeginUpdate();
        void ISupportInitialize.EndInit() => EndUpdate();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : ColumnBase
    {
        /// <summary>Set for a column whose values come from the view's CustomUnboundColumnData event.</summary>
        public Type UnboundDataType { get; set; }
        internal bool IsUnbound => UnboundDataType != null && UnboundDataType != typeof(void);
    }

    public class GridColumnCollection : ColumnCollection<GridColumn>
    {
        internal GridColumnCollection(ColumnHost host) : base(host) { }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, bool isGetData, object value)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
            IsGetData = isGetData;
            Value = value;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { Column, Row, User }

    public class GridHitInfo
    {
        internal GridHitInfo(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(GridMenuType type, DXPopupMenu menu, GridHitInfo hit) { MenuType = type; Menu = menu; HitInfo = hit; }
        public GridMenuType MenuType { get; }
        public GridHitInfo HitInfo { get; }
        public DXPopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridOptionsView
    {
        /// <summary>
        /// Only stored. Nothing in this stub reads it, so no group panel is drawn and rows are
        /// never grouped. DevExpress shows a group panel above the rows while this is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        /// <summary>
        /// Only stored. This stub shows no detail views, whereas DevExpress can show master-detail
        /// rows while this is true.
        /// </summary>
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        readonly Action changed;
        bool editable = true, readOnly;
        internal GridOptionsBehavior(Action changed) { this.changed = changed; }
        public bool Editable { get => editable; set { editable = value; changed(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; changed(); } }
    }

    /// <summary>
    /// The rows of the grid's data source, unsorted, so a row handle is the index in the bound list. Columns come
    /// from the designer or from PopulateColumns (public browsable properties of the item type); a right click
    /// raises PopupMenuShowing with a menu that is shown when the handler fills it.
    /// </summary>
    public class GridView : BaseView, ISupportInitialize
    {
        readonly ColumnHost host;
        IList list = new object[0];
        int focused = -1, initCount;
        bool pendingNew, syncing;

        public GridView()
        {
            host = new ColumnHost(() => Bind(false));
            Columns = new GridColumnCollection(host);
            OptionsBehavior = new GridOptionsBehavior(() => Bind(false));
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsBehavior OptionsBehavior { get; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        /// <summary>
        /// In DevExpress, RowCount also counts group rows, so it can differ from DataRowCount. Here
        /// both give the bound list's length, because nothing is grouped or filtered.
        /// </summary>
        public int RowCount => list.Count;
        public int DataRowCount => list.Count;
        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        public object GetFocusedRow() => GetRow(focused);
        public int FocusedRowHandle { get => focused; set => SetFocused(value, true); }
        public void MoveFirst() => SetFocused(0, true);
        public void BestFitColumns() => GridControl?.Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

        public void PopulateColumns()
        {
            initCount++;
            Populate();
            initCount--;
            Bind(false);
        }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) Bind(false); }

        void Populate()
        {
            Columns.Clear();
            var source = GridControl?.DataSource;
            var t = source?.GetType();
            var generic = t?.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType
                && (i.GetGenericTypeDefinition() == typeof(IList<>) || i.GetGenericTypeDefinition() == typeof(IEnumerable<>)));
            var list = ColumnHost.AsList(source);
            var itemType = generic?.GetGenericArguments()[0] ?? t?.GetElementType() ?? (list.Count > 0 ? list[0]?.GetType() : null);
            if (itemType == null) return;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(itemType))
                if (p.IsBrowsable)
                    Columns.Add(new GridColumn { FieldName = p.Name, Name = "col" + p.Name, Caption = ColumnHost.SplitWords(p.DisplayName), Visible = true });
        }

        /// <summary>Re-reads the data source and rebuilds the shown columns and rows; waits while the grid or view is being updated.</summary>
        internal void Bind(bool newSource)
        {
            var gc = GridControl;
            if (gc == null || gc.MainView != this || gc.Locked || initCount > 0) { pendingNew |= newSource; return; }
            newSource |= pendingNew;
            pendingNew = false;
            if (newSource && Columns.Count == 0 && gc.DataSource != null)
            {
                initCount++;
                Populate();
                initCount--;
            }
            list = ColumnHost.AsList(gc.DataSource);
            var grid = gc.Grid;
            syncing = true;
            try
            {
                grid.Rows.Clear();
                host.BuildColumns(grid, !OptionsBehavior.Editable || OptionsBehavior.ReadOnly);
                if (grid.Columns.Count > 0)
                    for (int i = 0; i < list.Count; i++)
                        grid.Rows.Add(host.Order.Select(c => CellValue(i, (GridColumn)c)).ToArray());
            }
            finally { syncing = false; }
            SetFocused(list.Count == 0 ? -1 : newSource || focused < 0 ? 0 : Math.Min(focused, list.Count - 1), true);
        }

        object GetValue(int index, GridColumn column)
        {
            var row = list[index];
            if (!column.IsUnbound) return ColumnHost.Property(row, column.FieldName)?.GetValue(row);
            var e = new CustomColumnDataEventArgs(column, index, row, true, null);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        object CellValue(int index, GridColumn column)
        {
            var value = GetValue(index, column);
            return column.ColumnEdit is RepositoryItemCheckEdit ? (object)(value is bool b && b) : column.DisplayFormat.Format(value);
        }

        internal void SyncCell()
        {
            var grid = GridControl?.Grid;
            if (grid == null || grid.Columns.Count == 0 || grid.Rows.Count != list.Count) return;
            syncing = true;
            try
            {
                grid.CurrentCell = focused < 0 ? null : grid[0, focused];
                if (focused >= 0) grid.Rows[focused].Selected = true;
            }
            finally { syncing = false; }
        }

        void SetFocused(int handle, bool moveCell)
        {
            handle = list.Count == 0 ? -1 : Math.Max(-1, Math.Min(handle, list.Count - 1));
            int prev = focused;
            focused = handle;
            if (moveCell) SyncCell();
            if (handle == prev) return;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        internal void OnCurrentCellChanged()
        {
            if (!syncing) SetFocused(GridControl.Grid.CurrentCell?.RowIndex ?? -1, false);
        }

        /// <summary>Writes an edited cell back to the row's property (or through the unbound-data event).</summary>
        internal void OnCellEdited(int rowIndex, int columnIndex)
        {
            if (syncing || rowIndex < 0 || rowIndex >= list.Count) return;
            var grid = GridControl.Grid;
            var column = (GridColumn)grid.Columns[columnIndex].Tag;
            var row = list[rowIndex];
            var input = grid[columnIndex, rowIndex].Value;
            if (column.IsUnbound)
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, rowIndex, row, false, input));
            else if (ColumnHost.Property(row, column.FieldName) is { CanWrite: true } p)
            {
                object value = null;
                bool parsed;
                try
                {
                    value = input is string s ? TypeDescriptor.GetConverter(p.PropertyType).ConvertFromString(s)
                        : Convert.ChangeType(input, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
                    parsed = true;
                }
                catch (Exception) { parsed = false; }
                if (parsed) p.SetValue(row, value);
            }
            syncing = true;
            try { grid[columnIndex, rowIndex].Value = CellValue(rowIndex, column); }
            finally { syncing = false; }
        }

        internal void OnRightClick(Point location)
        {
            var grid = GridControl.Grid;
            var hit = grid.HitTest(location.X, location.Y);
            var type = hit.Type == DataGridViewHitTestType.ColumnHeader ? GridMenuType.Column
                : hit.RowIndex >= 0 ? GridMenuType.Row : GridMenuType.User;
            var column = hit.ColumnIndex >= 0 ? grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            var e = new PopupMenuShowingEventArgs(type, new DXPopupMenu(), new GridHitInfo(hit.RowIndex, column));
            PopupMenuShowing?.Invoke(this, e);
            e.Menu.Show(grid, location);
        }
    }
}
