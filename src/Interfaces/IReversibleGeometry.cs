/*
 * Geometry whose void Reverse leaves its result on the geometry itself.
 */
namespace BravaZa.GeoCAD.Interfaces;

public interface IReversibleGeometry : IGeometry
{
    void Reverse();
}
