/*
 * Declares the contract for a drawing layer that creates, holds and looks up geometry and carries
 * the display settings used to draw it. Each Create method takes an add flag next to its
 * shape-specific arguments. The layer exposes its contents both per ObjectType through the indexer
 * and as one typed native list per kind. Layers nest through Parent, ParentHandle and
 * ChildLayerCount. Many display options come as a bool paired with a value, such as fixed pixel
 * sizes and visible scale limits. Each bool here is marshalled as a one-byte value.
 */
using BravaZa.GeoCAD.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    /// <summary>
    /// Equality comes from both IEqualityComparer and IEquatable, and visibility comes from
    /// IVisible.
    /// </summary>
    public interface ILayer : INativeObject, IVisible, IEqualityComparer<ILayer>, IEquatable<ILayer>
    {
        IPoint3D CreatePoint([MarshalAs(UnmanagedType.U1)] bool add);
        ISymbol3D CreateSymbol([MarshalAs(UnmanagedType.U1)] bool add);
        ILine3D CreateLine([MarshalAs(UnmanagedType.U1)] bool add);
        /// <summary>
        /// CreatePolyline, CreatePolygon and CreateCurve have overloads that take an integer count,
        /// while CreatePolygonEx takes a ring count instead.
        /// </summary>
        IPolyline3D CreatePolyline(int count, [MarshalAs(UnmanagedType.U1)] bool add);
        IPolyline3D CreatePolyline([MarshalAs(UnmanagedType.U1)] bool add);
        IPolygon3D CreatePolygon(int count, [MarshalAs(UnmanagedType.U1)] bool add);
        /// <summary>
        /// Builds a polygon from an existing list of linear rings.
        /// </summary>
        IPolygon3D CreatePolygon(List<ILinearRing> rings, [MarshalAs(UnmanagedType.U1)] bool add);
        IPolygon3D CreatePolygon([MarshalAs(UnmanagedType.U1)] bool add);
        IPolygon3D CreatePolygonEx(int ringCount, [MarshalAs(UnmanagedType.U1)] bool add);
        ICurve3D CreateCurve(int vertexCount, [MarshalAs(UnmanagedType.U1)] bool add);
        ICurve3D CreateCurve([MarshalAs(UnmanagedType.U1)] bool add);
        IText3D CreateText([MarshalAs(UnmanagedType.U1)] bool add);
        ITriangle3D CreateTriangle([MarshalAs(UnmanagedType.U1)] bool add);
        IMapSheet CreateMapsheet([MarshalAs(UnmanagedType.U1)] bool add);
        ISpiral CreateSpiral([MarshalAs(UnmanagedType.U1)] bool add);
        IGeometryCollection CreateCollection([MarshalAs(UnmanagedType.U1)] bool add);
        /// <summary>
        /// The kind of smart object comes from the Types.SmartObject argument.
        /// </summary>
        ISmartObject CreateSmartObject(Types.SmartObject type, [MarshalAs(UnmanagedType.U1)] bool add);
        /// <summary>
        /// Blocks are placed from a definition at a given scale.
        /// </summary>
        IBlockGeometry CreateBlock(IBlockGeometryDefinition definition, double scale, [MarshalAs(UnmanagedType.U1)] bool add);
        IArc3D CreateArc([MarshalAs(UnmanagedType.U1)] bool add);
        ICircle3D CreateCircle([MarshalAs(UnmanagedType.U1)] bool add);

        void Add(IGeometry geometry);
        void Remove(IGeometry geometry);
        /// <summary>
        /// Returns the geometries of one ObjectType as an IGeometry list, whereas the properties
        /// below give typed lists per kind.
        /// </summary>
        INativeList<IGeometry> this[ObjectType index] { get; }
        /// <summary>
        /// A string-keyed dictionary of arbitrary values attached to the layer.
        /// </summary>
        Dictionary<string, object> ValueContainer{ get; }
        INativeList<IPoint3D> Points { get; }
        INativeList<ISymbol3D> Symbols { get; }
        INativeList<ILine3D> Lines { get; }
        INativeList<IPolyline3D> Polylines { get; }
        INativeList<IPolygon3D> Polygons { get; }
        INativeList<IText3D> Texts { get; }
        INativeList<ICurve3D> Curves { get; }
        INativeList<IArc3D> Arcs { get; }
        INativeList<ICircle3D> Circles { get; }
        INativeList<ITriangle3D> Triangles { get; }
        INativeList<IMapSheet> MapSheets { get; }
        INativeList<ISpiral> Spirals { get; }
        INativeList<ISmartObject> SmartObjects { get; }
        INativeList<IBlockGeometry> BlockGeometries { get; }
        INativeList<IGeometryCollection> GeometryCollections { get; }
        IProject Project { get; }
        ILineType ActiveLineType { get; set; }
        int ChildLayerCount { get; }
        /// <summary>
        /// ParentHandle is a native-sized integer, while Parent gives the layer object and IsChild
        /// gives a flag.
        /// </summary>
        nint ParentHandle { get; }
        bool IsChild { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool Empty { [return: MarshalAs(UnmanagedType.U1)] get; }
        LayerFlags Flags { get; set; }
        string Name { get; set; }
        string Alias { get; set; }
        float StrokeWidth { get; set; }
        ILayer Parent { get; set; }
        /// <summary>
        /// Color is a byte code, while ColorValue exposes a System.Drawing.Color.
        /// </summary>
        byte Color { get; set; }
        bool ShowPointNo { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPointZ { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPointKod { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowPolygonText { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ShowBalastro { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool Lock { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool Printable { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool AllWidthByLayer { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsShowAreaHatch { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsHatchColored { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        BrushStyle BrushStyle { get; set; }
        LayerStrokeDirection StrokeDirection { get; set; }
        Color ColorValue { get; set; }

        IPolygon3D PointInPolygon(IVertex2D vertex);
        /// <summary>
        /// Extent is a method here, not a property as it is on IGeometry.
        /// </summary>
        IExtent Extent();
        int GetObjectCount(ObjectType type);
        IGeometry FindGeometryById(uint id);

        /// <summary>
        /// Takes a file name, a guid string, scale, angle and a ppm value and returns a one-byte
        /// bool; ClearAreaHatch and AreaHatchId belong to the same setting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadAreaHatch(string fileName, string guid, double scale, double angle, double ppm);
        void ClearAreaHatch();
        string AreaHatchId { get; }
        double AreaHatchScale { get; set; }
        double AreaHatchAngle { get; set; }
        int AreaHatchFillAlpha { get; set; }
        int PenIndex { get; set; }
        bool ShowLineZ { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsDrawAreaBorder { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsDrawSymbolToPolygonCenter { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsDrawTheHolesStraight { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// Scale visibility is a flag with integer minimum and maximum bounds.
        /// </summary>
        bool IsVisibleForScale { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int MinVisibleScale { get; set; }
        int MaxVisibleScale { get; set; }
        ISymbolStyle ActiveSymbolStyle { get; set; }

        /// <summary>
        /// Sharp-curve display pairs a float range with a flag, matching ShowSharpCurve on the
        /// renderer.
        /// </summary>
        float SharpCurveRange { get; set; }
        bool ShowSharpCurve { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool DrawDirectionArrow { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// Point display has a by-layer flag plus a float size and a float angle.
        /// </summary>
        bool PointByLayerValue { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        float PointSize { get; set; }
        float PointAngle { get; set; }

        /// <summary>
        /// Each fixed size comes as a flag plus a pixel value, for line and point thickness, text
        /// height and symbol height.
        /// </summary>
        bool IsFixedLinePointThicknesses { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int FixedLinePointThicknessesPixel { get; set; }
        bool IsFixedTextHeight { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int FixedTextHeightPixel { get; set; }
        bool IsFixedSymbolHeight { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int FixedSymbolHeightPixel { get; set; }

        /// <summary>
        /// Takes the 3D vertex that is to be given a Z value and returns a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool TryAssignZFromTriangles(IVertex3D vertex);
/// <summary>
/// Takes the same precision and update arguments as IGeometry.RoundYX, applied at layer level.
/// </summary>
void RoundGeometryYX(int precision, [MarshalAs(UnmanagedType.U1)] bool update);
        }
}
