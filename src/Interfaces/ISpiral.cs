/*
 * Spiral geometry that is also a list of 3D vertices. It is set up by sign, axis, perimeter, start
 * and reference coordinates, and answers a point at a given distance, the arc centroid and derived
 * angle and offset values.
 */
using System.Collections.Generic;
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces;

/// <summary>
/// Makes the vertex indexer the default member, reached as Item by late-bound callers.
/// </summary>
[DefaultMember("Item")]
public interface ISpiral : IGeometry, IList<IVertex3D>
{
    int Sign { get; set; }
    double Axis { get; set; }
    double Perimeter { get; set; }
    double OveStart { get; set; }
    IVertex3D StartCoord { get; set; }
    IVertex2D CoordForCalculate { get; set; }
    IVertex2D CoordForArcCenter { get; set; }

    void CreatePolyLine();
    IVertex3D CoordByDistance(double distance);
    IVertex3D GetArcCentroid();
    double GetSpiralAngle();
    double GetFlatness();
    double GetLastDeltaX();
    double GetLastDeltaY();
    double GetShiftOfCurve();
    double GetTK();
    double GetTU();
}
