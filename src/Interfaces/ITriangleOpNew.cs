/*
 * Exposes only the native IntPtr handle of the wrapped object.
 */
using System;

namespace BravaZa.GeoCAD.Interfaces;

public interface ITriangleOpNew
{
    IntPtr Handle { get; }
}
