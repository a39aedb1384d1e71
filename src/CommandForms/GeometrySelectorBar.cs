/*
 * A small borderless toolbar that sets how a geometry selector picks objects. Each tagged button's
 * Tag string is parsed into a SelectionType, and ButtonClick either calls a selector method or
 * writes the selector's mode, cursor, prompt and native kind directly, then hides the bar. Two
 * untagged buttons go elsewhere: one forwards a Space key press, the other replays the last
 * selection. Left-pressing the grip strip or the form background drags the window, and a user
 * close runs Execute on the selector.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using BravaZa.Shared;

namespace BravaZa.GeoCAD.CommandForms
{
    public partial class GeometrySelectorBar : XtraForm
    {
        /// <summary>
        /// The selector this bar drives; its nativeSelector pointer is written through directly in
        /// ButtonClick.
        /// </summary>
        readonly Commands.GeometrySelector geometrySelector;

        /// <summary>The bar of a selector, placed at the top left of the main window.</summary>
        public GeometrySelectorBar(Commands.GeometrySelector selector)
        {
            geometrySelector = selector;
            InitializeComponent();
            // PointToScreen turns the main form's client point (8, 8) into screen coordinates,
            // which this top-level form needs because StartPosition is Manual; if MainForm is not
            // a Form, the location stays at its default.
            if (HostApplication.MainForm is Form mainForm)
                Location = mainForm.PointToScreen(new Point(8, 8));
        }

        /// <summary>Closing the bar by hand ends the selection as a right click does.</summary>
        private unsafe void GeometrySelectorBar_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && geometrySelector.nativeWrapper != null)
                geometrySelector.Execute();
        }

        protected sealed override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x08000000;
                return cp;
            }
        }

        /// <summary>
        /// The eight 33-pixel buttons sit 39 pixels apart from x=18, so the last one, at 291, ends
        /// at 324 inside the 329-wide panel; panelControl2 is the 13-pixel grip docked to the left.
        /// </summary>
        private SimpleButton btSingleSelect;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private SimpleButton btDrawRect;
        private SimpleButton btDrawRing;
        private SimpleButton btDrawLine;
        private SimpleButton btDrawCircle;
        private SimpleButton btSelectPolygon;
        private SimpleButton btSelectAll;
        private SimpleButton btLastSelection;
        private System.ComponentModel.Container components;

        private static class NativeMethods
        {
            public const int WM_NCLBUTTONDOWN = 0xA1;
            public const int HT_CAPTION = 0x2;

            [DllImport("user32.dll")]
            public static extern bool ReleaseCapture();

            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeometrySelectorBar));
            this.btDrawRect = new DevExpress.XtraEditors.SimpleButton();
            this.btDrawRing = new DevExpress.XtraEditors.SimpleButton();
            this.btDrawLine = new DevExpress.XtraEditors.SimpleButton();
            this.btDrawCircle = new DevExpress.XtraEditors.SimpleButton();
            this.btSelectPolygon = new DevExpress.XtraEditors.SimpleButton();
            this.btSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btSingleSelect = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btLastSelection = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // btDrawRect
            // 
            this.btDrawRect.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btDrawRect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btDrawRect.ImageOptions.Image")));
            this.btDrawRect.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btDrawRect.Location = new System.Drawing.Point(18, 5);
            this.btDrawRect.Name = "btDrawRect";
            this.btDrawRect.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btDrawRect.Size = new System.Drawing.Size(33, 33);
            this.btDrawRect.TabIndex = 0;
            this.btDrawRect.TabStop = false;
            this.btDrawRect.Tag = "2";
            this.btDrawRect.ToolTip = "Kutu Çizerek Seç (P)";
            this.btDrawRect.Click += new System.EventHandler(this.ButtonClick);
            this.btDrawRect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btDrawRing
            // 
            this.btDrawRing.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btDrawRing.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btDrawRing.ImageOptions.Image")));
            this.btDrawRing.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btDrawRing.Location = new System.Drawing.Point(57, 5);
            this.btDrawRing.Name = "btDrawRing";
            this.btDrawRing.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btDrawRing.Size = new System.Drawing.Size(33, 33);
            this.btDrawRing.TabIndex = 1;
            this.btDrawRing.TabStop = false;
            this.btDrawRing.Tag = "4";
            this.btDrawRing.ToolTip = "Alan Çizerek Seç";
            this.btDrawRing.Click += new System.EventHandler(this.ButtonClick);
            this.btDrawRing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btDrawLine
            // 
            this.btDrawLine.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btDrawLine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btDrawLine.ImageOptions.Image")));
            this.btDrawLine.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btDrawLine.Location = new System.Drawing.Point(96, 5);
            this.btDrawLine.Name = "btDrawLine";
            this.btDrawLine.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btDrawLine.Size = new System.Drawing.Size(33, 33);
            this.btDrawLine.TabIndex = 2;
            this.btDrawLine.TabStop = false;
            this.btDrawLine.Tag = "6";
            this.btDrawLine.ToolTip = "Hat Çizerek Seç";
            this.btDrawLine.Click += new System.EventHandler(this.ButtonClick);
            this.btDrawLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btDrawCircle
            // 
            this.btDrawCircle.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btDrawCircle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btDrawCircle.ImageOptions.Image")));
            this.btDrawCircle.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btDrawCircle.Location = new System.Drawing.Point(135, 5);
            this.btDrawCircle.Name = "btDrawCircle";
            this.btDrawCircle.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btDrawCircle.Size = new System.Drawing.Size(33, 33);
            this.btDrawCircle.TabIndex = 3;
            this.btDrawCircle.TabStop = false;
            this.btDrawCircle.Tag = "5";
            this.btDrawCircle.ToolTip = "Daire Çizerek Seç";
            this.btDrawCircle.Click += new System.EventHandler(this.ButtonClick);
            this.btDrawCircle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btSelectPolygon
            // 
            this.btSelectPolygon.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btSelectPolygon.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btSelectPolygon.ImageOptions.Image")));
            this.btSelectPolygon.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btSelectPolygon.Location = new System.Drawing.Point(174, 5);
            this.btSelectPolygon.Name = "btSelectPolygon";
            this.btSelectPolygon.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btSelectPolygon.Size = new System.Drawing.Size(33, 33);
            this.btSelectPolygon.TabIndex = 4;
            this.btSelectPolygon.TabStop = false;
            this.btSelectPolygon.Tag = "3";
            this.btSelectPolygon.ToolTip = "Alan ile Seç";
            this.btSelectPolygon.Click += new System.EventHandler(this.ButtonClick);
            this.btSelectPolygon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btSelectAll
            // 
            this.btSelectAll.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btSelectAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btSelectAll.ImageOptions.Image")));
            this.btSelectAll.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btSelectAll.Location = new System.Drawing.Point(213, 5);
            this.btSelectAll.Name = "btSelectAll";
            this.btSelectAll.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btSelectAll.Size = new System.Drawing.Size(33, 33);
            this.btSelectAll.TabIndex = 5;
            this.btSelectAll.TabStop = false;
            this.btSelectAll.Tag = "0";
            this.btSelectAll.ToolTip = "Tümünü Seç";
            this.btSelectAll.Click += new System.EventHandler(this.ButtonClick);
            this.btSelectAll.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonMouseUp);
            // 
            // btSingleSelect
            // 
            this.btSingleSelect.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btSingleSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btSingleSelect.ImageOptions.Image")));
            this.btSingleSelect.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btSingleSelect.Location = new System.Drawing.Point(291, 5);
            this.btSingleSelect.Name = "btSingleSelect";
            this.btSingleSelect.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btSingleSelect.Size = new System.Drawing.Size(33, 33);
            this.btSingleSelect.TabIndex = 6;
            this.btSingleSelect.TabStop = false;
            this.btSingleSelect.ToolTip = "Tekli Seçim";
            this.btSingleSelect.Click += new System.EventHandler(this.btSingleSelect_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btLastSelection);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.btDrawRect);
            this.panelControl1.Controls.Add(this.btSingleSelect);
            this.panelControl1.Controls.Add(this.btDrawRing);
            this.panelControl1.Controls.Add(this.btSelectAll);
            this.panelControl1.Controls.Add(this.btDrawLine);
            this.panelControl1.Controls.Add(this.btSelectPolygon);
            this.panelControl1.Controls.Add(this.btDrawCircle);
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(329, 43);
            this.panelControl1.TabIndex = 7;
            // 
            // btLastSelection
            // 
            this.btLastSelection.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btLastSelection.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btLastSelection.ImageOptions.Image")));
            this.btLastSelection.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btLastSelection.Location = new System.Drawing.Point(252, 5);
            this.btLastSelection.Name = "btLastSelection";
            this.btLastSelection.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btLastSelection.Size = new System.Drawing.Size(33, 33);
            this.btLastSelection.TabIndex = 9;
            this.btLastSelection.TabStop = false;
            this.btLastSelection.ToolTip = "Son seçilen nesneleri tekrar seç...";
            this.btLastSelection.Click += new System.EventHandler(this.btLastSelection_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Silver;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl2.Location = new System.Drawing.Point(2, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(13, 39);
            this.panelControl2.TabIndex = 8;
            this.panelControl2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GeometrySelectorBar_MouseDown);
            // 
            // GeometrySelectorBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(329, 43);
            this.ControlBox = false;
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "GeometrySelectorBar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GeometrySelectorBar_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GeometrySelectorBar_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.ResumeLayout(false);
        }

        private unsafe void ButtonClick(object sender, EventArgs e)
        {
            // Only the six buttons wired to this handler carry a Tag, so the parse always has a
            // string; btDrawRect's "2" becomes 2 and is cast to SelectionType, and the enum's
            // numbering decides the case.
            switch ((SelectionType)int.Parse((string)((SimpleButton)sender).Tag))
            {
                case SelectionType.SelectAll:

                    // The selector state is moved to its end and everything is selected before the
                    // whole set is drawn as selected.
                    geometrySelector.nativeSelector->SetStateToEnd();
                    GeometrySelectorN.SelectAll(geometrySelector.nativeSelector);

                    using (var ctx = geometrySelector.Project.ActiveRenderer.BeginContext(geometrySelector.SelectedCanvas))
                    {
                        // End(true) runs inside the using block, before the context is disposed.
                        ctx.Draw(geometrySelector.Geometries, GeometryDrawParameter.Selected);
                        ctx.End(true);
                    }
                    break;

                case SelectionType.SingleObject:
                    break;

                case SelectionType.DrawRect:
                    geometrySelector.DrawRect();
                    break;

                case SelectionType.SelectPolygon:
                    geometrySelector.Cursor = CommandCursor.Select;
                    geometrySelector.SelectionType = SelectionType.SelectPolygon;
                    // The native kind is set next to the managed SelectionType so both sides agree
                    // on the mode.
                    geometrySelector.nativeSelector->Kind = SelectionCommandKind.SelectPolyPoint;
                    geometrySelector.Message = "Nesne seçimi için bir alan seçiniz...";
                    break;

                case SelectionType.DrawPolygon:
                    geometrySelector.SelectionType = SelectionType.DrawPolygon;
                    geometrySelector.nativeSelector->Kind = SelectionCommandKind.SelectPolyDraw;
                    geometrySelector.Message = "Alanın ilk noktasını gösteriniz...";
                    // The CreateRing object is not kept; the drawn polygon returns through
                    // DrawPolygonCallback.
                    new CreateRing(
                        geometrySelector.Project,
                        geometrySelector.DrawPolygonCallback);
                    break;

                case SelectionType.DrawCircle:
                    break;

                case SelectionType.DrawLine:
                    geometrySelector.DrawLine();
                    break;

            }
            // The bar hides after every tagged button, including cases that do nothing.
            Hide();
            GC.KeepAlive(this);
        }

        private void ButtonMouseUp(object sender, MouseEventArgs e)
        {
        }

        private void GeometrySelectorBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                NativeMethods.ReleaseCapture();
                // Posting a caption-hit left press makes Windows drag this borderless form as if
                // by its title bar.
                NativeMethods.SendMessage(
                    Handle, NativeMethods.WM_NCLBUTTONDOWN,
                    (IntPtr)NativeMethods.HT_CAPTION, IntPtr.Zero);
                // Keyboard focus goes back to the owning window once the drag ends.
                Owner.Focus();
            }
            GC.KeepAlive(this);
        }

        private void btSingleSelect_Click(object sender, EventArgs e)
        {
            // Single selection reuses the selector's Space-key handling.
            var key = new KeyEventArgs(Keys.Space);
            geometrySelector.KeyDown(key);
        }

        private void btLastSelection_Click(object sender, EventArgs e)
        {
            // The mode is recorded on the selector before the previous selection is replayed.
            geometrySelector.SelectionType = SelectionType.LastSelect;
            geometrySelector.ExecuteLastSelect();
        }

    }
}
