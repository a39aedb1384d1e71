// Stand-in for the DevExpress WinForms controls (own code, no vendor code): forms, buttons, panels, labels and editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RadioButtonState = System.Windows.Forms.VisualStyles.RadioButtonState;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter }

    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new FormIconOptions(this); Font = DesignFont; }
        public FormIconOptions IconOptions { get; }

        /// <summary>
        /// DevExpress forms take Tahoma 8.25, whose font units (6×13) the designers lay the forms out in. Mono puts a
        /// wider font in its place, which would scale the designed controls but not the sizes that code sets after
        /// InitializeComponent; so forms take the largest size of that font that keeps within 6×13.
        /// </summary>
        static readonly Font DesignFont = UnitsFont(6, 13);

        static Font UnitsFont(float width, float height)
        {
            using (var probe = new ContainerControl { AutoScaleMode = AutoScaleMode.Font })
                for (var size = 8.25f; ; size -= 0.25f)
                {
                    var font = probe.Font = new Font("Tahoma", size);
                    var units = probe.CurrentAutoScaleDimensions;
                    if (units.Width <= width && units.Height <= height || size <= 6) return font;
                }
        }
    }

    public class FormIconOptions
    {
        readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
    }

    public class SimpleButtonImageOptions
    {
        readonly ButtonBase button;
        ImageLocation location;
        internal SimpleButtonImageOptions(ButtonBase button) { this.button = button; }

        public Image Image { get => button.Image; set { button.Image = value; Location = location; } }

        public ImageLocation Location
        {
            get => location;
            set
            {
                location = value;
                button.ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter
                    : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight
                    : value == ImageLocation.TopCenter ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
                button.TextImageRelation = value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay
                    : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage
                    : value == ImageLocation.TopCenter ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class SimpleButton : Button
    {
        BorderStyles buttonStyle;
        DefaultBoolean showFocus;
        string toolTip;
        SuperToolTip superTip;

        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }

        public SimpleButtonImageOptions ImageOptions { get; }

        public BorderStyles ButtonStyle
        {
            get => buttonStyle;
            set
            {
                buttonStyle = value;
                FlatStyle = value == BorderStyles.NoBorder || value == BorderStyles.Simple ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }

        public DefaultBoolean ShowFocusRectangle { get => showFocus; set { showFocus = value; Invalidate(); } }
        protected override bool ShowFocusCues => showFocus != DefaultBoolean.False && base.ShowFocusCues;

        public string ToolTip { get => toolTip; set { toolTip = value; ToolTips.Set(this, value); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; ToolTips.Set(this, value?.Text); } }
    }

    /// <summary>A button that stays pressed: each click flips Checked.</summary>
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!isChecked) return;
            using (var b = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight)))
                e.Graphics.FillRectangle(b, ClientRectangle);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles border;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += () => Appearance.ApplyBackColor(this);
            ResizeRedraw = true;
            UpdatePadding();
        }

        public AppearanceObject Appearance { get; }

        public new BorderStyles BorderStyle { get => border; set { border = value; UpdatePadding(); Invalidate(); } }

        protected int BorderWidth => border == BorderStyles.NoBorder ? 0 : 2;
        protected virtual void UpdatePadding() => Padding = new Padding(BorderWidth);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (border == BorderStyles.Style3D)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Raised);
            else if (border != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
    }

    /// <summary>A panel with its Text drawn as a caption bar above the children.</summary>
    public class GroupControl : PanelControl
    {
        int CaptionHeight => Font.Height + 6;

        protected override void UpdatePadding() =>
            Padding = new Padding(BorderWidth, BorderWidth + CaptionHeight, BorderWidth, BorderWidth);

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdatePadding(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(BorderWidth, BorderWidth, Width - 2 * BorderWidth, CaptionHeight);
            using (var b = new SolidBrush(SystemColors.ControlLight)) e.Graphics.FillRectangle(b, bar);
            TextRenderer.DrawText(e.Graphics, Text, Font, bar, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;
        bool allowHtml;
        string raw = "";

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += ApplyAppearance;
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; }

        /// <summary>With HTML allowed, tags such as &lt;b&gt; are taken out of the shown text.</summary>
        public bool AllowHtmlString { get => allowHtml; set { allowHtml = value; Text = raw; } }

        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        /// <summary>Reads back the shown text (tags taken out when HTML is allowed).</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                raw = value ?? "";
                // DevExpress draws supported tags such as <b> as formatting; this stub drops every
                // tag and shows the remaining text plain, so bold, colour and similar markup are
                // lost.
                base.Text = allowHtml ? Regex.Replace(raw, "<[^>]*>", "") : raw;
                FitHeight();
            }
        }

        void ApplyAppearance()
        {
            Appearance.ApplyBackColor(this);
            if (Appearance.Options.UseTextOptions) TextAlign = Appearance.Alignment;
            FitHeight();
        }

        /// <summary>Vertical auto-size: the width stays, the height follows the wrapped text.</summary>
        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            var flags = Appearance.TextOptions.WordWrap == WordWrap.NoWrap ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak;
            var size = TextRenderer.MeasureText(base.Text, Font, new Size(Width - Padding.Horizontal, int.MaxValue), flags);
            Height = size.Height + Padding.Vertical;
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); FitHeight(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitHeight(); }
    }

    public class TextEdit : TextBox
    {
        readonly int defaultMaxLength;

        public TextEdit()
        {
            defaultMaxLength = MaxLength;
            Properties = new RepositoryItemTextEdit();
            Properties.Changed += () =>
            {
                MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : defaultMaxLength;
                ReadOnly = Properties.ReadOnly;
            };
        }

        public RepositoryItemTextEdit Properties { get; }
        /// <summary>
        /// EditValue here is only the Text string. A number that is assigned reads back as a
        /// string, and null reads back as an empty string. In DevExpress, EditValue keeps the
        /// object that was assigned.
        /// </summary>
        public object EditValue { get => Text; set => Text = Convert.ToString(value) ?? ""; }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>A text box with the editor buttons of Properties.Buttons beside it; a button click raises ButtonClick.</summary>
    public class ButtonEdit : Control
    {
        protected readonly TextBox Box = new TextBox { Dock = DockStyle.Fill };

        public ButtonEdit()
        {
            Properties = CreateProperties();
            Properties.Buttons.Changed += BuildButtons;
            Properties.Changed += () => Box.ReadOnly = Properties.ReadOnly || IsPicker;
            Controls.Add(Box);
            Box.TextChanged += (s, e) => OnTextChanged(e);
            Box.KeyDown += (s, e) =>
            {
                var b = Properties.Buttons.FirstOrDefault(x => x.Shortcut != null && x.Shortcut.Key != Keys.None && x.Shortcut.Key == e.KeyData);
                if (b != null) { e.Handled = true; OnButtonClick(b); }
            };
            Size = new Size(100, Box.PreferredHeight);
        }

        public RepositoryItemButtonEdit Properties { get; }
        protected virtual RepositoryItemButtonEdit CreateProperties() => new RepositoryItemButtonEdit();
        protected virtual bool IsPicker => false;

        public override string Text { get => Box.Text; set => Box.Text = value; }
        /// <summary>
        /// As in TextEdit, EditValue reads back as the box's string, never as the assigned object
        /// or as null, unlike DevExpress.
        /// </summary>
        public object EditValue { get => Text; set => Text = Convert.ToString(value) ?? ""; }

        public event ButtonPressedEventHandler ButtonClick;
        protected virtual void OnButtonClick(EditorButton button) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Box.Focus(); }

        void BuildButtons()
        {
            foreach (var old in Controls.OfType<Button>().ToArray()) { Controls.Remove(old); old.Dispose(); }
            foreach (var b in Properties.Buttons.Where(x => x.Visible))
            {
                var c = new Button
                {
                    Dock = b.IsLeft ? DockStyle.Left : DockStyle.Right,
                    Width = b.Width > 0 ? b.Width : 20,
                    Image = b.ImageOptions?.Image,
                    Enabled = b.Enabled,
                    TabStop = false,
                    Tag = b,
                };
                // The glyph is drawn by hand: a button as low as a text box clips its own text away.
                var glyph = b.Kind == ButtonPredefines.Combo ? "\u25BE" : b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Caption;
                c.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, glyph, c.Font, c.ClientRectangle, c.Enabled ? c.ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                if (!string.IsNullOrEmpty(b.ToolTip)) ToolTips.Set(c, b.ToolTip);
                c.Click += (s, e) => OnButtonClick(b);
                Controls.Add(c);
            }
            Box.BringToFront();
        }
    }

    /// <summary>A read-only text of the checked items; the combo button drops down a checked list of Properties.Items.</summary>
    public class CheckedComboBoxEdit : ButtonEdit
    {
        public CheckedComboBoxEdit()
        {
            Box.ReadOnly = true;
            Properties.Items.Changed += () => Text = string.Join(", ", Properties.Items.Where(i => i.CheckState == CheckState.Checked));
            Box.Click += (s, e) => ShowDropDown();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        protected override RepositoryItemButtonEdit CreateProperties() => new RepositoryItemCheckedComboBoxEdit();
        protected override bool IsPicker => true;

        protected override void OnButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo) ShowDropDown();
            base.OnButtonClick(button);
        }

        void ShowDropDown()
        {
            var list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false };
            foreach (var item in Properties.Items) list.Items.Add(item, item.CheckState);
            list.ItemCheck += (s, e) => ((CheckedListBoxItem)list.Items[e.Index]).CheckState = e.NewValue;
            list.Size = new Size(Width, Math.Min(200, Math.Max(1, list.Items.Count) * list.ItemHeight + 4));
            var drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = list.Size });
            drop.Closed += (s, e) => BeginInvoke(new Action(drop.Dispose));
            drop.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A numeric box whose Value is a decimal: whole numbers when IsFloatValue is off, decimals from the format (F2, N0, ...).</summary>
    public class SpinEdit : NumericUpDown
    {
        const decimal Limit = 999999999999999m;

        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit();
            Properties.Changed += ApplyProperties;
            Minimum = -Limit;
            Maximum = Limit;
        }

        public RepositoryItemSpinEdit Properties { get; }

        public new decimal Value
        {
            get => base.Value;
            set
            {
                value = Fix(value);
                DecimalPlaces = Places(value);
                base.Value = value;
            }
        }

        public object EditValue { get => Value; set => Value = value == null ? 0m : Convert.ToDecimal(value); }

        public void SelectAll() => Select(0, Text.Length);

        decimal Fix(decimal v)
        {
            if (!Properties.IsFloatValue) v = decimal.Round(v);
            return Math.Max(Minimum, Math.Min(Maximum, v));
        }

        int Places(decimal v)
        {
            if (!Properties.IsFloatValue) return 0;
            var fmt = new[] { Properties.DisplayFormat.FormatString, Properties.EditFormat.FormatString, Properties.Mask.EditMask }
                .FirstOrDefault(f => !string.IsNullOrEmpty(f));
            if (fmt != null)
            {
                var m = Regex.Match(fmt, @"^[FfNn](\d*)$");
                if (m.Success) return m.Groups[1].Length > 0 ? Math.Min(28, int.Parse(m.Groups[1].Value)) : 2;
                int dot = fmt.IndexOf('.');
                return dot < 0 ? 0 : fmt.Length - dot - 1;
            }
            return Math.Min(10, (decimal.GetBits(v)[3] >> 16) & 0xFF);
        }

        void ApplyProperties()
        {
            bool limited = Properties.MaxValue != 0;
            Maximum = limited ? Properties.MaxValue : Limit;
            Minimum = limited ? Math.Min(0, Properties.MaxValue) : -Limit;
            var fmt = Properties.Mask.EditMask ?? "";
            ThousandsSeparator = fmt.StartsWith("N") || fmt.StartsWith("n");
            Value = base.Value;
        }
    }

    /// <summary>A check box whose EditValue follows Checked; with CheckStyles.Radio and a RadioGroupIndex it is one of exclusive radios.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.Changed += () =>
            {
                Text = Properties.Caption;
                AutoCheck = !IsRadio;
                Properties.Appearance.ApplyBackColor(this);
                Invalidate();
            };
        }

        public RepositoryItemCheckEdit Properties { get; }
        public object EditValue { get => Checked; set => Checked = value != null && Convert.ToBoolean(value); }

        bool IsRadio => Properties.CheckStyle == CheckStyles.Radio;

        protected override void OnClick(EventArgs e)
        {
            if (IsRadio) Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && IsRadio && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>())
                    if (other != this && other.IsRadio && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                        other.Checked = false;
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsRadio) { base.OnPaint(e); return; }
            OnPaintBackground(e);
            var state = Enabled ? (Checked ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal)
                                : (Checked ? RadioButtonState.CheckedDisabled : RadioButtonState.UncheckedDisabled);
            var glyph = RadioButtonRenderer.GetGlyphSize(e.Graphics, state);
            RadioButtonRenderer.DrawRadioButton(e.Graphics, new Point(0, (Height - glyph.Height) / 2), state);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(glyph.Width + 3, 0, Width - glyph.Width - 3, Height),
                Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }
        public RepositoryItemComboBox Properties { get; }
    }

    /// <summary>A track bar whose Value is kept inside Minimum..Maximum; every change raises EditValueChanged.</summary>
    public class TrackBarControl : TrackBar
    {
        string toolTip;

        public TrackBarControl()
        {
            Properties = new RepositoryItemTrackBar();
            Properties.Changed += () =>
            {
                Maximum = Properties.Maximum;
                TickStyle = Properties.TickStyle;
            };
            Maximum = Properties.Maximum;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, e);
        }

        public RepositoryItemTrackBar Properties { get; }
        public new int Value { get => base.Value; set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public object EditValue { get => Value; set => Value = value == null ? Minimum : Convert.ToInt32(value); }
        public string ToolTip { get => toolTip; set { toolTip = value; ToolTips.Set(this, value); } }

        public event EventHandler EditValueChanged;
    }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }
}
