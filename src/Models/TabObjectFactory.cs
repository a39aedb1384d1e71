/*
 * Converts a native handle to a geometry pointer through Module1, then lets the default object
 * factory build the managed geometry.
 */
namespace BravaZa.GeoCAD.Models
{
  using Interfaces;
  using Object = SpatialLite.Object;

  public static class TabObjectFactory
  {
    public static unsafe IGeometry Create(System.IntPtr handle)
    {
      var mnativeptr = Module1.ToGeometryPointer(handle.ToPointer());
      return ObjectFactory.Default.Invoke((Object*)mnativeptr);
    }
  }
}
