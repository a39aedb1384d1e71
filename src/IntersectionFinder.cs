/*
 * Tests geometry for intersections by passing native pointers to Module1.hpk. The segment
 * overloads pass four end vertices plus a new Vertex2D whose native storage receives the
 * intersection point, and cast the returned code to IntersectResult. The ring overloads pass each
 * ring's vertex array from grq and its count from grp, narrow the request to IntersectLine, and
 * return a bool.
 */
using System.Runtime.CompilerServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;

namespace BravaZa.GeoCAD
{
    public static class IntersectionFinder
    {
        public static IntersectResult Find(IVertex2D first1, IVertex2D last1, IVertex2D first2, IVertex2D last2,
            out IVertex2D intersect)
        {
            unsafe
            {
                // A new vertex is created on every call and assigned to intersect before the
                // native call, so the caller always gets an object, even when the result reports
                // no intersection.
                var v = new Vertex2D();
                intersect = v;
                return (IntersectResult)Module1.hpk(
                    (BravaZa.GeoCAD.Types.Vertex2D*)first1.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)last1.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)first2.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)last2.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)((IVertex2D)v).VertexHandle.ToPointer());
            }
        }

        public static bool Find(IPolygon3D poly, ILinearRing ring, IntersectResult request)
        {
            unsafe
            {
                var left = (BravaZa.GeoCAD.Types.LinearRing*)ring.ArrayHandle.ToPointer();
                // Stops at the first ring that meets the request; an empty polygon, or one where
                // no ring matches, returns false.
                foreach (var item in poly)
                {
                    var right = (BravaZa.GeoCAD.Types.LinearRing*)item.ArrayHandle.ToPointer();
                    // The polygon's ring takes the first slot and the given ring the second, the
                    // same order the two-ring overload uses for right and left.
                    if (Module1.hpk(
                            (void*)Module1.grq((BravaZa.GeoCAD.Types.PolyVertexArray*)right), 24,
                            (int)Module1.grp((BravaZa.GeoCAD.Types.PolyVertexArray*)right),
                            (void*)Module1.grq((BravaZa.GeoCAD.Types.PolyVertexArray*)left), 24,
                            (int)Module1.grp((BravaZa.GeoCAD.Types.PolyVertexArray*)left),
                            (IntersectLine)request))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static bool Find(ILinearRing left, ILinearRing right, IntersectResult request)
        {
            unsafe
            {
                var leftRing = (BravaZa.GeoCAD.Types.LinearRing*)left.ArrayHandle.ToPointer();
                var rightRing = (BravaZa.GeoCAD.Types.LinearRing*)right.ArrayHandle.ToPointer();
                // right is passed before left, so swapping the arguments changes which ring the
                // native call receives first.
                return Module1.hpk(
                    (void*)Module1.grq((BravaZa.GeoCAD.Types.PolyVertexArray*)rightRing), 24,
                    (int)Module1.grp((BravaZa.GeoCAD.Types.PolyVertexArray*)rightRing),
                    (void*)Module1.grq((BravaZa.GeoCAD.Types.PolyVertexArray*)leftRing), 24,
                    (int)Module1.grp((BravaZa.GeoCAD.Types.PolyVertexArray*)leftRing),
                    (IntersectLine)request);
            }
        }

        public static IntersectResult Find(ILineSegment left, ILineSegment right, out IVertex2D intersect)
        {
            unsafe
            {
                // Only the segments' First and Last vertices are read; the output vertex is
                // handled as in the four-vertex overload.
                var v = new Vertex2D();
                intersect = v;
                return (IntersectResult)Module1.hpk(
                    (BravaZa.GeoCAD.Types.Vertex2D*)left.First.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)left.Last.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)right.First.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)right.Last.VertexHandle.ToPointer(),
                    (BravaZa.GeoCAD.Types.Vertex2D*)((IVertex2D)v).VertexHandle.ToPointer());
            }
        }
    }
}
