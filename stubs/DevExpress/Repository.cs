// Stand-in for the DevExpress WinForms controls (own code, no vendor code): editor settings (Properties) and editor buttons.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Style3D }
    /// <summary>
    /// ButtonPredefines here has only three kinds; the DevExpress enum offers many more, such as
    /// Close, OK, Plus, Minus and the spin and drop-down glyphs.
    /// </summary>
    public enum ButtonPredefines { Glyph, Ellipsis, Combo }
    public enum CheckStyles { Standard, Radio }
    public enum CheckBoxStyle { Default, Custom }
    public enum StyleIndeterminate { Inactive, Checked, Unchecked }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// This constructor drops the four appearance arguments and the tooltip anchor, and turns a
        /// super tip into plain ToolTip text when no tooltip is given, whereas the DevExpress
        /// button keeps its appearances and a separate SuperTip.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance,
            AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind;
            Caption = caption;
            Width = width;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
            ImageOptions = imageOptions;
            Shortcut = shortcut;
            ToolTip = string.IsNullOrEmpty(toolTip) ? superTip?.Text : toolTip;
            Tag = tag;
        }

        /// <summary>
        /// Every property here is read-only after construction, unlike the DevExpress button, whose
        /// Kind, Caption, Width, Enabled, Visible and similar properties can be set later.
        /// </summary>
        public ButtonPredefines Kind { get; }
        public string Caption { get; } = "";
        public int Width { get; } = -1;
        public bool Enabled { get; } = true;
        public bool Visible { get; } = true;
        public bool IsLeft { get; }
        public EditorButtonImageOptions ImageOptions { get; }
        public KeyShortcut Shortcut { get; }
        public string ToolTip { get; }
        public object Tag { get; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event Action Changed;
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) base.InsertItem(Count, b); Changed?.Invoke(); }
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class CheckedListBoxItem
    {
        CheckState state;
        internal event Action Changed;
        public CheckedListBoxItem(object value) { Value = value; }
        public object Value { get; }
        public CheckState CheckState { get => state; set { state = value; Changed?.Invoke(); } }
        public override string ToString() => Convert.ToString(Value) ?? "";
    }

    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        internal event Action Changed;
        public void AddRange(object[] items) { foreach (var o in items) Add(o as CheckedListBoxItem ?? new CheckedListBoxItem(o)); }

        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            base.InsertItem(index, item);
            item.Changed += () => Changed?.Invoke();
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings; a change reaches the owning editor at once, or at EndInit when made between BeginInit and EndInit.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        int initCount;
        bool readOnly;
        internal event Action Changed;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += OnChanged;
        }

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public AppearanceObject Appearance { get; }

        internal void OnChanged() { if (initCount == 0) Changed?.Invoke(); }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) OnChanged(); }
    }

    public class MaskProperties
    {
        readonly RepositoryItem owner;
        string mask = "";
        internal MaskProperties(RepositoryItem owner) { this.owner = owner; }
        public string EditMask { get => mask; set { mask = value ?? ""; owner.OnChanged(); } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties(this);
            DisplayFormat = new FormatInfo();
            DisplayFormat.Changed += OnChanged;
            EditFormat = new FormatInfo();
            EditFormat.Changed += OnChanged;
        }

        public int MaxLength { get => maxLength; set { maxLength = value; OnChanged(); } }
        public MaskProperties Mask { get; }
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public FormatInfo DisplayFormat { get; }
        public FormatInfo EditFormat { get; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Changed += OnChanged; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        bool isFloat = true;
        decimal maxValue;
        public bool IsFloatValue { get => isFloat; set { isFloat = value; OnChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnChanged(); } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        readonly ComboBox owner;
        /// <summary>
        /// These combo settings exist here only for a WinForms ComboBox and hand out that control's
        /// item list, whereas the DevExpress RepositoryItemComboBox has a public parameterless
        /// constructor and its own ComboBoxItemCollection.
        /// </summary>
        internal RepositoryItemComboBox(ComboBox owner) { this.owner = owner; }
        public ComboBox.ObjectCollection Items => owner.Items;
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
    }

    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
    }

    public class CheckEditImageOptions
    {
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        CheckStyles style;
        int group = -1;

        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public CheckStyles CheckStyle { get => style; set { style = value; OnChanged(); } }
        public int RadioGroupIndex { get => group; set { group = value; OnChanged(); } }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
        public StyleIndeterminate NullStyle { get; set; }

        public event ChangingEventHandler EditValueChanging;
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        int maximum = 10;
        TickStyle tickStyle = TickStyle.BottomRight;

        public RepositoryItemTrackBar() { LabelAppearance = new AppearanceObject(); }

        public int Maximum { get => maximum; set { maximum = value; OnChanged(); } }
        public TickStyle TickStyle { get => tickStyle; set { tickStyle = value; OnChanged(); } }
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject LabelAppearance { get; }
    }
}
