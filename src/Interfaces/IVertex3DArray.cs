/*
 * List of 3D vertices over a native array handle, with perimeter, area and First/Last accessors.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces;

/// <summary>
/// Makes the vertex indexer the default member, named Item.
/// </summary>
[DefaultMember("Item")]

public interface IVertex3DArray : IList<IVertex3D>, IVertexArray
{
    double Perimeter { get; }

    double Area { get; }

    IVertex3D First();

    IVertex3D Last();
}
