using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraTreeList.Nodes;

using System.Globalization;
using DevExpress.XtraEditors.Repository;

using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using BravaZa.GeoCAD.Commands;

namespace BravaZa.GeoCAD.CommandForms
{
    public partial class GeometrySelector : XtraForm
    {
        internal readonly ICommand Command;
        
        #region Initial Configuration
        
        /// <summary>
        /// Then default setting to save configuration
        /// </summary>
        internal readonly string _settingSectionName;
        
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        internal static extern bool WritePrivateProfileStringX([MarshalAs(UnmanagedType.LPWStr)]string section, [MarshalAs(UnmanagedType.LPWStr)]string key, [MarshalAs(UnmanagedType.LPWStr)]string value, [MarshalAs(UnmanagedType.LPWStr)]string filePath);
        
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        internal static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.LPWStr)]string section, [MarshalAs(UnmanagedType.LPWStr)]string key, [MarshalAs(UnmanagedType.LPWStr)]string Default, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retVal, [MarshalAs(UnmanagedType.U4)]int size, [MarshalAs(UnmanagedType.LPWStr)]string filePath);

        [DllImport("kernel32")]
        private static extern void SetLastError(uint errorCode);

        internal string Read(string key)
        {
            var temp = new System.Text.StringBuilder(255);
            var fullName = HostApplication.MainForm.ConfigurationFile.FullName;
            GetPrivateProfileString(_settingSectionName, key, "", temp, 255, fullName);
            return temp.ToString();
        }
        
        protected string ReadString(string key, string def)
        {
            var value = Read(key);            
            return string.IsNullOrEmpty(value) ? def : value;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool ReadBoolean(string key, [MarshalAs(UnmanagedType.U1)] bool def)
        {
            return bool.TryParse(Read(key), out var results) ? results : def;
        }

        protected int ReadInt32(string key, int def)
        {
            return int.TryParse(Read(key), out var results) ? results : def;
        }

        protected double ReadDouble(string key, double def)
        {
            return double.TryParse(Read(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var results) ? results : def;
        }

        protected float ReadFloat(string key, float def)
        {
            return float.TryParse(Read(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var results) ? results : def;
        }

        protected void Write(string key, string value)
        {
            SetLastError(0);
            var fullName = HostApplication.MainForm.ConfigurationFile.FullName;
            var fRet = WritePrivateProfileStringX(_settingSectionName, key, value, fullName);
            var fWin32Error = Marshal.GetLastWin32Error();
            GC.KeepAlive(this);
        }

        protected void Write(string key, float value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        protected void Write(string key, double value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        protected void Write(string key, int value)
        {
            Write(key, value.ToString());
        }

        protected void Write(string key, [MarshalAs(UnmanagedType.U1)] bool value)
        {
            Write(key, value.ToString());
        }

        #endregion Inital Configuration

        internal SimpleButton simpleButton11;
        internal SimpleButton simpleButton12;
        internal SimpleButton simpleButton13;
        internal DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        internal DevExpress.XtraTreeList.Columns.TreeListColumn colSelect;
        internal SimpleButton simpleButton14;
        internal PanelControl panelControl2;
        internal CheckButton ceSaveSetting;
        internal GroupControl groupControl1;
        internal LabelControl labelControl2;
        internal SpinEdit seHeightL;
        internal SpinEdit seHeightF;
        internal CheckEdit ceHeight;
        internal LabelControl labelControl7;
        internal SpinEdit seZL;
        internal SpinEdit seZF;
        internal CheckEdit ceZ;
        internal LabelControl labelControl6;
        internal SpinEdit seRadiusL;
        internal SpinEdit seRadiusF;
        internal CheckEdit ceRadius;
        internal LabelControl labelControl5;
        internal SpinEdit seAreaL;
        internal SpinEdit seAreaF;
        internal CheckEdit ceArea;
        internal LabelControl labelControl4;
        internal SpinEdit seStrokeL;
        internal SpinEdit seStrokeF;
        internal CheckEdit ceStroke;
        internal LabelControl labelControl3;
        internal SpinEdit seAngleL;
        internal SpinEdit seAngleF;
        internal CheckEdit ceAngle;
        internal ButtonEdit beSymbol;
        internal CheckEdit ceSymbol;
        internal CheckEdit ceLineType;
        internal ButtonEdit beLineType;
        internal ButtonEdit beColor;
        internal CheckEdit ceColor;
        internal CheckEdit ceFont;
        internal CheckEdit cePointCode;
        internal TextEdit tePointCode;
        internal LabelControl labelControl8;
        internal SpinEdit sePerimeterL;
        internal SpinEdit sePerimeterF;
        internal CheckEdit cePerimeter;
        internal CheckedComboBoxEdit cbFonts;
        internal CheckEdit ceBlockGeometry;
        internal DevExpress.XtraTreeList.Columns.TreeListColumn colLock;
        internal RepositoryItemCheckEdit riLock;
        internal CheckEdit ceSmartObject;
        internal SimpleButton btLastSelection;
        readonly internal System.Collections.Generic.Dictionary<ILayer, TreeListNode> _layerToNode = new System.Collections.Generic.Dictionary<ILayer, TreeListNode>();
        internal SimpleButton simpleButton8;
        internal SimpleButton simpleButton10;
        internal DevExpress.XtraTreeList.TreeList layerTree;
        internal SimpleButton simpleButton1;
        internal SimpleButton simpleButton2;
        internal SimpleButton simpleButton3;
        internal PanelControl panelControl1;
        internal CheckEdit cePolyline3D;
        internal CheckEdit ceLine3D;
        internal CheckEdit ceSymbol3D;
        internal CheckEdit cePoint3D;
        internal CheckEdit ceTriangle3D;
        internal CheckEdit ceRaster;
        internal CheckEdit ceCircle3D;
        internal CheckEdit ceSpiral;
        internal CheckEdit ceArc3D;
        internal CheckEdit ceMapSheet;
        internal CheckEdit ceText3D;
        internal CheckEdit ceCurve3D;
        internal CheckEdit cePolygon3D;
        internal SimpleButton simpleButton4;
        internal SimpleButton simpleButton5;
        internal SimpleButton simpleButton6;
        internal CheckEdit ceIn;
        internal CheckEdit ceOut;
        internal CheckEdit ceIntersect;
        internal SimpleButton simpleButton7;
        internal SimpleButton simpleButton9;
        internal LabelControl labelControl1;
        internal TextEdit teText;
        internal RepositoryItemCheckEdit riSelect;
        internal CheckButton checkButton1;
        private IContainer components;
        
        public GeometrySelector(ICommand command)
        {
            InitializeComponent();
            Size = new System.Drawing.Size(475, 395);

            Command = command;
            
            cbFonts.Properties.Items.AddRange(Command.Project.FontFamilies);
            
            _settingSectionName = GetType().FullName;
            
            System.Reflection.Assembly.GetEntryAssembly();

            cePoint3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Point);
            cePoint3D.Checked = cePoint3D.Enabled;

            ceSymbol3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Symbol);
            ceSymbol3D.Checked = ceSymbol3D.Enabled;

            ceLine3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Line);
            ceLine3D.Checked = ceLine3D.Enabled;

            cePolyline3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Polyline);
            cePolyline3D.Checked = cePolyline3D.Enabled;
            
            cePolygon3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Polygon);
            cePolygon3D.Checked = cePolygon3D.Enabled;

            ceText3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Text);
            ceText3D.Checked = ceText3D.Enabled;

            ceCurve3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Curve);
            ceCurve3D.Checked = ceCurve3D.Enabled;

            ceArc3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Arc);
            ceArc3D.Checked = ceArc3D.Enabled;
            
            ceCircle3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Circle);
            ceCircle3D.Checked = ceCircle3D.Enabled;
            
            ceMapSheet.Enabled = Command.CommandScope.HasFlag(ObjectQuery.MapSheet);
            ceMapSheet.Checked = ceMapSheet.Enabled;

            ceTriangle3D.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Triangle);
            ceTriangle3D.Checked = ceTriangle3D.Enabled;

            ceSpiral.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Spiral);
            ceSpiral.Checked = ceSpiral.Enabled;
            
            ceRaster.Enabled = Command.CommandScope.HasFlag(ObjectQuery.Raster);
            ceRaster.Checked = ceRaster.Enabled;
            
            FillLayers(Command.Project);
            simpleButton14.Enabled = Read("ObjectQuery").Length != 0;
        }
        
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        internal void FillLayers(IProject project)
        {
            layerTree.BeginUnboundLoad();
            layerTree.ClearNodes();
            _layerToNode.Clear();
            
            foreach (var x in project)
            {
                TreeListNodes pNodes = null;
                if (x.IsChild)
                {
                    var parent = x.Parent;
                    TreeListNode pTreeNode;
                    if (_layerToNode.TryGetValue(parent, out pTreeNode))
                        pNodes = pTreeNode.Nodes;
                }
                else
                    pNodes = layerTree.Nodes;
                if (pNodes == null)
                {
                    continue;
                }
                
                var data = new object[] {x.Name,  !x.Lock, x.Lock};
                var node1 = pNodes.Add(data);
                node1.Tag = x;
                
                _layerToNode.Add(x, node1);
            }

            layerTree.EndUnboundLoad();
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }

                return;
            }

            base.Dispose(false);
        }

        private void DisposeComponents()
        {
            var container = components;
            container?.Dispose();
        }

        internal void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(GeometrySelector));
            var superToolTip1 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            var superToolTip2 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            var superToolTip3 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            var superToolTip4 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip5 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip6 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            var toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip7 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            var superToolTip8 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            var superToolTip9 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            var superToolTip10 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip11 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip12 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip13 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            var superToolTip14 = new DevExpress.Utils.SuperToolTip();
            var toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            var editorButtonImageOptions1 = new EditorButtonImageOptions();
            var serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions2 = new EditorButtonImageOptions();
            var serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions3 = new EditorButtonImageOptions();
            var serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions4 = new EditorButtonImageOptions();
            var serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions5 = new EditorButtonImageOptions();
            var serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions6 = new EditorButtonImageOptions();
            var serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
            layerTree = new DevExpress.XtraTreeList.TreeList();
            colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            riSelect = new RepositoryItemCheckEdit();
            colLock = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            riLock = new RepositoryItemCheckEdit();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            simpleButton3 = new SimpleButton();
            panelControl1 = new PanelControl();
            ceSmartObject = new CheckEdit();
            ceBlockGeometry = new CheckEdit();
            simpleButton10 = new SimpleButton();
            simpleButton8 = new SimpleButton();
            ceTriangle3D = new CheckEdit();
            ceRaster = new CheckEdit();
            ceCircle3D = new CheckEdit();
            ceSpiral = new CheckEdit();
            ceArc3D = new CheckEdit();
            ceMapSheet = new CheckEdit();
            ceText3D = new CheckEdit();
            ceCurve3D = new CheckEdit();
            cePolygon3D = new CheckEdit();
            cePolyline3D = new CheckEdit();
            ceLine3D = new CheckEdit();
            ceSymbol3D = new CheckEdit();
            cePoint3D = new CheckEdit();
            simpleButton4 = new SimpleButton();
            simpleButton5 = new SimpleButton();
            simpleButton6 = new SimpleButton();
            ceIn = new CheckEdit();
            ceOut = new CheckEdit();
            ceIntersect = new CheckEdit();
            simpleButton7 = new SimpleButton();
            simpleButton9 = new SimpleButton();
            labelControl1 = new LabelControl();
            teText = new TextEdit();
            checkButton1 = new CheckButton();
            simpleButton11 = new SimpleButton();
            simpleButton12 = new SimpleButton();
            simpleButton13 = new SimpleButton();
            simpleButton14 = new SimpleButton();
            btLastSelection = new SimpleButton();
            panelControl2 = new PanelControl();
            ceSaveSetting = new CheckButton();
            groupControl1 = new GroupControl();
            cbFonts = new CheckedComboBoxEdit();
            labelControl8 = new LabelControl();
            sePerimeterL = new SpinEdit();
            sePerimeterF = new SpinEdit();
            cePerimeter = new CheckEdit();
            cePointCode = new CheckEdit();
            tePointCode = new TextEdit();
            beColor = new ButtonEdit();
            ceColor = new CheckEdit();
            ceFont = new CheckEdit();
            beSymbol = new ButtonEdit();
            ceSymbol = new CheckEdit();
            ceLineType = new CheckEdit();
            beLineType = new ButtonEdit();
            labelControl7 = new LabelControl();
            seZL = new SpinEdit();
            seZF = new SpinEdit();
            ceZ = new CheckEdit();
            labelControl6 = new LabelControl();
            seRadiusL = new SpinEdit();
            seRadiusF = new SpinEdit();
            ceRadius = new CheckEdit();
            labelControl5 = new LabelControl();
            seAreaL = new SpinEdit();
            seAreaF = new SpinEdit();
            ceArea = new CheckEdit();
            labelControl4 = new LabelControl();
            seStrokeL = new SpinEdit();
            seStrokeF = new SpinEdit();
            ceStroke = new CheckEdit();
            labelControl3 = new LabelControl();
            seAngleL = new SpinEdit();
            seAngleF = new SpinEdit();
            ceAngle = new CheckEdit();
            labelControl2 = new LabelControl();
            seHeightL = new SpinEdit();
            seHeightF = new SpinEdit();
            ceHeight = new CheckEdit();
            ((ISupportInitialize)(layerTree)).BeginInit();
            ((ISupportInitialize)(riSelect)).BeginInit();
            ((ISupportInitialize)(riLock)).BeginInit();
            ((ISupportInitialize)(panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)(ceSmartObject.Properties)).BeginInit();
            ((ISupportInitialize)(ceBlockGeometry.Properties)).BeginInit();
            ((ISupportInitialize)(ceTriangle3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceRaster.Properties)).BeginInit();
            ((ISupportInitialize)(ceCircle3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceSpiral.Properties)).BeginInit();
            ((ISupportInitialize)(ceArc3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceMapSheet.Properties)).BeginInit();
            ((ISupportInitialize)(ceText3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceCurve3D.Properties)).BeginInit();
            ((ISupportInitialize)(cePolygon3D.Properties)).BeginInit();
            ((ISupportInitialize)(cePolyline3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceLine3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceSymbol3D.Properties)).BeginInit();
            ((ISupportInitialize)(cePoint3D.Properties)).BeginInit();
            ((ISupportInitialize)(ceIn.Properties)).BeginInit();
            ((ISupportInitialize)(ceOut.Properties)).BeginInit();
            ((ISupportInitialize)(ceIntersect.Properties)).BeginInit();
            ((ISupportInitialize)(teText.Properties)).BeginInit();
            ((ISupportInitialize)(panelControl2)).BeginInit();
            panelControl2.SuspendLayout();
            ((ISupportInitialize)(groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)(cbFonts.Properties)).BeginInit();
            ((ISupportInitialize)(sePerimeterL.Properties)).BeginInit();
            ((ISupportInitialize)(sePerimeterF.Properties)).BeginInit();
            ((ISupportInitialize)(cePerimeter.Properties)).BeginInit();
            ((ISupportInitialize)(cePointCode.Properties)).BeginInit();
            ((ISupportInitialize)(tePointCode.Properties)).BeginInit();
            ((ISupportInitialize)(beColor.Properties)).BeginInit();
            ((ISupportInitialize)(ceColor.Properties)).BeginInit();
            ((ISupportInitialize)(ceFont.Properties)).BeginInit();
            ((ISupportInitialize)(beSymbol.Properties)).BeginInit();
            ((ISupportInitialize)(ceSymbol.Properties)).BeginInit();
            ((ISupportInitialize)(ceLineType.Properties)).BeginInit();
            ((ISupportInitialize)(beLineType.Properties)).BeginInit();
            ((ISupportInitialize)(seZL.Properties)).BeginInit();
            ((ISupportInitialize)(seZF.Properties)).BeginInit();
            ((ISupportInitialize)(ceZ.Properties)).BeginInit();
            ((ISupportInitialize)(seRadiusL.Properties)).BeginInit();
            ((ISupportInitialize)(seRadiusF.Properties)).BeginInit();
            ((ISupportInitialize)(ceRadius.Properties)).BeginInit();
            ((ISupportInitialize)(seAreaL.Properties)).BeginInit();
            ((ISupportInitialize)(seAreaF.Properties)).BeginInit();
            ((ISupportInitialize)(ceArea.Properties)).BeginInit();
            ((ISupportInitialize)(seStrokeL.Properties)).BeginInit();
            ((ISupportInitialize)(seStrokeF.Properties)).BeginInit();
            ((ISupportInitialize)(ceStroke.Properties)).BeginInit();
            ((ISupportInitialize)(seAngleL.Properties)).BeginInit();
            ((ISupportInitialize)(seAngleF.Properties)).BeginInit();
            ((ISupportInitialize)(ceAngle.Properties)).BeginInit();
            ((ISupportInitialize)(seHeightL.Properties)).BeginInit();
            ((ISupportInitialize)(seHeightF.Properties)).BeginInit();
            ((ISupportInitialize)(ceHeight.Properties)).BeginInit();
            SuspendLayout();
            // 
            // layerTree
            // 
            layerTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                colName,
                colSelect,
                colLock});
            layerTree.Cursor = System.Windows.Forms.Cursors.Default;
            layerTree.Location = new System.Drawing.Point(12, 114);
            layerTree.Name = "layerTree";
            layerTree.OptionsView.ShowColumns = false;
            layerTree.OptionsView.ShowIndicator = false;
            layerTree.RepositoryItems.AddRange(new RepositoryItem[] {
                riSelect,
                riLock});
            layerTree.Size = new System.Drawing.Size(278, 212);
            layerTree.TabIndex = 1;
            layerTree.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(layerTree_CellValueChanging);
            // 
            // colName
            // 
            colName.Caption = "Name";
            colName.FieldName = "colName";
            colName.MinWidth = 52;
            colName.Name = "colName";
            colName.OptionsColumn.AllowEdit = false;
            colName.Visible = true;
            colName.VisibleIndex = 0;
            colName.Width = 200;
            // 
            // colSelect
            // 
            colSelect.Caption = "Select";
            colSelect.ColumnEdit = riSelect;
            colSelect.FieldName = "colSelect";
            colSelect.Name = "colSelect";
            colSelect.Visible = true;
            colSelect.VisibleIndex = 1;
            colSelect.Width = 39;
            // 
            // riSelect
            // 
            riSelect.AutoHeight = false;
            riSelect.ImageOptions.ImageChecked = (System.Drawing.Image)resources.GetObject("riSelect.ImageOptions.ImageChecked");
            riSelect.ImageOptions.ImageUnchecked = (System.Drawing.Image)resources.GetObject("riSelect.ImageOptions.ImageUnchecked");
            riSelect.Name = "riSelect";
            riSelect.EditValueChanging += new ChangingEventHandler(riSelect_EditValueChanging);
            // 
            // colLock
            // 
            colLock.ColumnEdit = riLock;
            colLock.Name = "colLock";
            colLock.Visible = true;
            colLock.VisibleIndex = 2;
            colLock.Width = 37;
            // 
            // riLock
            // 
            riLock.AutoHeight = false;
            riLock.CheckBoxOptions.Style = CheckBoxStyle.Custom;
            riLock.ImageOptions.ImageChecked = (System.Drawing.Image)resources.GetObject("riLock.ImageOptions.ImageChecked");
            riLock.Name = "riLock";
            riLock.NullStyle = StyleIndeterminate.Unchecked;
            riLock.ReadOnly = true;
            // 
            // simpleButton1
            // 
            simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton1.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton1.ImageOptions.Image");
            simpleButton1.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton1.Location = new System.Drawing.Point(296, 114);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton1.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem1.Text = "Çerçeve İle Seçim";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Seçim İşlemi Çizilen Çerçeve ile Gerçekleştirilir. Filtre şartları uygulanır";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            simpleButton1.SuperTip = superToolTip1;
            simpleButton1.TabIndex = 2;
            simpleButton1.Click += new EventHandler(simpleButton1_Click);
            // 
            // simpleButton2
            // 
            simpleButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton2.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton2.ImageOptions.Image");
            simpleButton2.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton2.Location = new System.Drawing.Point(346, 114);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton2.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem2.Text = "Alan Çizerek Seç ";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Seçim İşlemi Çizilen Alan  ile Gerçekleştirilir. Filtre şartları uygulanır";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            simpleButton2.SuperTip = superToolTip2;
            simpleButton2.TabIndex = 3;
            simpleButton2.Click += new EventHandler(simpleButton2_Click);
            // 
            // simpleButton3
            // 
            simpleButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton3.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton3.ImageOptions.Image");
            simpleButton3.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton3.Location = new System.Drawing.Point(412, 114);
            simpleButton3.Name = "simpleButton3";
            simpleButton3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton3.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem3.Text = "Çizim Hattına Göre Seç";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Hattı kesenleri seçmek için Kullanılır. ";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            simpleButton3.SuperTip = superToolTip3;
            simpleButton3.TabIndex = 4;
            simpleButton3.Click += new EventHandler(simpleButton3_Click);
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(ceSmartObject);
            panelControl1.Controls.Add(ceBlockGeometry);
            panelControl1.Controls.Add(simpleButton10);
            panelControl1.Controls.Add(simpleButton8);
            panelControl1.Controls.Add(ceTriangle3D);
            panelControl1.Controls.Add(ceRaster);
            panelControl1.Controls.Add(ceCircle3D);
            panelControl1.Controls.Add(ceSpiral);
            panelControl1.Controls.Add(ceArc3D);
            panelControl1.Controls.Add(ceMapSheet);
            panelControl1.Controls.Add(ceText3D);
            panelControl1.Controls.Add(ceCurve3D);
            panelControl1.Controls.Add(cePolygon3D);
            panelControl1.Controls.Add(cePolyline3D);
            panelControl1.Controls.Add(ceLine3D);
            panelControl1.Controls.Add(ceSymbol3D);
            panelControl1.Controls.Add(cePoint3D);
            panelControl1.Location = new System.Drawing.Point(12, 12);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(278, 96);
            panelControl1.TabIndex = 5;
            // 
            // ceSmartObject
            // 
            ceSmartObject.EditValue = true;
            ceSmartObject.Location = new System.Drawing.Point(147, 65);
            ceSmartObject.Name = "ceSmartObject";
            ceSmartObject.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceSmartObject.Properties.Appearance.Options.UseBackColor = true;
            ceSmartObject.Properties.Caption = "Akıllı Nesne";
            ceSmartObject.Size = new System.Drawing.Size(72, 20);
            ceSmartObject.TabIndex = 14;
            // 
            // ceBlockGeometry
            // 
            ceBlockGeometry.EditValue = true;
            ceBlockGeometry.Location = new System.Drawing.Point(86, 65);
            ceBlockGeometry.Name = "ceBlockGeometry";
            ceBlockGeometry.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceBlockGeometry.Properties.Appearance.Options.UseBackColor = true;
            ceBlockGeometry.Properties.Caption = "Blok";
            ceBlockGeometry.Size = new System.Drawing.Size(49, 20);
            ceBlockGeometry.TabIndex = 13;
            // 
            // simpleButton10
            // 
            simpleButton10.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton10.ImageOptions.Image");
            simpleButton10.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton10.Location = new System.Drawing.Point(227, 68);
            simpleButton10.Name = "simpleButton10";
            simpleButton10.Size = new System.Drawing.Size(22, 22);
            toolTipTitleItem4.Text = "Tüm Nesne Tiplerini İşaretle";
            superToolTip4.Items.Add(toolTipTitleItem4);
            simpleButton10.SuperTip = superToolTip4;
            simpleButton10.TabIndex = 12;
            simpleButton10.Text = "simpleButton10";
            simpleButton10.Click += new EventHandler(simpleButton10_Click);
            // 
            // simpleButton8
            // 
            simpleButton8.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton8.ImageOptions.Image");
            simpleButton8.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton8.Location = new System.Drawing.Point(251, 68);
            simpleButton8.Name = "simpleButton8";
            simpleButton8.Size = new System.Drawing.Size(22, 22);
            toolTipTitleItem5.Text = "Nesne Tiplerini İşaretlemelerini Ters Çevir";
            superToolTip5.Items.Add(toolTipTitleItem5);
            simpleButton8.SuperTip = superToolTip5;
            simpleButton8.TabIndex = 11;
            simpleButton8.Text = "simpleButton8";
            simpleButton8.Click += new EventHandler(simpleButton8_Click);
            // 
            // ceTriangle3D
            // 
            ceTriangle3D.EditValue = true;
            ceTriangle3D.Location = new System.Drawing.Point(218, 5);
            ceTriangle3D.Name = "ceTriangle3D";
            ceTriangle3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceTriangle3D.Properties.Appearance.Options.UseBackColor = true;
            ceTriangle3D.Properties.Caption = "Üçgen";
            ceTriangle3D.Size = new System.Drawing.Size(55, 20);
            ceTriangle3D.TabIndex = 10;
            // 
            // ceRaster
            // 
            ceRaster.EditValue = true;
            ceRaster.Location = new System.Drawing.Point(218, 45);
            ceRaster.Name = "ceRaster";
            ceRaster.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceRaster.Properties.Appearance.Options.UseBackColor = true;
            ceRaster.Properties.Caption = "Raster";
            ceRaster.Size = new System.Drawing.Size(55, 20);
            ceRaster.TabIndex = 9;
            // 
            // ceCircle3D
            // 
            ceCircle3D.EditValue = true;
            ceCircle3D.Location = new System.Drawing.Point(147, 5);
            ceCircle3D.Name = "ceCircle3D";
            ceCircle3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceCircle3D.Properties.Appearance.Options.UseBackColor = true;
            ceCircle3D.Properties.Caption = "Daire";
            ceCircle3D.Size = new System.Drawing.Size(50, 20);
            ceCircle3D.TabIndex = 7;
            // 
            // ceSpiral
            // 
            ceSpiral.EditValue = true;
            ceSpiral.Location = new System.Drawing.Point(218, 25);
            ceSpiral.Name = "ceSpiral";
            ceSpiral.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceSpiral.Properties.Appearance.Options.UseBackColor = true;
            ceSpiral.Properties.Caption = "Spiral";
            ceSpiral.Size = new System.Drawing.Size(55, 20);
            ceSpiral.TabIndex = 8;
            // 
            // ceArc3D
            // 
            ceArc3D.EditValue = true;
            ceArc3D.Location = new System.Drawing.Point(86, 45);
            ceArc3D.Name = "ceArc3D";
            ceArc3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceArc3D.Properties.Appearance.Options.UseBackColor = true;
            ceArc3D.Properties.Caption = "Yay";
            ceArc3D.Size = new System.Drawing.Size(49, 20);
            ceArc3D.TabIndex = 6;
            // 
            // ceMapSheet
            // 
            ceMapSheet.EditValue = true;
            ceMapSheet.Location = new System.Drawing.Point(147, 45);
            ceMapSheet.Name = "ceMapSheet";
            ceMapSheet.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceMapSheet.Properties.Appearance.Options.UseBackColor = true;
            ceMapSheet.Properties.Caption = "Pafta";
            ceMapSheet.Size = new System.Drawing.Size(50, 20);
            ceMapSheet.TabIndex = 7;
            // 
            // ceText3D
            // 
            ceText3D.EditValue = true;
            ceText3D.Location = new System.Drawing.Point(86, 25);
            ceText3D.Name = "ceText3D";
            ceText3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceText3D.Properties.Appearance.Options.UseBackColor = true;
            ceText3D.Properties.Caption = "Yazı";
            ceText3D.Size = new System.Drawing.Size(49, 20);
            ceText3D.TabIndex = 5;
            // 
            // ceCurve3D
            // 
            ceCurve3D.EditValue = true;
            ceCurve3D.Location = new System.Drawing.Point(147, 25);
            ceCurve3D.Name = "ceCurve3D";
            ceCurve3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceCurve3D.Properties.Appearance.Options.UseBackColor = true;
            ceCurve3D.Properties.Caption = "Eğri";
            ceCurve3D.Size = new System.Drawing.Size(50, 20);
            ceCurve3D.TabIndex = 6;
            // 
            // cePolygon3D
            // 
            cePolygon3D.EditValue = true;
            cePolygon3D.Location = new System.Drawing.Point(86, 5);
            cePolygon3D.Name = "cePolygon3D";
            cePolygon3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            cePolygon3D.Properties.Appearance.Options.UseBackColor = true;
            cePolygon3D.Properties.Caption = "Alan";
            cePolygon3D.Size = new System.Drawing.Size(49, 20);
            cePolygon3D.TabIndex = 4;
            // 
            // cePolyline3D
            // 
            cePolyline3D.EditValue = true;
            cePolyline3D.Location = new System.Drawing.Point(5, 65);
            cePolyline3D.Name = "cePolyline3D";
            cePolyline3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            cePolyline3D.Properties.Appearance.Options.UseBackColor = true;
            cePolyline3D.Properties.Caption = "Çokludoğru";
            cePolyline3D.Size = new System.Drawing.Size(79, 20);
            cePolyline3D.TabIndex = 3;
            // 
            // ceLine3D
            // 
            ceLine3D.EditValue = true;
            ceLine3D.Location = new System.Drawing.Point(5, 45);
            ceLine3D.Name = "ceLine3D";
            ceLine3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceLine3D.Properties.Appearance.Options.UseBackColor = true;
            ceLine3D.Properties.Caption = "Hat";
            ceLine3D.Size = new System.Drawing.Size(73, 20);
            ceLine3D.TabIndex = 2;
            // 
            // ceSymbol3D
            // 
            ceSymbol3D.EditValue = true;
            ceSymbol3D.Location = new System.Drawing.Point(5, 25);
            ceSymbol3D.Name = "ceSymbol3D";
            ceSymbol3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            ceSymbol3D.Properties.Appearance.Options.UseBackColor = true;
            ceSymbol3D.Properties.Caption = "Sembol";
            ceSymbol3D.Size = new System.Drawing.Size(73, 20);
            ceSymbol3D.TabIndex = 1;
            // 
            // cePoint3D
            // 
            cePoint3D.EditValue = true;
            cePoint3D.Location = new System.Drawing.Point(5, 5);
            cePoint3D.Name = "cePoint3D";
            cePoint3D.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            cePoint3D.Properties.Appearance.Options.UseBackColor = true;
            cePoint3D.Properties.Caption = "Nokta";
            cePoint3D.Size = new System.Drawing.Size(73, 20);
            cePoint3D.TabIndex = 0;
            // 
            // simpleButton4
            // 
            simpleButton4.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton4.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton4.ImageOptions.Image");
            simpleButton4.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton4.Location = new System.Drawing.Point(412, 164);
            simpleButton4.Name = "simpleButton4";
            simpleButton4.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton4.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem6.Text = "Hepsini Seç... ";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Seçim İşlemi Tam Ekran İçine  düşüyormuş gibi gerçekleştirilir. Filtre şartları uygulanır";
            toolTipTitleItem7.LeftIndent = 6;
            toolTipTitleItem7.Text = "Seçim Ekanı Açılmadan CTRL+A tümünü seçer";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem4);
            superToolTip6.Items.Add(toolTipTitleItem7);
            simpleButton4.SuperTip = superToolTip6;
            simpleButton4.TabIndex = 8;
            simpleButton4.Click += new EventHandler(simpleButton4_Click);
            // 
            // simpleButton5
            // 
            simpleButton5.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton5.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton5.ImageOptions.Image");
            simpleButton5.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton5.Location = new System.Drawing.Point(346, 164);
            simpleButton5.Name = "simpleButton5";
            simpleButton5.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton5.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem8.Text = "Alan Seçerek Seç...";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Seçim İşlemi Gösterilen Alan ile Gerçekleştirilir. Filtre şartları uygulanır";
            superToolTip7.Items.Add(toolTipTitleItem8);
            superToolTip7.Items.Add(toolTipItem5);
            simpleButton5.SuperTip = superToolTip7;
            simpleButton5.TabIndex = 7;
            simpleButton5.Click += new EventHandler(simpleButton5_Click);
            // 
            // simpleButton6
            // 
            simpleButton6.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton6.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton6.ImageOptions.Image");
            simpleButton6.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton6.Location = new System.Drawing.Point(296, 164);
            simpleButton6.Name = "simpleButton6";
            simpleButton6.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton6.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem9.Text = "Daire Çizerek Seç";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Seçim İşlemi Çizilen Daire ile Gerçekleştirilir. Filtre şartları uygulanır";
            superToolTip8.Items.Add(toolTipTitleItem9);
            superToolTip8.Items.Add(toolTipItem6);
            simpleButton6.SuperTip = superToolTip8;
            simpleButton6.TabIndex = 6;
            simpleButton6.Click += new EventHandler(simpleButton6_Click);
            // 
            // ceIn
            // 
            ceIn.EditValue = true;
            ceIn.Location = new System.Drawing.Point(5, 7);
            ceIn.Name = "ceIn";
            ceIn.Properties.Caption = "İçindekiler";
            ceIn.Size = new System.Drawing.Size(70, 20);
            ceIn.TabIndex = 9;
            ceIn.CheckedChanged += new EventHandler(ceIn_CheckedChanged);
            // 
            // ceOut
            // 
            ceOut.Location = new System.Drawing.Point(81, 7);
            ceOut.Name = "ceOut";
            ceOut.Properties.Caption = "Dışındakiler";
            ceOut.Size = new System.Drawing.Size(79, 20);
            ceOut.TabIndex = 10;
            ceOut.CheckedChanged += new EventHandler(ceOut_CheckedChanged);
            // 
            // ceIntersect
            // 
            ceIntersect.Location = new System.Drawing.Point(5, 32);
            ceIntersect.Name = "ceIntersect";
            ceIntersect.Properties.Caption = "Kesenler";
            ceIntersect.Size = new System.Drawing.Size(70, 20);
            ceIntersect.TabIndex = 11;
            // 
            // simpleButton7
            // 
            simpleButton7.Enabled = false;
            simpleButton7.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton7.ImageOptions.Image");
            simpleButton7.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton7.Location = new System.Drawing.Point(412, 264);
            simpleButton7.Name = "simpleButton7";
            simpleButton7.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton7.Size = new System.Drawing.Size(44, 44);
            simpleButton7.TabIndex = 16;
            simpleButton7.Visible = false;
            // 
            // simpleButton9
            // 
            simpleButton9.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButton9.Location = new System.Drawing.Point(412, 214);
            simpleButton9.Name = "simpleButton9";
            simpleButton9.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton9.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem10.Text = "Tek Nesne Seçimi";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Çizim Ekranından Mouse Tıklaması ile tek nesne seçimi yapar. ";
            superToolTip9.Items.Add(toolTipTitleItem10);
            superToolTip9.Items.Add(toolTipItem7);
            simpleButton9.SuperTip = superToolTip9;
            simpleButton9.TabIndex = 14;
            simpleButton9.Text = "Tek\r\nSeçim";
            simpleButton9.Click += new EventHandler(simpleButton9_Click);
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(12, 336);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(53, 13);
            labelControl1.TabIndex = 18;
            labelControl1.Text = "No/Ad/Yazı";
            // 
            // teText
            // 
            teText.Location = new System.Drawing.Point(71, 333);
            teText.Name = "teText";
            teText.Size = new System.Drawing.Size(124, 20);
            teText.TabIndex = 19;
            // 
            // checkButton1
            // 
            checkButton1.Location = new System.Drawing.Point(296, 264);
            checkButton1.Name = "checkButton1";
            checkButton1.Size = new System.Drawing.Size(94, 44);
            checkButton1.TabIndex = 20;
            checkButton1.Text = "Gelişmiş";
            checkButton1.CheckedChanged += new EventHandler(checkButton1_CheckedChanged);
            // 
            // simpleButton11
            // 
            simpleButton11.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton11.ImageOptions.Image");
            simpleButton11.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton11.Location = new System.Drawing.Point(212, 332);
            simpleButton11.Name = "simpleButton11";
            simpleButton11.Size = new System.Drawing.Size(22, 22);
            toolTipTitleItem11.Text = "Tüm Tabakaları İşaretle";
            superToolTip10.Items.Add(toolTipTitleItem11);
            simpleButton11.SuperTip = superToolTip10;
            simpleButton11.TabIndex = 22;
            simpleButton11.Text = "simpleButton11";
            simpleButton11.Click += new EventHandler(simpleButton11_Click);
            // 
            // simpleButton12
            // 
            simpleButton12.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton12.ImageOptions.Image");
            simpleButton12.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton12.Location = new System.Drawing.Point(240, 332);
            simpleButton12.Name = "simpleButton12";
            simpleButton12.Size = new System.Drawing.Size(22, 22);
            toolTipTitleItem12.Text = "Tabaka İşaretlemelerini Ters Çevir";
            superToolTip11.Items.Add(toolTipTitleItem12);
            simpleButton12.SuperTip = superToolTip11;
            simpleButton12.TabIndex = 21;
            simpleButton12.Text = "simpleButton12";
            simpleButton12.Click += new EventHandler(simpleButton12_Click);
            // 
            // simpleButton13
            // 
            simpleButton13.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton13.ImageOptions.Image");
            simpleButton13.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton13.Location = new System.Drawing.Point(268, 332);
            simpleButton13.Name = "simpleButton13";
            simpleButton13.Size = new System.Drawing.Size(22, 22);
            toolTipTitleItem13.Text = "Tüm Tabaka İşaretlemelerin Kaldır";
            superToolTip12.Items.Add(toolTipTitleItem13);
            simpleButton13.SuperTip = superToolTip12;
            simpleButton13.TabIndex = 23;
            simpleButton13.Text = "simpleButton13";
            simpleButton13.Click += new EventHandler(simpleButton13_Click);
            // 
            // simpleButton14
            // 
            simpleButton14.Enabled = false;
            simpleButton14.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButton14.ImageOptions.Image");
            simpleButton14.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButton14.Location = new System.Drawing.Point(346, 214);
            simpleButton14.Name = "simpleButton14";
            simpleButton14.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            simpleButton14.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem14.Text = "Son seçim kriterleri ile tekrar seç...";
            superToolTip13.Items.Add(toolTipTitleItem14);
            simpleButton14.SuperTip = superToolTip13;
            simpleButton14.TabIndex = 25;
            simpleButton14.Click += new EventHandler(simpleButton14_Click);
            // 
            // btLastSelection
            // 
            btLastSelection.DialogResult = System.Windows.Forms.DialogResult.OK;
            btLastSelection.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btLastSelection.ImageOptions.Image");
            btLastSelection.ImageOptions.Location = ImageLocation.MiddleCenter;
            btLastSelection.Location = new System.Drawing.Point(296, 214);
            btLastSelection.Name = "btLastSelection";
            btLastSelection.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btLastSelection.Size = new System.Drawing.Size(44, 44);
            toolTipTitleItem15.Text = "Son seçilen nesneleri tekrar seç...";
            superToolTip14.Items.Add(toolTipTitleItem15);
            btLastSelection.SuperTip = superToolTip14;
            btLastSelection.TabIndex = 24;
            btLastSelection.Click += new EventHandler(dropDownButton1_Click);
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(ceIn);
            panelControl2.Controls.Add(ceOut);
            panelControl2.Controls.Add(ceIntersect);
            panelControl2.Location = new System.Drawing.Point(296, 12);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new System.Drawing.Size(160, 96);
            panelControl2.TabIndex = 28;
            // 
            // ceSaveSetting
            // 
            ceSaveSetting.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("ceSaveSetting.ImageOptions.Image");
            ceSaveSetting.ImageOptions.Location = ImageLocation.MiddleCenter;
            ceSaveSetting.Location = new System.Drawing.Point(412, 314);
            ceSaveSetting.Name = "ceSaveSetting";
            ceSaveSetting.Size = new System.Drawing.Size(44, 44);
            ceSaveSetting.TabIndex = 29;
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(cbFonts);
            groupControl1.Controls.Add(labelControl8);
            groupControl1.Controls.Add(sePerimeterL);
            groupControl1.Controls.Add(sePerimeterF);
            groupControl1.Controls.Add(cePerimeter);
            groupControl1.Controls.Add(cePointCode);
            groupControl1.Controls.Add(tePointCode);
            groupControl1.Controls.Add(beColor);
            groupControl1.Controls.Add(ceColor);
            groupControl1.Controls.Add(ceFont);
            groupControl1.Controls.Add(beSymbol);
            groupControl1.Controls.Add(ceSymbol);
            groupControl1.Controls.Add(ceLineType);
            groupControl1.Controls.Add(beLineType);
            groupControl1.Controls.Add(labelControl7);
            groupControl1.Controls.Add(seZL);
            groupControl1.Controls.Add(seZF);
            groupControl1.Controls.Add(ceZ);
            groupControl1.Controls.Add(labelControl6);
            groupControl1.Controls.Add(seRadiusL);
            groupControl1.Controls.Add(seRadiusF);
            groupControl1.Controls.Add(ceRadius);
            groupControl1.Controls.Add(labelControl5);
            groupControl1.Controls.Add(seAreaL);
            groupControl1.Controls.Add(seAreaF);
            groupControl1.Controls.Add(ceArea);
            groupControl1.Controls.Add(labelControl4);
            groupControl1.Controls.Add(seStrokeL);
            groupControl1.Controls.Add(seStrokeF);
            groupControl1.Controls.Add(ceStroke);
            groupControl1.Controls.Add(labelControl3);
            groupControl1.Controls.Add(seAngleL);
            groupControl1.Controls.Add(seAngleF);
            groupControl1.Controls.Add(ceAngle);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(seHeightL);
            groupControl1.Controls.Add(seHeightF);
            groupControl1.Controls.Add(ceHeight);
            groupControl1.Location = new System.Drawing.Point(12, 375);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(444, 219);
            groupControl1.TabIndex = 30;
            groupControl1.Text = "Gelişmiş";
            // 
            // cbFonts
            // 
            cbFonts.Enabled = false;
            cbFonts.Location = new System.Drawing.Point(296, 86);
            cbFonts.Name = "cbFonts";
            cbFonts.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            cbFonts.Size = new System.Drawing.Size(146, 20);
            cbFonts.TabIndex = 39;
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(142, 141);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(4, 13);
            labelControl8.TabIndex = 38;
            labelControl8.Text = "-";
            // 
            // sePerimeterL
            // 
            sePerimeterL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            sePerimeterL.Enabled = false;
            sePerimeterL.Location = new System.Drawing.Point(152, 138);
            sePerimeterL.Name = "sePerimeterL";
            sePerimeterL.Size = new System.Drawing.Size(62, 20);
            sePerimeterL.TabIndex = 37;
            // 
            // sePerimeterF
            // 
            sePerimeterF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            sePerimeterF.Enabled = false;
            sePerimeterF.Location = new System.Drawing.Point(79, 138);
            sePerimeterF.Name = "sePerimeterF";
            sePerimeterF.Size = new System.Drawing.Size(62, 20);
            sePerimeterF.TabIndex = 36;
            // 
            // cePerimeter
            // 
            cePerimeter.Location = new System.Drawing.Point(4, 138);
            cePerimeter.Name = "cePerimeter";
            cePerimeter.Properties.Caption = "Uzunluk";
            cePerimeter.Size = new System.Drawing.Size(69, 20);
            cePerimeter.TabIndex = 35;
            cePerimeter.CheckedChanged += new EventHandler(cePerimeter_CheckedChanged);
            // 
            // cePointCode
            // 
            cePointCode.Location = new System.Drawing.Point(219, 140);
            cePointCode.Name = "cePointCode";
            cePointCode.Properties.Caption = "Nokta Kod";
            cePointCode.Size = new System.Drawing.Size(69, 20);
            cePointCode.TabIndex = 34;
            cePointCode.CheckedChanged += new EventHandler(cePointCode_CheckedChanged);
            // 
            // tePointCode
            // 
            tePointCode.Enabled = false;
            tePointCode.Location = new System.Drawing.Point(296, 139);
            tePointCode.Name = "tePointCode";
            tePointCode.Size = new System.Drawing.Size(144, 20);
            tePointCode.TabIndex = 33;
            // 
            // beColor
            // 
            beColor.Enabled = false;
            beColor.Location = new System.Drawing.Point(296, 113);
            beColor.Name = "beColor";
            beColor.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            beColor.Size = new System.Drawing.Size(73, 20);
            beColor.TabIndex = 32;
            beColor.ButtonClick += new ButtonPressedEventHandler(beColor_ButtonClick);
            // 
            // ceColor
            // 
            ceColor.Location = new System.Drawing.Point(220, 113);
            ceColor.Name = "ceColor";
            ceColor.Properties.Caption = "Renk";
            ceColor.Size = new System.Drawing.Size(69, 20);
            ceColor.TabIndex = 31;
            ceColor.CheckedChanged += new EventHandler(ceColor_CheckedChanged);
            // 
            // ceFont
            // 
            ceFont.Location = new System.Drawing.Point(220, 87);
            ceFont.Name = "ceFont";
            ceFont.Properties.Caption = "Font";
            ceFont.Size = new System.Drawing.Size(69, 20);
            ceFont.TabIndex = 29;
            ceFont.CheckedChanged += new EventHandler(ceFont_CheckedChanged);
            // 
            // beSymbol
            // 
            beSymbol.Enabled = false;
            beSymbol.Location = new System.Drawing.Point(296, 60);
            beSymbol.Name = "beSymbol";
            beSymbol.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            beSymbol.Size = new System.Drawing.Size(144, 20);
            beSymbol.TabIndex = 28;
            beSymbol.ButtonClick += new ButtonPressedEventHandler(beSymbol_ButtonClick);
            // 
            // ceSymbol
            // 
            ceSymbol.Location = new System.Drawing.Point(220, 60);
            ceSymbol.Name = "ceSymbol";
            ceSymbol.Properties.Caption = "Sembol";
            ceSymbol.Size = new System.Drawing.Size(69, 20);
            ceSymbol.TabIndex = 27;
            ceSymbol.CheckedChanged += new EventHandler(ceSymbol_CheckedChanged);
            // 
            // ceLineType
            // 
            ceLineType.Location = new System.Drawing.Point(220, 35);
            ceLineType.Name = "ceLineType";
            ceLineType.Properties.Caption = "Hat Tipi";
            ceLineType.Size = new System.Drawing.Size(69, 20);
            ceLineType.TabIndex = 26;
            ceLineType.CheckedChanged += new EventHandler(ceLineType_CheckedChanged);
            // 
            // beLineType
            // 
            beLineType.Enabled = false;
            beLineType.Location = new System.Drawing.Point(296, 34);
            beLineType.Name = "beLineType";
            beLineType.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            beLineType.Size = new System.Drawing.Size(144, 20);
            beLineType.TabIndex = 25;
            beLineType.ButtonClick += new ButtonPressedEventHandler(beLineType_ButtonClick);
            // 
            // labelControl7
            // 
            labelControl7.Location = new System.Drawing.Point(142, 193);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(4, 13);
            labelControl7.TabIndex = 24;
            labelControl7.Text = "-";
            // 
            // seZL
            // 
            seZL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seZL.Enabled = false;
            seZL.Location = new System.Drawing.Point(152, 190);
            seZL.Name = "seZL";
            seZL.Size = new System.Drawing.Size(62, 20);
            seZL.TabIndex = 23;
            // 
            // seZF
            // 
            seZF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seZF.Enabled = false;
            seZF.Location = new System.Drawing.Point(79, 190);
            seZF.Name = "seZF";
            seZF.Size = new System.Drawing.Size(62, 20);
            seZF.TabIndex = 22;
            // 
            // ceZ
            // 
            ceZ.Location = new System.Drawing.Point(4, 190);
            ceZ.Name = "ceZ";
            ceZ.Properties.Caption = "Kot (Z)";
            ceZ.Size = new System.Drawing.Size(69, 20);
            ceZ.TabIndex = 21;
            ceZ.CheckedChanged += new EventHandler(ceZ_CheckedChanged);
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(142, 167);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(4, 13);
            labelControl6.TabIndex = 20;
            labelControl6.Text = "-";
            // 
            // seRadiusL
            // 
            seRadiusL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seRadiusL.Enabled = false;
            seRadiusL.Location = new System.Drawing.Point(152, 164);
            seRadiusL.Name = "seRadiusL";
            seRadiusL.Size = new System.Drawing.Size(62, 20);
            seRadiusL.TabIndex = 19;
            // 
            // seRadiusF
            // 
            seRadiusF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seRadiusF.Enabled = false;
            seRadiusF.Location = new System.Drawing.Point(79, 164);
            seRadiusF.Name = "seRadiusF";
            seRadiusF.Size = new System.Drawing.Size(62, 20);
            seRadiusF.TabIndex = 18;
            // 
            // ceRadius
            // 
            ceRadius.Location = new System.Drawing.Point(4, 164);
            ceRadius.Name = "ceRadius";
            ceRadius.Properties.Caption = "Yarı Çap";
            ceRadius.Size = new System.Drawing.Size(69, 20);
            ceRadius.TabIndex = 17;
            ceRadius.CheckedChanged += new EventHandler(ceRadius_CheckedChanged);
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(142, 115);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(4, 13);
            labelControl5.TabIndex = 16;
            labelControl5.Text = "-";
            // 
            // seAreaL
            // 
            seAreaL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seAreaL.Enabled = false;
            seAreaL.Location = new System.Drawing.Point(152, 112);
            seAreaL.Name = "seAreaL";
            seAreaL.Size = new System.Drawing.Size(62, 20);
            seAreaL.TabIndex = 15;
            // 
            // seAreaF
            // 
            seAreaF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seAreaF.Enabled = false;
            seAreaF.Location = new System.Drawing.Point(79, 112);
            seAreaF.Name = "seAreaF";
            seAreaF.Size = new System.Drawing.Size(62, 20);
            seAreaF.TabIndex = 14;
            // 
            // ceArea
            // 
            ceArea.Location = new System.Drawing.Point(4, 112);
            ceArea.Name = "ceArea";
            ceArea.Properties.Caption = "Alan (m²)";
            ceArea.Size = new System.Drawing.Size(69, 20);
            ceArea.TabIndex = 13;
            ceArea.CheckedChanged += new EventHandler(ceArea_CheckedChanged);
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(142, 89);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(4, 13);
            labelControl4.TabIndex = 12;
            labelControl4.Text = "-";
            // 
            // seStrokeL
            // 
            seStrokeL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seStrokeL.Enabled = false;
            seStrokeL.Location = new System.Drawing.Point(152, 86);
            seStrokeL.Name = "seStrokeL";
            seStrokeL.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seStrokeL.Size = new System.Drawing.Size(62, 20);
            seStrokeL.TabIndex = 11;
            // 
            // seStrokeF
            // 
            seStrokeF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seStrokeF.Enabled = false;
            seStrokeF.Location = new System.Drawing.Point(79, 86);
            seStrokeF.Name = "seStrokeF";
            seStrokeF.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seStrokeF.Size = new System.Drawing.Size(62, 20);
            seStrokeF.TabIndex = 10;
            // 
            // ceStroke
            // 
            ceStroke.Location = new System.Drawing.Point(4, 86);
            ceStroke.Name = "ceStroke";
            ceStroke.Properties.Caption = "Kalınlık";
            ceStroke.Size = new System.Drawing.Size(69, 20);
            ceStroke.TabIndex = 9;
            ceStroke.CheckedChanged += new EventHandler(ceStroke_CheckedChanged);
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(142, 63);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(4, 13);
            labelControl3.TabIndex = 8;
            labelControl3.Text = "-";
            // 
            // seAngleL
            // 
            seAngleL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seAngleL.Enabled = false;
            seAngleL.Location = new System.Drawing.Point(152, 60);
            seAngleL.Name = "seAngleL";
            seAngleL.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seAngleL.Size = new System.Drawing.Size(62, 20);
            seAngleL.TabIndex = 7;
            // 
            // seAngleF
            // 
            seAngleF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seAngleF.Enabled = false;
            seAngleF.Location = new System.Drawing.Point(79, 60);
            seAngleF.Name = "seAngleF";
            seAngleF.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seAngleF.Size = new System.Drawing.Size(62, 20);
            seAngleF.TabIndex = 6;
            // 
            // ceAngle
            // 
            ceAngle.Location = new System.Drawing.Point(4, 60);
            ceAngle.Name = "ceAngle";
            ceAngle.Properties.Caption = "Açı";
            ceAngle.Size = new System.Drawing.Size(69, 20);
            ceAngle.TabIndex = 5;
            ceAngle.CheckedChanged += new EventHandler(ceAngle_CheckedChanged);
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(142, 37);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(4, 13);
            labelControl2.TabIndex = 4;
            labelControl2.Text = "-";
            // 
            // seHeightL
            // 
            seHeightL.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seHeightL.Enabled = false;
            seHeightL.Location = new System.Drawing.Point(152, 34);
            seHeightL.Name = "seHeightL";
            seHeightL.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seHeightL.Size = new System.Drawing.Size(62, 20);
            seHeightL.TabIndex = 3;
            // 
            // seHeightF
            // 
            seHeightF.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seHeightF.Enabled = false;
            seHeightF.Location = new System.Drawing.Point(79, 34);
            seHeightF.Name = "seHeightF";
            seHeightF.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            seHeightF.Size = new System.Drawing.Size(62, 20);
            seHeightF.TabIndex = 2;
            // 
            // ceHeight
            // 
            ceHeight.Location = new System.Drawing.Point(4, 34);
            ceHeight.Name = "ceHeight";
            ceHeight.Properties.Caption = "Boy/Ölçek";
            ceHeight.Size = new System.Drawing.Size(69, 20);
            ceHeight.TabIndex = 1;
            ceHeight.CheckedChanged += new EventHandler(ceHeight_CheckedChanged);
            // 
            // GeometrySelector
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(473, 603);
            Controls.Add(groupControl1);
            Controls.Add(ceSaveSetting);
            Controls.Add(panelControl2);
            Controls.Add(simpleButton14);
            Controls.Add(btLastSelection);
            Controls.Add(simpleButton13);
            Controls.Add(simpleButton11);
            Controls.Add(simpleButton12);
            Controls.Add(checkButton1);
            Controls.Add(teText);
            Controls.Add(labelControl1);
            Controls.Add(simpleButton7);
            Controls.Add(simpleButton9);
            Controls.Add(simpleButton4);
            Controls.Add(simpleButton5);
            Controls.Add(simpleButton6);
            Controls.Add(panelControl1);
            Controls.Add(simpleButton3);
            Controls.Add(simpleButton2);
            Controls.Add(simpleButton1);
            Controls.Add(layerTree);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GeometrySelector";
            Text = "Pek";
            ((ISupportInitialize)(layerTree)).EndInit();
            ((ISupportInitialize)(riSelect)).EndInit();
            ((ISupportInitialize)(riLock)).EndInit();
            ((ISupportInitialize)(panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(ceSmartObject.Properties)).EndInit();
            ((ISupportInitialize)(ceBlockGeometry.Properties)).EndInit();
            ((ISupportInitialize)(ceTriangle3D.Properties)).EndInit();
            ((ISupportInitialize)(ceRaster.Properties)).EndInit();
            ((ISupportInitialize)(ceCircle3D.Properties)).EndInit();
            ((ISupportInitialize)(ceSpiral.Properties)).EndInit();
            ((ISupportInitialize)(ceArc3D.Properties)).EndInit();
            ((ISupportInitialize)(ceMapSheet.Properties)).EndInit();
            ((ISupportInitialize)(ceText3D.Properties)).EndInit();
            ((ISupportInitialize)(ceCurve3D.Properties)).EndInit();
            ((ISupportInitialize)(cePolygon3D.Properties)).EndInit();
            ((ISupportInitialize)(cePolyline3D.Properties)).EndInit();
            ((ISupportInitialize)(ceLine3D.Properties)).EndInit();
            ((ISupportInitialize)(ceSymbol3D.Properties)).EndInit();
            ((ISupportInitialize)(cePoint3D.Properties)).EndInit();
            ((ISupportInitialize)(ceIn.Properties)).EndInit();
            ((ISupportInitialize)(ceOut.Properties)).EndInit();
            ((ISupportInitialize)(ceIntersect.Properties)).EndInit();
            ((ISupportInitialize)(teText.Properties)).EndInit();
            ((ISupportInitialize)(panelControl2)).EndInit();
            panelControl2.ResumeLayout(false);
            ((ISupportInitialize)(groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((ISupportInitialize)(cbFonts.Properties)).EndInit();
            ((ISupportInitialize)(sePerimeterL.Properties)).EndInit();
            ((ISupportInitialize)(sePerimeterF.Properties)).EndInit();
            ((ISupportInitialize)(cePerimeter.Properties)).EndInit();
            ((ISupportInitialize)(cePointCode.Properties)).EndInit();
            ((ISupportInitialize)(tePointCode.Properties)).EndInit();
            ((ISupportInitialize)(beColor.Properties)).EndInit();
            ((ISupportInitialize)(ceColor.Properties)).EndInit();
            ((ISupportInitialize)(ceFont.Properties)).EndInit();
            ((ISupportInitialize)(beSymbol.Properties)).EndInit();
            ((ISupportInitialize)(ceSymbol.Properties)).EndInit();
            ((ISupportInitialize)(ceLineType.Properties)).EndInit();
            ((ISupportInitialize)(beLineType.Properties)).EndInit();
            ((ISupportInitialize)(seZL.Properties)).EndInit();
            ((ISupportInitialize)(seZF.Properties)).EndInit();
            ((ISupportInitialize)(ceZ.Properties)).EndInit();
            ((ISupportInitialize)(seRadiusL.Properties)).EndInit();
            ((ISupportInitialize)(seRadiusF.Properties)).EndInit();
            ((ISupportInitialize)(ceRadius.Properties)).EndInit();
            ((ISupportInitialize)(seAreaL.Properties)).EndInit();
            ((ISupportInitialize)(seAreaF.Properties)).EndInit();
            ((ISupportInitialize)(ceArea.Properties)).EndInit();
            ((ISupportInitialize)(seStrokeL.Properties)).EndInit();
            ((ISupportInitialize)(seStrokeF.Properties)).EndInit();
            ((ISupportInitialize)(ceStroke.Properties)).EndInit();
            ((ISupportInitialize)(seAngleL.Properties)).EndInit();
            ((ISupportInitialize)(seAngleF.Properties)).EndInit();
            ((ISupportInitialize)(ceAngle.Properties)).EndInit();
            ((ISupportInitialize)(seHeightL.Properties)).EndInit();
            ((ISupportInitialize)(seHeightF.Properties)).EndInit();
            ((ISupportInitialize)(ceHeight.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Buttons

        private void simpleButton10_Click(object sender, EventArgs e)
        {
            cePoint3D.Checked = cePoint3D.Enabled;
            ceSymbol3D.Checked = ceSymbol3D.Enabled;
            ceLine3D.Checked = ceLine3D.Enabled;
            cePolyline3D.Checked = cePolyline3D.Enabled;
            cePolygon3D.Checked = cePolygon3D.Enabled;
            ceText3D.Checked = ceText3D.Enabled;
            ceCurve3D.Checked = ceCurve3D.Enabled;
            ceArc3D.Checked = ceArc3D.Enabled;
            ceCircle3D.Checked = ceCircle3D.Enabled;
            ceTriangle3D.Checked = ceTriangle3D.Enabled;
            ceSpiral.Checked = ceSpiral.Enabled;
            ceMapSheet.Checked = ceMapSheet.Enabled;
            ceRaster.Checked = ceRaster.Enabled;
            ceBlockGeometry.Checked = ceBlockGeometry.Enabled;
        }

        private void simpleButton8_Click(object sender, EventArgs e)
        {
            cePoint3D.Checked = cePoint3D.Enabled && !cePoint3D.Checked;
            ceSymbol3D.Checked = ceSymbol3D.Enabled && !ceSymbol3D.Checked;
            ceLine3D.Checked = ceLine3D.Enabled && !ceLine3D.Checked;
            cePolyline3D.Checked = cePolyline3D.Enabled && !cePolyline3D.Checked;
            cePolygon3D.Checked = cePolygon3D.Enabled && !cePolygon3D.Checked;
            ceText3D.Checked = ceText3D.Enabled && !ceText3D.Checked;
            ceCurve3D.Checked = ceCurve3D.Enabled && !ceCurve3D.Checked;
            ceArc3D.Checked = ceArc3D.Enabled && !ceArc3D.Checked;
            ceCircle3D.Checked = ceCircle3D.Enabled && !ceCircle3D.Checked;
            ceTriangle3D.Checked = ceTriangle3D.Enabled && !ceTriangle3D.Checked;
            ceSpiral.Checked = ceSpiral.Enabled && !ceSpiral.Checked;
            ceMapSheet.Checked = ceMapSheet.Enabled && !ceMapSheet.Checked;
            ceRaster.Checked = ceRaster.Enabled && !ceRaster.Checked;
            ceBlockGeometry.Checked = ceBlockGeometry.Enabled && !ceBlockGeometry.Checked;
        }
        
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.SelectAll);
            Close();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.DrawRect);
            Close();
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.DrawPolygon);
            Close();
        }

        private void simpleButton5_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.SelectPolygon);
            Close();
        }

        private void simpleButton6_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.DrawCircle);
            Close();
        }

        private void simpleButton9_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.SingleObject);
            Close();
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            ApplyConfig(SelectionType.DrawLine);
            Close();
        }

        private void ceIn_CheckedChanged(object sender, EventArgs e)
        {
            if (ceIn.Checked && ceOut.Checked)
            {
                ceOut.Checked = false;
            }
        }

        private void ceOut_CheckedChanged(object sender, EventArgs e)
        {
            if (ceOut.Checked && ceIn.Checked)
            {
                ceIn.Checked = false;
            }
        }

        private void simpleButton13_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < layerTree.Nodes.Count; i++)
            {
                layerTree.Nodes[i].SetValue(1, false);
                if (layerTree.Nodes[i].Nodes.Count > 0)
                {
                    for (var ii = 0; ii < layerTree.Nodes[i].Nodes.Count; ii++)
                    {
                        layerTree.Nodes[i].Nodes[ii].SetValue(1, false);
                    }
                }
            }
        }

        private void simpleButton11_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < layerTree.Nodes.Count; i++)
            {
                var layer = (ILayer)layerTree.Nodes[i].Tag;
                layerTree.Nodes[i].SetValue(1, !layer.Lock);
                if (layerTree.Nodes[i].Nodes.Count > 0)
                {
                    for (var ii = 0; ii < layerTree.Nodes[i].Nodes.Count; ii++)
                    {
                        var childLayer = (ILayer)layerTree.Nodes[i].Nodes[ii].Tag;
                        layerTree.Nodes[i].Nodes[ii].SetValue(1, !childLayer.Lock);
                    }
                }
            }
        }

        private void simpleButton12_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < layerTree.Nodes.Count; i++)
            {                
                var selected = (bool)layerTree.Nodes[i].GetValue(1);
                var layer = (ILayer)layerTree.Nodes[i].Tag;
                if (!layer.Lock)
                {
                    layerTree.Nodes[i].SetValue(1, !selected);
                }
                if (layerTree.Nodes[i].Nodes.Count > 0)
                {
                    for (var ii = 0; ii < layerTree.Nodes[i].Nodes.Count; ii++)
                    {
                        var childLayer = (ILayer)layerTree.Nodes[i].Nodes[ii].Tag;
                        if (!childLayer.Lock)
                        {
                            selected = (bool)layerTree.Nodes[i].Nodes[ii].GetValue(1);
                            layerTree.Nodes[i].Nodes[ii].SetValue(1, !selected);
                        }
                    }
                }
            }
        }

        private void layerTree_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            var layer = (ILayer)e.Node.Tag;
            
            if (!layer.Lock && e.Node.Nodes.Count > 0)
            {
                e.Node.SetValue(1, e.Value);
                for (var i = 0; i < e.Node.Nodes.Count; i++)
                {
                    var childLayer = (ILayer)e.Node.Nodes[i].Tag;
                    if (!childLayer.Lock)
                    {
                        e.Node.Nodes[i].SetValue(1, e.Value);
                    }
                }
            }
        }

        private void dropDownButton1_Click(object sender, EventArgs e)
        {
            var selector = (Commands.GeometrySelector)Command;
            selector.SelectionType = SelectionType.LastSelect;
            selector.ExecuteLastSelect();
            Close();
        }

        private void simpleButton14_Click(object sender, EventArgs e)
        {
            var location = (GeometryLocation)ReadInt32("GeometryLocation", 0);
            ceIn.Checked = ((int)(location & GeometryLocation.In)) != 0;
            ceOut.Checked = (int)(location & GeometryLocation.Out) != 0;
            ceIntersect.Checked = (int)(location & GeometryLocation.Intersect) != 0;
            var scope = Command.Owner.CommandScope;
            var query = (ObjectQuery)ReadInt32("ObjectQuery", 0);
            cePoint3D.Checked = (query & scope).HasFlag(ObjectQuery.Point);
            ceSymbol3D.Checked = (query & scope).HasFlag(ObjectQuery.Symbol);
            ceLine3D.Checked = (query & scope).HasFlag(ObjectQuery.Line);
            cePolyline3D.Checked = (query & scope).HasFlag(ObjectQuery.Polyline);
            cePolygon3D.Checked = (query & scope).HasFlag(ObjectQuery.Polygon);
            ceCurve3D.Checked = (query & scope).HasFlag(ObjectQuery.Curve);
            ceText3D.Checked = (query & scope).HasFlag(ObjectQuery.Text);
            ceArc3D.Checked = (query & scope).HasFlag(ObjectQuery.Arc);
            ceCircle3D.Checked = (query & scope).HasFlag(ObjectQuery.Circle);
            ceTriangle3D.Checked = (query & scope).HasFlag(ObjectQuery.Triangle);
            ceSpiral.Checked = (query & scope).HasFlag(ObjectQuery.Spiral);
            ceMapSheet.Checked = (query & scope).HasFlag(ObjectQuery.MapSheet);
            ceRaster.Checked = (query & scope).HasFlag(ObjectQuery.Raster);
            ceBlockGeometry.Checked = (query & scope).HasFlag(ObjectQuery.Block);
            ceSmartObject.Checked = (query & scope).HasFlag(ObjectQuery.SmartObject);
            teText.Text = Read("FilterText");
            var layers = Read("Layers");
            if (!string.IsNullOrWhiteSpace(layers))
            {
                var layerNames = layers.Split(new[]
                                     {
                                      ","
                                     },
                                     StringSplitOptions.RemoveEmptyEntries);
                foreach (var treeListNode in layerTree.NodesIterator.All)
                {
                    var displayText = treeListNode.GetDisplayText(colName);
                    var isSelected = false;
                    foreach (var layerName in layerNames)
                    {
                        if (string.Equals(displayText, layerName))
                        {
                            isSelected = true;
                        }
                    }
                    treeListNode.SetValue(colSelect, isSelected);
                }
            }
        }

        #endregion Buttons
        
        #region Event Handlers

        private void checkButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkButton1.Checked)
            {
                Size = new System.Drawing.Size(475, 635);
                return;
            }
            Size = new System.Drawing.Size(475, 395);
        }

        private void ceHeight_CheckedChanged(object sender, EventArgs e)
        {
            if (ceHeight.Checked)
            {
                seHeightF.Enabled = true;
                seHeightL.Enabled = true;
                seHeightF.Focus();
                return;
            }
            seHeightF.Enabled = false;
            seHeightF.Value = 0m;
            seHeightL.Enabled = false;
            seHeightL.Value = 0m;
        }

        private void ceAngle_CheckedChanged(object sender, EventArgs e)
        {
            if (ceAngle.Checked)
            {
                seAngleF.Enabled = true;
                seAngleL.Enabled = true;
                seAngleF.Focus();
                return;
            }
            seAngleF.Enabled = false;
            seAngleF.Value = 0m;
            seAngleL.Enabled = false;
            seAngleL.Value = 0m;
        }
        
        private void ceStroke_CheckedChanged(object sender, EventArgs e)
        {
            if (ceStroke.Checked)
            {
                seStrokeF.Enabled = true;
                seStrokeL.Enabled = true;
                seStrokeF.Focus();
                return;
            }
            seStrokeF.Enabled = false;
            seStrokeF.Value = 0m;
            seStrokeL.Enabled = false;
            seStrokeL.Value = 0m;
        }

        private void ceArea_CheckedChanged(object sender, EventArgs e)
        {
            if (ceArea.Checked)
            {
                seAreaF.Enabled = true;
                seAreaL.Enabled = true;
                seAreaF.Focus();
                return;
            }
            seAreaF.Enabled = false;
            seAreaF.Value = 0m;
            seAreaL.Enabled = false;
            seAreaL.Value = 0m;
        }

        private void ceRadius_CheckedChanged(object sender, EventArgs e)
        {
            if (ceRadius.Checked)
            {
                seRadiusF.Enabled = true;
                seRadiusL.Enabled = true;
                seRadiusF.Focus();
                return;
            }
            seRadiusF.Enabled = false;
            seRadiusF.Value = 0m;
            seRadiusL.Enabled = false;
            seRadiusL.Value = 0m;
        }

        private void ceZ_CheckedChanged(object sender, EventArgs e)
        {
            if (ceZ.Checked)
            {
                seZF.Enabled = true;
                seZL.Enabled = true;
                seZF.Focus();
                return;
            }
            seZF.Enabled = false;
            seZF.Value = 0m;
            seZL.Enabled = false;
            seZL.Value = 0m;
        }

        private void ceLineType_CheckedChanged(object sender, EventArgs e)
        {
            if (ceLineType.Checked)
            {
                beLineType.Enabled = true;
                beLineType.Focus();
                return;
            }
            beLineType.Enabled = false;
            beLineType.Text = "";
        }

        private void ceSymbol_CheckedChanged(object sender, EventArgs e)
        {
            if (ceSymbol.Checked)
            {
                beSymbol.Enabled = true;
                beSymbol.Focus();
                return;
            }
            beSymbol.Enabled = false;
            beSymbol.Text = "";
        }

        private void ceFont_CheckedChanged(object sender, EventArgs e)
        {
            if (ceFont.Checked)
            {
                cbFonts.Enabled = true;
                cbFonts.Focus();
                return;
            }

            cbFonts.Enabled = false;
            foreach (CheckedListBoxItem item in cbFonts.Properties.Items)
            {
                item.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        private void ceColor_CheckedChanged(object sender, EventArgs e)
        {
            if (ceColor.Checked)
            {
                beColor.Enabled = true;
                beColor.Focus();
                return;
            }
            beColor.Enabled = false;
            beColor.Text = "0";
        }

        private void cePointCode_CheckedChanged(object sender, EventArgs e)
        {
            if (cePointCode.Checked)
            {
                tePointCode.Enabled = true;
                tePointCode.Focus();
                return;
            }
            tePointCode.Enabled = false;
            tePointCode.Text = "";
        }

        private void beLineType_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var lineType = HostApplication.MainForm.GetLineStyle();
            if (lineType != null)
            {
                beLineType.Text = lineType.Name;
                beLineType.Tag  = lineType;
            }
        }

        private void beSymbol_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var symbolStyle = HostApplication.MainForm.GetSymbolStyle();
            if (symbolStyle != null)
            {
                beSymbol.Text = symbolStyle.Name;
                beSymbol.Tag  = symbolStyle;
            }
        }

        private void beColor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            beColor.Text = HostApplication.MainForm.GetColorIndex().ToString();
        }

        private void cePerimeter_CheckedChanged(object sender, EventArgs e)
        {
            if (cePerimeter.Checked)
            {
                sePerimeterF.Enabled = true;
                sePerimeterL.Enabled = true;
                sePerimeterF.Focus();
                return;
            }
            sePerimeterF.Enabled = false;
            sePerimeterF.Value = 0m;
            sePerimeterL.Enabled = false;
            sePerimeterL.Value = 0m;
        }

        private void riSelect_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var layer = (ILayer)layerTree.FocusedNode.Tag;
            if (layer.Lock)
            {
                e.Cancel = true;
            }
        }

        #endregion Event Handlers

    }
}
