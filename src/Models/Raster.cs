/*
 * Exposes a native raster image as a geometry, covering its file paths, image size, display flags,
 * change state, rings and scaling. All of these go through the inherited nativeWrapper cast to the
 * native raster type. Two static NeedsPyramidCache overloads pass an image path and a pixel
 * threshold to native code and need no raster instance. Like the map sheet, it presents five
 * read-only vertex slots whose list-changing members do nothing, and vertices are edited only
 * through the indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using BravaZa.GeoCAD.Internals;

namespace BravaZa.GeoCAD.Models
{
    public partial class Raster : Geometry, IRaster
    {

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool NeedsPyramidCache(string imagePath)
        {
            // Uses a fixed default threshold; call the two-argument overload to choose another.
            return NeedsPyramidCache(imagePath, 32_000_000UL);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool NeedsPyramidCache(string imagePath, ulong thresholdPixels)
        {
            // A null or empty path returns false without calling native code.
            if (string.IsNullOrEmpty(imagePath))
                return false;

            bool result;
            // The path is copied into unmanaged ANSI memory because the native function takes a
            // char pointer, and the finally block frees it even when the native call throws.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(imagePath);
            try
            {
                unsafe
                {
                    result = NativeMethods.NeedsPyramidCache((sbyte*)ptr.ToPointer(), thresholdPixels);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            return result;
        }

        /// <summary>
        /// Cdecl lets native code call a delegate of this type through a function pointer that uses
        /// the C calling convention. Any instance passed that way must stay referenced for as long
        /// as native code may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int TransformSourceProgress(int percent);

        public bool HasMaskChanges
        {
            get
            {
                bool result;
                unsafe
                {
                    result = ((GeoCAD.Raster*)nativeWrapper)->HasMaskChanges();
                    GC.KeepAlive(this);
                }

                return result;
            }
        }

        public bool HasReferenceChanges
        {
            get
            {
                bool result;
                unsafe
                {
                    result = ((GeoCAD.Raster*)nativeWrapper)->HasReferenceChanges();
                    GC.KeepAlive(this);
                }

                return result;
            }
        }

        public int GetRingCount()
        {
            int result;
            unsafe
            {
                // Takes the address of the ring vector inside the native raster rather than
                // copying it; the pointer subtraction below already divides by the pointer size,
                // so three stored rings give 3, not a byte count.
                var rings = &((GeoCAD.Raster*)nativeWrapper)->Rings;
                // The ring vector's end minus begin, counted in ring pointers.
                result = (int)(rings->Last - rings->First);

                GC.KeepAlive(this);
            }

            return result;
        }

        public void SaveReference(string referencePath, string imagePath, bool currentAsBase)
        {
            // Forwards to the five-argument overload with the last two flags set to true and
            // false.
            SaveReference(referencePath, imagePath, currentAsBase, true, false);
        }

        public sealed override ILayer Layer
        {
            get
            {
                unsafe
                {
                    // Returns the active layer of the project named by the raster's ProjectId, so
                    // the result follows whichever layer is active; the setter discards its value.
                    return HostApplication.GetProject(((GeoCAD.Raster*)nativeWrapper)->ProjectId).ActiveLayer;
                }
            }
            set
            {
            }
        }

        public override string DisplayType => "Raster";

        public string FilePath
        {
            get
            {
                string result;
                unsafe
                {
                    // File and image paths are separate native strings, and either reads as null
                    // when its native pointer is null.
                    result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.Raster*)nativeWrapper)->GetFilePath());
                    GC.KeepAlive(this);
                }

                return result;
            }
        }

        public string ImagePath
        {
            get
            {
                string result;
                unsafe
                {
                    result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.Raster*)nativeWrapper)->GetImagePath());
                    GC.KeepAlive(this);
                }

                return result;
            }
        }

        public void Scale(IVertex2D reference, double scaleY, double scaleX, bool update)
        {
            // Passes scaleY before scaleX, in this method's parameter order; the reference vertex
            // goes as its native pointer, and update is forwarded unchanged.
            unsafe
            {
                ((GeoCAD.Raster*)nativeWrapper)->Scale((Types.Vertex2D*)reference.VertexHandle.ToPointer(), scaleY, scaleX, update);
                GC.KeepAlive(this);
            }
        }

        public override void Scale(IVertex2D reference, double scale, bool update)
        {
            // The uniform overload defers to Geometry.Scale, not to the two-factor native Scale.
            base.Scale(reference, scale, update);
        }

        public bool Locked
        {
            get
            {
                unsafe
                {
                    // Unlike Visible, OnlyFrame and Bold, any nonzero value reads as locked; the
                    // setter writes 1 or 0.
                    return ((GeoCAD.Raster*)nativeWrapper)->Locked != 0;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.Raster*)nativeWrapper)->Locked = value ? 1 : 0;
                }
            }
        }

        public bool HasImageToMap
        {
            get
            {
                unsafe
                {
                    return ((GeoCAD.Raster*)nativeWrapper)->HasImageToMap != 0;
                }
            }
        }

        public bool IsPointOnVisibleBoundary(IVertex2D vertex, double tolerance)
        {
            bool result;
            unsafe
            {
                // The vertex goes as its native pointer, and the tolerance is passed to native
                // code unchanged.
                result = ((GeoCAD.Raster*)nativeWrapper)->IsPointOnVisibleBoundary((Types.Vertex2D*)vertex.VertexHandle.ToPointer(),
                    tolerance);
                GC.KeepAlive(this);
            }

            return result;
        }

        public virtual bool OnlyFrame
        {
            get
            {
                unsafe
                {
                    // True only when the stored integer is exactly 1, the same rule as Visible and
                    // Bold.
                    return ((GeoCAD.Raster*)nativeWrapper)->OnlyFrame == 1;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.Raster*)nativeWrapper)->OnlyFrame = value ? 1 : 0;
                }
            }
        }

        public virtual bool Visible
        {
            get
            {
                unsafe
                {
                    return ((GeoCAD.Raster*)nativeWrapper)->Visible == 1;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.Raster*)nativeWrapper)->Visible = value ? 1 : 0;
                }
            }
        }

        public virtual bool Bold
        {
            get
            {
                unsafe
                {
                    return ((GeoCAD.Raster*)nativeWrapper)->Bold == 1;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.Raster*)nativeWrapper)->Bold = value ? 1 : 0;
                }
            }
        }

        public int ImageWidth
        {
            get
            {
                unsafe
                {
                    // Read directly from the native field; ImageHeight is virtual but ImageWidth
                    // is not.
                    return ((GeoCAD.Raster*)nativeWrapper)->ImageWidth;
                }
            }
        }

        public virtual int ImageHeight
        {
            get
            {
                unsafe
                {
                    return ((GeoCAD.Raster*)nativeWrapper)->ImageHeight;
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        /// <summary>
        /// Fixed at five, and the mutating members below are empty or return fixed values, which
        /// matches IsReadOnly being true.
        /// </summary>
        public virtual int Count
            => 5;

        public virtual bool IsReadOnly => true;

        public void Add(IVertex3D item)
        {
        }

        public virtual void Clear()
        {
        }

        public bool Contains(IVertex3D item)
            => false;

        public void CopyTo(IVertex3D[] array, int arrayIndex)
        {
        }

        public bool Remove(IVertex3D item)
            => false;

        public int IndexOf(IVertex3D item)
            => -1;

        public void Insert(int index, IVertex3D item)
        {
        }

        public void RemoveAt(int index)
        {
        }

        public IVertex3D this[int index]
        {
            get
            {
                unsafe
                {
                    // Each read wraps whatever the native GetVertex returns for index in a new
                    // Vertex3D.
                    return new Internals.Vertex3D(((GeoCAD.Raster*)nativeWrapper)->GetVertex(index));
                }
            }
            set
            {
                // Writes through the value's native vertex pointer, so the value must expose a
                // VertexHandle.
                unsafe
                {
                    ((GeoCAD.Raster*)nativeWrapper)->SetVertex(index, (Types.Vertex3D*)value.VertexHandle.ToPointer());
                    GC.KeepAlive(this);
                }
            }
        }
    }
}
