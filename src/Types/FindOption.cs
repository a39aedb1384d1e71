/*
 * Bit flags; for example, LayerHidden | LayerLock gives 3.
 */
using System;

namespace BravaZa.GeoCAD.Types;

[Flags]
public enum FindOption
{
    None = 0,
    LayerHidden = 1,
    LayerLock = 2,
    FirstBreak = 4
}
