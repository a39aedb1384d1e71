/*
 * Wraps a native triangle of three 3D vertices stored 20 bytes apart from byte 72. The vertices
 * are exposed as named properties, by index 0 to 2 and as a fixed list of three that cannot grow
 * or shrink. Containment, area and perimeter queries call into Module1, while Z interpolation is
 * computed here after a native containment test. ToPolygon copies the corners into a new closed
 * native polygon.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
	public partial class Triangle3D : Geometry, ITriangle3D
	{
		internal unsafe Triangle3D(BravaZa.GeoCAD.Triangle3D* wrapper) : base((BravaZa.GeoCAD.Geometry*) wrapper)
		{
		}

		/// <summary>
		/// One enumerator implementation serves both the generic and the non-generic GetEnumerator.
		/// </summary>
		private IEnumerator<IVertex3D> GetEnumeratorT() => new Internals.Enumerator<IVertex3D>(this);

		IEnumerator<IVertex3D> IEnumerable<IVertex3D>.GetEnumerator() => GetEnumeratorT();

		/// <summary>
		/// Z of the triangle's plane at the vertex, when the vertex lies in the triangle (within the tolerance).
		/// </summary>
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		public unsafe bool TryZInterpolation(IVertex2D vertex, ref double outZ, double tolerance)
		{
			var t = (BravaZa.GeoCAD.Triangle3D*) nativeWrapper;
			// The native containment test uses the caller's tolerance; on a miss, or for a
			// degenerate triangle, false is returned and outZ is left as it was.
			if (!Module1.IsCoordIn_handle2(t, (BravaZa.GeoCAD.Types.Vertex2D*) vertex.VertexHandle.ToPointer(), tolerance))
				return false;
			// Expresses the vertex as First + u·(Second − First) + v·(Third − First) in the X/Y
			// plane and solves for u and v by Cramer's rule, with d the 2D cross product of the
			// two edges; d is zero when the corners are collinear in plan.
			double ay = t->Second.Y - t->First.Y, ax = t->Second.X - t->First.X, az = t->Second.Z - t->First.Z;
			double by = t->Third.Y - t->First.Y, bx = t->Third.X - t->First.X, bz = t->Third.Z - t->First.Z;
			double d = ay * bx - ax * by;
			if (d == 0)
				return false;
			double py = vertex.Y - t->First.Y, px = vertex.X - t->First.X;
			double u = (py * bx - px * by) / d, v = (ay * px - ax * py) / d;
			// Example: corners (X,Y,Z) = (0,0,0), (2,0,4), (0,2,6) give d = −4; for vertex X = 1,
			// Y = 1, u = (0 − 2)/−4 = 0.5 and v = (0 − 2)/−4 = 0.5, so Z = 0 + 0.5·4 + 0.5·6 = 5.
			outZ = t->First.Z + u * az + v * bz;
			return true;
		}
		public override sealed string DisplayType
        {
            get { return "Üçgen"; }
        }

		public unsafe IVertex3D First
		{
			get
			{
				// First, Second and Third point into the native record at bytes 72, 92 and 112,
				// the same places the indexer reaches for indices 0, 1 and 2.
				BravaZa.GeoCAD.Types.Vertex3D* ret = (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 72);
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex3D(ret);
				return _retVal;
			}
			set
			{
				var vertexPointer =  (value.VertexHandle).ToPointer();
				
				Module1.set_First(
				    (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 72),
				    (BravaZa.GeoCAD.Types.Vertex3D*) vertexPointer);
			}
		}
		
		public unsafe IVertex3D Second
		{
			get
			{
				BravaZa.GeoCAD.Types.Vertex3D* ret = (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 92);
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex3D(ret);
				return _retVal;
			}
			set
			{
				var vertexPointer =  (value.VertexHandle).ToPointer();
				
				Module1.set_First(
				    (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 92),
				    (BravaZa.GeoCAD.Types.Vertex3D*) vertexPointer);
			}
		}
		
		public unsafe IVertex3D Third
		{
			get
			{
				BravaZa.GeoCAD.Types.Vertex3D* ret = (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 112);
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex3D(ret);
				return _retVal;
			}
			set
			{
				var vertexPointer =  (value.VertexHandle).ToPointer();
				
				Module1.set_First(
				    (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 112),
				    (BravaZa.GeoCAD.Types.Vertex3D*) vertexPointer);
			}
		}
		
		
		public override unsafe IGeometry Clone()
		{
			var ret = Module1.Clone_handle(
			    (BravaZa.GeoCAD.Triangle3D*) nativeWrapper);
			var _retVal = new BravaZa.GeoCAD.Models.Triangle3D(ret);
			return _retVal;
		}

        public unsafe ILineSegment GetSegment(int index)
        {
            return new BravaZa.GeoCAD.Types.LineSegment(nativeWrapper, index);
        }
		
		public System.Collections.IEnumerator GetEnumerator()
		{
			return GetEnumeratorT();
		}
		
		/// <summary>
		/// The indexer does not check range.
		/// </summary>
		public int Count
		{
			get { return 3; }
		}
		
		/// <summary>
		/// The collection is read-only: Add, Clear, Insert and RemoveAt do nothing, Contains and
		/// Remove return false, and IndexOf returns −1 whatever the item.
		/// </summary>
		public bool IsReadOnly
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get { return true; }
		}
		
		public virtual void Add(
		    IVertex3D item)
		{
		}
		
		public virtual void Clear()
		{
		}
		
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool Contains(
		    IVertex3D item)
		{
			return false;
		}
		
		public virtual void CopyTo(
		    IVertex3D[] array,
		    int arrayIndex)
		{
			// Copies the three vertex wrappers into array starting at arrayIndex, so the array
			// needs room for arrayIndex + 3 items or the write throws IndexOutOfRangeException.
			for (int i = 0; i < Count; i++)
				array[arrayIndex + i] = this[i];
		}
		
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool Remove(
		    IVertex3D item)
		{
			return false;
		}
		
		public virtual int IndexOf(
		    IVertex3D item)
		{
			return (-1);
		}
		
		public virtual void Insert(
		    int index,
		    IVertex3D item)
		{
		}
		
		public virtual void RemoveAt(
		    int index)
		{
		}
		
		public unsafe IVertex3D this[int index]
		{
			get
			{
				// Index n maps to byte 72 + 20·n, for example index 2 gives 112; the setter copies
				// the given vertex into that slot through Vertex3D_assign_op.
				BravaZa.GeoCAD.Types.Vertex3D* ret = (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 72 + (int) index * (int) 20);
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex3D(ret);
				return _retVal;
			}
			set
			{
				var vertexPointer =  (value.VertexHandle).ToPointer();
				
				Module1.Vertex3D_assign_op(
				    (BravaZa.GeoCAD.Types.Vertex3D*) ((IntPtr) this.nativeWrapper + (int) 72 + (int) index * (int) 20),
				    (BravaZa.GeoCAD.Types.Vertex3D*) vertexPointer);
			}
		}
		
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		public sealed override unsafe bool GetLineSegments(
		    IList<ILineSegment> list)
		{
			// Appends the three edges with indices 0, 1 and 2 to the caller's list without
			// clearing it, and returns true every time.
			int i = 0;
			do
			{
				list.Add(new BravaZa.GeoCAD.Types.LineSegment(this.nativeWrapper, i));
				i++;
			} while (i < 3);
			return true;
		}
		
		public sealed override void Transform(ITransform transform)
		{
			// The triangle is handed over as an enumerable of its three vertices, so the transform
			// receives all three corners.
			transform.Transform((IEnumerable<IVertex3D>)this);
		}
		
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		public virtual unsafe bool IsCoordIn(
		    IVertex2D vertex)
		{
			BravaZa.GeoCAD.Types.Vertex2D* vertexPointer;
			BravaZa.GeoCAD.Triangle3D* triangle;
			bool ret;
			
			// A null vertex, a null native triangle or a null vertex handle each give false before
			// any native call; the native test then uses a fixed tolerance of 1e-9.
			if (vertex == null)
			{
				return false;
			}
			triangle = (BravaZa.GeoCAD.Triangle3D*) nativeWrapper;
			if (triangle == null)
			{
				return false;
			}
			var handle =  (vertex.VertexHandle).ToPointer();
			vertexPointer = (BravaZa.GeoCAD.Types.Vertex2D*) handle;
			if (vertexPointer == null)
			{
				return false;
			}
			ret = Module1.IsCoordIn_handle2(
			    triangle,
			    vertexPointer,
			    1.0000000000000000E-09);
			return ret;
		}
		
		public virtual unsafe double Area
		{
			get
			{
				var ret = Module1.get_Area(
				    (BravaZa.GeoCAD.Triangle3D*) nativeWrapper);
				return ret;
			}
		}
		
		public virtual unsafe double SurfaceArea
		{
			get
			{
				var ret = Module1.get_SurfaceArea(
				    (BravaZa.GeoCAD.Triangle3D*) nativeWrapper);
				return ret;
			}
		}
		
		public virtual unsafe double Perimeter
		{
			get
			{
				var ret = Module1.get_Perimeter(
				    (BravaZa.GeoCAD.Triangle3D*) nativeWrapper);
				return ret;
			}
		}

        public unsafe IPolygon3D ToPolygon()
        {
			BravaZa.GeoCAD.Triangle3D* triangle = (BravaZa.GeoCAD.Triangle3D*) nativeWrapper;
		    // The polygon is created with one ring of four points so that it closes on itself,
		    // repeating the first vertex at the end. The layer pointer at offset 16 is handed over
		    // unchanged.
		    var p = Module1.Polygon3D_new(*(BravaZa.GeoCAD.Layer**) ((IntPtr) triangle + (int) 16), (uint) 4u, false);
			var ring = Module1.GetRing(p, (uint) 0u);
			// Each corner is copied through Vertex2D_assign_op from the triangle's own vertex
			// storage. Polygon3D_Update runs only after all four ring points are written, and the
			// result is wrapped through ObjectFactory.Default.
			Module1.Vertex2D_assign_op(Module1.PolyVertexArray_get_Item((BravaZa.GeoCAD.Types.PolyVertexArray*) ring, (int) 0), (BravaZa.GeoCAD.Types.Vertex2D*) ((IntPtr) triangle + (int) 72));
			Module1.Vertex2D_assign_op(Module1.PolyVertexArray_get_Item((BravaZa.GeoCAD.Types.PolyVertexArray*) ring, (int) 1), (BravaZa.GeoCAD.Types.Vertex2D*) ((IntPtr) triangle + (int) 92));
			Module1.Vertex2D_assign_op(Module1.PolyVertexArray_get_Item((BravaZa.GeoCAD.Types.PolyVertexArray*) ring, (int) 2), (BravaZa.GeoCAD.Types.Vertex2D*) ((IntPtr) triangle + (int) 112));
			Module1.Vertex2D_assign_op(Module1.PolyVertexArray_get_Item((BravaZa.GeoCAD.Types.PolyVertexArray*) ring, (int) 3), (BravaZa.GeoCAD.Types.Vertex2D*) ((IntPtr) triangle + (int) 72));
			Module1.Polygon3D_Update(p);
	        return ObjectFactory.Default.Polygon3D((Object*) p);
        }
	}
}
