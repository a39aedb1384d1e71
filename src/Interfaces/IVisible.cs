/*
 * Visibility flag, with the bool marshalled as one byte in both directions.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public interface IVisible
{
    bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
}
