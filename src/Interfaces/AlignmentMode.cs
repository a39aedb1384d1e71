/*
 * Two ways an alignment is defined, SomePoints or Geometry; IAlignment exposes its mode as
 * read-only.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum AlignmentMode
    {
        SomePoints,
        Geometry
    }
}
