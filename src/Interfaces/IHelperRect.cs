/*
 * A fillable helper rectangle that is also an extent, defined by settable First and Last vertices.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperRect : IHelperShape, IExtent
    {
        IVertex2D First { get; set; }
        IVertex2D Last { get; set; }
    }
}
