/*
 * Small modal options dialog with two checkboxes and OK/Cancel buttons. OK writes each checkbox
 * state into the setting dictionary as "1" or "0" under a fixed key, sets DialogResult to OK and
 * closes. Cancel is the form's CancelButton and closes with Cancel without touching the
 * dictionary. A caller reads setting after ShowDialog returns OK.
 */
namespace BravaZa.GeoCAD.Utils
{
  using System;
  using System.Collections.Generic;
  using DevExpress.XtraEditors;
  using BravaZa.GeoCAD;
  using BravaZa.GeoCAD.Interfaces;

  public class TeighaReaderOption : DevExpress.XtraEditors.XtraForm
  {
    /// <summary>
    /// Filled only by the OK handler. Internal, so code in the same assembly can read it once the
    /// dialog has closed.
    /// </summary>
    internal Dictionary<string, string> setting;
    private CheckEdit ceExplodeBlock;
    private CheckEdit ceSkipInvisibleEntities;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraEditors.SimpleButton btCancel;
    private DevExpress.XtraEditors.SimpleButton btOK;
    private System.ComponentModel.Container components;

    /// <summary>
    /// The dictionary is created before the designer code runs, so it exists even if the user
    /// cancels; in that case it stays empty.
    /// </summary>
    public TeighaReaderOption()
    {
      this.setting = new Dictionary<string, string>();
      this.InitializeComponent();
    }

    #region Windows Form Designer generated code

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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeighaReaderOption));
      this.ceExplodeBlock = new CheckEdit();
      this.ceSkipInvisibleEntities = new CheckEdit();
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.btCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btOK = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.ceExplodeBlock.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceSkipInvisibleEntities.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ceExplodeBlock
      // 
      this.ceExplodeBlock.Location = new System.Drawing.Point(17, 37);
      this.ceExplodeBlock.Name = "ceExplodeBlock";
      this.ceExplodeBlock.Properties.Caption = "Blokları patlat";
      this.ceExplodeBlock.Size = new System.Drawing.Size(137, 19);
      this.ceExplodeBlock.TabIndex = 0;
      // 
      // ceSkipInvisibleEntities
      // 
      this.ceSkipInvisibleEntities.Location = new System.Drawing.Point(17, 62);
      this.ceSkipInvisibleEntities.Name = "ceSkipInvisibleEntities";
      this.ceSkipInvisibleEntities.Properties.Caption = "Görünmez nesneleri atla";
      this.ceSkipInvisibleEntities.Size = new System.Drawing.Size(230, 19);
      this.ceSkipInvisibleEntities.TabIndex = 1;
      this.ceSkipInvisibleEntities.Checked = false;
      // 
      // groupControl1
      // 
      this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupControl1.Controls.Add(this.ceExplodeBlock);
      this.groupControl1.Controls.Add(this.ceSkipInvisibleEntities);
      this.groupControl1.Location = new System.Drawing.Point(12, 12);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(266, 100);
      this.groupControl1.TabIndex = 1;
      this.groupControl1.Text = "Seçenekler";
      // 
      // btCancel
      // 
      this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
      this.btCancel.Location = new System.Drawing.Point(203, 118);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(75, 23);
      this.btCancel.TabIndex = 2;
      this.btCancel.Text = "Vazgeç";
      // 
      // btOK
      // 
      this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btOK.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.ImageOptions.Image")));
      this.btOK.Location = new System.Drawing.Point(122, 118);
      this.btOK.Name = "btOK";
      this.btOK.Size = new System.Drawing.Size(75, 23);
      this.btOK.TabIndex = 3;
      this.btOK.Text = "Tamam";
      this.btOK.Click += new System.EventHandler(this.btOK_Click);
      // 
      // TeighaReaderOption
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btCancel;
      this.ClientSize = new System.Drawing.Size(290, 153);
      this.Controls.Add(this.btOK);
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.groupControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TeighaReaderOption";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "DWG/DXF Seçenekleri";
      ((System.ComponentModel.ISupportInitialize)(this.ceExplodeBlock.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceSkipInvisibleEntities.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Both keys are added here and nowhere else, so a caller sees either both entries or none.
    /// </summary>
    private void btOK_Click(object sender, EventArgs e)
    {
      // Values are the strings "1" and "0", not booleans, so readers must compare text.
      setting.Add("ExplodeBlock", ceExplodeBlock.Checked ? "1" : "0");
      setting.Add("SkipInvisibleEntities", ceSkipInvisibleEntities.Checked ? "1" : "0");
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }
  }
}
