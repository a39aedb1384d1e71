/*
 * Base arc members on top of a 3D vertex: start and sweep angles, radius, perimeter, and a
 * tolerance-based point test that returns a long.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public interface IBaseArc : IVertex3D
    {
        double StartAngle { get; set; }
        double SweepAngle { get; set; }
        double Radius { get; set; }
        double Perimeter { get; }

        long IsPointOnCoord(IVertex2D vertex, double tolerance);
    }
}
