using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System.Windows;

namespace BravaZa.GeoCAD
{
	public static class GMath
	{
		/// <summary>
		/// Wraps by a single turn of 400 grads only, so inputs beyond -400 or 800 stay out of
		/// range. Example: -50 gives 350, 450 gives 50, and exactly 400 is returned unchanged.
		/// </summary>
		public static double CheckAngle(double angle)
		{
			return angle < 0.0 ? angle + 400.0 : angle > 400.0 ? angle - 400.0 : angle;
		}

		/// <summary>
		/// Inclusive on both ends: with tolerance 0.001, both 0.001 and -0.001 count as zero. A
		/// negative tolerance makes this always false.
		/// </summary>
		public static bool IsZero(double value, double tolerance)
		{
			return value <= tolerance && value >= -tolerance;
		}

		public static double Sqr(double d)
		{
			return d * d;
		}

		public static void Swap<T>(ref T left, ref T right)
		{
			T temp = left;
			left = right;
			right = temp;
		}

		/// <summary>
		/// Calculates the centroid of PolyVertexArray, which is the weighted area and
		/// represents the center of the polygon.
		/// </summary>
		/// <param name="array">Closed PolyVertexArray (Following the islands area is substracted)</param>
		/// <returns>Returns the centroid of the polygon</returns>
		public unsafe static IVertex2D Centroid(IPolyVertexArray array)
		{
			// The handle is reinterpreted as a native array, so it must point to a live
			// PolyVertexArray for the whole call.
			PolyVertexArray* cc = (PolyVertexArray*)array.ArrayHandle.ToPointer();

			// Sixteen bytes hold the two doubles of a Vertex2D. If allocation fails, the null
			// pointer is passed on to the wrapper as is.
			Vertex2D* result = (Vertex2D*)NativeMethods.@new(Vertex2D_sizeof_struct);
			if (result != null)
			{
				uint size = NativeMethods.PolyVertexArraySize(cc);
				PolyVertex* vertices = NativeMethods.PolyVertexArrayGetReference(cc);
				result = NativeMethods.PolyVertex_Centroid(result, vertices, size);
			}
			return new Models.Vertex2D(result);
		}

		/// <summary>
		/// Calculates the Polygon centroid like in ArcGIS FeatureToPoint function for equal or smaller than 2.2 version.
		/// </summary>
		/// <param name="array">PolyVertexArray containing border vertexes (outer ring)</param>
		/// <param name="poly">Polygon3D object containing vertexes</param>
		/// <param name="ring">LinearRing of the border (outer ring)</param>
		public unsafe static IVertex2D CentroidFor22A(IPolygon3D poly, IPolyVertexArray array, ILinearRing ring)
		{
			Vertex2D* result = (Vertex2D*)NativeMethods.@new(Vertex2D_sizeof_struct);
			if (result != null)
				result = NativeMethods.Polygon3D_Centroid(result, (Polygon3D*)poly.Handle.ToPointer(), (PolyVertexArray*)array.ArrayHandle.ToPointer(), (LinearRing*)ring.ArrayHandle.ToPointer());
			return new Models.Vertex2D(result);
		}

		public static int GetRingIndex(long value)
		{
			// The ring index sits in bits 36 to 63. The cast to ulong makes the shift logical, so
			// a negative value does not smear sign bits into the index.
			return (int)((ulong)value >> 36 & 0xFFFFFFF);
		}

		public static bool IsVertexOnLine(long value)
		{
			// Bits 32 to 35 all set mark the vertex as lying on a line rather than being a ring
			// vertex.
			return (value & 0xF00000000L) == 0xF00000000L;
		}

		public static int GetVertexIndex(long value)
		{
			// Truncation keeps only the low 32 bits, which hold the vertex index.
			return (int)value;
		}

		public static unsafe bool PointOnLine(IVertex2D first, IVertex2D last, IVertex2D vertex, double tolerance)
		{
			return NativeMethods.line_On_Vertex(
						(Vertex2D*)first.VertexHandle.ToPointer(),
						(Vertex2D*)last.VertexHandle.ToPointer(),
						(Vertex2D*)vertex.VertexHandle.ToPointer(),
						tolerance);
		}

		/// <summary>
		/// Bearing in grads, 0 to 400, from first to second: clockwise from the X axis towards Y.
		/// </summary>
		public static double Angle(IVertex2D first, IVertex2D second)
		{
			return Module1.Bearing(first.Y, first.X, second.Y, second.X);
		}

