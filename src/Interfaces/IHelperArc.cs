/*
 * Describes an arc helper that is also a 2D vertex, with radius, start and sweep angles and a
 * separate ArcCenter.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperArc : IHelperObject, IVertex2D
    {
        double Radius { get; set; }
        double StartAngle { get; set; }
        double SweepAngle { get; set; }

        IVertex2D ArcCenter();
    }
}
