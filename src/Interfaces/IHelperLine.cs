/*
 * A drawing helper object that is also a line segment.
 */
namespace BravaZa.GeoCAD.Interfaces;

public interface IHelperLine : IHelperObject, ILineSegment
{
}
