/*
 * Values start at 1, so the default of 0 matches neither member.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum LineTypeStatus
{
    WrongReference = 1,
    ReferenceLimitExceeded = 2
}
