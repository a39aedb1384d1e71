/*
 * Declares a disposable segment with settable First and Last 3D vertices, its place in a parent
 * geometry (ring, first vertex, index) and read-only measures such as angle, slopes and middle
 * point.
 */
using System;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ILineSegment : INativeWrapper, IDisposable
    {
        IGeometry Parent { get; }
        int RingIndex { get; }
        int FirstVertexIndex { get; }
        IVertex3D First { get; set; }
        IVertex3D Last { get; set; }
        int Index { get; }
        double Angle { get; }
        /// <summary>
        /// Perimeter is settable, unlike the other measures.
        /// </summary>
        double Perimeter { get; set; }
        double AngularDistance { get; }
        double HorizontalSlope { get; }
        double VerticalSlope { get; }
        IVertex2D Middle { get; }
        long IsPointOnCoord(IVertex2D vertex, double tolerance);
        void Reverse();
    }
}
