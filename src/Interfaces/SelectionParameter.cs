/*
 * Holds a location index, an object query and a list of layer names as private properties.
 */
using BravaZa.GeoCAD.Types;
using System.Collections.Generic;

namespace BravaZa.GeoCAD.Interfaces
{
    public class SelectionParameter
    {
        private int Location { get; set; }
        private ObjectQuery Objects { get; set; }
        private List<string> Layers { get; set; }
    }
}
