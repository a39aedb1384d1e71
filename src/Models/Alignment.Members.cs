/*
 * Gives the alignment's interface members by passing each call to native functions on the wrapped
 * record: the name and description strings, the active profile index, the fitted points and
 * elements, station reports, profiles and superelevation. Each setter and method other than ide
 * calls EnsureAlive before touching the record. Null arrays and options are swapped for empty
 * arrays or default options before they reach native code, and profile edits turn a refused index
 * into ArgumentOutOfRangeException.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using BravaZa.GeoCAD.Interfaces;

    public unsafe partial class Alignment
    {
        string IAlignment.Name
        {
            get => Name;
            // The name string lies 8 bytes into the native record and the description 32 bytes in,
            // both written through RdStrSet.
            set { EnsureAlive(); global::Module1.RdStrSet((std.eg*)(((byte*)nativeWrapper) + 8), value); }
        }
        string IAlignment.Description
        {
            get => Description;
            set { EnsureAlive(); global::Module1.RdStrSet((std.eg*)(((byte*)nativeWrapper) + 32), value); }
        }
        public int ActiveProfileIndex
        {
            get { EnsureAlive(); return nativeWrapper->activeProfileIndex; }
            set { EnsureAlive(); nativeWrapper->activeProfileIndex = value; }
        }
        public AlignmentSomePoint[] GetSomePoints() { EnsureAlive(); return global::Module1.AlignmentGetSomePoints(nativeWrapper); }
        /// <summary>
        /// Stores the points; with rebuildFromSomePoints the elements are fitted to them again.
        /// </summary>
        public void SetSomePoints(AlignmentSomePoint[] points, bool rebuildFromSomePoints)
        {
            EnsureAlive();
            // A null array stores no points, and KeepAlive keeps this object from being collected
            // until the native call has returned.
            global::Module1.AlignmentSetSomePoints(nativeWrapper, points ?? new AlignmentSomePoint[0], rebuildFromSomePoints);
            GC.KeepAlive(this);
        }
        public AlignmentElement[] GetElements() { EnsureAlive(); return global::Module1.AlignmentGetElements(nativeWrapper); }
        public void ChangeStartStation(double station) { EnsureAlive(); global::Module1.AlignmentChangeStartStation(nativeWrapper, station); }
        public AlignmentReportData GetReportData() { EnsureAlive(); return global::Module1.AlignmentGetReportData(nativeWrapper); }
        public AlignmentReportStation[] GetReportStations(double[] stations, int profileIndex)
        {
            EnsureAlive();
            // A null station list is passed as an empty array.
            return global::Module1.AlignmentGetReportStations(nativeWrapper, stations ?? new double[0], profileIndex);
        }
        public AlignmentProfileReportRow[] GetProfileReport(int profileIndex) { EnsureAlive(); return global::Module1.AlignmentGetProfileReport(nativeWrapper, profileIndex); }
        public AlignmentProfile[] GetProfiles() { EnsureAlive(); return global::Module1.AlignmentGetProfiles(nativeWrapper); }
        /// <summary>
        /// An index equal to the profile count appends the profile.
        /// </summary>
        public void SetProfile(int index, AlignmentProfile profile)
        {
            EnsureAlive();
            // The null check comes before the native call; any index the native side refuses,
            // reported as false, becomes ArgumentOutOfRangeException.
            if (profile == null) throw new ArgumentNullException("profile");
            if (!global::Module1.AlignmentSetProfile(nativeWrapper, index, profile)) throw new ArgumentOutOfRangeException("index");
        }
        public void RemoveProfile(int index)
        {
            EnsureAlive();
            // A false result for an index the native side refuses becomes
            // ArgumentOutOfRangeException.
            if (!global::Module1.AlignmentRemoveProfile(nativeWrapper, index)) throw new ArgumentOutOfRangeException("index");
        }
        public SuperelevationCurve[] GetDesignCurves() { EnsureAlive(); return global::Module1.AlignmentGetDesignCurves(nativeWrapper); }
        public SuperelevationCurve[] ProposeCurveSpeeds(SuperelevationOptions options, double ceiling)
        {
            EnsureAlive();
            // Null options become a default SuperelevationOptions; ceiling is passed through
            // unchanged.
            return global::Module1.AlignmentProposeCurveSpeeds(nativeWrapper, options ?? new SuperelevationOptions(), ceiling);
        }
        public void AssignCurveSpeeds(SuperelevationCurve[] values, bool missingOnly)
        {
            EnsureAlive();
            global::Module1.AlignmentAssignCurveSpeeds(nativeWrapper, values ?? new SuperelevationCurve[0], missingOnly);
        }
        public SuperelevationResult CalculateSuperelevation(SuperelevationOptions options, bool apply)
        {
            EnsureAlive();
            // Null options become a default SuperelevationOptions before the native calculation.
            return global::Module1.AlignmentCalculateSuperelevation(nativeWrapper, options ?? new SuperelevationOptions(), apply);
        }
        public SuperelevationSlopes GetSuperelevation(double station) { EnsureAlive(); return global::Module1.AlignmentGetSuperelevation(nativeWrapper, station); }
        /// <summary>
        /// Frees the native alignment only when owned (the data set owns it otherwise); the wrapper
        /// is dead afterwards.
        /// </summary>
        void ide()
        {
            if (ownsNative && nativeWrapper != null) global::Module1.AlignmentDelete(nativeWrapper);
            // The pointer is cleared even when the record is not owned, so this wrapper no longer
            // reaches it.
            nativeWrapper = null;
        }
    }
}
