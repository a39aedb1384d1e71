/*
 * Road-design dataset over a native Handle that holds alignments read by int index beside
 * AlignmentCount. It creates, loads and saves alignments, and turns an alignment or cross-section
 * view parameters into lists of CAD geometry.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Interfaces;

public interface IRoadDesignDataSet : IDisposable
{
    IntPtr Handle { get; }

    INativeList<IGeometry> GenerateCrossSectCadView(ICrossSectionCadViewParameters parameters, IProject project);

    int AlignmentCount { get; }

    IAlignment GetAlignment(int index);
    IAlignment CreateAlignment(string name);
    IAlignment LoadAlignmentFromFile(string fileName);
    /// <summary>
    /// ktbSaveSome is marshalled as one byte.
    /// </summary>
    void SaveAlignmentToFile(IAlignment alignment, string fileName, [MarshalAs(UnmanagedType.U1)] bool ktbSaveSome);

    /// <summary>
    /// This overload takes separate layers for line, arc and spiral output; the next one takes a
    /// parameter object and the project instead.
    /// </summary>
    INativeList<IGeometry> CreateCadEntitiesFromAlignment(IAlignment alignment, ILayer lineLayer, ILayer arcLayer,
        ILayer spiralLayer);

    INativeList<IGeometry>
        CreateCadEntitiesFromAlignment(IAlignment alignment, AlignmentCadParameters parameters, IProject project);
}
