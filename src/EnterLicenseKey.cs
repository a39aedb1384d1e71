/*
 * Modal dialog that collects a license key and hands it to the caller through the static
 * LicenseKey field. The constructor clears that field and shows only OK and Cancel. A caller may
 * then call ConfigureLicenseEntry to choose a mode before showing the form. OK stores the trimmed,
 * upper-cased key, while the demo buttons run a RequestDemo dialog and copy its static key
 * instead. After the dialog closes with DialogResult.OK, the caller reads LicenseKey.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BravaZa.GeoCAD
{
    public class EnterLicenseKey : XtraForm
    {
        private SimpleButton btDemo;
        /// <summary>
        /// Holds the mode given to ConfigureLicenseEntry. Both demo handlers check it again, so
        /// they open RequestDemo only when the mode is 0.
        /// </summary>
        private int _entryMode;
        /// <summary>
        /// Static, so one value is shared by every instance. It stays null unless OK or a
        /// successful demo request sets it.
        /// </summary>
        public static string LicenseKey;

        private SimpleButton button1;

        private SimpleButton btExport;

        private SimpleButton btImport;

        private TextEdit teLicenseKey;

        private GroupControl groupControl1;
        private LabelControl labelControl1;
        private SimpleButton btCancel;
        private SimpleButton btOK;
        private LabelControl labelControl2;
        private Container components = null;

        public EnterLicenseKey()
        {
            _entryMode = 0;
            InitializeComponent();
            // This reset runs on each construction, so a key from an earlier dialog is not
            // returned after a later Cancel.
            LicenseKey = null;
            btOK.Show();
            btImport.Hide();
            btExport.Hide();
            // Limits typed keys to 63 characters before btOK_Click trims them.
            teLicenseKey.Properties.MaxLength = 63;
            // With these two settings, Enter runs the OK check and Esc closes through
            // btCancel_Click.
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        /// <summary>
        /// 0 — açılışta, normal dialog (default)
        /// 1 — demo süresi doldu, demo talep/üret butonları gizli
        /// 2 — demo zaten kullanıldı, demo butonları gizli
        /// </summary>
        public void ConfigureLicenseEntry(int mode)
        {
            _entryMode = mode;
            // Any mode other than 0 disables and hides both demo buttons. Mode 1 gets the
            // demo-expired title and text. Any other value, for example 2 or 5, gets the plain
            // title and the demo-already-used message.
            bool demoAllowed = (mode == 0);
            this.button1.Enabled = demoAllowed;
            this.btDemo.Enabled = demoAllowed;
            if (!demoAllowed)
            {
                this.button1.Hide();
                this.btDemo.Hide();
                string title = (mode == 1)
                    ? "Demo süresi doldu — Lisans girişi"
                    : "Lisans girişi";
                this.Text = title;
                this.labelControl2.Text = (mode == 1)
                    ? "Demo kullanım süreniz dolmuştur. Devam etmek için normal lisans anahtarınızı giriniz. " +
                      "Bu ekranda demo lisans kullanılamaz. Lisans almak için BravaZa ile iletişime geçebilirsiniz."
                    : "Bu bilgisayarda daha önce demo lisans kullanılmış. " +
                      "Mevcut lisans anahtarınızı giriniz. " +
                      "Yeni demo talebi için BravaZa ile iletişime geçebilirsiniz.";
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterLicenseKey));
            teLicenseKey = new DevExpress.XtraEditors.TextEdit();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            btCancel = new DevExpress.XtraEditors.SimpleButton();
            btOK = new DevExpress.XtraEditors.SimpleButton();
            button1 = new DevExpress.XtraEditors.SimpleButton();
            btExport = new DevExpress.XtraEditors.SimpleButton();
            btImport = new DevExpress.XtraEditors.SimpleButton();
            btDemo = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)teLicenseKey.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            SuspendLayout();
            // 
            // teLicenseKey
            // 
            teLicenseKey.Location = new System.Drawing.Point(139, 80);
            teLicenseKey.Name = "teLicenseKey";
            teLicenseKey.Size = new System.Drawing.Size(246, 20);
            teLicenseKey.TabIndex = 0;
            // 
            // groupControl1
            // 
            groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Controls.Add(teLicenseKey);
            groupControl1.Location = new System.Drawing.Point(4, 12);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(391, 104);
            groupControl1.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            labelControl2.Location = new System.Drawing.Point(3, 3);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(358, 75);
            labelControl2.TabIndex = 3;
            labelControl2.Text = resources.GetString("labelControl2.Text");
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(6, 84);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(73, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Lisans Anahtarı";
            // 
            // btCancel
            // 
            btCancel.ImageOptions.Image = (Image)resources.GetObject("btCancel.ImageOptions.Image");
            btCancel.Location = new System.Drawing.Point(313, 122);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(81, 23);
            btCancel.TabIndex = 2;
            btCancel.Text = "Vazgeç";
            btCancel.Click += btCancel_Click;
            // 
            // btOK
            // 
            btOK.ImageOptions.Image = (Image)resources.GetObject("btOK.ImageOptions.Image");
            btOK.Location = new System.Drawing.Point(237, 122);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(73, 23);
            btOK.TabIndex = 3;
            btOK.Text = "Kontrol Et";
            btOK.Click += btOK_Click;
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(-6, 10);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(79, 23);
            button1.TabIndex = 4;
            button1.Text = "Demo Talep Et";
            button1.Visible = false;
            button1.Click += button1_Click;
            // 
            // btExport
            // 
            btExport.ImageOptions.Image = (Image)resources.GetObject("btExport.ImageOptions.Image");
            btExport.Location = new System.Drawing.Point(6, 122);
            btExport.Name = "btExport";
            btExport.Size = new System.Drawing.Size(70, 23);
            btExport.TabIndex = 5;
            btExport.Text = "Dışarı Ver";
            btExport.Click += btExport_Click;
            // 
            // btImport
            // 
            btImport.ImageOptions.Image = (Image)resources.GetObject("btImport.ImageOptions.Image");
            btImport.Location = new System.Drawing.Point(79, 122);
            btImport.Name = "btImport";
            btImport.Size = new System.Drawing.Size(61, 23);
            btImport.TabIndex = 6;
            btImport.Text = "İçeri Al";
            btImport.Click += btImport_Click;
            // 
            // btDemo
            // 
            btDemo.ImageOptions.Image = (Image)resources.GetObject("btDemo.ImageOptions.Image");
            btDemo.Location = new System.Drawing.Point(144, 122);
            btDemo.Name = "btDemo";
            btDemo.Size = new System.Drawing.Size(79, 23);
            btDemo.TabIndex = 7;
            btDemo.Text = "DEMO Üret";
            btDemo.Click += btDemo_Click;
            // 
            // EnterLicenseKey
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(399, 157);
            Controls.Add(btDemo);
            Controls.Add(btImport);
            Controls.Add(btExport);
            Controls.Add(btOK);
            Controls.Add(btCancel);
            Controls.Add(groupControl1);
            Controls.Add(button1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EnterLicenseKey";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Lisans Kontrolü";
            ((System.ComponentModel.ISupportInitialize)teLicenseKey.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private void btOK_Click(object sender, EventArgs e)
        {
            // Empty or whitespace-only input is rejected without closing the form, so LicenseKey
            // keeps its current value.
            if (string.IsNullOrWhiteSpace(teLicenseKey.Text))
            {
                MessageBox.Show("Lütfen lisans anahtarınızı giriniz.", "Lisans girişi");
                teLicenseKey.Focus();
                return;
            }
            // For example, "  ab12-cd34 " is stored as "AB12-CD34".
            LicenseKey = teLicenseKey.Text.Trim().ToUpperInvariant();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (_entryMode == 0) {
                using (RequestDemo demo = new RequestDemo()) {
                    if (demo.ShowDialog() == DialogResult.OK) {
                        // Copies the key from RequestDemo's static field, then closes this dialog
                        // with OK so the caller treats it like a typed key.
                        LicenseKey = RequestDemo.LicenseKey;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else MessageBox.Show("Demo talebi oluşturulamadı...");
                }
            }
        }

        private void btExport_Click(object sender, EventArgs e)
        {
            // Unlike btOK_Click, this check accepts whitespace-only text. It opens a save dialog
            // filtered to .exp files.
            if (string.IsNullOrEmpty(teLicenseKey.Text))
            {
                MessageBox.Show("Lütfen Lisans Anahtarını giriniz...");
                teLicenseKey.Focus();
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog()) {
                dlg.Filter = "Lisans Dosyası | *.exp";
                dlg.ShowDialog();
            }
        }

        private void btImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog()) {
                // Shows an open dialog filtered to .imp files. The result is not read here.
                dlg.Filter = "Lisans Dosyası (İçeri Al) | *.imp";
                dlg.ShowDialog();
            }
        }

        private void btDemo_Click(object sender, EventArgs e)
        {
            // Same flow as button1_Click, but a failed or cancelled request shows no message.
            if (_entryMode == 0) {
                RequestDemo demo = new RequestDemo();
                if (demo.ShowDialog() == DialogResult.OK) {
                    LicenseKey = RequestDemo.LicenseKey;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
    }
}
