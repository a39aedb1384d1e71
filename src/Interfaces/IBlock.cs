/*
 * Block instance contract with an angle, separate X and Y scale factors, a definition string and
 * indexed geometries, plus a definition contract that carries a name and can be cloned or have its
 * geometries replaced.
 */
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IBlockGeometry : ISingleVertexGeometry
    {
        double Angle { get; set; }
        double ScaleFactorY { get; set; }
        double ScaleFactorX { get; set; }

        int Count { get; }
        string Definition { get; }
        IGeometry GetGeometry(int index);
    }

    /// <summary>
    /// DefaultMember("Item") marks the inherited indexer as the default member of the type.
    /// </summary>
    [DefaultMember("Item")]
    public interface IBlockGeometryDefinition : IGeometries
    {
        string Name { get; set; }

        IBlockGeometryDefinition Clone();
        void ReplaceGeometries(INativeList<IGeometry> geometries);
    }
}
