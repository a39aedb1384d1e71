/*
 * Ties LineType to StyleIndex: reading looks the type up in the layer's project by that index, and
 * writing stores the chosen type's Index back into the same native field.
 */
using System;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models;

public abstract unsafe partial class LinearGeometry : Geometry
{
    internal LinearGeometry(BravaZa.GeoCAD.Geometry* wrapper) : base(wrapper)
    {
    }

    public sealed override ILineType LineType
    {
        get
        {
            IProject project = Layer.Project;
            short styleIndex = nativeWrapper->StyleIndex;
            return project.GetLineType(styleIndex);
        }
        set
        {
            short index = value.Index;
            nativeWrapper->StyleIndex = index;
        }
    }
}
