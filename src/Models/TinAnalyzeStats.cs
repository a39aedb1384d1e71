/*
 * Holds a native TIN analysis statistics block and exposes its fields as read-only properties. As
 * read here the block is packed: three ints at bytes 0 to 11, two floats at 12 and 16, three
 * doubles at 20, 28 and 36, and a flag byte at 44. Each getter returns its default once the
 * pointer is null. Dispose frees the block only for an owning instance, then clears the pointer.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using std;

    public sealed unsafe class TinAnalyzeStats : IDisposable
    {
        internal BravaZa.GeoCAD.Modules.Halihazir.Delaunay.TinAnalyzeStats* nativeWrapper;
        [MarshalAs(UnmanagedType.U1)]
        internal bool _isOwner;
        /// <summary>
        /// TriangleOpNew.AnalyzeTINInput creates instances with isOwner true, so the caller is
        /// expected to dispose the result.
        /// </summary>
        internal  TinAnalyzeStats(BravaZa.GeoCAD.Modules.Halihazir.Delaunay.TinAnalyzeStats* wrapper,
            bool isOwner
        )
        {
            nativeWrapper = wrapper;
            _isOwner = isOwner;
        }

        private void Dispose_()
        {
            Dispose_(true);
            GC.SuppressFinalize(this);
        }

        private  void Dispose_(bool disposing )
        {
            var wrapper = nativeWrapper;
            // After the first disposal the pointer is null, so later calls skip the release.
            if (wrapper != null)
            {
                if (_isOwner)
                {
                    // Frees the block through Module1.@delete with a size argument of 48, and only
                    // when this instance owns it.
                    global::Module1.@delete((void*)wrapper, 48u);
                }

                nativeWrapper = null;
                GC.KeepAlive(this);
            }
        }

        public nint Handle
        {
            get
            {
                return (nint)nativeWrapper;
            }
        }
        /// <summary>Native field <c>rawPointCount</c> from the wrapped native object.</summary>
        public int rawPointCount
        {
            get
            {
                var wrapper = nativeWrapper;
                // Returns 0 after Dispose rather than throwing.
                return wrapper != null ? ((int*)wrapper)[0] : default;
            }
        }
        /// <summary>Native field <c>dedupPointCount</c> from the wrapped native object.</summary>
        public int dedupPointCount
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[1] : default;
            }
        }
        /// <summary>Native field <c>triangleCount</c> from the wrapped native object.</summary>
        public int triangleCount
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[2] : default;
            }
        }
        /// <summary>Native field <c>minZ</c> from the wrapped native object.</summary>
        public float minZ
        {
            get
            {
                var wrapper = nativeWrapper;
                // Float index 3 is byte offset 12, right after the three ints.
                return wrapper != null ? ((float*)wrapper)[3] : default;
            }
        }
        /// <summary>Native field <c>maxZ</c> from the wrapped native object.</summary>
        public float maxZ
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((float*)wrapper)[4] : default;
            }
        }
        /// <summary>Native field <c>minEdge</c> from the wrapped native object.</summary>
        public double minEdge
        {
            get
            {
                var wrapper = nativeWrapper;
                // Offset 20 directly follows the float at 16 with no padding; the next two doubles
                // lie 8 bytes further on, at 28 and 36.
                return wrapper != null ? *(double*)((byte*)wrapper + 20) : default;
            }
        }
        /// <summary>Native field <c>maxEdge</c> from the wrapped native object.</summary>
        public double maxEdge
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? *(double*)((byte*)wrapper + 28) : default;
            }
        }
        /// <summary>Native field <c>avgEdge</c> from the wrapped native object.</summary>
        public double avgEdge
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? *(double*)((byte*)wrapper + 36) : default;
            }
        }
        /// <summary>Native field <c>hasData</c> from the wrapped native object.</summary>
        public bool hasData
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var wrapper = nativeWrapper;
                // Byte 44 holds the flag; any non-zero value reads as true, and a disposed wrapper
                // reads as false.
                return wrapper != null ? ((sbyte*)wrapper)[44] != 0 : default;
            }
        }
        [HandleProcessCorruptedStateExceptions]
        private void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches free identically; only the disposing path also suppresses
            // finalization.
            if (disposing)
            {
                Dispose_(disposing);
                GC.SuppressFinalize(this);
            }
            else
            {
                Dispose_(disposing);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
