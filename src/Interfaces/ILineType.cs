/*
 * A line type is identified by a short Index and a read-only Name.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public interface ILineType : INativeWrapper
    {
        short Index { get; }
        string Name { get; }
    }
}
