/*
 * Two vertical curve shapes, Parabolic (0) and Circular (1).
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum AlignmentVerticalCurveKind
    {
        Parabolic,
        Circular
    }
}
