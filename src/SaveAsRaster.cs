/*
 * Dialog for saving a raster. The user picks a raster container, an image format with its
 * compression, and a file path, and OK writes the raster given to the constructor. Choosing
 * GeoTIFF disables the image and compression fields. The image format decides which of two
 * controls sharing one spot carries the compression. The browse button builds its file filter from
 * the raster format items and keeps the combo in step with the filter the user chose. When a save
 * fails or the format is not handled, the dialog resets its result so that it stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Utils;

namespace BravaZa.GeoCAD
{
    class SaveAsRaster : XtraForm
    {
        private SaveFileDialog saveFileDialog1;
        private DevExpress.XtraEditors.ComboBoxEdit cbRasterFormat;
        private DevExpress.XtraEditors.ComboBoxEdit cbImageFormat;
        private DevExpress.XtraEditors.ButtonEdit beFilePath;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraEditors.SimpleButton btOK;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cbCompression;
        private DevExpress.XtraEditors.SpinEdit seCompression;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;


        public SaveAsRaster()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The raster that OK saves.
        /// </summary>
        private readonly IRaster _raster;

        /// <summary>
        /// Only this constructor sets the raster that OK writes.
        /// </summary>
        public SaveAsRaster(IRaster raster) : this()
        {
            _raster = raster;
        }

        /// <summary>
        /// Index into the raster format items, or -1 when none is selected. OK treats any value
        /// outside 0 to 2 as not saved.
        /// </summary>
        public int RasterFormat
        {
            get { return cbRasterFormat.SelectedIndex; }
        }

        public int ImageFormat
        {
            get { return cbImageFormat.SelectedIndex; }
        }

        /// <summary>
        /// JPEG (index 2) returns the spin value, which runs from 0 to 100 and starts at 75. TIFF
        /// (index 4) maps the compression item to an encoder code; for example, LZW at index 1
        /// gives 2. Every other format gives 0.
        /// </summary>
        public int Compression
        {
            get
            {
                if (cbImageFormat.SelectedIndex == 2)
                    return (int) seCompression.Value;
                else if (cbImageFormat.SelectedIndex == 4)
                {
                    switch (cbCompression.SelectedIndex)
                    {
                        case 0: return 6; //system.Drawing.Imaging.EncoderValue.CompressionNone;
                        case 1: return 2; //system.Drawing.Imaging.EncoderValue.CompressionLZW;
                        case 2: return 3; //system.Drawing.Imaging.EncoderValue.CompressionCCITT3;
                        case 3: return 4; //system.Drawing.Imaging.EncoderValue.CompressionCCITT4;
                        case 4: return 5; //system.Drawing.Imaging.EncoderValue.CompressionRle;
                        default: return 6; //system.Drawing.Imaging.EncoderValue.CompressionNone;
                    }
                }
                return 0;
            }
        }

        public string Path
        {
            get { return beFilePath.Text; }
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRasterFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbImageFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.beFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btOK = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cbCompression = new DevExpress.XtraEditors.ComboBoxEdit();
            this.seCompression = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRasterFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbImageFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCompression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seCompression.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbRasterFormat
            // 
            this.cbRasterFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRasterFormat.Location = new System.Drawing.Point(92, 12);
            this.cbRasterFormat.Name = "cbRasterFormat";
            this.cbRasterFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRasterFormat.Properties.Items.AddRange(new object[] {
            "GeoCAD Raster (*.RSTX)",
            "NetCAD Raster (*.DRE)",
            "GeoTIFF (*.TIF)"});
            this.cbRasterFormat.Size = new System.Drawing.Size(300, 20);
            this.cbRasterFormat.TabIndex = 0;
            this.cbRasterFormat.SelectedIndexChanged += new System.EventHandler(this.cbRasterFormat_SelectedIndexChanged);
            // 
            // cbImageFormat
            // 
            this.cbImageFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbImageFormat.Location = new System.Drawing.Point(92, 38);
            this.cbImageFormat.Name = "cbImageFormat";
            this.cbImageFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbImageFormat.Properties.Items.AddRange(new object[] {
            "BMP",
            "GIF",
            "JPEG",
            "PNG",
            "TIFF"});
            this.cbImageFormat.Size = new System.Drawing.Size(218, 20);
            this.cbImageFormat.TabIndex = 1;
            this.cbImageFormat.SelectedIndexChanged += new System.EventHandler(this.cbImageFormat_SelectedIndexChanged);
            // 
            // beFilePath
            // 
            this.beFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.beFilePath.Location = new System.Drawing.Point(92, 64);
            this.beFilePath.Name = "beFilePath";
            this.beFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beFilePath.Size = new System.Drawing.Size(300, 20);
            this.beFilePath.TabIndex = 2;
            this.beFilePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beFilePath_ButtonClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(316, 91);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Vazgeç";
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(235, 91);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "Tamam";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(71, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Raster Formatı";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 41);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(67, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Resim Formatı";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 7;
            this.labelControl3.Text = "Dosya Adı";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Title = "Raster için Dosya Adı ve Konum seçiniz...";
            // 
            // cbCompression
            // 
            this.cbCompression.Location = new System.Drawing.Point(316, 38);
            this.cbCompression.Name = "cbCompression";
            this.cbCompression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCompression.Properties.Items.AddRange(new object[] {
            "(Yok)",
            "LZW",
            "CCITT 3",
            "CCITT 4",
            "RLE"});
            this.cbCompression.Size = new System.Drawing.Size(76, 20);
            this.cbCompression.TabIndex = 8;
            // 
            // seCompression
            // 
            this.seCompression.EditValue = new decimal(new int[] {
            75,
            0,
            0,
            0});
            this.seCompression.Location = new System.Drawing.Point(316, 38);
            this.seCompression.Name = "seCompression";
            this.seCompression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seCompression.Properties.IsFloatValue = false;
            this.seCompression.Properties.Mask.EditMask = "N00";
            this.seCompression.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.seCompression.Size = new System.Drawing.Size(75, 20);
            this.seCompression.TabIndex = 9;
            this.seCompression.Visible = false;
            // 
            // SaveAsRaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 126);
            this.Controls.Add(this.seCompression);
            this.Controls.Add(this.cbCompression);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.beFilePath);
            this.Controls.Add(this.cbImageFormat);
            this.Controls.Add(this.cbRasterFormat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveAsRaster";
            this.ShowInTaskbar = false;
            this.Text = "Raster Farklı Kaydet";
            ((System.ComponentModel.ISupportInitialize)(this.cbRasterFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbImageFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCompression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seCompression.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void cbRasterFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // GeoTIFF (index 2) offers no choice of image format or compression, so both fields
            // are disabled.
            cbImageFormat.Enabled = cbRasterFormat.SelectedIndex < 2;
            cbCompression.Enabled = cbRasterFormat.SelectedIndex < 2;
        }

        private void cbImageFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // seCompression and cbCompression share one location, so once a format is chosen at
            // most one of them shows: the spin for JPEG and the combo for TIFF.
            if (cbImageFormat.SelectedIndex == 2)
                seCompression.Visible = true;
            else
                seCompression.Visible = false;

            if (cbImageFormat.SelectedIndex == 4)
                cbCompression.Visible = true;
            else
                cbCompression.Visible = false;
        }

        /// <summary>
        /// Saves the raster to Path in the chosen raster format; when nothing could be written the
        /// dialog stays open.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            bool saved = true;
            try
            {
                // Only the GeoTIFF path reports success. The RSTX and DRE saves count as saved
                // unless they throw NotSupportedException.
                switch (RasterFormat)
                {
                    case 0: _raster.SaveRSTX(Path); break;
                    case 1: _raster.SaveDRE(Path); break;
                    case 2: saved = GDALHelper.ConvertToGTif(_raster, Path); break;
                    default: saved = false; break;
                }
            }
            catch (NotSupportedException)
            {
                // The engine reports a raster format it cannot write this way.
                saved = false;
            }
            // btOK already carries DialogResult.OK, so setting None cancels the close.
            if (!saved)
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Chooses the file with saveFileDialog1, offering the raster formats of the combo.
        /// </summary>
        private void beFilePath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Each item yields a description|pattern pair, with the pattern taken from the
            // parentheses, for example GeoCAD Raster (*.RSTX)|*.RSTX. The pairs are joined with |.
            saveFileDialog1.Filter = string.Join("|", cbRasterFormat.Properties.Items.Cast<object>()
                .Select(item => item + "|" + Regex.Match(item.ToString(), @"\((.*)\)").Groups[1].Value));
            // FilterIndex is 1-based. With nothing selected (-1), the first filter is offered.
            saveFileDialog1.FilterIndex = Math.Max(cbRasterFormat.SelectedIndex, 0) + 1;
            saveFileDialog1.FileName = Path;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                beFilePath.Text = saveFileDialog1.FileName;
                // Setting the combo raises its SelectedIndexChanged, so the image and compression
                // fields follow the chosen filter.
                cbRasterFormat.SelectedIndex = saveFileDialog1.FilterIndex - 1;
            }
        }
    }
}
