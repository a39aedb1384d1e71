/*
 * Append is 0 and Remove is 1.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum SelectType
{
    Append,
    Remove
}
