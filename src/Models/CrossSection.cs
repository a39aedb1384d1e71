/*
 * Gives managed code access to one native cross section through a raw pointer: Sta and the two
 * widths are doubles read and written at fixed byte offsets, and the line array is read directly
 * and changed through Module1 calls. A wrapper either owns its native block, and then Dispose
 * hands it to Module1.DeleteCrossSection and clears the pointer, or borrows it, and then Dispose
 * frees nothing. Line access returns borrowed CrossSectionLine wrappers that point into this
 * section's line array. With a null pointer, value getters return 0.0 and setters do nothing,
 * while the line methods throw or return a neutral result.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models
{
    /// <summary>
    /// Wraps one native section, which is stored by value when it is in a set's array.
    /// </summary>
    public class CrossSection : ICrossSection, IDisposable
    {
        /// <summary>
        /// Set to null when an owning wrapper is disposed, and every accessor checks it before use.
        /// </summary>
        internal unsafe NtvCrossSection* nativeWrapper;

        /// <summary>
        /// Wrappers returned by CrossSectionSet.GetSection pass false here, so disposing them
        /// leaves the set's memory alone.
        /// </summary>
        internal bool ownsNative;

        internal unsafe CrossSection(NtvCrossSection* wrapper, [MarshalAs(UnmanagedType.U1)] bool takeOwnership)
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
            // A borrowed wrapper skips this branch, so its pointer stays set and disposing it
            // frees nothing. An owning one frees once and then finds null on any repeat call.
            if (ownsNative == true)
            {
                NtvCrossSection* ptr = nativeWrapper;
                if (ptr != null)
                {
                    global::Module1.DeleteCrossSection(ptr, 1u);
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

        public unsafe double Sta
        {
            get
            {
                NtvCrossSection* ptr = nativeWrapper;
                return (ptr != null) ? (*(double*)ptr) : 0.0;
            }
            set
            {
                NtvCrossSection* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)ptr = value;
                }
            }
        }

        public unsafe double LeftWidth
        {
            get
            {
                NtvCrossSection* ptr = nativeWrapper;
                // LeftWidth and RightWidth are adjacent doubles at byte offsets 120 and 128. Like
                // Sta, they read 0.0 and drop writes once the pointer is null.
                return (ptr != null) ? (*(double*)((byte*)ptr + 120)) : 0.0;
            }
            set
            {
                NtvCrossSection* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)((byte*)ptr + 120) = value;
                }
            }
        }

        public unsafe double RightWidth
        {
            get
            {
                NtvCrossSection* ptr = nativeWrapper;
                return (ptr != null) ? (*(double*)((byte*)ptr + 128)) : 0.0;
            }
            set
            {
                NtvCrossSection* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(double*)((byte*)ptr + 128) = value;
                }
            }
        }

        /// <summary>
        /// The line array is the begin/end pointer pair at offset 176.
        /// </summary>
        public unsafe int GetLineCount()
        {
            NtvCrossSection* ptr = nativeWrapper;
            if (ptr == null)
            {
                return 0;
            }
            int result = ptr->lines.Count;
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ICrossSectionLine GetLine(int index)
        {
            NtvCrossSection* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section is null.");
            }
            // Negative indexes and indexes at or past the count fall through to the exception at
            // the end. With 3 lines, index 3 throws and index 2 yields the third line.
            if (index >= 0)
            {
                var lines = &ptr->lines;
                if (index < lines->Count)
                {
                    NtvCrossSectionLine* first = lines->_Myfirst;
                    if ((uint)lines->Count <= (uint)index)
                    {
                        global::Module1.ThrowOutOfRange();
                    }
                    // The wrapper is borrowed and addresses the line inside this section's array,
                    // so disposing it frees nothing.
                    CrossSectionLine crossSectionLine =
                        new CrossSectionLine(first + index, takeOwnership: false);
                    GC.KeepAlive(this);
                    return crossSectionLine;
                }
            }
            throw new ArgumentOutOfRangeException("index");
        }

        public ICrossSectionLine[] GetAllLines()
        {
            int index = 0;
            // The count is read once, so a null section gives an empty array instead of the
            // exception that GetLine would throw.
            ICrossSectionLine[] lines = new ICrossSectionLine[GetLineCount()];
            for (; index < lines.Length; index++)
            {
                lines[index] = GetLine(index);
            }
            return lines;
        }

        public unsafe void AddLine(ICrossSectionLine item)
        {
            NtvCrossSection* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section is null.");
            }
            // Only this library's CrossSectionLine is accepted, because its native pointer is
            // needed. A null item or another implementation throws ArgumentException, and the
            // item's ownsNative flag is left unchanged.
            if (!(item is CrossSectionLine crossSectionLine))
            {
                throw new ArgumentException("item");
            }
            NtvCrossSectionLine* line = crossSectionLine.nativeWrapper;
            if (line == null)
            {
                throw new ArgumentException("item");
            }
            global::Module1.push_back((std.CrossSectionLineVector*)((byte*)ptr + 176), line);
            GC.KeepAlive(this);
        }

        public unsafe void RemoveLineAt(int index)
        {
            NtvCrossSection* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section is null.");
            }
            // The native call decides whether the index is valid, and a false result becomes
            // ArgumentOutOfRangeException.
            if (!global::Module1.CrossSectionRemoveLineAt(ptr, index))
            {
                throw new ArgumentOutOfRangeException("index");
            }
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RemoveLine(ICrossSectionLine item)
        {
            NtvCrossSection* ptr = nativeWrapper;
            // Unlike AddLine, this gives false instead of an exception for a null section, a null
            // item, another implementation or an item with a null pointer.
            if (ptr == null || !(item is CrossSectionLine crossSectionLine) || crossSectionLine.nativeWrapper == null)
            {
                return false;
            }
            bool result = global::Module1.CrossSectionRemoveLine(ptr, crossSectionLine.nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Frees in the same way whatever the disposing flag says, since the flag is not read.
            __DeallocateUnmanaged();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
