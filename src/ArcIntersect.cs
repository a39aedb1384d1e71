/*
 * Result codes for arc intersection tests; Tangent, Parallel and Collinear take the values 16, 32
 * and 64, which match the Vertex, Parallel and Collinear bits of IntersectResult.
 */
namespace BravaZa.GeoCAD
{
    public enum ArcIntersect
    {
        None,
        Intersect,
        Tangent = 16,
        Parallel = 32,
        Collinear = 64
    }
}
