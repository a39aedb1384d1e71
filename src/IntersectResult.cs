/*
 * Intersection outcome bits from 1 to 64; All = 127 sets all seven of them.
 */
using System;

namespace BravaZa.GeoCAD
{
    [Flags]
    public enum IntersectResult
    {
        Outline = 1,
        LastVertex = 2,
        FirstVertex = 4,
        Inline = 8,
        Vertex = 16,
        Parallel = 32,
        Collinear = 64,
        All = 127
    }
}
