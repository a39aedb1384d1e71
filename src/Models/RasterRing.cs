/*
 * Wraps one native raster ring and reads its name, visibility, type and vertices through a pointer
 * it neither allocates nor frees. Vertices builds a fresh array of vertex wrappers on each access.
 * Extent computes its bounds from that array.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
    public class RasterRing : IRasterRing
    {
        /// <summary>
        /// Set only by the constructor, and nothing in this class frees it.
        /// </summary>
        unsafe internal BravaZa.GeoCAD.RasterRing* nativeWrapper;
        unsafe internal RasterRing(BravaZa.GeoCAD.RasterRing* wrapper)
        {
            nativeWrapper = wrapper;
        }

        public string Name
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)nativeWrapper->GetName());
                    GC.KeepAlive(this);
                    return result;

                }
            }
            set
            {
                // The ANSI copy exists only for the SetName call and is freed in finally, so
                // native code receives a temporary buffer.
                IntPtr ptr = Marshal.StringToHGlobalAnsi(value);
                try
                {
                    unsafe
                    {
                        nativeWrapper->SetName((sbyte*)ptr);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Bounds of the vertices; Left and Right are Y values, Bottom and Top X values.
        /// </summary>
        public IExtent Extent
        {
            get
            {
                // Starting from the extreme values lets the first vertex set all four bounds. With
                // no vertices the extent stays inverted, with bottom and left at MaxValue and top
                // and right at MinValue.
                double bottom = double.MaxValue, left = double.MaxValue, top = double.MinValue, right = double.MinValue;
                foreach (var v in Vertices)
                {
                    bottom = Math.Min(bottom, v.X);
                    top = Math.Max(top, v.X);
                    left = Math.Min(left, v.Y);
                    right = Math.Max(right, v.Y);
                }
                // For vertices (X 1, Y 5) and (X 3, Y 2) this gives bottom 1, top 3, left 2, right
                // 5.
                return new Models.Extent(bottom, left, top, right);
            }
        }

        public bool Visible
        {
            get
            {
                unsafe
                {
                    return nativeWrapper->Visible == 1;
                }
            }
            set
            {
                unsafe
                {
                    nativeWrapper->Visible = value ? 1 : 0;
                }
            }
        }

        public RasterRingType Type
        {
            get
            {
                unsafe
                {
                    // The stored integer is cast without a check, so values outside RasterRingType
                    // pass through as they are.
                    return (RasterRingType)nativeWrapper->Type;
                }
            }
            set
            {
                unsafe
                {
                    nativeWrapper->Type = (int)value;
                }
            }
        }

        public IVertex2D[] Vertices
        {
            get
            {
                unsafe
                {
                    // Count is read once to size the array, so the result reflects the ring at the
                    // time of the call.
                    var vertices = new IVertex2D[nativeWrapper->Count];
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        // Each wrapper gets the address of element i in the native vertex buffer,
                        // found by pointer arithmetic from GetVertices.
                        var v = new Internals.Vertex2D(nativeWrapper->GetVertices() + i);
                        vertices[i] = v;
                    }

                    GC.KeepAlive(this);
                    return vertices;
                }
            }
        }
    }
}
