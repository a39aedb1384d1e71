/*
 * Single-vertex geometry whose SmartType gives its kind, with items read by int index through the
 * untyped indexer or GetFeature.
 */
using System.Diagnostics.CodeAnalysis;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces;

public interface ISmartObject : ISingleVertexGeometry
{
    Types.SmartObject SmartType { get; }
    double ScaleFactor { get; set; }
    int Count { get; }
    float Angle { get; set; }
    int Digit { get; set; }

    object this[int index] { get; }

    SmartObjectFeature GetFeature(int index);
}
