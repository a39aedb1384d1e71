/*
 * Pixel is 0 and so is the default.
 */
namespace BravaZa.GeoCAD.Models;

public enum FontSizeType
{
    Pixel,
    Metric
}
