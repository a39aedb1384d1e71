/*
 * Six doubles in sequential layout, so they marshal as six consecutive doubles in field order A to
 * F.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

[StructLayout(LayoutKind.Sequential)]
public struct RasterAffineMatrix
{
    public double A;
    public double B;
    public double C;
    public double D;
    public double E;
    public double F;
}
