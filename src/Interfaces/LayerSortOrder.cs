/*
 * Layer ordering choice; Creation is 0 and therefore the default.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum LayerSortOrder
{
    Creation,
    Name
}