		public static double Grad2Rad(double a)
		{
			return a * M_PI_200;
		}

		public static double Rad2Grad(double a)
		{
			return a * M_200_PI;
		}

		public static double Grad2Deg(double a)
		{
			// Example: 100 grads times pi/200 gives pi/2 radians, which times 180/pi gives 90
			// degrees.
			return a * M_PI_200 * (180.0 / Math.PI);
		}

		public static unsafe double DikAyak(IVertex2D first, IVertex2D last, IVertex2D vertex)
		{
			return NativeMethods.dikAyak(
						(Vertex2D*)first.VertexHandle.ToPointer(),
						(Vertex2D*)last.VertexHandle.ToPointer(),
						(Vertex2D*)vertex.VertexHandle.ToPointer());
		}

		public static unsafe bool MakeSpline(IPolyVertexArray array, IVertex3DArray spline)
		{
			return NativeMethods.makeSpline(
						(PolyVertexArray*)array.ArrayHandle.ToPointer(),
						(Vertex3DArray*)spline.ArrayHandle.ToPointer());
		}

		/// <summary>
		/// Orientation is decided natively over the whole array, and islands are not separated out
		/// first.
		/// </summary>
		public static unsafe bool IsClockWise(IPolyVertexArray array)
		{
			PolyVertexArray* native_array = (PolyVertexArray*)array.ArrayHandle.ToPointer();
			uint size = NativeMethods.PolyVertexArraySize(native_array);
			return NativeMethods.isClockWise(
							NativeMethods.PolyVertexArrayGetReference(native_array),
							size);
		}

		public static unsafe double DikBoy(IVertex2D first, IVertex2D last, IVertex2D vertex)
		{
			return NativeMethods.dikBoy(
				(Vertex2D*)first.VertexHandle.ToPointer(),
				(Vertex2D*)last.VertexHandle.ToPointer(),
				(Vertex2D*)vertex.VertexHandle.ToPointer());
		}

		/// <summary>
		/// The results are written into the native vertices of pFirst and pLast, so both must be
		/// already allocated vertices.
		/// </summary>
		public static unsafe void MakeParallel(IVertex2D first, IVertex2D last, double offset, IVertex2D pFirst, IVertex2D pLast)
		{
			NativeMethods.makeParalel(
				(Vertex2D*)first.VertexHandle.ToPointer(),
				(Vertex2D*)last.VertexHandle.ToPointer(),
				(Vertex2D*)pFirst.VertexHandle.ToPointer(),
				(Vertex2D*)pLast.VertexHandle.ToPointer(),
				offset);
		}

		/// <summary>
		/// Makes a circle by 3 points
		/// </summary>
		/// <param name="first">First vertex on the circle</param>
		/// <param name="second">Second vertex on the circle</param>
		/// <param name="last">Last vertex on the circle</param>
		/// <param name="center">Output center of the circle</param>
		/// <returns>Returns radius</returns>
		public static unsafe double MakeCircleBy3Point(IVertex2D first, IVertex2D second, IVertex2D last, IVertex2D center)
		{
			return NativeMethods.make_circle_from_3_point(
							(Vertex2D*)first.VertexHandle.ToPointer(),
							(Vertex2D*)second.VertexHandle.ToPointer(),
							(Vertex2D*)last.VertexHandle.ToPointer(),
							(Vertex2D*)center.VertexHandle.ToPointer());
		}

		public static unsafe void MakeCircle2VertexAndRadius(IVertex2D first, IVertex2D last, double radius, IVertex2D out1, IVertex2D out2)
		{
			// Both circle candidates are written into out1 and out2, which must be allocated by
			// the caller.
			NativeMethods.make_circle_from_2_vertex_and_radius(
							(Vertex2D*)first.VertexHandle.ToPointer(),
							(Vertex2D*)last.VertexHandle.ToPointer(), radius,
							(Vertex2D*)out1.VertexHandle.ToPointer(),
							(Vertex2D*)out2.VertexHandle.ToPointer()
							);
		}

		// PI_200
		private const double M_PI_200 = Math.PI / 200.0;
		// 200_PI
		private const double M_200_PI = 200.0 / Math.PI;

		/// <summary>
		/// Two doubles, X and Y, at 8 bytes each.
		/// </summary>
		private const uint Vertex2D_sizeof_struct = 16;
	}
}
