/*
 * Contract for a module that is told when the active project changes and is asked, through
 * one-byte bool queries, whether a project or the application may close; it also supplies popup
 * menus and resources.
 */
using DevExpress.XtraBars;
using System.Resources;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IGeoCADModule
    {
        void ActiveProjectChanged(IProject prev, IProject curr);
        [return: MarshalAs(UnmanagedType.U1)] bool ProjectCloseQuery(IProject project);
        [return: MarshalAs(UnmanagedType.U1)] bool ApplicationCloseQuery();
        object GetPopupMenu(int id, BarManager barManager);
        ResourceManager ResourceManager { get; }
    }
}
