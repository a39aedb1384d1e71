/*
 * Managed entry points that read the Handle of geometry lists and layers, cast it to the matching
 * native pointer type and forward it with the numeric options to Module1. The correction routines
 * return the native boolean unchanged. The text and hatch routines return nothing, so their effect
 * is whatever the native side writes into the layer or list passed in.
 */
namespace BravaZa.GeoCAD
{
  using Interfaces;

  public static partial class NativeMethods
  {
    /// <summary>
    /// ObjList must be non-null, since its Handle is read without a check. Tolerance and isbreak go
    /// to the native routine as given.
    /// </summary>
    public static unsafe bool ObjectCorrectionByPoint(INativeList<IGeometry> ObjList, double Tolerance, bool isbreak)
    {
      var ManagedPtr = ObjList.Handle;
      return Module1.ObjectCorrectionByPoint((Geometries*)ManagedPtr.ToPointer(), Tolerance, isbreak);
    }

    /// <summary>
    /// Calls the same Module1.ObjectCorrectionByPoint as the method above, but through the overload
    /// that takes no break flag.
    /// </summary>
    public static unsafe bool ObjectCorrectionByPointOn(INativeList<IGeometry> ObjList, double Tolerance)
    {
      var ManagedPtr = ObjList.Handle;
      return Module1.ObjectCorrectionByPoint((Geometries*)ManagedPtr.ToPointer(), Tolerance);
    }

    public static unsafe bool PointCorrectionOnObject(INativeList<IGeometry> ObjList, double Tolerance, bool onlyvertex)
    {
      var ManagedPtr = ObjList.Handle;
      return Module1.PointCorrectionOnObject((Geometries*)ManagedPtr.ToPointer(), Tolerance, onlyvertex);
    }

    /// <summary>
    /// Lines and TextLayer must both be non-null; MinDist is passed through unchanged.
    /// </summary>
    public static unsafe void CreateTextFromLines(INativeList<IGeometry> Lines, ILayer TextLayer, double MinDist)
    {
      var mnativeptr = TextLayer.Handle;
      var tylanativeprt = Lines.Handle;
      Module1.CreateTextFromLines((Geometries*)tylanativeprt.ToPointer(), (BravaZa.GeoCAD.Layer*)mnativeptr.ToPointer(), MinDist);
    }

    /// <summary>
    /// Unlike CreateBuildHatch, this requires a non-null layer, because Ly.Handle is read directly.
    /// </summary>
    public static unsafe void CreateAndAddBuildHatch(INativeList<IGeometry> Polygons, ILayer Ly, double paramangle, double paramdistance, double paramheight, bool isinside)
    {
      var mnativeptr = Ly.Handle;
      var tylanativeprt = Polygons.Handle;
      Module1.CreateAndAddBuildHatch((Geometries*)tylanativeprt.ToPointer(), (BravaZa.GeoCAD.Layer*)mnativeptr.ToPointer(), paramangle, paramdistance, paramheight, isinside);
    }

    /// <summary>
    /// The Polygons and HatchObjects lists are both handed to the native call, and the layer is
    /// optional here.
    /// </summary>
    public static unsafe void CreateBuildHatch(INativeList<IGeometry> Polygons, ILayer Ly, double paramangle, double paramdistance, double paramheight, bool isinside, INativeList<IGeometry> HatchObjects)
    {
      // A null Ly reaches the native routine as a null layer pointer instead of throwing.
      Layer* mnativeptr = null;
      if (Ly != null)
        mnativeptr = (Layer*)Ly.Handle.ToPointer();
      var tylanativeprt = Polygons.Handle;
      var hobjectnativeptr = HatchObjects.Handle;
      Module1.CreateBuildHatch((Geometries*)tylanativeprt.ToPointer(), mnativeptr, paramangle, paramdistance, paramheight, isinside, (Geometries*)hobjectnativeptr.ToPointer());
    }
  }
}
