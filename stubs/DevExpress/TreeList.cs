// Stand-in for the DevExpress WinForms controls (own code, no vendor code): the tree list of unbound nodes, shown with a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) { Node = node; Column = column; Value = value; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class TreeListOptionsView
    {
        readonly DataGridView grid;
        internal TreeListOptionsView(DataGridView grid) { this.grid = grid; }
        public bool ShowColumns { get => grid.ColumnHeadersVisible; set => grid.ColumnHeadersVisible = value; }
        public bool ShowIndicator { get => grid.RowHeadersVisible; set => grid.RowHeadersVisible = value; }
    }

    public class TreeListNodesIterator
    {
        readonly TreeList tree;
        internal TreeListNodesIterator(TreeList tree) { this.tree = tree; }

        /// <summary>Every node, parents before their children.</summary>
        public IEnumerable<TreeListNode> All => Walk(tree.Nodes);

        static IEnumerable<TreeListNode> Walk(TreeListNodes nodes)
        {
            foreach (var n in nodes)
            {
                yield return n;
                foreach (var c in Walk(n.Nodes)) yield return c;
            }
        }
    }

    /// <summary>
    /// Unbound nodes holding one value per column, shown indented one row each. A click on a check-box column
    /// (ColumnEdit a RepositoryItemCheckEdit) flips the value: the editor's EditValueChanging may cancel it,
    /// then CellValueChanging is raised and the node takes the value.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        /// <summary>
        /// Nodes are drawn as rows of a WinForms DataGridView with an indented first cell rather
        /// than as a DevExpress tree, so there are no expand buttons and every node is always
        /// shown.
        /// </summary>
        internal readonly DataGridView Grid = ColumnHost.NewGrid();
        readonly ColumnHost host;
        readonly List<TreeListNode> rows = new List<TreeListNode>();
        TreeListNode focused;
        int loads;
        bool syncing;

        public TreeList()
        {
            host = new ColumnHost(Rebuild);
            Columns = new TreeListColumnCollection(host);
            Nodes = new TreeListNodes(this, null);
            NodesIterator = new TreeListNodesIterator(this);
            OptionsView = new TreeListOptionsView(Grid);
            Size = new Size(200, 200);
            Grid.ReadOnly = true;
            Grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            Controls.Add(Grid);
            Grid.CurrentCellChanged += (s, e) => { if (!syncing && Grid.ContainsFocus) SetFocused(Grid.CurrentCell == null ? null : rows[Grid.CurrentCell.RowIndex], false); };
            Grid.VisibleChanged += (s, e) => { if (Grid.Visible && Grid.IsHandleCreated) Grid.BeginInvoke(new Action(() => SetFocused(focused, true))); };
            // Editing happens only through this left click on check-box cells, because the grid is
            // read-only, so text cells cannot be edited in place as they can in the DevExpress
            // tree list.
            Grid.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0) Toggle(rows[e.RowIndex], (TreeListColumn)Grid.Columns[e.ColumnIndex].Tag); };
            Grid.CellPainting += PaintCustomCheck;
        }

        public TreeListColumnCollection Columns { get; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public TreeListOptionsView OptionsView { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNodesIterator NodesIterator { get; }
        public TreeListNode FocusedNode { get => focused; set => SetFocused(value, true); }

        public event CellValueChangedEventHandler CellValueChanging;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public void BeginUnboundLoad() => loads++;
        public void EndUnboundLoad() { if (loads > 0 && --loads == 0) Rebuild(); }
        public void BeginInit() => BeginUnboundLoad();
        public void EndInit() => EndUnboundLoad();

        public void ClearNodes()
        {
            Nodes.Clear();
            SetFocused(null, false);
            Rebuild();
        }

        internal void Rebuild()
        {
            if (loads > 0) return;
            syncing = true;
            try
            {
                Grid.Rows.Clear();
                host.BuildColumns(Grid, false);
                rows.Clear();
                rows.AddRange(NodesIterator.All);
                if (Grid.Columns.Count > 0)
                    foreach (var n in rows)
                    {
                        int r = Grid.Rows.Add(Cells(n));
                        Grid[0, r].Style.Padding = new Padding(Level(n) * 16, 0, 0, 0);
                    }
            }
            finally { syncing = false; }
            SetFocused(focused != null && rows.Contains(focused) ? focused : rows.FirstOrDefault(), true);
        }

        internal void UpdateNode(TreeListNode node)
        {
            int r = loads > 0 ? -1 : rows.IndexOf(node);
            if (r < 0 || Grid.Columns.Count == 0) return;
            var cells = Cells(node);
            for (int i = 0; i < cells.Length; i++) Grid[i, r].Value = cells[i];
        }

        object[] Cells(TreeListNode n) => host.Order.Select(c =>
        {
            var v = n.GetValue((TreeListColumn)c);
            return c.ColumnEdit is RepositoryItemCheckEdit ? (object)(v is bool b && b) : c.DisplayFormat.Format(v);
        }).ToArray();

        static int Level(TreeListNode n) => n.ParentNode == null ? 0 : Level(n.ParentNode) + 1;

        void SetFocused(TreeListNode node, bool moveCell)
        {
            int r = node == null ? -1 : rows.IndexOf(node);
            if (moveCell && Grid.Columns.Count > 0 && Grid.Rows.Count == rows.Count)
            {
                syncing = true;
                try { Grid.CurrentCell = r < 0 ? null : Grid[0, r]; }
                finally { syncing = false; }
            }
            if (node == focused) return;
            var old = focused;
            focused = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        void Toggle(TreeListNode node, TreeListColumn column)
        {
            if (!(column.ColumnEdit is RepositoryItemCheckEdit edit) || edit.ReadOnly || !column.OptionsColumn.AllowEdit) return;
            SetFocused(node, true);
            var old = node.GetValue(column);
            object value = !(old is bool b && b);
            var changing = new ChangingEventArgs(old, value);
            edit.RaiseEditValueChanging(this, changing);
            if (changing.Cancel) return;
            // The toggled value is stored without a following CellValueChanged event, which the
            // DevExpress tree list raises after a user edit and which is not declared here.
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
            node.SetValue(column, value);
        }

        /// <summary>A check column with the Custom check-box style shows its checked/unchecked images instead of a box.</summary>
        void PaintCustomCheck(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (!(((TreeListColumn)Grid.Columns[e.ColumnIndex].Tag).ColumnEdit is RepositoryItemCheckEdit edit)
                || edit.CheckBoxOptions.Style != CheckBoxStyle.Custom) return;
            e.PaintBackground(e.CellBounds, true);
            var image = e.Value is true ? edit.ImageOptions.ImageChecked : edit.ImageOptions.ImageUnchecked;
            if (image != null)
                e.Graphics.DrawImage(image, e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2,
                    e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
            e.Handled = true;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : ColumnBase
    {
        /// <summary>
        /// AbsoluteIndex is a public property in DevExpress, while here it is an internal field
        /// kept equal to the column's place in Columns and set to -1 once the column is removed.
        /// </summary>
        internal int AbsoluteIndex = -1;
    }

    public class TreeListColumnCollection : ColumnCollection<TreeListColumn>
    {
        internal TreeListColumnCollection(ColumnHost host) : base(host) { }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            Renumber();
        }

        protected override void RemoveItem(int index)
        {
            this[index].AbsoluteIndex = -1;
            base.RemoveItem(index);
            Renumber();
        }

        void Renumber() { for (int i = 0; i < Count; i++) this[i].AbsoluteIndex = i; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        readonly TreeList tree;
        object[] values;

        internal TreeListNode(TreeList tree, TreeListNode parent, object[] values)
        {
            this.tree = tree;
            ParentNode = parent;
            this.values = values ?? new object[0];
            Nodes = new TreeListNodes(tree, this);
        }

        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; }
        public object Tag { get; set; }

        /// <summary>Values are kept by the column's place in TreeList.Columns.</summary>
        public object GetValue(int columnIndex) => columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
        public object GetValue(TreeListColumn column) => GetValue(column.AbsoluteIndex);
        public string GetDisplayText(TreeListColumn column) => Convert.ToString(GetValue(column)) ?? "";
        public void SetValue(TreeListColumn column, object value) => SetValue(column.AbsoluteIndex, value);

        public void SetValue(int columnIndex, object value)
        {
            if (columnIndex < 0) return;
            if (columnIndex >= values.Length) Array.Resize(ref values, columnIndex + 1);
            values[columnIndex] = value;
            tree.UpdateNode(this);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList tree;
        readonly TreeListNode parent;
        readonly List<TreeListNode> list = new List<TreeListNode>();

        internal TreeListNodes(TreeList tree, TreeListNode parent) { this.tree = tree; this.parent = parent; }

        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];

        public TreeListNode Add(object[] nodeData)
        {
            var node = new TreeListNode(tree, parent, (object[])nodeData?.Clone());
            list.Add(node);
            tree.Rebuild();
            return node;
        }

        internal void Clear() => list.Clear();

        public IEnumerator<TreeListNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
