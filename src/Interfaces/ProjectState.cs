/*
 * Values rise from Idle 0 to Disposed 3 in declared order.
 */
namespace BravaZa.GeoCAD.Interfaces;

public enum ProjectState
{
    Idle = 0,
    Closing = 1,
    Closed = 2,
    Disposed = 3
}
