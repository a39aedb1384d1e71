/*
 * Query setup and results for finding geometries: a query type and text, padding, switches for
 * focus, invisible layers and screen scope, an Execute call that returns a one-byte bool, a Result
 * list, Reset, and Select and Focus by int index.
 */
using BravaZa.GeoCAD.Types;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IFilterGeometry
    {
        ObjectQuery QueryType { get; set; }
        string QueryText { get; set; }
        double Padding { get; set; }

        bool FocusGeometry { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool SearchInvisibleLayers { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool InScreen { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        INativeList<IGeometry> Result { get; }

        [return: MarshalAs(UnmanagedType.U1)]
        bool Execute();
        void Reset();
        void Select(int index);
        void Focus(int index);
    }
}
