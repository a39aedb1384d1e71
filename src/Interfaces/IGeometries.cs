/*
 * Native-backed list of geometries whose indexer is the Item member.
 */
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces;

[DefaultMember("Item")]
public interface IGeometries : INativeList<IGeometry>
{
}
