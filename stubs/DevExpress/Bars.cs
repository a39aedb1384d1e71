// Stand-in for the DevExpress WinForms controls (own code, no vendor code): bar items, ribbon and dock panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A toolbar.</summary>
    public class Bar : ToolStrip { }

    /// <summary>A popup menu that a drop-down button opens.</summary>
    public class PopupControl : ContextMenuStrip { }

    /// <summary>Hands out item ids and knows the items, so their shortcuts can be found.</summary>
    public class BarManager : Component
    {
        int nextId;
        internal readonly List<BarItem> Items = new List<BarItem>();

        public int GetNewItemId() => nextId++;

        internal void Add(BarItem item)
        {
            Items.Add(item);
            nextId = Math.Max(nextId, item.Id + 1);
        }

        internal bool ProcessShortcut(Keys keys)
        {
            var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key != Keys.None
                && i.ItemShortcut.Key == keys && i.Enabled && i.Shown);
            item?.PerformClick();
            return item != null;
        }
    }

    /// <summary>
    /// A command item. Each link of the item in a ribbon group or sub-menu gets its own ToolStripItem; the item
    /// keeps them in step with its caption, images, state and visibility, and their clicks raise ItemClick.
    /// </summary>
    public class BarItem : Component
    {
        string caption = "";
        bool enabled = true;
        Image glyph, largeGlyph;
        BarShortcut shortcut;
        BarItemVisibility visibility;
        RibbonItemStyles ribbonStyle;
        BarManager manager;
        internal readonly List<ToolStripItem> Visuals = new List<ToolStripItem>();

        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// ImageIndex, LargeImageIndex and ImageUri are only stored in this stub and never shown,
        /// whereas DevExpress picks the item's image from them.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public DxImageUri ImageUri { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; SyncAll(); } }
        public bool Enabled { get => enabled; set { enabled = value; SyncAll(); } }
        public Image Glyph { get => glyph; set { glyph = value; SyncAll(); } }
        public Image LargeGlyph { get => largeGlyph; set { largeGlyph = value; SyncAll(); } }
        public BarShortcut ItemShortcut { get => shortcut; set { shortcut = value; SyncAll(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; SyncAll(); } }
        public RibbonItemStyles RibbonStyle { get => ribbonStyle; set { ribbonStyle = value; SyncAll(); } }

        public BarManager Manager
        {
            get => manager;
            set
            {
                manager?.Items.Remove(this);
                manager = value;
                manager?.Add(this);
            }
        }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => OnClick();

        internal bool Shown => visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;

        internal virtual void OnClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));

        internal ToolStripItem CreateVisual(bool inMenu)
        {
            var v = NewVisual(inMenu);
            v.Click += (s, e) => OnClick();
            Visuals.Add(v);
            Sync(v);
            return v;
        }

        internal virtual ToolStripItem NewVisual(bool inMenu) => inMenu ? new ToolStripMenuItem() : new ToolStripButton();

        void SyncAll() { foreach (var v in Visuals) Sync(v); }

        internal virtual void Sync(ToolStripItem v)
        {
            bool large = ribbonStyle.HasFlag(RibbonItemStyles.Large) || (ribbonStyle == RibbonItemStyles.Default && largeGlyph != null);
            bool inMenu = v is ToolStripMenuItem;
            v.Text = caption;
            v.Enabled = enabled;
            v.Available = Shown;
            v.Image = inMenu || !large ? glyph ?? largeGlyph : largeGlyph ?? glyph;
            v.DisplayStyle = ribbonStyle == RibbonItemStyles.SmallWithoutText && v.Image != null
                ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (!inMenu)
            {
                v.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                v.ImageScaling = large ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            }
            var keys = shortcut?.ToString();
            v.ToolTipText = string.IsNullOrEmpty(keys) ? caption : $"{caption} ({keys})";
            if (v is ToolStripMenuItem m && shortcut != null) m.ShortcutKeyDisplayString = keys;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var v in Visuals.ToArray())
                {
                    v.Owner?.Items.Remove(v);
                    v.Dispose();
                }
                Visuals.Clear();
                Manager = null;
            }
            base.Dispose(disposing);
        }
    }

    public class BarButtonItem : BarItem
    {
        bool down;

        public bool Down { get => down; set { down = value; foreach (var v in Visuals) SetDown(v); } }
        public PopupControl DropDownControl { get; set; }

        internal override void OnClick()
        {
            var v = Visuals.FirstOrDefault(x => x.Selected) ?? Visuals.FirstOrDefault();
            if (DropDownControl != null && v?.Owner != null)
                DropDownControl.Show(v.Owner, new Point(v.Bounds.Left, v.Bounds.Bottom));
            base.OnClick();
        }

        internal override void Sync(ToolStripItem v)
        {
            base.Sync(v);
            SetDown(v);
        }

        void SetDown(ToolStripItem v)
        {
            if (v is ToolStripButton b) b.Checked = down;
            else if (v is ToolStripMenuItem m) m.Checked = down;
        }
    }

    /// <summary>A sub-menu: a drop-down button in a group, a menu item with children inside another sub-menu.</summary>
    public class BarSubItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        internal override ToolStripItem NewVisual(bool inMenu)
        {
            ToolStripDropDownItem v = inMenu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
            ItemLinks.AddHost(v.DropDownItems, true);
            return v;
        }
    }

    /// <summary>One place of an item in a group or sub-menu; BeginGroup puts a separator before it.</summary>
    public class BarItemLink
    {
        readonly BarItem item;
        readonly List<(ToolStripItemCollection host, ToolStripItem visual, ToolStripSeparator sep)> places =
            new List<(ToolStripItemCollection, ToolStripItem, ToolStripSeparator)>();
        bool beginGroup;

        internal BarItemLink(BarItem item) { this.item = item; }

        public bool BeginGroup
        {
            get => beginGroup;
            set
            {
                beginGroup = value;
                for (int i = 0; i < places.Count; i++)
                {
                    var (host, visual, sep) = places[i];
                    if (value && sep == null)
                    {
                        sep = new ToolStripSeparator();
                        host.Insert(host.IndexOf(visual), sep);
                    }
                    else if (!value && sep != null)
                    {
                        host.Remove(sep);
                        sep.Dispose();
                        sep = null;
                    }
                    places[i] = (host, visual, sep);
                }
            }
        }

        internal void Attach(ToolStripItemCollection host, bool inMenu)
        {
            var visual = item.CreateVisual(inMenu);
            host.Add(visual);
            places.Add((host, visual, null));
            if (beginGroup) BeginGroup = true;
        }
    }

    public class BarItemLinkCollection
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        readonly List<(ToolStripItemCollection host, bool inMenu)> hosts = new List<(ToolStripItemCollection, bool)>();

        internal BarItemLinkCollection() { }

        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            links.Add(link);
            foreach (var (host, inMenu) in hosts) link.Attach(host, inMenu);
            return link;
        }

        internal void AddHost(ToolStripItemCollection host, bool inMenu)
        {
            hosts.Add((host, inMenu));
            foreach (var link in links) link.Attach(host, inMenu);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4 }

    public class RibbonCollection<T> : IEnumerable<T> where T : Control
    {
        readonly List<T> list = new List<T>();
        readonly Control.ControlCollection target;
        internal RibbonCollection(Control.ControlCollection target) { this.target = target; }

        public int Count => list.Count;
        public T this[int index] => list[index];

        public void Add(T item)
        {
            list.Add(item);
            target.Add(item);
        }

        public IEnumerator<T> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>A tab per page, a captioned box per group, a tool strip of the group's item links inside each box.</summary>
    public class RibbonControl : TabControl
    {
        Form hooked;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 112;
            Manager = new BarManager();
            Pages = new RibbonCollection<RibbonPage>(Controls);
        }

        public BarManager Manager { get; }
        public RibbonCollection<RibbonPage> Pages { get; }

        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); HookForm(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); HookForm(); }

        /// <summary>Item shortcuts work anywhere on the form that holds the ribbon.</summary>
        void HookForm()
        {
            var form = FindForm();
            if (form == hooked) return;
            if (hooked != null) hooked.KeyDown -= FormKeyDown;
            hooked = form;
            if (form == null) return;
            form.KeyPreview = true;
            form.KeyDown += FormKeyDown;
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (Manager.ProcessShortcut(e.KeyData)) e.Handled = e.SuppressKeyPress = true;
        }
    }

    public class RibbonPage : TabPage
    {
        public RibbonPage(string text) : base(text)
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            Controls.Add(flow);
            Groups = new RibbonCollection<RibbonPageGroup>(flow.Controls);
        }

        public RibbonCollection<RibbonPageGroup> Groups { get; }
    }

    public class RibbonPageGroup : GroupBox
    {
        public RibbonPageGroup(string text)
        {
            Text = text;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true, CanOverflow = false, Location = new Point(3, 16) };
            Controls.Add(strip);
            ItemLinks.AddHost(strip.Items, false);
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        /// <summary>
        /// Stored but never read here, so no caption button is drawn, unlike a DevExpress ribbon
        /// group, which shows one in its caption when this is true.
        /// </summary>
        public bool ShowCaptionButton { get; set; } = true;
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    /// <summary>Makes dock panels: docked to a side of Form, or floating in a small tool window.</summary>
    public class DockManager : Component
    {
        readonly List<DockPanel> panels = new List<DockPanel>();

        public DockManager() { }
        public DockManager(ContainerControl form) { Form = form; }

        public ContainerControl Form { get; set; }
        public IReadOnlyList<DockPanel> Panels => panels;

        public DockPanel AddPanel(DockingStyle dock)
        {
            if (dock == DockingStyle.Float) return AddPanel(Point.Empty);
            var panel = NewPanel();
            panel.Dock = dock == DockingStyle.Top ? DockStyle.Top : dock == DockingStyle.Bottom ? DockStyle.Bottom
                : dock == DockingStyle.Left ? DockStyle.Left : dock == DockingStyle.Right ? DockStyle.Right : DockStyle.Fill;
            (Form ?? throw new InvalidOperationException("DockManager.Form is not set.")).Controls.Add(panel);
            return panel;
        }

        public DockPanel AddPanel(Point floatLocation)
        {
            var panel = NewPanel();
            var window = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = floatLocation,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Text = panel.Text,
            };
            panel.TextChanged += (s, e) => window.Text = panel.Text;
            window.Controls.Add(panel);
            var owner = Form?.FindForm();
            if (owner == null) window.Show();
            else
            {
                window.Owner = owner;
                if (owner.Visible) window.Show();
                else owner.Shown += (s, e) => window.Show();
            }
            return panel;
        }

        DockPanel NewPanel()
        {
            var panel = new DockPanel { Size = new Size(200, 200) };
            panel.Name = panel.Text = "dockPanel" + (panels.Count + 1);
            panels.Add(panel);
            return panel;
        }
    }

    /// <summary>
    /// An empty GroupControl in this stub: no auto-hide, tabbing or dragging to another dock side,
    /// which a DevExpress dock panel offers.
    /// </summary>
    public class DockPanel : DevExpress.XtraEditors.GroupControl { }
}
