/*
 * A helper text object that is also a 2D vertex and carries a settable Text string.
 */
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHelperText : IHelperObject, IVertex2D
    {
        string Text { get; set; }
    }
}
