/*
 * Modal DevExpress dialogs ask for one number or show a message. Each static Execute creates a new
 * form, fills in the caption and description, prepares the spin editor, shows the form modally
 * over HostApplication.MainForm and disposes it on return. The edited value is returned only after
 * OK; otherwise the caller's starting value comes back. In the numeric dialog, Enter and Escape in
 * the editor close it as OK or Cancel. Both forms clear the window's system-menu style.
 */
using DevExpress.XtraEditors;
using BravaZa.GeoCAD.Models;
using System.Drawing;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Utils
{    
    public class InputBoxNumeric : XtraForm
    {
        private PanelControl panelControl1;
        private SimpleButton btCancel;
        private LabelControl lbDesc;
        private SpinEdit seValue;
        private SimpleButton btOk;

        /// <summary>
        /// The constructor has no public access, so callers get the dialog only through the static
        /// Execute overloads.
        /// </summary>
        InputBoxNumeric() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Example: precision 2 gives "F2", so 3.14159 is displayed, edited and masked as 3.14.
        /// </summary>
        void setPrecision(int precision)
        {
            string ds = string.Format("F{0}", precision);
            seValue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            seValue.Properties.DisplayFormat.FormatString = ds;
            seValue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            seValue.Properties.EditFormat.FormatString = ds;
            seValue.Properties.EditMask = ds;
        }

        /// <summary>
        /// The cast to decimal throws OverflowException for NaN, infinity or values beyond the
        /// decimal range.
        /// </summary>
        public static double Execute(string caption, string desc, double @default, int precision)
        {
            using (var form = new InputBoxNumeric())
            {
                form.Text = caption;
                form.lbDesc.Text = desc;
                form.setPrecision(precision);
                form.seValue.Value = (decimal)@default;
                if (form.ShowDialog(HostApplication.MainForm) == DialogResult.OK)
                    return (double)form.seValue.Value;
            }
            return @default;
        }

        /// <summary>
        /// The bool tells OK from cancel, so the caller can react even when the value was left
        /// unchanged; after cancel, out equals init.
        /// </summary>
        public static bool Execute(string caption, string desc, double init, int precision, out double @out)
        {
            using (InputBoxNumeric form = new InputBoxNumeric())
            {
                form.Text = caption;
                form.lbDesc.Text = desc;
                form.setPrecision(precision);
                form.seValue.Value = (decimal)init;
                if (form.ShowDialog(HostApplication.MainForm) == DialogResult.OK)
                {
                    decimal dValue = form.seValue.Value;
                    @out = (double)dValue;
                    return true;
                }
            }
            @out = init;
            return false;
        }

        /// <summary>
        /// Same flow as the double overload, but the decimal result is narrowed back to float.
        /// </summary>
        public static float Execute(string caption, string desc, float @default, int precision)
        {
            using (var form = new InputBoxNumeric())
            {
                form.Text = caption;
                form.lbDesc.Text = desc;
                form.setPrecision(precision);
                form.seValue.Value = (decimal)@default;
                if (form.ShowDialog(HostApplication.MainForm) == DialogResult.OK)
                    return (float)form.seValue.Value;
            }
            return @default;
        }

        /// <summary>
        /// No precision is set here; IsFloatValue false makes the editor work in whole numbers.
        /// SelectAll lets the first keystroke replace the start value.
        /// </summary>
        public static int Execute(string caption, string desc, int @default)
        {
            using (var form = new InputBoxNumeric())
            {
                form.Text = caption;
                form.lbDesc.Text = desc;
                form.seValue.Properties.IsFloatValue = false;
                form.seValue.Value = (decimal)@default;
                form.seValue.SelectAll();
                if (form.ShowDialog(HostApplication.MainForm) == DialogResult.OK)
                    return (int)form.seValue.Value;
            }
            return @default;
        }

        protected sealed override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // no system menu
                createParams.Style = createParams.Style & ~0x80000;
                return createParams;
            }
        }

        /// <summary>
        /// Designer layout: the panel holds the label and the spin editor. OK and Cancel carry
        /// DialogResult values, so clicking them ends ShowDialog with that result.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputBoxNumeric));
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            seValue = new DevExpress.XtraEditors.SpinEdit();
            lbDesc = new DevExpress.XtraEditors.LabelControl();
            btCancel = new DevExpress.XtraEditors.SimpleButton();
            btOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)seValue.Properties).BeginInit();
            base.SuspendLayout();
            panelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelControl1.Controls.Add(seValue);
            panelControl1.Controls.Add(lbDesc);
            panelControl1.Location = new Point(12, 12);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(288, 85);
            panelControl1.TabIndex = 0;
            seValue.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            seValue.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seValue.Location = new Point(5, 60);
            seValue.Name = "seValue";
            seValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            seValue.Size = new Size(278, 20);
            seValue.TabIndex = 1;
            seValue.KeyDown += seValue_KeyDown;
            seValue.KeyPress += seValue_KeyPress;
            lbDesc.AllowHtmlString = true;
            lbDesc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbDesc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lbDesc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lbDesc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lbDesc.Location = new Point(5, 5);
            lbDesc.Name = "lbDesc";
            lbDesc.Size = new Size(278, 49);
            lbDesc.TabIndex = 0;
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Image = (Image)resources.GetObject("btCancel.Image");
            btCancel.Location = new Point(225, 103);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 23);
            btCancel.TabIndex = 1;
            btCancel.Text = "Vazgeç";
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.OK;
            btOk.Image = (Image)resources.GetObject("btOk.Image");
            btOk.Location = new Point(144, 103);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 2;
            btOk.Text = "Tamam";
            base.ClientSize = new Size(312, 138);
            base.Controls.Add(btOk);
            base.Controls.Add(btCancel);
            base.Controls.Add(panelControl1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "InputBoxNumeric";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)seValue.Properties).EndInit();
            base.ResumeLayout(false);
        }

        private void seValue_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void seValue_KeyDown(object sender, KeyEventArgs e)
        {
            // SuppressKeyPress keeps Enter from reaching the editor. Setting DialogResult before
            // Close makes ShowDialog return OK, as a click on btOk would.
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape mirrors Enter but returns Cancel, so Execute falls back to the start
                // value.
                e.SuppressKeyPress = true;
                e.Handled = true;
                base.DialogResult = DialogResult.Cancel;
                base.Close();
            }
        }
    }

    /// <summary>
    /// A modal message box: text and caption are set per call, and no value is edited.
    /// </summary>
    public class MessageInfoBox : XtraForm
    {
        private PanelControl panelControl1;
        private SimpleButton btCancel;
        private LabelControl lbDesc;
        private SimpleButton btCreateLicense;
        private SimpleButton btOk;

        private MessageInfoBox()
        {
            InitializeComponent();
        }

        public static int Execute(string caption, string desc, int @default)
        {
            using (var form = new MessageInfoBox())
            {
                form.Text = caption;
                form.lbDesc.Text = desc;
                // The result of ShowDialog is not read, so Execute returns @default whichever
                // button closes the form.
                form.ShowDialog(HostApplication.MainForm);
            }
            return @default;
        }

        protected sealed override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // no system menu
                createParams.Style = createParams.Style & ~0x80000;
                return createParams;
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageInfoBox));
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            btCreateLicense = new DevExpress.XtraEditors.SimpleButton();
            lbDesc = new DevExpress.XtraEditors.LabelControl();
            btCancel = new DevExpress.XtraEditors.SimpleButton();
            btOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            base.SuspendLayout();
            panelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelControl1.Controls.Add(btCreateLicense);
            panelControl1.Controls.Add(lbDesc);
            panelControl1.Location = new Point(12, 6);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(288, 71);
            panelControl1.TabIndex = 0;
            btCreateLicense.ImageOptions.Image = (Image)resources.GetObject("btCreateLicense.ImageOptions.Image");
            btCreateLicense.Location = new Point(5, 5);
            btCreateLicense.Name = "btCreateLicense";
            btCreateLicense.Size = new Size(40, 61);
            btCreateLicense.TabIndex = 9;
            lbDesc.AllowHtmlString = true;
            lbDesc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbDesc.Appearance.Options.UseTextOptions = true;
            lbDesc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lbDesc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lbDesc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lbDesc.Location = new Point(51, 5);
            lbDesc.Name = "lbDesc";
            lbDesc.Size = new Size(232, 61);
            lbDesc.TabIndex = 0;
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.ImageOptions.Image = (Image)resources.GetObject("btCancel.ImageOptions.Image");
            btCancel.Location = new Point(225, 83);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 23);
            btCancel.TabIndex = 1;
            btCancel.Text = "Vazgeç";
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.OK;
            btOk.ImageOptions.Image = (Image)resources.GetObject("btOk.ImageOptions.Image");
            btOk.Location = new Point(144, 83);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 2;
            btOk.Text = "Tamam";
            base.ClientSize = new Size(312, 118);
            base.Controls.Add(btOk);
            base.Controls.Add(btCancel);
            base.Controls.Add(panelControl1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.ShowIcon = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MessageInfoBox";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            Text = "GeoCAD Mesaj ";
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void seValue_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void seValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Return closes the form with OK, the same way as in the numeric dialog.
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            else if (e.KeyCode == Keys.Cancel)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                base.DialogResult = DialogResult.Cancel;
                base.Close();
            }
        }
    }
}
