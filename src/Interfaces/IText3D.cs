/*
 * Single-vertex text geometry. It holds the string, float angle, height and width scale, a font
 * family, and one-byte-marshalled style flags. It also gives read-only double text measures, frame
 * corners through an indexer, and an anchor vertex whose ApplicationType selects one of the
 * ApplicationPoint positions. Update takes glyph advance widths.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces;

public interface IText3D : ISingleVertexGeometry
{
    string Text { get; set; }
    float Angle { get; set; }
    float Height { get; set; }

    /// <summary>
    /// Each of these flags crosses interop as a single byte.
    /// </summary>
    bool GeoFont { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Bold { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Italic { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Underline { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Strikethrough { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Onlyframe { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Box { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool DotDash { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    
    string FontFamily { get; set; }
    float ScaleWidth { get; set; }

    /// <summary>
    /// These are double and read-only, unlike the settable float Height above, so they can't be
    /// assigned.
    /// </summary>
    double TextHeight { get; }
    double TextWidth { get; }

    /// <summary>
    /// IndexerName renames the compiled indexer property from Item to Frame, which is the name
    /// late-bound callers must use.
    /// </summary>
    [IndexerName("Frame")]
    IVertex2D this[int index] { get; }

    IVertex2D ApplicationPoint { get; set; }
    /// <summary>
    /// Chooses which ApplicationPoint anchor the ApplicationPoint vertex refers to.
    /// </summary>
    ApplicationPoint ApplicationType { get; set; }

    void Update(Models.GlyphAdvanceWidths g);
}
