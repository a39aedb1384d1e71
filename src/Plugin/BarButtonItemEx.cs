using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Plugin
{
    /// <summary>
    /// A ribbon button that also carries an integer ActionId, so a click can be mapped to a command
    /// through IBarItem.
    /// </summary>
    public class BarButtonItemEx : BarButtonItem, IBarItem
    {
        protected int _ActionId;
        private System.ComponentModel.Container components = null;

        public BarButtonItemEx()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure the base BarButtonItem is disposed even if disposing
            // the components throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Re-exposes the base RibbonStyle under this type. Get and set pass straight through to
        /// the base property.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle
        {
            get { return base.RibbonStyle; }
            set { base.RibbonStyle = value; }
        }
        /// <summary>
        /// A plain stored value that is never checked here. It is 0 until it is set.
        /// </summary>
        public int ActionId
        {
            get { return _ActionId; }
            set { _ActionId = value; }
        }
    }
}
