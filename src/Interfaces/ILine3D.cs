/*
 * A line is a segment that can be reversed and has a settable StrokeDirection.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ILine3D : ILineSegment, IReversibleGeometry
    {
        StrokeDirection StrokeDirection { get; set; }
    }
}
