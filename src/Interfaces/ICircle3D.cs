/*
 * Circle contract on the base arc members; it redeclares Radius with the same signature and adds a
 * stroke direction and a per-degree perimeter.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICircle3D : IBaseArc, ISingleVertexGeometry
    {
        double Radius { get; set; }
        StrokeDirection StrokeDirection { get; set; }
        double Perimeter1Degree { get; }
    }
}
