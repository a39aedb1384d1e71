/*
 * Values are -1 and 1, so the default of 0 is neither member.
 */
namespace BravaZa.GeoCAD.Types;

public enum RingState
{
    Negative = -1,
    Positive = 1
}
