/*
 * Window contract that draws a project through a GDI renderer and offers redraw, activation,
 * focus, text refresh, a cursor and a thumbnail bitmap.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IDrawControl : IWin32Window
    {
        IGDIRenderer Renderer { get; }
        IProject Project { get; }

        void Draw();
        void UpdateDraw();
        void Activate();
        void Focus();
        void UpdateText();

        Cursor Cursor { get; set; }
        Bitmap GetThumbnailImage();
    }
}
