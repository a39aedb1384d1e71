/*
 * Holds a native cut/fill result block and exposes its values as read-only properties: four
 * doubles at double indices 0 to 3, then seven ints at int indices 8 to 14. Every getter returns 0
 * once nativeWrapper is null, so reading after Dispose gives zeros instead of failing. Dispose
 * frees the block only when the instance was created as its owner. It then clears the pointer, so
 * a second Dispose does nothing.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using std;

    public sealed unsafe class PrismaticCutFillResult : IDisposable
    {
        internal BravaZa.GeoCAD.Modules.Halihazir.Triangle.PrismaticCutFillResultOut* nativeWrapper;
        /// <summary>
        /// When true, disposal releases the native block; when false, the block is only detached
        /// from this wrapper.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        internal bool _isOwner;
        /// <summary>
        /// TriangleOpNew passes true for the results it receives from its two cut/fill calls.
        /// </summary>
        internal  PrismaticCutFillResult(BravaZa.GeoCAD.Modules.Halihazir.Triangle.PrismaticCutFillResultOut* wrapper,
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
            // The null test makes repeated disposal harmless: after the first pass nativeWrapper
            // is null and nothing is freed twice.
            if (wrapper != null)
            {
                if (_isOwner)
                {
                    // Passes the block address and 68 as the size argument to Module1.@delete.
                    global::Module1.@delete((void*)wrapper, 68u);
                }

                // Cleared for owners and non-owners alike, so a borrowed result also reads as
                // zeros after Dispose.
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
        /// <summary>Native field <c>cutVol</c> from the wrapped native object.</summary>
        public double cutVol
        {
            get
            {
                var wrapper = nativeWrapper;
                // Copying the field to a local keeps the null test and the read on the same
                // pointer value.
                return wrapper != null ? ((double*)wrapper)[0] : default;
            }
        }
        /// <summary>Native field <c>fillVol</c> from the wrapped native object.</summary>
        public double fillVol
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((double*)wrapper)[1] : default;
            }
        }
        public double cutArea
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((double*)wrapper)[2] : default;
            }
        }
        public double fillArea
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((double*)wrapper)[3] : default;
            }
        }
        public int countRefTotal
        {
            get
            {
                var wrapper = nativeWrapper;
                // Int index 8 is byte offset 32, directly after the four doubles.
                return wrapper != null ? ((int*)wrapper)[8] : default;
            }
        }
        public int countRefInside
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[9] : default;
            }
        }
        public int countRefIntersect
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[10] : default;
            }
        }
        public int countNewTotal
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[11] : default;
            }
        }
        public int countNewInside
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[12] : default;
            }
        }
        public int countNewIntersect
        {
            get
            {
                var wrapper = nativeWrapper;
                return wrapper != null ? ((int*)wrapper)[13] : default;
            }
        }
        public int microTriangles
        {
            get
            {
                var wrapper = nativeWrapper;
                // Int index 14 covers bytes 56 to 59, the last field read by this class.
                return wrapper != null ? ((int*)wrapper)[14] : default;
            }
        }
        [HandleProcessCorruptedStateExceptions]
        private void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches run the same release; the disposing branch also suppresses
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
