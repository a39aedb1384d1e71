using BravaZa.GeoCAD.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaZa.GeoCAD.Commands.Helper
{
    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another line3D.
    /// </summary>
    public class Line3DComparerVLT : GeometryComparer, IEqualityComparer<ILine3D>
    {
        /// <summary>
        /// Two lines match when visibility agrees and their end points match within Tolerance in
        /// either direction, so a line and its reverse count as duplicates.
        /// </summary>
        unsafe public bool Equals(ILine3D x, ILine3D y)
        {
            // Handle is read as a raw pointer to the native Line3D. Both arguments must be
            // non-null and wrap live geometry, or the dereference fails.
            var xgeo = (Line3D*)((ILine3D)x).Handle.ToPointer();
            Line3D* ygeo = (Line3D*)((ILine3D)y).Handle.ToPointer();
            if (xgeo->Visible == ygeo->Visible &&
                (xgeo->P1.TestEquals_3D(&ygeo->P1, Tolerance) &&
                xgeo->P2.TestEquals_3D(&ygeo->P2, Tolerance) || /*Opposite direction*/
                xgeo->P1.TestEquals_3D(&ygeo->P2, Tolerance) &&
                xgeo->P2.TestEquals_3D(&ygeo->P1, Tolerance)))    /*Opposite direction*/
            {
                // Keeps this comparer reachable until the comparison ends, because Tolerance was
                // read through it while raw pointers were in use.
                GC.KeepAlive(this);
                return true;
            }
            GC.KeepAlive(this);
            return false;
        }
    }
    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another line3D.
    /// </summary>
    public class Line3DComparerVDLT : GeometryComparer, IEqualityComparer<ILine3D>
    {
        /// <summary>
        /// Same as the direction-free variant, but P1 must match P1 and P2 must match P2. A
        /// reversed line is not a duplicate here.
        /// </summary>
        unsafe public bool Equals(ILine3D x, ILine3D y)
        {
            var xgeo = (Line3D*)((ILine3D)x).Handle.ToPointer();
            Line3D* ygeo = (Line3D*)((ILine3D)y).Handle.ToPointer();
            if (xgeo->Visible == ygeo->Visible &&
                xgeo->P1.TestEquals_3D(&ygeo->P1, Tolerance) &&
                xgeo->P2.TestEquals_3D(&ygeo->P2, Tolerance))
            {
                GC.KeepAlive(this);
                return true;
            }
            GC.KeepAlive(this);
            return false;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another polyline3D.
    /// </summary>
    public class PolyLine3DComparerV : GeometryComparer, IEqualityComparer<IPolyline3D>
    {
        /// <summary>
        /// Vertex matching within Tolerance is done entirely by the native
        /// Polyline3D.TestEquals_3D. Style and visibility play no part.
        /// </summary>
        unsafe public bool Equals(IPolyline3D x, IPolyline3D y)
        {
            var xgeo = (Polyline3D*)((IPolyline3D)x).Handle.ToPointer();
            Polyline3D* ygeo = (Polyline3D*)((IPolyline3D)y).Handle.ToPointer();
            var result = xgeo->TestEquals_3D(ygeo, Tolerance);
            GC.KeepAlive(this);
            return result;
        }
    }


    /// <summary>
    /// This comparer tests if the x and y polyline3D have the same type.
    /// </summary>
    public class PolyLine3DComparerT : GeometryComparer, IEqualityComparer<IPolyline3D>
    {
        unsafe public bool Equals(IPolyline3D x, IPolyline3D y)
        {
            var xgeo = (Polyline3D*)((IPolyline3D)x).Handle.ToPointer();
            Polyline3D* ygeo = (Polyline3D*)((IPolyline3D)y).Handle.ToPointer();
            // Only Style is compared. Geometry and visibility are ignored, so any two polylines
            // with equal style match.
            var result = xgeo->Style.Equals(&ygeo->Style);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another polyline3D according to the type.
    /// </summary>
    public class PolyLine3DComparerVT : GeometryComparer, IEqualityComparer<IPolyline3D>
    {
        unsafe public bool Equals(IPolyline3D x, IPolyline3D y)
        {
            var xgeo = (Polyline3D*)((IPolyline3D)x).Handle.ToPointer();
            Polyline3D* ygeo = (Polyline3D*)((IPolyline3D)y).Handle.ToPointer();
            // Style is checked first so the cheaper test can reject before the vertex comparison
            // runs.
            if (!xgeo->Style.Equals(&ygeo->Style))
            {
                return false;
            }
            var result = xgeo->TestEquals_3D(ygeo, Tolerance);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another polyline3D according to visibility.
    /// </summary>
    public class PolyLine3DComparerVLT : GeometryComparer, IEqualityComparer<IPolyline3D>
    {
        unsafe public bool Equals(IPolyline3D x, IPolyline3D y)
        {
            var xgeo = (Polyline3D*)((IPolyline3D)x).Handle.ToPointer();
            Polyline3D* ygeo = (Polyline3D*)((IPolyline3D)y).Handle.ToPointer();
            // A visibility mismatch returns at once. The vertex test runs only for elements with
            // the same visibility.
            if (xgeo->Visible != ygeo->Visible)
            {
                return false;
            }
            var result = xgeo->TestEquals_3D(ygeo, Tolerance);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another polyline3D according to visibility and type.
    /// </summary>
    public class PolyLine3DComparerVTLT : GeometryComparer, IEqualityComparer<IPolyline3D>
    {
        unsafe public bool Equals(IPolyline3D x, IPolyline3D y)
        {
            var xgeo = (Polyline3D*)((IPolyline3D)x).Handle.ToPointer();
            Polyline3D* ygeo = (Polyline3D*)((IPolyline3D)y).Handle.ToPointer();
            // Visibility is tested first, then style, then vertices. Each early return skips the
            // costlier checks after it.
            if (xgeo->Visible != ygeo->Visible)
            {
                return false;
            }
            if (!xgeo->Style.Equals(&ygeo->Style))
            {
                return false;
            }
            var result = xgeo->TestEquals_3D(ygeo, Tolerance);
            GC.KeepAlive(this);
            return result;
        }
    }

    public class Polygon3DComparerV : GeometryComparer, IEqualityComparer<IPolygon3D>
    {
        /// <summary>
        /// Polygons match when ring count and extent are equal and, ring by ring in the same order,
        /// every vertex of x has some vertex of y within Tolerance. Vertex order inside a ring does
        /// not matter.
        /// </summary>
        unsafe public bool Equals(IPolygon3D x, IPolygon3D y)
        {
            var xgeo = (Polygon3D*)((IPolygon3D)x).Handle.ToPointer();
            Polygon3D* ygeo = (Polygon3D*)((IPolygon3D)y).Handle.ToPointer();
            // An equal ring count makes the paired walk below stay inside y's rings. The extent
            // check rejects most non-matches before the quadratic vertex search.
            if (xgeo->LinearRing.Count != ygeo->LinearRing.Count ||
                !xgeo->Extent.Equals(&ygeo->Extent))
            {
                return false;
            }
            var xlinearring = xgeo->LinearRing.First;
            var ylinearring = ygeo->LinearRing.First;
            // Last is used as an end marker that stops the walk, so it is never itself compared.
            while (xlinearring != xgeo->LinearRing.Last)
            {
                // An equal vertex count is needed because only x's vertices are searched for in y.
                // Without it, a ring of y with extra points could still match.
                if (xlinearring->Count != ylinearring->Count)
                {
                    return false;
                }
                // Counts vertices of x that found a partner. The inner break keeps each x vertex
                // to at most one count. Example: ring x = {A, B, C}, ring y = {C, A, B} gives 3
                // found, so the rings match.
                int VertexsFound = 0;
                for (var pv1 = xlinearring->First; pv1 != xlinearring->Last; pv1++)
                {
                    for (var pv2 = ylinearring->First; pv2 != ylinearring->Last; pv2++)
                    {
                        if (pv1->TestEquals_3D(pv2, Tolerance))
                        {
                            VertexsFound += 1;
                            break;
                        }
                    }
                }
                // Several x vertices may match the same y vertex. For example, x = {A, A, B} and y
                // = {A, B, C} also reach 3 found, so the result is not a strict one-to-one match.
                if (VertexsFound < xlinearring->Count)
                {
                    return false;
                }
                xlinearring++;
                ylinearring++;
            }
            return true;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y polygon3d have the same type.
    /// </summary>
    public class Polygon3DComparerT : GeometryComparer, IEqualityComparer<IPolygon3D>
    {
        unsafe public bool Equals(IPolygon3D x, IPolygon3D y)
        {
            var xgeo = (Polygon3D*)((IPolygon3D)x).Handle.ToPointer();
            Polygon3D* ygeo = (Polygon3D*)((IPolygon3D)y).Handle.ToPointer();
            // Only the fill Brush is compared. Geometry and visibility are ignored.
            var result = xgeo->Brush.Equals(&ygeo->Brush);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point are in a FORM, are within a distance of another polygon3d according to type.
    /// </summary>
    public class Polygon3DComparerVT : GeometryComparer, IEqualityComparer<IPolygon3D>
    {
        unsafe public bool Equals(IPolygon3D x, IPolygon3D y)
        {
            var xgeo = (Polygon3D*)((IPolygon3D)x).Handle.ToPointer();
            Polygon3D* ygeo = (Polygon3D*)((IPolygon3D)y).Handle.ToPointer();
            // Brush is compared before any ring work so that polygons with different fills are
            // rejected cheaply.
            if (!xgeo->Brush.Equals(&ygeo->Brush))
            {
                return false;
            }
            if (xgeo->LinearRing.Count != ygeo->LinearRing.Count ||
                !xgeo->Extent.Equals(&ygeo->Extent))
            {
                return false;
            }
            var xlinearring = xgeo->LinearRing.First;
            var ylinearring = ygeo->LinearRing.First;
            while (xlinearring != xgeo->LinearRing.Last)
            {
                if (xlinearring->Count != ylinearring->Count)
                {
                    return false;
                }
                int VertexsFound = 0;
                for (var pv1 = xlinearring->First; pv1 != xlinearring->Last; pv1++)
                {
                    for (var pv2 = ylinearring->First; pv2 != ylinearring->Last; pv2++)
                    {
                        if (pv1->TestEquals_3D(pv2, Tolerance))
                        {
                            VertexsFound += 1;
                            break;
                        }
                    }
                }
                if (VertexsFound < xlinearring->Count)
                {
                    return false;
                }
                xlinearring++;
                ylinearring++;
            }
            return true;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point are in a FORM, are within a distance of another polygon3d according to visibility.
    /// </summary>
    public class Polygon3DComparerVLT : GeometryComparer, IEqualityComparer<IPolygon3D>
    {
        unsafe public bool Equals(IPolygon3D x, IPolygon3D y)
        {
            var xgeo = (Polygon3D*)((IPolygon3D)x).Handle.ToPointer();
            Polygon3D* ygeo = (Polygon3D*)((IPolygon3D)y).Handle.ToPointer();
            // Visibility is checked before the extent and ring comparison, which is otherwise the
            // same as in the vertex-only polygon comparer.
            if (xgeo->Visible != ygeo->Visible)
            {
                return false;
            }
            if (xgeo->LinearRing.Count != ygeo->LinearRing.Count ||
                !xgeo->Extent.Equals(&ygeo->Extent))
            {
                return false;
            }
            var xlinearring = xgeo->LinearRing.First;
            var ylinearring = ygeo->LinearRing.First;
            while (xlinearring != xgeo->LinearRing.Last)
            {
                if (xlinearring->Count != ylinearring->Count)
                {
                    return false;
                }
                int VertexsFound = 0;
                for (var pv1 = xlinearring->First; pv1 != xlinearring->Last; pv1++)
                {
                    for (var pv2 = ylinearring->First; pv2 != ylinearring->Last; pv2++)
                    {
                        if (pv1->TestEquals_3D(pv2, Tolerance))
                        {
                            VertexsFound += 1;
                            break;
                        }
                    }
                }
                if (VertexsFound < xlinearring->Count)
                {
                    return false;
                }
                xlinearring++;
                ylinearring++;
            }
            return true;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y point are in a FORM, are within a distance of another polygon3d according to visibility and type.
    /// </summary>
    public class Polygon3DComparerVTLT : GeometryComparer, IEqualityComparer<IPolygon3D>
    {
        unsafe public bool Equals(IPolygon3D x, IPolygon3D y)
        {
            var xgeo = (Polygon3D*)((IPolygon3D)x).Handle.ToPointer();
            Polygon3D* ygeo = (Polygon3D*)((IPolygon3D)y).Handle.ToPointer();
            // The checks run in order of cost: visibility, then brush, then ring count and extent,
            // then the vertex search.
            if (xgeo->Visible != ygeo->Visible)
            {
                return false;
            }
            if (!xgeo->Brush.Equals(&ygeo->Brush))
            {
                return false;
            }
            if (xgeo->LinearRing.Count != ygeo->LinearRing.Count ||
                !xgeo->Extent.Equals(&ygeo->Extent))
            {
                return false;
            }
            var xlinearring = xgeo->LinearRing.First;
            var ylinearring = ygeo->LinearRing.First;
            while (xlinearring != xgeo->LinearRing.Last)
            {
                if (xlinearring->Count != ylinearring->Count)
                {
                    return false;
                }
                int VertexsFound = 0;
                for (var pv1 = xlinearring->First; pv1 != xlinearring->Last; pv1++)
                {
                    for (var pv2 = ylinearring->First; pv2 != ylinearring->Last; pv2++)
                    {
                        if (pv1->TestEquals_3D(pv2, Tolerance))
                        {
                            VertexsFound += 1;
                            break;
                        }
                    }
                }
                if (VertexsFound < xlinearring->Count)
                {
                    return false;
                }
                xlinearring++;
                ylinearring++;
            }
            return true;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y text3d have the same location.
    /// </summary>
    public class Text3DComparerV : GeometryComparer, IEqualityComparer<IText3D>
    {
        unsafe public bool Equals(IText3D x, IText3D y)
        {
            var xgeo = (Text3D*)((IText3D)x).Handle.ToPointer();
            var ygeo = (Text3D*)((IText3D)y).Handle.ToPointer();
            // Locations must be exactly equal, because the tolerance is 0 and not the comparer's
            // Tolerance. A null y pointer is passed on as null instead of taking the address of a
            // field through it.
            var result = xgeo->Location.TestEquals_3D(ygeo != null ? &ygeo->Location : null, 0d);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// This comparer tests if the x and y text3d have the same text.
    /// </summary>
    public class Text3DComparerT : GeometryComparer, IEqualityComparer<IText3D>
    {
        unsafe public bool Equals(IText3D x, IText3D y)
        {
            Text3D* xgeo = (Text3D*)((IText3D)x).Handle.ToPointer();
            Text3D* ygeo = (Text3D*)((IText3D)y).Handle.ToPointer();
            // Only the text content is compared. Location is ignored, so equal strings placed
            // anywhere match.
            var result = xgeo->Text.Equals(&ygeo->Text);
            GC.KeepAlive(this);
            return result;
        }
    }
    /// <summary>
    /// This comparer tests if the x and y text3d have the same text and location.
    /// </summary>
    public class Text3DComparerVT : GeometryComparer, IEqualityComparer<IText3D>
    {
        unsafe public bool Equals(IText3D x, IText3D y)
        {
            var xgeo = (Text3D*)((IText3D)x).Handle.ToPointer();
            Text3D* ygeo = (Text3D*)((IText3D)y).Handle.ToPointer();
            int result;
            // Both the text and the exact location (tolerance 0) must agree. The result is kept in
            // an int so that GC.KeepAlive runs before the single return.
            if (xgeo->Text.Equals(&ygeo->Text) &&
                xgeo->Location.TestEquals_3D(&ygeo->Location, 0d))
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            GC.KeepAlive(this);
            return result == 1;
        }
    }
    /// <summary>
    /// This comparer tests if the x and y point is within a distance of another triangle3d.
    /// </summary>
    public class Triangle3DComparerV : GeometryComparer, IEqualityComparer<ITriangle3D>
    {
        unsafe public bool Equals(ITriangle3D x, ITriangle3D y)
        {
            Triangle3D* xgeo = (Triangle3D*)((ITriangle3D)x).Handle.ToPointer();
            Triangle3D* ygeo = (Triangle3D*)((ITriangle3D)y).Handle.ToPointer();
            int result;
            // Vertices are matched by position: P1 to P1, P2 to P2, P3 to P3, each within
            // Tolerance. The same triangle with its corners rotated or reversed does not match.
            if (xgeo->P1.TestEquals_3D(&ygeo->P1, Tolerance) &&
                xgeo->P2.TestEquals_3D(&ygeo->P2, Tolerance) &&
                xgeo->P3.TestEquals_3D(&ygeo->P3, Tolerance))
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            GC.KeepAlive(this);
            return result == 1;
        }
    }
}
