/*
 * Transforms one vertex or each vertex of a sequence, and returns nothing, so the passed vertices
 * carry the result.
 */
using System.Collections.Generic;

namespace BravaZa.GeoCAD.Interfaces;

public interface ITransform
{
    /// <summary>
    /// T must be a reference type that implements IVertex2D.
    /// </summary>
    void Transform<T>(IEnumerable<T> array) where T : class, IVertex2D;

    void Transform(IVertex2D vertex);
}
