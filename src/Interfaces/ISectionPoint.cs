/*
 * Cross-section point with offset, elevation Z, text code and optional world X/Y, where HasWorldXY
 * flags whether those world values are set.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public interface ISectionPoint
{
    IntPtr Handle { get; }
    double Offset { get; set; }
    double Z { get; set; }
    bool HasWorldXY { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    double WorldX { get; set; }
    double WorldY { get; set; }
    string Code { get; set; }
}
