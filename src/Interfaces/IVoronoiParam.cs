/*
 * Exposes only the native IntPtr handle of the wrapped object.
 */
using System;

namespace BravaZa.GeoCAD.Interfaces;

public interface IVoronoiParam
{
    IntPtr Handle { get; }
}
