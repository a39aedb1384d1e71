namespace BravaZa.GeoCAD.Utils
{
  partial class About
  {
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.SimpleButton btOK;
    private DevExpress.XtraEditors.PanelControl panelControl2;
    private DevExpress.XtraEditors.LabelControl lbTrademark;
    private DevExpress.XtraEditors.LabelControl lbVersion;
    private DevExpress.XtraEditors.LabelControl lbProduct;
    private DevExpress.XtraEditors.PanelControl panelControl3;
    private DevExpress.XtraEditors.LabelControl lblCustomer;
    private DevExpress.XtraEditors.LabelControl lblCurrentLicense;
    private DevExpress.XtraEditors.SimpleButton btRelease;
    private DevExpress.XtraEditors.MemoEdit meWhatsNew;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
          components?.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.btOK = new DevExpress.XtraEditors.SimpleButton();
            this.gridLicenses = new DevExpress.XtraGrid.GridControl();
            this.viewLicenses = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridModules = new DevExpress.XtraGrid.GridControl();
            this.viewModules = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lbTrademark = new DevExpress.XtraEditors.LabelControl();
            this.lbVersion = new DevExpress.XtraEditors.LabelControl();
            this.lbProduct = new DevExpress.XtraEditors.LabelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.lblCustomer = new DevExpress.XtraEditors.LabelControl();
            this.lblCurrentLicense = new DevExpress.XtraEditors.LabelControl();
            this.btRelease = new DevExpress.XtraEditors.SimpleButton();
            this.meWhatsNew = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridModules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewModules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meWhatsNew.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOK.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btOK.ImageOptions.Image")));
            this.btOK.Location = new System.Drawing.Point(511, 412);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 5;
            this.btOK.Text = "Kapat";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // gridLicenses
            // 
            this.gridLicenses.Location = new System.Drawing.Point(10, 63);
            this.gridLicenses.MainView = this.viewLicenses;
            this.gridLicenses.Name = "gridLicenses";
            this.gridLicenses.Size = new System.Drawing.Size(576, 118);
            this.gridLicenses.TabIndex = 9;
            this.gridLicenses.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewLicenses});
            // 
            // viewLicenses
            // 
            this.viewLicenses.GridControl = this.gridLicenses;
            this.viewLicenses.Name = "viewLicenses";
            this.viewLicenses.OptionsDetail.EnableMasterViewMode = false;
            this.viewLicenses.OptionsView.ShowGroupPanel = false;
            // 
            // gridModules
            // 
            this.gridModules.Location = new System.Drawing.Point(10, 185);
            this.gridModules.MainView = this.viewModules;
            this.gridModules.Name = "gridModules";
            this.gridModules.Size = new System.Drawing.Size(576, 130);
            this.gridModules.TabIndex = 10;
            this.gridModules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewModules});
            // 
            // viewModules
            // 
            this.viewModules.GridControl = this.gridModules;
            this.viewModules.Name = "viewModules";
            this.viewModules.OptionsView.ShowGroupPanel = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lbTrademark);
            this.panelControl2.Controls.Add(this.lbVersion);
            this.panelControl2.Controls.Add(this.lbProduct);
            this.panelControl2.Location = new System.Drawing.Point(10, 6);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(214, 51);
            this.panelControl2.TabIndex = 13;
            // 
            // lbTrademark
            // 
            this.lbTrademark.Location = new System.Drawing.Point(5, 35);
            this.lbTrademark.Name = "lbTrademark";
            this.lbTrademark.Size = new System.Drawing.Size(109, 13);
            this.lbTrademark.TabIndex = 11;
            this.lbTrademark.Text = "BravaZa - GeoCAD 2.0";
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(62, 3);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(109, 13);
            this.lbVersion.TabIndex = 10;
            this.lbVersion.Text = "BravaZa - GeoCAD 2.0";
            // 
            // lbProduct
            // 
            this.lbProduct.Location = new System.Drawing.Point(5, 3);
            this.lbProduct.Name = "lbProduct";
            this.lbProduct.Size = new System.Drawing.Size(50, 13);
            this.lbProduct.TabIndex = 9;
            this.lbProduct.Text = "GeoCAD : ";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.lblCustomer);
            this.panelControl3.Controls.Add(this.lblCurrentLicense);
            this.panelControl3.Location = new System.Drawing.Point(230, 7);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(356, 50);
            this.panelControl3.TabIndex = 14;
            // 
            // lblCustomer
            // 
            this.lblCustomer.Location = new System.Drawing.Point(8, 4);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(109, 13);
            this.lblCustomer.TabIndex = 14;
            this.lblCustomer.Text = "BravaZa - GeoCAD 2.0";
            // 
            // lblCurrentLicense
            // 
            this.lblCurrentLicense.Location = new System.Drawing.Point(8, 33);
            this.lblCurrentLicense.Name = "lblCurrentLicense";
            this.lblCurrentLicense.Size = new System.Drawing.Size(109, 13);
            this.lblCurrentLicense.TabIndex = 13;
            this.lblCurrentLicense.Text = "BravaZa - GeoCAD 2.0";
            // 
            // btRelease
            // 
            this.btRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRelease.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btRelease.ImageOptions.Image")));
            this.btRelease.Location = new System.Drawing.Point(12, 410);
            this.btRelease.Name = "btRelease";
            this.btRelease.Size = new System.Drawing.Size(129, 23);
            this.btRelease.TabIndex = 67;
            this.btRelease.Text = "Lisansı Serbest Bırak";
            this.btRelease.Click += new System.EventHandler(this.btRelease_Click);
            // 
            // meWhatsNew
            // 
            this.meWhatsNew.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.meWhatsNew.EditValue = "Sürüm Notları:";
            this.meWhatsNew.Location = new System.Drawing.Point(10, 319);
            this.meWhatsNew.Name = "meWhatsNew";
            this.meWhatsNew.Properties.ReadOnly = true;
            this.meWhatsNew.Size = new System.Drawing.Size(576, 87);
            this.meWhatsNew.TabIndex = 68;
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(600, 438);
            this.Controls.Add(this.meWhatsNew);
            this.Controls.Add(this.btRelease);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.gridModules);
            this.Controls.Add(this.gridLicenses);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hakkında";
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridModules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewModules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meWhatsNew.Properties)).EndInit();
            this.ResumeLayout(false);

    }
  }
}
