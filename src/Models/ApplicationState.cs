/*
 * Idle is 0 and Closing is 1, the same numbers ProjectState uses.
 */
namespace BravaZa.GeoCAD.Models;

public enum ApplicationState
{
    Idle = 0,
    Closing = 1
}
