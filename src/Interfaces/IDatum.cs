/*
 * Datum contract behind a native handle, with a projection, a datum name, zone, DOM, the two axes,
 * slice, a Value string, a short text form, and Clone returning another IDatum.
 */
using System;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IDatum
    {
        IntPtr Handle { get; }
        string ToShortString();

        string Value { get; }
        ProjectionType Projection { get; set; }
        DatumType Name { get; set; }
        int Zone { get; set; }
        int DOM { get; set; }
        double MajorAxis { get; }
        double MinorAxis { get; }
        int Slice { get; }

        IDatum Clone();
    }
}
