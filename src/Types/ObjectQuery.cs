/*
 * Bit flags for selecting geometry kinds, with Linear and All as predefined combinations.
 * ObjectType below is a plain sequential index that has no Section member. Because of that, the
 * two line up bit for bit only up to MapSheet.
 */
using System;

namespace BravaZa.GeoCAD.Types;

[Flags]
public enum ObjectQuery
{
    None = 0,
    Point = 1,
    Symbol = 2,
    Line = 4,
    Polyline = 8,
    Polygon = 16,
    Curve = 32,
    Text = 64,
    Arc = 128,
    Circle = 256,
    Ellipse = 512,
    Triangle = 1024,
    MapSheet = 2048,
    Section = 4096,
    Spiral = 8192,
    Collection = 16384,
    Raster = 32768,
    SmartObject = 65536,
    Block = 131072,
    
    /// <summary>
    /// Linear is 4 + 8 + 16 + 1024 + 2048 + 32768 = 35900.
    /// </summary>
    Linear = Line | Polyline | Polygon | Triangle | MapSheet | Raster,
    /// <summary>
    /// All covers all 18 single flags, giving 262143.
    /// </summary>
    All = Point | Symbol | Line | Polyline | Polygon | Curve | Text | Arc | Circle | Ellipse | Triangle | MapSheet | Spiral | Collection | Raster | Section | SmartObject | Block
}

/// <summary>
/// Shifting 1 by an ObjectType value matches ObjectQuery only through MapSheet (11). After that it
/// is off by one: for example, 1 &lt;&lt; Spiral (12) is 4096, which is ObjectQuery.Section.
/// </summary>
public enum ObjectType
{
    Point,
    Symbol,
    Line,
    Polyline,
    Polygon,
    Curve,
    Text,
    Arc,
    Circle,
    Ellipse,
    Triangle,
    MapSheet,
    Spiral,
    Collection,
    Raster,
    SmartObject,
    Block,
    View,
    /// <summary>
    /// Count equals View at 17, while Layer, Command and Untyped sit apart at 98 to 100.
    /// </summary>
    Count = View,
    Layer = 98,
    Command = 99,
    Untyped = 100
}
