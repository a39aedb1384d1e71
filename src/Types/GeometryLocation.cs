/*
 * All is 11 (In, On and Intersect), so a test against All does not match Out (4).
 */
using System;

namespace BravaZa.GeoCAD.Types;

[Flags]
public enum GeometryLocation
{
    None = 0,
    In = 0x1,
    On = 0x2,
    Out = 0x4,
    Intersect = 0x8,
    All = In | On | Intersect
}
