/*
 * Exposes native polygon splitting and union as static methods. Each method unwraps its managed
 * arguments to native pointers through Handle or VertexHandle and calls the matching NativeMethods
 * function. Where the native function returns a pointer, lists are wrapped in
 * Geometries<IGeometry> with the default factory and polygons in Polygon3D. A null native result
 * becomes a null return rather than a wrapper.
 */
namespace BravaZa.GeoCAD
{
    using Interfaces;
    using Models;

    public static class PolygonHelper
    {
        #region *** Interface fonctions

        public static INativeList<IGeometry> SeperatePolyByLine(
          IPolygon3D @base,
          IVertex2D FF,
          IVertex2D FL,
          INativeList<IPoint3D> NewPoints)
        {
            unsafe
            {
                Geometries* geometries;
                // The two line vertices are dereferenced and passed by value, while NewPoints goes
                // as its native list pointer, so native code receives the caller's list itself
                // rather than a copy.
                geometries = NativeMethods.SeperatePolygonByLine(
                  (Polygon3D*)@base.Handle.ToPointer(),
                  *(Types.Vertex2D*)FF.VertexHandle.ToPointer(),
                  *(Types.Vertex2D*)FL.VertexHandle.ToPointer(),
                  (Geometries*)NewPoints.Handle.ToPointer());

                // A non-null result is wrapped with the default factory, so its items come back as
                // IGeometry.
                return geometries != null ? new Geometries<IGeometry>(geometries, ObjectFactory.Default) : null;
            }
        }

        public static void SeperatePolyByLineA(
          IPolygon3D @base,
          IVertex2D FF,
          IVertex2D FL,
          INativeList<IPolygon3D> polies)
        {
            unsafe
            {
                // Returns nothing; unlike SeperatePolyByLine, it passes the line vertices by
                // pointer and gives native code the handle of the caller's polies list.
                NativeMethods.SeperatePolyByLineA(
                  (Polygon3D*)@base.Handle.ToPointer(),
                  (Types.Vertex2D*)FF.VertexHandle.ToPointer(),
                  (Types.Vertex2D*)FL.VertexHandle.ToPointer(),
                  (Geometries*)polies.Handle.ToPointer());
            }
        }

        public static IPolygon3D SeperatePolyByPolygon(
          IPolygon3D bolenAlan,
          IPolygon3D bolunecekAlan)
        {
            unsafe
            {
                Polygon3D* ptr;
                ptr = NativeMethods.SeperatePolyByPolygon(
                  (Polygon3D*)bolenAlan.Handle.ToPointer(),
                  (Polygon3D*)bolunecekAlan.Handle.ToPointer());

                // A null native result gives a null return, not an empty polygon.
                return ptr != null ? new Models.Polygon3D(ptr) : null;
            }
        }

        public static INativeList<IGeometry> SeperatePolygonByPolyLineIteration(
          IPolygon3D bolenAlan,
          IPolygon3D bolunecekAlan)
        {
            unsafe
            {
                var geometries =
                    NativeMethods.SeperatePolygonByPolyLineIteration(
                        (Polygon3D*)bolenAlan.Handle.ToPointer(),
                        (Polygon3D*)bolunecekAlan.Handle.ToPointer());
                // The result is cast to the native list pointer type only for the null test.
                return ((Geometries*)geometries) != null ?
                    (INativeList<IGeometry>)new Geometries<IGeometry>(geometries,
                        ObjectFactory.Default) :
                    null;
            }
        }

        public static IPolygon3D UnionPolygons(
          IPolygon3D polygonFirst,
          IPolygon3D polygonNext)
        {
            unsafe
            {
                Polygon3D* polygon3D;
                polygon3D = NativeMethods.UnionPolygons(
                  (Polygon3D*)polygonFirst.Handle.ToPointer(),
                  (Polygon3D*)polygonNext.Handle.ToPointer());

                // Same null rule as the other helpers: a null native pointer returns null.
                return ((Polygon3D*)polygon3D) != null ? new Models.Polygon3D(polygon3D) : null;
            }
        }

        #endregion
    }
}
