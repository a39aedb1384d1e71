// Stand-in for the DevExpress WinForms controls (own code, no vendor code): appearance, formats, tooltips, menus, columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum ToolTipAnchor { Default, Object, Cursor }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class DxImageUri
    {
        public string Uri { get; set; }
    }

    public class AppearanceObject
    {
        Color backColor;
        internal event Action Changed;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        /// <summary>Setting a colour switches Options.UseBackColor on, as the designer expects.</summary>
        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Options.UseBackColor = !value.IsEmpty; }
        }

        internal void OnChanged() => Changed?.Invoke();

        internal void ApplyBackColor(Control c)
        {
            if (Options.UseBackColor) c.BackColor = BackColor;
            else c.ResetBackColor();
        }

        internal ContentAlignment Alignment
        {
            get
            {
                int h = TextOptions.HAlignment == HorzAlignment.Center ? 1 : TextOptions.HAlignment == HorzAlignment.Far ? 2 : 0;
                int v = TextOptions.VAlignment == VertAlignment.Center ? 1 : TextOptions.VAlignment == VertAlignment.Bottom ? 2 : 0;
                return (ContentAlignment)(1 << (h + 4 * v));
            }
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class AppearanceOptions
    {
        readonly AppearanceObject owner;
        bool useBackColor, useTextOptions;
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }
        public bool UseBackColor { get => useBackColor; set { useBackColor = value; owner.OnChanged(); } }
        public bool UseTextOptions { get => useTextOptions; set { useTextOptions = value; owner.OnChanged(); } }
    }

    /// <summary>Setting any text option switches Options.UseTextOptions on.</summary>
    public class TextOptions
    {
        readonly AppearanceObject owner;
        HorzAlignment h;
        VertAlignment v;
        WordWrap wrap;
        internal TextOptions(AppearanceObject owner) { this.owner = owner; }
        public HorzAlignment HAlignment { get => h; set { h = value; owner.Options.UseTextOptions = true; } }
        public VertAlignment VAlignment { get => v; set { v = value; owner.Options.UseTextOptions = true; } }
        public WordWrap WordWrap { get => wrap; set { wrap = value; owner.Options.UseTextOptions = true; } }
    }

    public class FormatInfo
    {
        FormatType type;
        string format = "";
        internal event Action Changed;
        public FormatType FormatType { get => type; set { type = value; Changed?.Invoke(); } }
        public string FormatString { get => format; set { format = value ?? ""; Changed?.Invoke(); } }

        internal string Format(object value)
        {
            if (value is IFormattable f && format.Length > 0 && type != FormatType.None)
                return f.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; } = "";
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        /// <summary>
        /// A super tip becomes plain text here, with one line per item and one space of indent for
        /// each three units of LeftIndent, whereas DevExpress draws it as a formatted tooltip.
        /// </summary>
        internal string Text => string.Join(Environment.NewLine,
            Items.Select(i => new string(' ', Math.Max(0, i.LeftIndent) / 3) + i.Text));
    }

    /// <summary>One shared WinForms tooltip for the ToolTip/SuperTip properties of the editors.</summary>
    internal static class ToolTips
    {
        static ToolTip tip;
        /// <summary>
        /// Every editor here shares one WinForms ToolTip, whereas DevExpress shows tooltips through
        /// its ToolTipController.
        /// </summary>
        internal static void Set(Control c, string text) => (tip ??= new ToolTip()).SetToolTip(c, text);
    }

    public class OptionsColumn
    {
        readonly ColumnBase owner;
        bool allowEdit = true;
        internal OptionsColumn(ColumnBase owner) { this.owner = owner; }
        public bool AllowEdit { get => allowEdit; set { allowEdit = value; owner.OnChanged(); } }
    }

    /// <summary>What grid and tree-list columns share: caption, field, width, editor and the visible order.</summary>
    public abstract class ColumnBase
    {
        internal ColumnHost Host;
        internal int PendingIndex = -1;
        string caption = "";
        int width = 75;
        RepositoryItem edit;

        protected ColumnBase()
        {
            OptionsColumn = new OptionsColumn(this);
            AppearanceHeader = new AppearanceObject();
            AppearanceHeader.Changed += OnChanged;
            DisplayFormat = new FormatInfo();
            DisplayFormat.Changed += OnChanged;
        }

        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public string FieldName { get; set; } = "";
        public string Name { get; set; } = "";
        public int Width { get => width; set { width = value; OnChanged(); } }
        public int MinWidth { get; set; } = 20;
        public RepositoryItem ColumnEdit { get => edit; set { edit = value; OnChanged(); } }
        public OptionsColumn OptionsColumn { get; }
        public AppearanceObject AppearanceHeader { get; }
        public FormatInfo DisplayFormat { get; }

        public bool Visible
        {
            get => VisibleIndex >= 0;
            set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; }
        }

        /// <summary>Position among the visible columns; setting it moves the column there, -1 hides it.</summary>
        public int VisibleIndex
        {
            get => Host == null ? (PendingIndex == int.MaxValue ? 0 : PendingIndex) : Host.Order.IndexOf(this);
            set { if (Host == null) PendingIndex = value; else Host.Move(this, value); }
        }

        internal void OnChanged() => Host?.Changed();
    }

    public class ColumnCollection<T> : Collection<T> where T : ColumnBase
    {
        readonly ColumnHost host;
        internal ColumnCollection(ColumnHost host) { this.host = host; }

        public void AddRange(T[] columns) { foreach (var c in columns) Add(c); }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Host = host;
            host.Move(item, item.PendingIndex);
        }

        protected override void RemoveItem(int index)
        {
            var c = this[index];
            base.RemoveItem(index);
            Detach(c);
            host.Changed();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) Detach(c);
            base.ClearItems();
            host.Changed();
        }

        void Detach(T c)
        {
            c.PendingIndex = c.VisibleIndex;
            host.Order.Remove(c);
            c.Host = null;
        }
    }

    /// <summary>Visible column order of a grid view or tree list, and the DataGridView columns built from it.</summary>
    internal sealed class ColumnHost
    {
        internal readonly List<ColumnBase> Order = new List<ColumnBase>();
        readonly Action changed;
        internal ColumnHost(Action changed) { this.changed = changed; }

        internal void Changed() => changed();

        internal void Move(ColumnBase c, int index)
        {
            Order.Remove(c);
            if (index >= 0) Order.Insert(Math.Min(index, Order.Count), c);
            changed();
        }

        internal void BuildColumns(DataGridView grid, bool readOnly)
        {
            grid.Columns.Clear();
            foreach (var c in Order)
            {
                DataGridViewColumn col = c.ColumnEdit is RepositoryItemCheckEdit
                    ? new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                col.Name = c.Name;
                col.HeaderText = c.Caption;
                col.MinimumWidth = Math.Max(2, c.MinWidth);
                col.Width = Math.Max(col.MinimumWidth, c.Width);
                col.ReadOnly = readOnly || !c.OptionsColumn.AllowEdit || c.ColumnEdit?.ReadOnly == true;
                // Header-click sorting is switched off for every column built here, whereas
                // DevExpress columns sort on a header click by default.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.Tag = c;
                if (c.AppearanceHeader.Options.UseTextOptions)
                    col.HeaderCell.Style.Alignment = (DataGridViewContentAlignment)c.AppearanceHeader.Alignment;
                grid.Columns.Add(col);
            }
        }

        internal static DataGridView NewGrid() => new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            AutoGenerateColumns = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            BackgroundColor = SystemColors.Window,
            RowHeadersWidth = 24,
        };

        /// <summary>A public property of the row by name, looked up on its class and then on its interfaces.</summary>
        internal static PropertyInfo Property(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name)) return null;
            var t = row.GetType();
            return new[] { t }.Concat(t.GetInterfaces())
                .SelectMany(x => x.GetProperties())
                .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }

        internal static IList AsList(object source) => source switch
        {
            IList l => l,
            IListSource s => s.GetList(),
            IEnumerable e => e.Cast<object>().ToList(),
            _ => new object[0],
        };

        internal static string SplitWords(string name) => Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " ");
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public event EventHandler Click;

        internal virtual ToolStripItem CreateItem()
        {
            var item = new ToolStripMenuItem(Caption);
            item.Click += (s, e) => Click?.Invoke(this, e);
            return item;
        }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem(string caption) : base(caption, null) { }
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();

        internal override ToolStripItem CreateItem()
        {
            var item = (ToolStripMenuItem)base.CreateItem();
            foreach (var i in Items) item.DropDownItems.Add(i.CreateItem());
            return item;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() : base("") { }

        internal void Show(Control control, Point location)
        {
            if (Items.Count == 0) return;
            var menu = new ContextMenuStrip();
            foreach (var i in Items) menu.Items.Add(i.CreateItem());
            menu.Closed += (s, e) => control.BeginInvoke(new Action(menu.Dispose));
            menu.Show(control, location);
        }
    }
}
