/*
 * Declares the contract for one drawable geometry object: its type, style fields, identity, layer
 * and extent, plus editing, spatial tests and serialization. A geometry compares itself with
 * others through both IEqualityComparer and IEquatable. Move, Scale, Rotate and RoundYX take an
 * update flag. GetLineSegments, CropByRing, Explode and Intersect write their results into a list
 * the caller supplies. Each bool here is marshalled as a one-byte value.
 */
using BravaZa.GeoCAD.Types;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IGeometry : INativeObject, IDisposable, IEqualityComparer<IGeometry>, IEquatable<IGeometry>
    {
        ObjectType Type { get; }
        string StyleText { get; set; }
        /// <summary>
        /// Style values are small numeric codes: a byte color, a signed byte file, a short index
        /// and a float width.
        /// </summary>
        byte StyleColor { get; set; }
        sbyte StyleFile { get; set; }
        short StyleIndex { get; set; }
        float StyleWidth { get; set; }
        uint Id { get; set; }
        uint ObjectHandle { get; }
        int Index { get; }
        string DisplayType { get; }
        bool IsSelected { [return: MarshalAs(UnmanagedType.U1)] get; }
        string DisplayText { get; set; }
        ILayer Layer { get; set; }
        ICommand Command { get; set; }
        IExtent Extent { get; }
        string LayerName { get; }
        ILineType LineType { get; set; }

        /// <summary>
        /// There are two byte-array serializations, ToBuffer and ToWKB.
        /// </summary>
        byte[] ToBuffer();
        void Update();
        IGeometry Clone();

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetLineSegments(IList<ILineSegment> list);

        /// <summary>
        /// Move offsets are passed Y first, then X, with Z as a float; the vertex overloads pass
        /// the whole offset as one object.
        /// </summary>
        void Move(double dy, double dx, float dz, [MarshalAs(UnmanagedType.U1)] bool update);
        void Move(double dy, double dx, [MarshalAs(UnmanagedType.U1)] bool update);
        void Move(IVertex3D delta, [MarshalAs(UnmanagedType.U1)] bool update);
        void Move(IVertex2D delta, [MarshalAs(UnmanagedType.U1)] bool update);
        void Scale(IVertex2D @ref, double scale, [MarshalAs(UnmanagedType.U1)] bool update);
        void Rotate(IVertex2D @ref, double angle, [MarshalAs(UnmanagedType.U1)] bool update);
        void RoundYX(int precision, [MarshalAs(UnmanagedType.U1)] bool update);

        void Transform(ITransform transform);
        /// <summary>
        /// Returns a long rather than a bool; the second overload leaves out the onlyVertex flag.
        /// </summary>
        long IsPointOnCoord(IVertex2D vertex, double tolerance, [MarshalAs(UnmanagedType.U1)] bool onlyVertex);
        long IsPointOnCoord(IVertex2D vertex, double tolerance);

        /* Проверка пересечения геометрического объекта линейным контуром */
        [return: MarshalAs(UnmanagedType.U1)]
        bool LocationForRing(ILinearRing ring, GeometryLocation location);

        /* Проверка, что объект находится в контуре */
        [return: MarshalAs(UnmanagedType.U1)]
        bool LocationForExtent(IExtent extent, GeometryLocation location);

        [return: MarshalAs(UnmanagedType.U1)]
        bool LocationForPolygon(IPolygon3D polygon, GeometryLocation location);

        [return: MarshalAs(UnmanagedType.U1)]
        bool VertexIn(IVertex2D vertex);

        void CropByRing(ILinearRing ring, INativeList<IGeometry> list);
        /// <summary>
        /// Writes into the supplied list; the circleArcMethod and circleArcValue parameters relate
        /// to circle arcs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Explode(INativeList<IGeometry> list, int circleArcMethod, double circleArcValue, [MarshalAs(UnmanagedType.U1)] bool text2GeoFont, [MarshalAs(UnmanagedType.U1)] bool explodeAgain, [MarshalAs(UnmanagedType.U1)] bool addToLayer);
        /// <summary>
        /// Returns an IGeometry and takes a clone flag next to the mirror segment.
        /// </summary>
        IGeometry Mirror(ILineSegment lseg, [MarshalAs(UnmanagedType.U1)] bool clone);
        [return: MarshalAs(UnmanagedType.U1)]
        bool Intersect(IGeometry geometry, List<IVertex3D> @out);
        byte[] ToWKB();
        /// <summary>
        /// File references can be reached by index (count, get, remove) or by name; only the
        /// removal by name returns a result.
        /// </summary>
        int GetFileReferenceCount();
        string GetFileReference(int index);
        void AddFileReference(string fileName);
        void RemoveFileReference(int index);
        [return: MarshalAs(UnmanagedType.U1)] bool RemoveFileReference(string fileName);
        void ClearReferenceFiles();
        string FileReferencesDesc { get; }
        string[] FileReferences { get; }
    }
}
