namespace BravaZa.GeoCAD.Interfaces;

/// <summary>
/// A geometry that is one vertex (point, symbol, text, arc, circle, smart object, block).
/// </summary>
public interface ISingleVertexGeometry : IGeometry, IVertex3D
{
}
