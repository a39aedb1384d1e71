/*
 * Wraps a native alignment object and exposes its name, description, stations and mode as
 * read-only values read at fixed byte offsets. Each data read first calls EnsureAlive. EnsureAlive
 * throws ObjectDisposedException when the pointer is null. For an instance built with a parent
 * data set, it also throws when the parent's native element array no longer lists the pointer.
 * Length is derived from the two station properties rather than stored.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using BravaZa.GeoCAD.Interfaces;
    using std;

    public unsafe partial class Alignment : IAlignment
    {
        private bool ownsNative = false;
        /// <summary>
        /// Stays null for instances built with the one-argument constructor, which makes
        /// EnsureAlive skip the membership scan and check only for a null pointer.
        /// </summary>
        private IRoadDesignDataSet owner = null!;

        internal BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment* nativeWrapper;

        private void EnsureAlive ()
        {
            if (nativeWrapper == null)
            {
                throw new System.ObjectDisposedException("Alignment");
            }

            // The scan is linear in the parent's element count and runs on every property read, so
            // reading N properties of one alignment walks the array N times.
            if (owner is not null)
            {
                bool found = false;
                std.qg* localIt;
                std.qg* localEnd;
                var rdsNative = (BravaZa.GeoCAD.Modules.RoadDesign.NtvRoadDesignDataSet*)owner.Handle.ToPointer();
                // Reads begin and end pointers of the parent's element array at byte offsets 16
                // and 24.
                localIt = *((std.qg**)((byte*)rdsNative + 16));
                localEnd = *((std.qg**)((byte*)rdsNative + 16 + 8));
                while (localIt != localEnd)
                {
                    if (*(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment**)localIt == nativeWrapper)
                    {
                        found = true;
                        break;
                    }

                    // Steps by one pointer per element.
                    localIt = (std.qg*)((byte*)localIt + sizeof(void*));
                }

                // An instance whose pointer the parent no longer holds is reported as disposed,
                // even though nativeWrapper itself is still non-null.
                if (!found)
                {
                    throw new System.ObjectDisposedException("Alignment");
                }
            }

            System.GC.KeepAlive(this);
        }

        internal Alignment(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment* wrapper)
        {
            ownsNative = false;
            owner = null!;
            nativeWrapper = wrapper;
        }

        internal Alignment(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment* wrapper, IRoadDesignDataSet parent)
        {
            ownsNative = false;
            owner = parent;
            nativeWrapper = wrapper;
        }

        private void Dispose_()
        {
            ide();
        }

        /// <summary>Native pointer as nint, for marshalling into native P/Invokes.</summary>
        public nint Handle
        {
            get
            {
                EnsureAlive();
                return (nint)nativeWrapper;
            }
        }

        public string Name
        {
            get
            {
                EnsureAlive();
                // Name is the string block at byte offset 8 and Description the one at 32; each is
                // passed to Module1.cnh and its result is returned.
                string result = global::Module1.cnh((std.eg*)(((byte*)nativeWrapper) + 8));
                System.GC.KeepAlive(this);
                return result;
            }
        }
        public string Description
        {
            get
            {
                EnsureAlive();
                string result = global::Module1.cnh((std.eg*)(((byte*)nativeWrapper) + 32));
                System.GC.KeepAlive(this);
                return result;
            }
        }
        public double StartStation
        {
            get
            {
                EnsureAlive();
                return ((double*)((byte*)nativeWrapper))[7];
            }
        }
        public double EndStation
        {
            get
            {
                EnsureAlive();
                // When the two pointers at offset 80 are equal there are no segments, so the end
                // equals the start station.
                double result = *(nint*)((byte*)nativeWrapper + 80) == *(nint*)((byte*)nativeWrapper + 80 + 8) ? ((double*)((byte*)nativeWrapper))[7] : global::Module1.gvm(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
        }
        public double Length
        {
            get
            {
                // Each operand runs EnsureAlive on its own; with no segments EndStation returns
                // the start station, so Length is 0.
                return EndStation - StartStation;
            }
        }
        public AlignmentMode Mode
        {
            get
            {
                EnsureAlive();
                // Int index 16 is byte offset 64; the raw value is cast without range checking, so
                // a value outside AlignmentMode passes through unchanged.
                return (AlignmentMode)((int*)nativeWrapper)[16];
            }
        }
        /// <summary>
        /// Both branches call ide(), so a call with disposing true and one with disposing false
        /// behave alike.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ide();
            }
            else
            {
                ide();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
