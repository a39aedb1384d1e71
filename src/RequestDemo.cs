using DevExpress.XtraEditors;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BravaZa.GeoCAD
{
    /// <summary>
    /// Asks the licence server for a demo key when shown; closes with OK and the key in LicenseKey
    /// when one is granted, otherwise with Cancel.
    /// </summary>
    public class RequestDemo : XtraForm
    {
        public static string LicenseKey;

        public RequestDemo()
        {
            LicenseKey = null;
            Text = "Demo Talep Et";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override unsafe void OnShown(EventArgs e)
        {
            base.OnShown(e);
            sbyte* key = Module1.LicenseRequestDemo();
            LicenseKey = key == null ? null : Marshal.PtrToStringAnsi((IntPtr)key);
            DialogResult = LicenseKey != null ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
