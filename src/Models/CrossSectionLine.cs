/*
 * Exposes one native cross-section line to managed code: its tag text, a one-byte Role and an
 * array of pointers to section points, read at fixed byte offsets and changed through Module1
 * calls. Point access hands out borrowed SectionPoint wrappers built from the stored point
 * addresses, so disposing them leaves the line's points in place. An owning wrapper releases the
 * line on Dispose and then clears its pointer, while a borrowed one, as returned by
 * CrossSection.GetLine, never frees anything. With a null pointer, getters give defaults, the
 * index and add methods throw InvalidOperationException, and RemovePoint returns false.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models
{
    public partial class CrossSectionLine : ICrossSectionLine, IDisposable
    {
        /// <summary>
        /// Points to a native line. When the line is borrowed, it lies inside the parent
        /// section's line array.
        /// </summary>
        internal unsafe NtvCrossSectionLine* nativeWrapper;

        /// <summary>
        /// Only an owning wrapper frees the line. Lines returned by CrossSection.GetLine pass false
        /// here.
        /// </summary>
        internal bool ownsNative;

        internal unsafe CrossSectionLine(NtvCrossSectionLine* wrapper, [MarshalAs(UnmanagedType.U1)] bool takeOwnership)
        {
            nativeWrapper = wrapper;
            ownsNative = takeOwnership;
        }

        private void __Deallocate()
        {
            __DeallocateUnmanaged();
        }

        /// <summary>
        /// DestroyCrossSectionLine releases the line's members before the line's block itself is
        /// deleted. Both steps run only when this wrapper owns the line.
        /// </summary>
        private unsafe void __DeallocateUnmanaged()
        {
            if (ownsNative == true)
            {
                NtvCrossSectionLine* ptr = nativeWrapper;
                if (ptr != null)
                {
                    global::Module1.DestroyCrossSectionLine(ptr);
                    global::Module1.@delete(ptr, (uint)sizeof(NtvCrossSectionLine));
                    // Clearing the pointer makes a second Dispose do nothing and makes later
                    // getters return defaults.
                    nativeWrapper = null;
                }
            }
            GC.KeepAlive(this);
        }

        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(nativeWrapper);
            }
        }

        public unsafe string Tag
        {
            get
            {
                NtvCrossSectionLine* ptr = nativeWrapper;
                if (ptr == null)
                {
                    return null;
                }
                // The tag string starts at byte offset 4. When the int 20 bytes into the string is
                // 16 or more, the characters are in a separate block whose address is stored at
                // the string's start; otherwise they sit inline there.
                byte* str = (byte*)ptr + 4;
                sbyte* chars = (sbyte*)str;
                if (16u <= (uint)(*(int*)(str + 20)))
                {
                    chars = *(sbyte**)str;
                }
                // Reads characters up to the first zero byte.
                string result = new string(chars);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe int Role
        {
            get
            {
                NtvCrossSectionLine* ptr = nativeWrapper;
                // Role is a single byte. The getter reads it unsigned, so values run from 0 to
                // 255, and the setter keeps only the low 8 bits: under the default unchecked
                // conversion, setting -1 reads back as 255 and setting 300 reads back as 44.
                return (ptr != null) ? (*(byte*)ptr) : 0;
            }
            set
            {
                NtvCrossSectionLine* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(sbyte*)ptr = (sbyte)value;
                }
            }
        }

        /// <summary>
        /// The point array runs from a begin pointer at offset 36 to an end pointer after it,
        /// with one point pointer per entry.
        /// </summary>
        public unsafe int GetPointCount()
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                return 0;
            }
            int result = ptr->points.Count;
            GC.KeepAlive(this);
            return result;
        }

        public ISectionPoint[] GetAllPoints()
        {
            int index = 0;
            // A null line gives an empty array, and each element is a borrowed point wrapper.
            ISectionPoint[] points = new ISectionPoint[GetPointCount()];
            for (; index < points.Length; index++)
            {
                points[index] = GetPoint(index);
            }
            return points;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RemovePoint(ISectionPoint item)
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                return false;
            }
            // A null item or another ISectionPoint implementation returns false instead of
            // throwing.
            if (!(item is SectionPoint sectionPoint))
            {
                return false;
            }
            NtvSectionPoint* point = sectionPoint.nativeWrapper;
            if (point != null)
            {
                bool result = global::Module1.RemovePoint(ptr, point);
                GC.KeepAlive(this);
                return result;
            }
            return false;
        }

        /// <summary>
        /// The public Tag has only a getter, so the tag can be written only through
        /// ICrossSectionLine. The write is ignored when the pointer is null.
        /// </summary>
        unsafe string ICrossSectionLine.Tag
        {
            get => Tag;
            set { if (nativeWrapper != null) global::Module1.RdStrSet(&nativeWrapper->Tag, value); }
        }

        /// <summary>
        /// The returned point is borrowed from the line; changing the line can free it.
        /// </summary>
        public unsafe ISectionPoint GetPoint(int index)
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section line is null.");
            }
            // The cast to uint folds the negative check into one comparison: -1 becomes
            // 4294967295, which fails against any count.
            if ((uint)index >= (uint)ptr->points.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            // Each array entry is itself a point address, so the wrapper gets that stored address
            // and not an address inside the array.
            var result = new SectionPoint((NtvSectionPoint*)ptr->points._Myfirst[index], takeOwnership: false);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The line stores its own copy of the point.
        /// </summary>
        public unsafe void AddPoint(ISectionPoint item)
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section line is null.");
            }
            if (!(item is SectionPoint sectionPoint) || sectionPoint.nativeWrapper == null)
            {
                throw new ArgumentException("item");
            }
            global::Module1.CrossSectionLineAddPoint(ptr, sectionPoint.nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void SetPoint(int index, ISectionPoint item)
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section line is null.");
            }
            // The item is checked before the index, so a bad item with a bad index throws
            // ArgumentException.
            if (!(item is SectionPoint sectionPoint) || sectionPoint.nativeWrapper == null)
            {
                throw new ArgumentException("item");
            }
            if ((uint)index >= (uint)ptr->points.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            global::Module1.CrossSectionLineSetPoint(ptr, index, sectionPoint.nativeWrapper);
            GC.KeepAlive(this);
        }

        public unsafe void RemovePointAt(int index)
        {
            NtvCrossSectionLine* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section line is null.");
            }
            // Range checking is left to the native call, and a false result becomes
            // ArgumentOutOfRangeException.
            if (!global::Module1.CrossSectionLineRemovePointAt(ptr, index))
            {
                throw new ArgumentOutOfRangeException("index");
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing flag is not read, and a borrowed line frees nothing here.
            __DeallocateUnmanaged();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
