/*
 * Disposable parameter set for drawing cross sections: scales, spacing, column height, text, digit
 * counts for station, elevation, offset and coordinate values, a station tolerance, offset limits,
 * and switches for the frame, the title, several texts, the reference line, the zero axis and
 * helper lines. It also keeps an ordered list of models, added from a file or from a section set
 * and read, copied, removed or moved by index, and a selection of stations. Every bool property
 * crosses the native boundary as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionCadViewParameters : IDisposable
    {
        System.IntPtr Handle { get; }

        double HorizontalScale { get; set; }
        double VerticalScale { get; set; }
        double HorizontalSpacing { get; set; }
        double VerticalSpacing { get; set; }
        double MaximumColumnHeight { get; set; }
        double TextHeight { get; set; }
        string FontFamily { get; set; }
        int StationDigits { get; set; }
        int ElevationDigits { get; set; }
        int OffsetDigits { get; set; }
        int CoordinateDigits { get; set; }
        double StationTolerance { get; set; }

        /// <summary>
        /// LeftLimit and RightLimit sit next to this switch as plain doubles.
        /// </summary>
        bool LimitOffsets { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        double LeftLimit { get; set; }
        double RightLimit { get; set; }

        bool DrawFrame { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawTitle { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        string Title { get; set; }

        bool DrawScaleText { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawStationText { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawSectionNumber { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawReferenceLine { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawReferenceValue { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Reference elevation is described by a mode plus a fixed value, a drop and a rounding
        /// amount.
        /// </summary>
        ReferenceElevationMode ReferenceMode { get; set; }
        double FixedReferenceElevation { get; set; }
        double ReferenceDrop { get; set; }
        double ReferenceRounding { get; set; }

        bool DrawZeroAxis { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool DrawVerticalHelpers { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Model methods address models by int index, and ModelCount gives how many models there
        /// are.
        /// </summary>
        int ModelCount { get; }
        void AddFile(string file);
        void AddModel(ICrossSectionSet sections);
        ICrossSectionCadViewModel GetModel(int index);
        /// <summary>
        /// Returns a section set for the model at the index rather than the model itself.
        /// </summary>
        ICrossSectionSet CopyModelSections(int index);
        void RemoveModel(int index);
        void MoveModel(int index, int destination);
        void SetValuesInBox([MarshalAs(UnmanagedType.U1)] bool enabled);
        /// <summary>
        /// Stations are read as a double array, chosen by value with SelectStations, or chosen all
        /// at once with SelectAllStations.
        /// </summary>
        double[] GetStations();
        void SelectStations(double[] stations);
        void SelectAllStations();
    }
}
