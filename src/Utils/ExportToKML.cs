/*
 * Collects KML export options in a dialog and passes them to the project's export call. The
 * constructor stores the project and the target file name. The radio groups, check boxes and spin
 * edits hold the user's choices until Kaydet is clicked. btExport_Click then reads every control,
 * converts the values to the argument types and calls IProject.ExportToKML once before closing.
 * Cancel closes the form through its DialogResult and exports nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BravaZa.GeoCAD.Interfaces;
using DevExpress.XtraEditors.Repository;

namespace BravaZa.GeoCAD.Utils
{
	/// <summary>
	/// Summary description for ExportToKML.
	/// </summary>
	public class ExportToKML : DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.LabelControl labelControl55;
		private DevExpress.XtraEditors.LabelControl labelControl54;
		private DevExpress.XtraEditors.SpinEdit seDeltaX;
		private DevExpress.XtraEditors.SpinEdit seDeltaY;
		private IProject _project;

		private string _fileName;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.SpinEdit seZValue;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private DevExpress.XtraEditors.CheckEdit ceZByGeometry;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.CheckEdit ceZShowStyleFromZero;
		private DevExpress.XtraEditors.CheckEdit ceZShowStyleByGround;
		private DevExpress.XtraEditors.CheckEdit ceZShowStyleFromGround;
		private DevExpress.XtraEditors.CheckEdit ceZeroZCheck;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.TextEdit teGroupName;
		private DevExpress.XtraEditors.CheckEdit checkEdit6;
		private DevExpress.XtraEditors.CheckEdit ceByLayer;
		private DevExpress.XtraEditors.SimpleButton btCancel;
		private DevExpress.XtraEditors.SimpleButton btExport;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Neither argument is checked here, so a null project fails only when Kaydet is clicked.
		/// </summary>
		public ExportToKML(IProject project, string fileName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_project = project;
			_fileName = fileName;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToKML));
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.seZValue = new DevExpress.XtraEditors.SpinEdit();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.ceZByGeometry = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.ceZShowStyleFromGround = new DevExpress.XtraEditors.CheckEdit();
			this.ceZeroZCheck = new DevExpress.XtraEditors.CheckEdit();
			this.ceZShowStyleFromZero = new DevExpress.XtraEditors.CheckEdit();
			this.ceZShowStyleByGround = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.teGroupName = new DevExpress.XtraEditors.TextEdit();
			this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
			this.ceByLayer = new DevExpress.XtraEditors.CheckEdit();
			this.btCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btExport = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
			this.seDeltaX = new DevExpress.XtraEditors.SpinEdit();
			this.seDeltaY = new DevExpress.XtraEditors.SpinEdit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.seZValue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZByGeometry.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleFromGround.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZeroZCheck.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleFromZero.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleByGround.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teGroupName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceByLayer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.seDeltaX.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seDeltaY.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.seZValue);
			this.groupControl1.Controls.Add(this.checkEdit2);
			this.groupControl1.Controls.Add(this.ceZByGeometry);
			this.groupControl1.Location = new System.Drawing.Point(6, 3);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(269, 61);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "Yükseklik Değerleri ";
			// 
			// seZValue
			// 
			this.seZValue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.seZValue.Location = new System.Drawing.Point(117, 37);
			this.seZValue.Name = "seZValue";
			this.seZValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.seZValue.Size = new System.Drawing.Size(75, 20);
			this.seZValue.TabIndex = 2;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(6, 37);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "Yükseklik sabit";
			this.checkEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.checkEdit2.Properties.RadioGroupIndex = 0;
			this.checkEdit2.Size = new System.Drawing.Size(137, 19);
			this.checkEdit2.TabIndex = 1;
			this.checkEdit2.TabStop = false;
			// 
			// ceZByGeometry
			// 
			this.ceZByGeometry.EditValue = true;
			this.ceZByGeometry.Location = new System.Drawing.Point(6, 19);
			this.ceZByGeometry.Name = "ceZByGeometry";
			this.ceZByGeometry.Properties.Caption = "Yükseklik değerleri nesnelerden";
			this.ceZByGeometry.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.ceZByGeometry.Properties.RadioGroupIndex = 0;
			this.ceZByGeometry.Size = new System.Drawing.Size(186, 19);
			this.ceZByGeometry.TabIndex = 0;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.ceZShowStyleFromGround);
			this.groupControl2.Controls.Add(this.ceZeroZCheck);
			this.groupControl2.Controls.Add(this.ceZShowStyleFromZero);
			this.groupControl2.Controls.Add(this.ceZShowStyleByGround);
			this.groupControl2.Location = new System.Drawing.Point(6, 69);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(269, 108);
			this.groupControl2.TabIndex = 1;
			this.groupControl2.Text = " Yükseklik Gösterimi ";
			// 
			// ceZShowStyleFromGround
			// 
			this.ceZShowStyleFromGround.Location = new System.Drawing.Point(5, 83);
			this.ceZShowStyleFromGround.Name = "ceZShowStyleFromGround";
			this.ceZShowStyleFromGround.Properties.Caption = "Zeminden itibaren";
			this.ceZShowStyleFromGround.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.ceZShowStyleFromGround.Properties.RadioGroupIndex = 1;
			this.ceZShowStyleFromGround.Size = new System.Drawing.Size(137, 19);
			this.ceZShowStyleFromGround.TabIndex = 3;
			this.ceZShowStyleFromGround.TabStop = false;
			// 
			// ceZeroZCheck
			// 
			this.ceZeroZCheck.Location = new System.Drawing.Point(26, 64);
			this.ceZeroZCheck.Name = "ceZeroZCheck";
			this.ceZeroZCheck.Properties.Caption = "0 (sıfır) kotları zemine sıfır göster";
			this.ceZeroZCheck.Size = new System.Drawing.Size(231, 19);
			this.ceZeroZCheck.TabIndex = 2;
			// 
			// ceZShowStyleFromZero
			// 
			this.ceZShowStyleFromZero.Location = new System.Drawing.Point(5, 44);
			this.ceZShowStyleFromZero.Name = "ceZShowStyleFromZero";
			this.ceZShowStyleFromZero.Properties.Caption = "Deniz yüzeyinden";
			this.ceZShowStyleFromZero.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.ceZShowStyleFromZero.Properties.RadioGroupIndex = 1;
			this.ceZShowStyleFromZero.Size = new System.Drawing.Size(137, 19);
			this.ceZShowStyleFromZero.TabIndex = 1;
			this.ceZShowStyleFromZero.TabStop = false;
			// 
			// ceZShowStyleByGround
			// 
			this.ceZShowStyleByGround.Location = new System.Drawing.Point(5, 24);
			this.ceZShowStyleByGround.Name = "ceZShowStyleByGround";
			this.ceZShowStyleByGround.Properties.Caption = "Zemine sıfır";
			this.ceZShowStyleByGround.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.ceZShowStyleByGround.Properties.RadioGroupIndex = 1;
			this.ceZShowStyleByGround.Size = new System.Drawing.Size(186, 19);
			this.ceZShowStyleByGround.TabIndex = 0;
			this.ceZShowStyleByGround.TabStop = false;
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.teGroupName);
			this.groupControl3.Controls.Add(this.checkEdit6);
			this.groupControl3.Controls.Add(this.ceByLayer);
			this.groupControl3.Location = new System.Drawing.Point(6, 258);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(269, 78);
			this.groupControl3.TabIndex = 2;
			this.groupControl3.Text = " Tabaka Yapısı ";
			// 
			// teGroupName
			// 
			this.teGroupName.Location = new System.Drawing.Point(103, 48);
			this.teGroupName.Name = "teGroupName";
			this.teGroupName.Size = new System.Drawing.Size(161, 20);
			this.teGroupName.TabIndex = 4;
			// 
			// checkEdit6
			// 
			this.checkEdit6.Location = new System.Drawing.Point(5, 49);
			this.checkEdit6.Name = "checkEdit6";
			this.checkEdit6.Properties.Caption = "Tek grup sakla";
			this.checkEdit6.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.checkEdit6.Properties.RadioGroupIndex = 2;
			this.checkEdit6.Size = new System.Drawing.Size(96, 19);
			this.checkEdit6.TabIndex = 3;
			this.checkEdit6.TabStop = false;
			// 
			// ceByLayer
			// 
			this.ceByLayer.EditValue = true;
			this.ceByLayer.Location = new System.Drawing.Point(5, 24);
			this.ceByLayer.Name = "ceByLayer";
			this.ceByLayer.Properties.Caption = "Tabaka yapısı ile sakla";
			this.ceByLayer.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.ceByLayer.Properties.RadioGroupIndex = 2;
			this.ceByLayer.Size = new System.Drawing.Size(186, 19);
			this.ceByLayer.TabIndex = 2;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.ImageOptions.Image")));
			this.btCancel.Location = new System.Drawing.Point(200, 345);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "Vazgeç";
			// 
			// btExport
			// 
			this.btExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btExport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btExport.ImageOptions.Image")));
			this.btExport.Location = new System.Drawing.Point(114, 345);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(75, 23);
			this.btExport.TabIndex = 4;
			this.btExport.Text = "Kaydet";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.labelControl55);
			this.groupControl4.Controls.Add(this.labelControl54);
			this.groupControl4.Controls.Add(this.seDeltaX);
			this.groupControl4.Controls.Add(this.seDeltaY);
			this.groupControl4.Location = new System.Drawing.Point(6, 174);
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(269, 80);
			this.groupControl4.TabIndex = 9;
			this.groupControl4.Text = "Öteleme";
			// 
			// labelControl55
			// 
			this.labelControl55.Location = new System.Drawing.Point(16, 53);
			this.labelControl55.Name = "labelControl55";
			this.labelControl55.Size = new System.Drawing.Size(32, 13);
			this.labelControl55.TabIndex = 20;
			this.labelControl55.Text = "DeltaX";
			// 
			// labelControl54
			// 
			this.labelControl54.Location = new System.Drawing.Point(16, 27);
			this.labelControl54.Name = "labelControl54";
			this.labelControl54.Size = new System.Drawing.Size(32, 13);
			this.labelControl54.TabIndex = 19;
			this.labelControl54.Text = "DeltaY";
			// 
			// seDeltaX
			// 
			this.seDeltaX.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.seDeltaX.Location = new System.Drawing.Point(60, 50);
			this.seDeltaX.Name = "seDeltaX";
			this.seDeltaX.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.seDeltaX.Size = new System.Drawing.Size(118, 20);
			this.seDeltaX.TabIndex = 18;
			// 
			// seDeltaY
			// 
			this.seDeltaY.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.seDeltaY.Location = new System.Drawing.Point(60, 24);
			this.seDeltaY.Name = "seDeltaY";
			this.seDeltaY.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.seDeltaY.Size = new System.Drawing.Size(118, 20);
			this.seDeltaY.TabIndex = 17;
			// 
			// ExportToKML
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(286, 380);
			this.ControlBox = false;
			this.Controls.Add(this.groupControl4);
			this.Controls.Add(this.btExport);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.groupControl3);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "ExportToKML";
			this.ShowInTaskbar = false;
			this.Text = "KML Kaydet";
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.seZValue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZByGeometry.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleFromGround.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZeroZCheck.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleFromZero.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceZShowStyleByGround.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.teGroupName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceByLayer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.seDeltaX.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seDeltaY.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btExport_Click(object sender, System.EventArgs e)
		{
			
			// ExportToKML takes the Y shift before the X shift.
			double Dy = Convert.ToDouble(seDeltaY.Value);
			double Dx = Convert.ToDouble(seDeltaX.Value);

			decimal aaa;

			// The constant height is read and passed even when heights come from the geometry; its
			// spin edit starts at 0.
			aaa=seZValue.Value;

			double vvv = Convert.ToDouble(aaa);
						
			IProject project= _project;

			string aGro = teGroupName.Text;
			// These flags become bool again at the call through aMode>0 and aCk>0, so 1 means
			// checked.
			byte aMode=(ceByLayer.Checked)?(byte)1:(byte)0;
			byte aCk=(ceZeroZCheck.Checked)?(byte)1:(byte)0;

			int aZSS;

			// The three radios share group 1 and none starts checked, so with no choice made the
			// style falls through to 2, the same as From Ground.
			if (ceZShowStyleByGround.Checked)
				aZSS =0;
			else if (ceZShowStyleFromZero.Checked)
				aZSS=1;
			else
				aZSS=2;
			
			byte aZG=(ceZByGeometry.Checked)?(byte)1:(byte)0;

			// If the export throws, Close is never reached and the dialog stays open.
			project.ExportToKML(_fileName,aZG>0,(byte)aZSS,aCk>0,aMode>0,vvv,aGro,Dy,Dx,false);

			Close();
		}
	}
}
