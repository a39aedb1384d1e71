/*
 * Describes one named mask ring of a raster, with its vertices, extent, visibility and
 * InTransparent or OutTransparent type.
 */
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public enum RasterRingType
{
    InTransparent,
    OutTransparent
}

public interface IRasterRing
{
    string Name { get; set; }
    bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    RasterRingType Type { get; set; }
    IVertex2D[] Vertices { get; }
    IExtent Extent { get; }
}
