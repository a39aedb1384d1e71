/*
 * Shows a modal color palette dialog laid out as a 16 by 16 grid of cells and returns a color
 * value. Execute seeds the static current and selected values and opens the form. It returns the
 * selected value only when the dialog closes with OK, which happens on a left click below the
 * 32-pixel header panel. The constructor precomputes one rectangle per cell, all placed below that
 * header.
 */
namespace BravaZa.GeoCAD.Utils
{
    using DevExpress.XtraEditors;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class ColorPalette : XtraForm
    {
        private static int _colorSel;
        private static int _colorCur;
        private readonly int _cellSize;
        private readonly Rectangle[] _colorRect;
        private int _colorCol;
        private int _colorRow;
        private PanelControl panelControl1;
        private PanelControl currentColor;
        private LabelControl labelControl2;
        private PanelControl selectedColor;
        private LabelControl labelControl1;
        private System.ComponentModel.Container components;

        private ColorPalette()
        {
            _cellSize = 16;
            _colorRect = new Rectangle[256];
            bool initialized = false;
            try
            {
                InitializeComponent();
                // Replaces the designer size so the width fits exactly 16 cells. The height of 16
                // times 18 pixels gives 288, which is the 32-pixel header plus 256 pixels of
                // cells.
                this.ClientSize = new System.Drawing.Size(_cellSize * 16, (_cellSize + 2) * 16);
                for (int i = 0; i < 0x10; i++)
                {
                    int column = 0;
                    // Cells are numbered column-major, so index = row + 16 * column, at x = 16 *
                    // column and y = 16 * row + 32. For example, index 35 is row 3, column 2,
                    // placed at (32, 80).
                    for (int j = i; column < 0x10; j += 0x10)
                    {
                        _colorRect[j] = new Rectangle(_cellSize * column, _cellSize * i + 0x20, _cellSize, _cellSize);
                        column++;
                    }
                }
                initialized = true;
            }
            finally
            {
                // If setup throws, the half-built form is disposed before the exception
                // propagates.
                if (!initialized)
                {
                    this.Dispose(true);
                }
            }
        }

        public static Color Contrast(Color color)
        {
            // Chooses black on light colors and white on dark ones by comparing weighted luminance
            // with 0.5. Yellow (255,255,0) gives 0.886 and black; pure blue gives 0.114 and white.
            return (((((color.R * 0.299) + (color.G * 0.587)) + (color.B * 0.114)) / 255.0) > 0.5) ? Color.Black : Color.White;
        }

        public static int Execute(int color)
        {
            _colorCur = color;
            _colorSel = _colorCur;
            // The result is read from static state after the dialog closes. Any outcome other than
            // OK returns the caller's original value.
            return new ColorPalette().ShowDialog() == DialogResult.OK ? _colorSel : color;
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.currentColor = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.selectedColor = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currentColor)).BeginInit();
            this.currentColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedColor)).BeginInit();
            this.selectedColor.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.currentColor);
            this.panelControl1.Controls.Add(this.selectedColor);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(284, 32);
            this.panelControl1.TabIndex = 1;
            // 
            // currentColor
            // 
            this.currentColor.Controls.Add(this.labelControl2);
            this.currentColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.currentColor.Location = new System.Drawing.Point(2, 2);
            this.currentColor.Name = "currentColor";
            this.currentColor.Size = new System.Drawing.Size(149, 28);
            this.currentColor.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControl2.Location = new System.Drawing.Point(2, 2);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(145, 24);
            this.labelControl2.TabIndex = 0;
            // 
            // selectedColor
            // 
            this.selectedColor.Controls.Add(this.labelControl1);
            this.selectedColor.Dock = System.Windows.Forms.DockStyle.Right;
            this.selectedColor.Location = new System.Drawing.Point(133, 2);
            this.selectedColor.Name = "selectedColor";
            this.selectedColor.Size = new System.Drawing.Size(149, 28);
            this.selectedColor.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControl1.Location = new System.Drawing.Point(2, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(145, 24);
            this.labelControl1.TabIndex = 0;
            // 
            // ColorPalette
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 281);
            this.Controls.Add(this.panelControl1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPalette";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Renk Paleti";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormColorPalette_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormColorPalette_MouseClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormColorPalette_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.currentColor)).EndInit();
            this.currentColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectedColor)).EndInit();
            this.selectedColor.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private void FormColorPalette_MouseClick(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.Y >= 32))
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
