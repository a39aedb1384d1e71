/*
 * Treats a geometry holding one vertex as a 3D vector. The vertex sits inside the native record at
 * byte offset 72, and X, Y and Z read and write it in place, so changes go straight to the record.
 * Distance, IsSame, Delta and Hash pass that vertex's address to Module1. Cross, Add and Subtract
 * each allocate a fresh 20-byte native vertex, build it with gsc from the computed components and
 * wrap it, leaving this point unchanged. Dispose forwards to Geometry with the same flag in both
 * branches.
 */
using System;
using System.Runtime.ExceptionServices;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using std;

namespace BravaZa.GeoCAD.Models;

public abstract unsafe partial class SingleVertexGeometry : Geometry, ISingleVertexGeometry
{
    internal SingleVertexGeometry(BravaZa.GeoCAD.Geometry* wrapper) : base(wrapper)
    {
    }

    /// <summary>The vertex every single-vertex record holds at +72.</summary>
    private Types.Vertex3D* Vertex => (Types.Vertex3D*)((byte*)nativeWrapper + 72);

    unsafe IntPtr IVertex2D.VertexHandle
    {
        get
        {
            BravaZa.GeoCAD.Geometry* geometry = nativeWrapper;
            // Returns IntPtr.Zero when the record pointer is null; otherwise it returns the
            // address of the embedded vertex.
            return (IntPtr)((geometry != null) ? ((void*)((byte*)geometry + 72)) : null);
        }
    }

    public unsafe double Y
    {
        get
        {
            return Vertex->Y;
        }
        set
        {
            Vertex->Y = value;
        }
    }

    public unsafe double X
    {
        get
        {
            return Vertex->X;
        }
        set
        {
            Vertex->X = value;
        }
    }

    public unsafe float Z
    {
        get
        {
            return Vertex->Z;
        }
        set
        {
            Vertex->Z = value;
        }
    }

    public void @set(IVertex3D other)
    {
        // Copies all three components; the IVertex2D overload below copies only X and Y and leaves
        // Z as it was.
        X = other.X;
        Y = other.Y;
        Z = other.Z;
    }

    public void @set(IVertex2D other)
    {
        X = other.X;
        Y = other.Y;
    }

    public unsafe double Distance(IVertex2D other)
    {
        void* pointer = other.VertexHandle.ToPointer();
        IntPtr handle = new IntPtr((byte*)nativeWrapper + 72);
        double result = global::Module1.hmu((Types.Vertex2D*)(void*)handle, (Types.Vertex2D*)pointer);
        GC.KeepAlive(this);
        return result;
    }

    public bool IsSame(IVertex2D other, double tolerance)
    {
        // Passes both this vertex's address and other's VertexHandle as Vertex2D pointers,
        // together with the tolerance.
        bool result = global::Module1.Vertex2DIsSame((Types.Vertex2D*)Vertex, (Types.Vertex2D*)other.VertexHandle, tolerance);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// A zero tolerance asks for an exact match.
    /// </summary>
    public bool IsSame(IVertex2D other) => IsSame(other, 0.0);

    public IVertex2D Delta(IVertex2D other)
    {
        // Allocates a 16-byte block for the result and passes it between this vertex and other;
        // Vertex2DDelta returns the pointer that the new Vertex2D wraps.
        Types.Vertex2D* delta = global::Module1.Vertex2DDelta((Types.Vertex2D*)Vertex, (Types.Vertex2D*)global::Module1.@new(16u), (Types.Vertex2D*)other.VertexHandle);
        GC.KeepAlive(this);
        return new Vertex2D(delta);
    }

    public virtual int Hash
    {
        get
        {
            uint result = global::Module1.hmv((Types.Vertex2D*)((byte*)nativeWrapper + 72));
            GC.KeepAlive(this);
            return (int)result;
        }
    }

    public double Magnitude()
    {
        // Computes the square root of X² + Y² + Z²; for (3, 4, 0), the result is 5.
        double xSquared = X * X;
        double xySquared = Y * Y + xSquared;
        double z = Z;
        return Math.Sqrt(Z * z + xySquared);
    }

    /// <summary>
    /// Builds a new native 3D vertex as the cross product. The native constructor takes its
    /// arguments in (y, x, z) order, and the three components are worked out before the call.
    /// </summary>
    public unsafe IVertex3D Cross(IVertex3D other)
    {
        Types.Vertex3D* block = (Types.Vertex3D*)global::Module1.@new(20u);
        bool constructed = false;
        Types.Vertex3D* vertex;
        try
        {
            if (block != null)
            {
                // For this = (1, 0, 0) and other = (0, 1, 0), z is 1 and y and x are 0, giving (0,
                // 0, 1).
                float z = (float)(X * other.Y - Y * other.X);
                double y = Z * other.X - other.Z * X;
                double x = other.Z * Y - other.Y * Z;
                vertex = global::Module1.gsc(block, y, x, z);
                constructed = true;
            }
            else
            {
                vertex = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                // Runs only when gsc throws, freeing the 20-byte block before the exception
                // continues.
                global::Module1.delete(block, 20u);
            }
        }
        Vertex3D result = new Vertex3D(vertex);
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe IVertex3D Add(IVertex3D other)
    {
        Types.Vertex3D* block = (Types.Vertex3D*)global::Module1.@new(20u);
        bool constructed = false;
        Types.Vertex3D* vertex;
        try
        {
            if (block != null)
            {
                // Component-wise sum: (1, 2, 3) plus (4, 5, 6) gives X 5, Y 7 and Z 9, passed as
                // (7, 5, 9).
                float z = (float)(Z + other.Z);
                vertex = global::Module1.gsc(block, Y + other.Y, X + other.X, z);
                constructed = true;
            }
            else
            {
                vertex = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                global::Module1.delete(block, 20u);
            }
        }
        Vertex3D result = new Vertex3D(vertex);
        GC.KeepAlive(this);
        return result;
    }

    public unsafe IVertex3D Subtract(IVertex3D other)
    {
        Types.Vertex3D* block = (Types.Vertex3D*)global::Module1.@new(20u);
        bool constructed = false;
        Types.Vertex3D* vertex;
        try
        {
            if (block != null)
            {
                // Subtracts other from this component by component; Z stays a float because the
                // vertex stores it as one.
                float z = (float)(Z - other.Z);
                vertex = global::Module1.gsc(block, Y - other.Y, X - other.X, z);
                constructed = true;
            }
            else
            {
                vertex = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                global::Module1.delete(block, 20u);
            }
        }
        Vertex3D result = new Vertex3D(vertex);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// Both branches forward to Geometry.Dispose with the same flag; the finally makes the base
    /// call run once the empty try block ends.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposing: true);
            }
        }
        else
        {
            base.Dispose(disposing: false);
        }
    }
}
