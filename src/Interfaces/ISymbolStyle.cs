/*
 * Native-wrapped symbol style, read-only, given by byte File, short Index and Name.
 */
namespace BravaZa.GeoCAD.Interfaces;

public interface ISymbolStyle : INativeWrapper
{
    byte File { get; }
    short Index { get; }
    string Name { get; }
}
