/*
 * A helper polyline that is a 3D vertex array, indexed through its Item member, plus a read-only
 * Perimeter.
 */
using System.Reflection;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    [DefaultMember("Item")]
    public interface IHelperPolyline : IHelperObject, IVertex3DArray
    {
        double Perimeter { get; }
    }
}
