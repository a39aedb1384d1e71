/*
 * Wraps a native road design data set through a pointer, with an ownership flag that decides
 * whether disposal frees it. The internal constructor sets the flag to false, so an instance built
 * that way only borrows the pointer, and disposing it just clears the reference. Handle and
 * AlignmentCount throw ObjectDisposedException after disposal. LoadAligmentFromFile and
 * SaveAligmentToFile forward to LoadAlignmentFromFile and SaveAlignmentToFile.
 */
using std;
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign;

namespace BravaZa.GeoCAD.Models {
    public unsafe partial class RoadDesignDataSet : IRoadDesignDataSet {
        /// <summary>
        /// Null after Destroy; members test it to detect disposal.
        /// </summary>
        internal NtvRoadDesignDataSet* nativeWrapper;
        /// <summary>
        /// Only a true value lets Destroy destruct and free the native object.
        /// </summary>
        bool ownsNative;

        void EnsureAlive() {
            if (nativeWrapper == null) throw
                new ObjectDisposedException(nameof(RoadDesignDataSet));
        }
        /// <summary>
        /// Rejects null, empty or whitespace-only names and any name containing a NUL character;
        /// "a\0b" fails, while "a.txt" passes.
        /// </summary>
        static void CheckFileName(string value) {
            if (string.IsNullOrWhiteSpace(value) ||
                value.IndexOf('\0') >= 0) throw new
                ArgumentException("A file name is required.", "fileName");
        }
        /// <summary>
        /// A borrowed pointer: ownsNative stays false, so disposing this instance leaves the native
        /// object alive.
        /// </summary>
        internal RoadDesignDataSet(NtvRoadDesignDataSet*
            wrapper) { ownsNative = false;nativeWrapper = wrapper; }
        void Delete() { Destroy(); }
        /// <summary>
        /// Frees the native object only when owned; the pointer is cleared in both cases.
        /// </summary>
        void Destroy() {
            if (ownsNative) {
                var item = nativeWrapper;
                if (item != null) {
                    item->Destruct();
                    Module1.delete((void*)item, (uint)sizeof(NtvRoadDesignDataSet));
                }
            }
            nativeWrapper = null;
            GC.KeepAlive(this);
        }
        public nint Handle {
            get {var item = nativeWrapper;if (item == null) throw new
                ObjectDisposedException(nameof(RoadDesignDataSet));
                return new IntPtr((void*)item);
            }
        }
        public int AlignmentCount {
            get {var item = nativeWrapper;if (item == null) throw new
                ObjectDisposedException(nameof(RoadDesignDataSet));
                // Reads the begin/end pointer pair at offset 16; the difference counts pointer
                // entries, so an 80-byte span gives 10.
                var bounds = (nint*)((byte*)item + 16);
                int count = (int)((bounds[1] - bounds[0]) / sizeof(void*));
                GC.KeepAlive(this);
                return count;
            }
        }
        public virtual Alignment LoadAligmentFromFile(string fileName) {
            // The cast throws InvalidCastException if the returned IAlignment is not an Alignment.
            return (Alignment)LoadAlignmentFromFile(fileName);
        }
        public virtual void SaveAligmentToFile(IAlignment alignment,
            string fileName, bool ktbSaveSome) {
            SaveAlignmentToFile(alignment, fileName, ktbSaveSome);
        }
        public virtual void Test() { nativeWrapper->Test(); GC.KeepAlive(this); }
        /// <summary>
        /// The disposing flag is ignored, so Destroy runs on both the explicit and the finalizer
        /// path.
        /// </summary>
        protected virtual void Dispose(bool disposing)=> Destroy();
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
