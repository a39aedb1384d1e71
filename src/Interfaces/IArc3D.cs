/*
 * Arc contract that adds start and sweep vertices, a total angle, a per-degree perimeter, a stroke
 * direction, and an arc calculation from three vertices to the base arc members.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IArc3D : IBaseArc, ISingleVertexGeometry
    {
        IVertex2D StartVertex { get; }
        IVertex2D SweepVertex { get; }

        double TotalAngle { get; }
        double Perimeter1Degree { get; }
        StrokeDirection StrokeDirection { get; set; }

        void CalculateFor2Tangent(IVertex2D first, IVertex2D middle, IVertex2D last);
    }
}
