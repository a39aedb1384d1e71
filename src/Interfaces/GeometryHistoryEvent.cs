/*
 * Event signature that hands listeners the list of geometries the history event concerns.
 */
using System.Collections.Generic;

namespace BravaZa.GeoCAD.Interfaces
{
    public delegate void GeometryHistoryEvent(IList<IGeometry> geometries);
}
