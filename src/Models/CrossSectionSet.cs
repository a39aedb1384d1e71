/*
 * Gives managed code access to a native collection of cross sections together with two text fields
 * and an int SourceFormat, all read at fixed byte offsets. Sections sit by value in the set's
 * array, so GetSection and GetSectionBySta return borrowed CrossSection wrappers whose pointers
 * address the array itself. Adding, removing, clearing and lookup by station are handed to
 * Module1, and false or negative results become exceptions or null. With a null pointer, getters
 * return defaults, Clear and the setters do nothing, and the index, add and remove methods throw
 * InvalidOperationException.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models
{
    /// <summary>
    /// Wraps a native set of sections. Its section array starts at offset 108 and holds the
    /// sections by value.
    /// </summary>
    public class CrossSectionSet : ICrossSectionSet, IDisposable
    {
        internal unsafe NtvCrossSectionSet* nativeWrapper;

        /// <summary>
        /// False for borrowed sets. Only an owning wrapper runs the destroy-and-delete path.
        /// </summary>
        internal bool ownsNative;

        internal unsafe CrossSectionSet(NtvCrossSectionSet* wrapper, [MarshalAs(UnmanagedType.U1)] bool takeOwnership)
        {
            nativeWrapper = wrapper;
            ownsNative = takeOwnership;
        }

        private void __Deallocate()
        {
            __DeallocateUnmanaged();
        }

        /// <summary>
        /// DestroyCrossSectionSet releases the members, and then the set's block is deleted.
        /// Both steps run only when this wrapper owns the set, and the pointer is cleared so that a
        /// repeat call does nothing.
        /// </summary>
        private unsafe void __DeallocateUnmanaged()
        {
            if (ownsNative == true)
            {
                NtvCrossSectionSet* ptr = nativeWrapper;
                if (ptr != null)
                {
                    global::Module1.DestroyCrossSectionSet(ptr);
                    global::Module1.@delete(ptr, (uint)sizeof(NtvCrossSectionSet));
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

        public unsafe string ModelName
        {
            get
            {
                NtvCrossSectionSet* ptr = nativeWrapper;
                if (ptr == null)
                {
                    return null;
                }
                // ModelName's string begins at byte offset 56. If the int 20 bytes into it is 16
                // or more, the text is in a separate block whose address is stored at the start;
                // otherwise the characters are inline. The text ends at the first zero byte.
                byte* str = (byte*)ptr + 56;
                sbyte* chars = (sbyte*)str;
                if (16u <= (uint)(*(int*)(str + 20)))
                {
                    chars = *(sbyte**)str;
                }
                string result = new string(chars);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe string SourcePath
        {
            get
            {
                NtvCrossSectionSet* ptr = nativeWrapper;
                if (ptr == null)
                {
                    return null;
                }
                // SourcePath uses the same layout and the same check, starting at byte offset 80.
                byte* str = (byte*)ptr + 80;
                sbyte* chars = (sbyte*)str;
                if (16u <= (uint)(*(int*)(str + 20)))
                {
                    chars = *(sbyte**)str;
                }
                string result = new string(chars);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe int SourceFormat
        {
            get
            {
                NtvCrossSectionSet* ptr = nativeWrapper;
                // SourceFormat is a plain int at offset 104. It reads 0 and drops writes when the
                // pointer is null.
                return (ptr != null) ? (*(int*)((byte*)ptr + 104)) : 0;
            }
            set
            {
                NtvCrossSectionSet* ptr = nativeWrapper;
                if (ptr != null)
                {
                    *(int*)((byte*)ptr + 104) = value;
                }
            }
        }

        /// <summary>
        /// Count is the number of sections between the begin and end pointers at offset 108.
        /// </summary>
        public unsafe int GetSectionCount()
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            if (ptr == null)
            {
                return 0;
            }
            int result = ptr->sections.Count;
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ICrossSection GetSection(int index)
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section set is null.");
            }
            // Negative or too-large indexes reach the ArgumentOutOfRangeException at the end.
            if (index >= 0)
            {
                var sections = &ptr->sections;
                if (index < sections->Count)
                {
                    // Sections are stored by value, so adding the index steps by a whole
                    // NtvCrossSection: index 2 gives the address of the third section inside the
                    // array.
                    NtvCrossSection* section = sections->_Myfirst + index;
                    if (section != null)
                    {
                        GC.KeepAlive(this);
                        // The wrapper is borrowed, so disposing it frees nothing. It reads and
                        // writes the set's own storage, so changing its Sta changes the section
                        // held in the set.
                        return new CrossSection(section, takeOwnership: false);
                    }
                }
            }
            throw new ArgumentOutOfRangeException("index");
        }

        public ICrossSection[] GetAllSections()
        {
            int index = 0;
            // A null set yields an empty array instead of an exception.
            ICrossSection[] sections = new ICrossSection[GetSectionCount()];
            for (; index < sections.Length; index++)
            {
                sections[index] = GetSection(index);
            }
            return sections;
        }

        public unsafe void AddSection(ICrossSection item)
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section set is null.");
            }
            // Only this library's CrossSection with a live pointer is accepted. Anything else,
            // including null, throws ArgumentException.
            if (!(item is CrossSection crossSection))
            {
                throw new ArgumentException("item");
            }
            NtvCrossSection* section = crossSection.nativeWrapper;
            if (section == null)
            {
                throw new ArgumentException("item");
            }
            // The section is handed to push_back on the section array at byte offset 108. The
            // item's wrapper keeps its own ownership flag.
            global::Module1.push_back((std.CrossSectionVector*)((byte*)ptr + 108), section);
            GC.KeepAlive(this);
        }

        public unsafe void RemoveSectionAt(int index)
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            if (ptr == null)
            {
                throw new InvalidOperationException("Native cross section set is null.");
            }
            // The native call decides whether the index is valid, and a false result becomes
            // ArgumentOutOfRangeException.
            if (!global::Module1.RemoveSectionAt(ptr, index))
            {
                throw new ArgumentOutOfRangeException("index");
            }
            GC.KeepAlive(this);
        }

        public unsafe void Clear()
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            // Unlike the other changing methods, Clear on a null set does nothing and throws
            // nothing.
            if (ptr != null)
            {
                global::Module1.Clear(ptr);
                GC.KeepAlive(this);
            }
        }

        public unsafe ICrossSection GetSectionBySta(double sta, double tol)
        {
            NtvCrossSectionSet* ptr = nativeWrapper;
            if (ptr == null)
            {
                return null;
            }
            // A negative result means no match, and the method then returns null. sta and tol are
            // passed through unchanged.
            int index = global::Module1.GetSectionBySta(ptr, sta, tol);
            if (index >= 0)
            {
                // The index from the lookup is turned into an address within the section array.
                NtvCrossSection* section = ptr->sections._Myfirst + index;
                if (section != null)
                {
                    GC.KeepAlive(this);
                    return new CrossSection(section, takeOwnership: false);
                }
            }
            GC.KeepAlive(this);
            return null;
        }

        /// <summary>
        /// The public ModelName and SourcePath have no setters, so both can be written only through
        /// ICrossSectionSet. Writes to a null set are ignored.
        /// </summary>
        unsafe string ICrossSectionSet.ModelName
        {
            get => ModelName;
            set { if (nativeWrapper != null) global::Module1.RdStrSet(&nativeWrapper->ModelName, value); }
        }

        unsafe string ICrossSectionSet.SourcePath
        {
            get => SourcePath;
            set { if (nativeWrapper != null) global::Module1.RdStrSet(&nativeWrapper->SourcePath, value); }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            __DeallocateUnmanaged();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
