/*
 * Bit flags whose All member combines the five requests into the value 31.
 */
using System;

namespace BravaZa.GeoCAD.Types;

[Flags]
public enum DrawRequest
{
    None = 0,
    Geometry = 1,
    Raster = 2,
    Position = 4,
    Command = 8,
    Reference = 16,
    All = Geometry | Raster | Position | Command | Reference
}
