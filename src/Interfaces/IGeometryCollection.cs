/*
 * A geometry holding other geometries: enumerable and counted, with clearing, copying into an
 * array and first and last access.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public interface IGeometryCollection : IGeometry, IEnumerable<IGeometry>
{
    int Count { get; }
    bool IsReadOnly { [return: MarshalAs(UnmanagedType.U1)] get; }
    void Clear();
    void CopyTo(IGeometry[] array, int arrayIndex);
    IGeometry First();
    IGeometry Last();
}
