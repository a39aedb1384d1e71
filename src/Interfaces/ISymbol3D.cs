/*
 * Single-vertex symbol with float angle and height and a style named by string.
 */
namespace BravaZa.GeoCAD.Interfaces;

public interface ISymbol3D : ISingleVertexGeometry
{
    float Angle { get; set; }
    float Height { get; set; }
    string Style { get; set; }
}
