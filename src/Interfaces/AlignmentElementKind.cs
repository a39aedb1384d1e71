/*
 * Element kinds an alignment is built from: Line (0), Arc (1) or Spiral (2).
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum AlignmentElementKind
    {
        Line,
        Arc,
        Spiral
    }
}
