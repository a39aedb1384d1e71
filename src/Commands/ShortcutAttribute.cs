/*
 * Attribute that holds a Windows Forms key combination in its Shortcut property.
 */
using System;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands
{
    public class ShortcutAttribute : Attribute
    {
        private Keys shortcut;
        public Keys Shortcut { get { return shortcut; } set { shortcut = value; } }
    }
}
