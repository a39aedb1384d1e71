/*
 * Cursor modes as bit flags, so modes can combine: for example Draw | Snap = 5, and Default = 0
 * has no bit set.
 */
using System;

namespace BravaZa.GeoCAD
{
    [Flags]
    public enum CommandCursor
    {
        Default = 0,
        Draw = 1,
        Select = 2,
        Snap = 4
    }
}
