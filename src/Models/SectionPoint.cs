/*
 * Wraps one native section point held in a 44-byte block: Offset, Z, WorldX, WorldY, a HasWorldXY
 * byte and a Code string. The number and flag properties read and write the block directly at
 * fixed offsets, and Code goes through Module1's string helpers. Wrappers from
 * CrossSectionLine.GetPoint borrow the point, and only an owning wrapper frees the string and then
 * the block on Dispose. A null pointer makes getters return defaults and setters do nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models
{
    public class SectionPoint : ISectionPoint, IDisposable
    {
        internal unsafe NtvSectionPoint* nativeWrapper;

        /// <summary>
        /// Only an owning wrapper frees the point. Points returned by CrossSectionLine.GetPoint
        /// pass false here.
        /// </summary>
        internal bool ownsNative;

        internal unsafe SectionPoint(NtvSectionPoint* wrapper, [MarshalAs(UnmanagedType.U1)] bool takeOwnership)
        {
            nativeWrapper = wrapper;
            ownsNative = takeOwnership;
        }

        private void __Deallocate()
        {
            __DeallocateUnmanaged();
        }

        private unsafe void __DeallocateUnmanaged()
        {
            if (ownsNative == true)
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    // The string at offset 40 lies inside the 44-byte block, so it is released
                    // first and the block is deleted after it. The pointer is then cleared, so a
                    // repeat Dispose does nothing.
                    global::Module1.DestroyString((BravaZa.String*)((byte*)ptr + 40));
                    global::Module1.@delete(ptr, 44u);
                    nativeWrapper = null;
                }
            }
            GC.KeepAlive(this);
        }

        public unsafe double Offset
        {
            get
            {
                NtvSectionPoint* ptr = nativeWrapper;
                // Offset and Z are the doubles at bytes 0 and 8. They read 0.0 and drop writes
                // when the pointer is null.
                return (ptr != null) ? (*(double*)ptr) : 0.0;
            }
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)ptr = value;
                }
            }
        }

        public unsafe double Z
        {
            get
            {
                NtvSectionPoint* ptr = nativeWrapper;
                return (ptr != null) ? (*(double*)((byte*)ptr + 8)) : 0.0;
            }
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)((byte*)ptr + 8) = value;
                }
            }
        }

        public unsafe bool HasWorldXY
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                NtvSectionPoint* ptr = nativeWrapper;
                // Any nonzero byte at offset 36 reads as true, and the setter writes exactly 1 or
                // 0. Setting WorldX or WorldY leaves this flag unchanged.
                return ptr != null && *((byte*)ptr + 36) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *((byte*)ptr + 36) = (byte)(value ? 1 : 0);
                }
            }
        }

        public unsafe double WorldX
        {
            get
            {
                NtvSectionPoint* ptr = nativeWrapper;
                // WorldX is at offset 24 and WorldY at offset 16, so Y comes first in the block.
                return (ptr != null) ? (*(double*)((byte*)ptr + 24)) : 0.0;
            }
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)((byte*)ptr + 24) = value;
                }
            }
        }

        public unsafe double WorldY
        {
            get
            {
                NtvSectionPoint* ptr = nativeWrapper;
                return (ptr != null) ? (*(double*)((byte*)ptr + 16)) : 0.0;
            }
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)((byte*)ptr + 16) = value;
                }
            }
        }

        /// <summary>
        /// Reads the native string at offset 40 as UTF-8 text; like the other getters it gives the
        /// default (null) when the pointer is null.
        /// </summary>
        public unsafe string Code
        {
            get
            {
                if (nativeWrapper == null)
                {
                    return null;
                }
                string result = Marshal.PtrToStringAnsi(new IntPtr(global::Module1.cstr((BravaZa.String*)((byte*)nativeWrapper + 40))));
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                NtvSectionPoint* ptr = nativeWrapper;
                if (ptr != null)
                {
                    // A write to a null point is ignored, just as the getter returns null.
                    global::Module1.StringAssign((BravaZa.String*)((byte*)ptr + 40), value);
                }
            }
        }

        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(nativeWrapper);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing flag is not read, and a borrowed point is never freed here.
            __DeallocateUnmanaged();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
