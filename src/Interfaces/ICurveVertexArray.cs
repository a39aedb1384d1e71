/*
 * List of curve vertices that adds First, Last and a total perimeter.
 */
using System.Collections.Generic;
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces
{
    [DefaultMember("Item")]
    public interface ICurveVertexArray : IList<ICurveVertex>
    {
        double Perimeter { get; }

        ICurveVertex First();
        ICurveVertex Last();
    }
}
