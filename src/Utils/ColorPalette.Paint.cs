/*
 * Paints the colour palette grid and tracks the cell under the mouse as the selected colour,
 * repainting when it changes. ShowColor fills a header panel with a palette entry and labels it
 * with its index in a contrasting colour.
 */
namespace BravaZa.GeoCAD.Utils
{
    using BravaZa.GeoCAD.Models;
    using DevExpress.XtraEditors;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ColorPalette
    {
        /// <summary>
        /// Paints every palette cell, frames the selected one in its contrast colour and shows the
        /// current and the selected colour in the two header panels.
        /// </summary>
        private void FormColorPalette_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < _colorRect.Length; i++)
            {
                Color color = HostApplication.GetPaletteColor((byte)i);
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, _colorRect[i]);
                // Unselected cells get a frame in the back colour, which erases the frame a
                // previously selected cell had.
                using (var pen = new Pen(i == _colorSel ? Contrast(color) : BackColor))
                    e.Graphics.DrawRectangle(pen, _colorRect[i].X, _colorRect[i].Y, _cellSize - 1, _cellSize - 1);
            }
            ShowColor(currentColor, labelControl2, _colorCur);
            ShowColor(selectedColor, labelControl1, _colorSel);
        }

        private void FormColorPalette_MouseMove(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < _colorRect.Length; i++)
            {
                if (_colorRect[i].Contains(e.Location))
                {
                    if (i != _colorSel)
                    {
                        _colorSel = i;
                        // Sixteen cells per column: index 37 gives column 2, row 5.
                        _colorCol = i / 16;
                        _colorRow = i % 16;
                        ShowColor(selectedColor, labelControl1, i);
                        Invalidate();
                    }
                    // Stops at the first cell that contains the point, whether or not the
                    // selection changed.
                    return;
                }
            }
        }

        private static void ShowColor(PanelControl panel, LabelControl label, int index)
        {
            // Indexes outside 0 to 255, such as -1, leave the panel and label unchanged.
            if (index < 0 || index > 255)
                return;
            Color color = HostApplication.GetPaletteColor((byte)index);
            panel.BackColor = color;
            label.ForeColor = Contrast(color);
            label.Text = index.ToString();
        }
    }
}
