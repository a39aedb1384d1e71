/*
 * Wraps a native cross-section model input whose layout, as read here, holds string blocks at byte
 * offsets 0 and 24, a triangle-list pointer at 48, a flag byte at 56 and a double at 64. The two
 * string properties are read-only and return null when the pointer is null, while the flag and
 * elevation accessors dereference without a check. TriangleModels can be assigned, but its getter
 * yields null.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using BravaZa.GeoCAD.Interfaces;
    using std;

    public unsafe class CrossSectionModelInput : ICrossSectionModelInput
    {
        internal BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* nativeWrapper;
        internal  CrossSectionModelInput(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* wrapper
        )
        {
            nativeWrapper = wrapper;
        }

        public nint Handle
        {
            get
            {
                return (nint)nativeWrapper;
            }
        }
        /// <summary>Native field <c>UseFixedElevation</c> from the wrapped native object.</summary>
        public bool UseFixedElevation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Byte offset 56 lies just after the triangle list pointer at 48.
                return ((sbyte*)this.nativeWrapper)[56] != 0;
            }
            // Writes 1 for true and 0 for false; on read any non-zero byte counts as true.
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ((sbyte*)this.nativeWrapper)[56] = value?((sbyte)1):(sbyte)default;
            }
        }
        /// <summary>Native field <c>FixedElevation</c> from the wrapped native object.</summary>
        public double FixedElevation
        {
            get
            {
                // Double index 8 is byte offset 64.
                return ((double*)this.nativeWrapper)[8];
            }
            set
            {
                ((double*)this.nativeWrapper)[8] = value;
            }
        }
        public string ModelName
        {
            get
            {
                std.eg* localThis;
                sbyte* ptr;
                var nativeThis = this.nativeWrapper;
                // A null native object gives null instead of throwing, unlike UseFixedElevation
                // and FixedElevation.
                if (nativeThis == null)
                {
                    return default;
                }

                localThis = (std.eg*)(((byte*)nativeThis));
                ptr = ((sbyte*)localThis);
                // The 32-bit value at byte offset 20 of the string block picks the storage. At 16
                // or more, the characters sit behind the pointer in the first field; otherwise
                // they start inline at the block itself. For example, 15 reads inline and 31
                // follows the pointer.
                if ((uint)16 <= (uint)((int*)localThis)[5])
                {
                    ptr = ((sbyte**)localThis)[0];
                }

                // Reads up to the first zero byte and decodes the bytes with the system ANSI code
                // page.
                var result = global::System.Runtime.InteropServices.Marshal.PtrToStringAnsi( (nint)( ptr));
                GC.KeepAlive(this);
                return result;
            }
        }
        public string OutputFile
        {
            get
            {
                std.eg* localThis;
                sbyte* ptr;
                var nativeThis = this.nativeWrapper;
                if (nativeThis == null)
                {
                    return default;
                }

                // Uses the same string layout and 16-threshold test as ModelName, applied to the
                // block at byte offset 24.
                localThis = (std.eg*)(((byte*)nativeThis) + 24);
                ptr = ((sbyte*)localThis);
                if ((uint)16 <= (uint)((int*)localThis)[5])
                {
                    ptr = ((sbyte**)localThis)[0];
                }

                var result = global::System.Runtime.InteropServices.Marshal.PtrToStringAnsi( (nint)( ptr));
                GC.KeepAlive(this);
                return result;
            }
        }
        /// <summary>Native field <c>TriangleModels</c> from the wrapped native object.</summary>
        public INativeList<ITriangle3D> TriangleModels
        {
            get
            {
                // Always null; the list stored at offset 48 cannot be read back through this
                // property.
                return default;
            }
            set
            {
                var localThis = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput*)this.nativeWrapper;
                // Assignment is ignored when the native object is null; otherwise only the list's
                // pointer is stored, so the list must outlive this input.
                if (localThis != null)
                {
                    *(BravaZa.GeoCAD.Geometries**)((byte*)localThis + 48) = value == null ? null : (BravaZa.GeoCAD.Geometries*)value.Handle.ToPointer();
                }
            }
        }
    }
}
