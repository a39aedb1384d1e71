/*
 * Powers of two that can be ORed, although without [Flags] ToString prints combinations as
 * numbers.
 */
namespace BravaZa.GeoCAD.Types;

public enum InitOptions
{
    ReverseSolution = 1,
    StrictlySimple = 2,
    PreserveCollinear = 4
}
