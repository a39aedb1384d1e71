/*
 * A command that exposes a Precision, a numeric Value and a one-byte bool Result.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperCommand : ICommand
    {
        int Precision { get; }
        double Value { get; }
        bool Result { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}
