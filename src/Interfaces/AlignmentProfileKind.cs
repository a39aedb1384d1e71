/*
 * Two profile kinds for an alignment, Design (0) and Surface (1).
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum AlignmentProfileKind
    {
        Design,
        Surface
    }
}
