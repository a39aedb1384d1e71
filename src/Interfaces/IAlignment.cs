/*
 * Disposable alignment contract behind a native handle that covers naming, the station range and
 * length, defining points or elements, report queries, superelevation work and vertical profiles.
 * Mode is read-only, and SetSomePoints takes a one-byte flag named for rebuilding the alignment
 * from those points. Profiles are addressed by int index throughout: ActiveProfileIndex,
 * GetReportStations, GetProfileReport, SetProfile and RemoveProfile all take one.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IAlignment : IDisposable
    {
        IntPtr Handle { get; }
        string Name { get; set; }
        string Description { get; set; }

        double StartStation { get; }
        double EndStation { get; }
        double Length { get; }

        AlignmentMode Mode { get; }

        int ActiveProfileIndex { get; set; }

        AlignmentSomePoint[] GetSomePoints();
        AlignmentElement[] GetElements();

        AlignmentReportData GetReportData();
        /// <summary>
        /// The stations to report are passed in as an array of values, together with the profile
        /// index to use.
        /// </summary>
        AlignmentReportStation[] GetReportStations(double[] stations, int profileIndex);
        AlignmentProfileReportRow[] GetProfileReport(int profileIndex);

        SuperelevationCurve[] GetDesignCurves();
        /// <summary>
        /// CalculateSuperelevation, AssignCurveSpeeds and SetSomePoints each marshal their bool
        /// argument as a single byte.
        /// </summary>
        SuperelevationResult CalculateSuperelevation(SuperelevationOptions options, [MarshalAs(UnmanagedType.U1)] bool apply);
        void AssignCurveSpeeds(SuperelevationCurve[] values, [MarshalAs(UnmanagedType.U1)] bool missingOnly);
        SuperelevationCurve[] ProposeCurveSpeeds(SuperelevationOptions options, double ceiling);
        SuperelevationSlopes GetSuperelevation(double station);

        AlignmentProfile[] GetProfiles();
        void SetSomePoints(AlignmentSomePoint[] points, [MarshalAs(UnmanagedType.U1)] bool rebuildFromSomePoints);
        void ChangeStartStation(double station);
        void SetProfile(int index, AlignmentProfile profile);
        void RemoveProfile(int index);
    }
}
