using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models;

public sealed partial class CrsSnapshot
{
    /// <summary>Takes ownership of the native record.</summary>
    internal unsafe CrsSnapshot(CrsResolution* resolution)
    {
        native_ = resolution;
    }

    ~CrsSnapshot()
    {
        Dispose(false);
    }

    internal unsafe CrsResolution* Native
    {
        get
        {
            Check();
            return native_;
        }
    }

    private unsafe void iba()
    {
        CrsResolution.Delete(native_);
        native_ = null;
    }

    /// <summary>The same datum with the zone of that slice number and central meridian in one hemisphere.</summary>
    public unsafe CrsSnapshot WithProjection(int slice, int centralMeridian, [MarshalAs(UnmanagedType.U1)] bool north)
    {
        Check();
        var copy = CrsResolution.Copy(native_);
        GeoCAD.Crs.Zone(&copy->Crs, slice, centralMeridian, north);
        GC.KeepAlive(this);
        return new CrsSnapshot(copy);
    }

    /// <summary>The geographic (degree) CRS of the same datum.</summary>
    public unsafe CrsSnapshot GeographicDegrees()
    {
        Check();
        var copy = CrsResolution.Copy(native_);
        GeoCAD.Crs.Geographic(&copy->Crs);
        GC.KeepAlive(this);
        return new CrsSnapshot(copy);
    }
}
