/*
 * Contract for a placed raster image that is both a geometry and a list of 3D vertices. Its map
 * placement is held as affine matrices: a read-only base, an additional transform and ImageToMap.
 * InitializeAffinePlacement supplies the base and additional matrices together. Transparency masks
 * are IRasterRing items handled by their own ring methods, apart from the vertex list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

/// <summary>
/// Makes the IList indexer the default member, so late-bound callers reach vertices through Item.
/// </summary>
[DefaultMember("Item")]
public interface IRaster : IList<IVertex3D>, IGeometry
{
    RasterAffineMatrix ImageToMap { get; set; }
    RasterAffineMatrix BaseImageToMap { get; }
    RasterAffineMatrix AdditionalTransform { get; set; }

    void ApplyMapTransform(RasterAffineMatrix value);

    /// <summary>
    /// U1 marshals the bool as a single byte instead of the wider default, and every plain bool
    /// member here does the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool IsPointOnVisibleBoundary(IVertex2D vertex, double tolerance);

    /// <summary>
    /// The Y factor comes before X, so passing values in (x, y) order swaps the axes.
    /// </summary>
    void Scale(IVertex2D reference, double scaleY, double scaleX,
        [MarshalAs(UnmanagedType.U1)] bool update);

    void InitializeAffinePlacement(RasterAffineMatrix baseMatrix, RasterAffineMatrix additionalMatrix);

    bool Locked { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool HasImageToMap { [return: MarshalAs(UnmanagedType.U1)] get; }
    /// <summary>
    /// Nullable, so null is a third state beside true and false, and this is the only flag here
    /// without U1 marshalling.
    /// </summary>
    bool? HasEmbeddedImagePlacement { get; }
    bool HasMaskChanges { [return: MarshalAs(UnmanagedType.U1)] get; }
    bool HasReferenceChanges { [return: MarshalAs(UnmanagedType.U1)] get; }
    void RestoreProjectMasks(byte[] data);

    void Open();
    void Save();

    void SaveReference(string referencePath, string imagePath, [MarshalAs(UnmanagedType.U1)] bool currentAsBase,
        [MarshalAs(UnmanagedType.U1)] bool overwriteReference, [MarshalAs(UnmanagedType.U1)] bool overwriteImage);

    /// <summary>
    /// Same save as above, without the two overwrite flags.
    /// </summary>
    void SaveReference(string referencePath, string imagePath, [MarshalAs(UnmanagedType.U1)] bool currentAsBase);

    void SaveRSTX(string fileName);

    void SaveDRE(string fileName);

    string FilePath { get; set; }
    string ImagePath { get; set; }

    bool OnlyFrame { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Bold { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    /// Rings are added, inserted, removed and read only through these methods, since the IList
    /// members address vertices.
    /// </summary>
    void AddRing(IRasterRing item);
    void InsertRing(int index, IRasterRing item);
    void RemoveRingAt(int index);

    [return: MarshalAs(UnmanagedType.U1)]
    bool RemoveRing(IRasterRing item);

    IRasterRing GetRing(int index);

    /// <summary>
    /// Counts rings, while Count from IList counts vertices.
    /// </summary>
    int GetRingCount();

    Bitmap GetRasterBitmap();

    int ImageWidth { get; }
    int ImageHeight { get; }
    Point VertexToPoint(IVertex2D vertex);
    IRaster Crop(ILinearRing polyVertexArray);
}
