/*
 * An extent extended with a double pixel size and an integer System.Drawing Size for the screen.
 */
using System.Drawing;

namespace BravaZa.GeoCAD.Interfaces;

public interface IViewPort  : IExtent
{
    double PixelSize { get; }

    Size Screen { get; }
}
