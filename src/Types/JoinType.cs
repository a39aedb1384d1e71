/*
 * Square is 0 and therefore the default join.
 */
namespace BravaZa.GeoCAD.Types;

public enum JoinType
{
    Square,
    Round,
    Miter
}
