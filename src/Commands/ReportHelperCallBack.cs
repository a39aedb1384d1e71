/*
 * Callback signature that receives a result flag, marshalled as a one-byte bool, together with a
 * native list of geometries.
 */
using BravaZa.GeoCAD.Interfaces;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Commands
{
    public delegate void ReportHelperCallBack([MarshalAs(UnmanagedType.U1)]bool result, INativeList<IGeometry> list);
}
