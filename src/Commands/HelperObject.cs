/*
 * Base wrapper that holds a pointer to a native helper object and exposes its drawing state by
 * reading and writing fixed offsets in that memory. The command-based constructor has native code
 * allocate a block of the requested kind and size, and Dispose(true) frees it through Destruct and
 * nulls the pointer. Identity follows the native pointer: Equals and GetHashCode both use it, so
 * two wrappers around one native helper count as the same object.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace BravaZa.GeoCAD.Commands
{
    public abstract partial class HelperObject : IHelperObject, IEquatable<IHelperObject>, IDisposable
    {
        internal unsafe GeoCAD.HelperObject* nativeWrapper;

        /// <summary>
        /// Wraps an existing native helper without allocating; Command stays null on this path.
        /// </summary>
        internal unsafe HelperObject(GeoCAD.HelperObject* wrapper)
        {
            nativeWrapper = wrapper;
        }

        private readonly ICommand _command;

        /// <summary>Allocates the native helper of the given kind and registers it among the command's articles.</summary>
        internal unsafe HelperObject(AbstractCommand command, HelperKind kind, int size)
        {
            _command = command;
            // The size comes from the subclass, so the allocation covers the fields each subclass
            // reads at its own offsets beyond the ones used here.
            nativeWrapper = global::Module1.HelperConstruct(command.nativeWrapper, this, kind, size);
        }

        public ICommand Command => _command;

        /// <summary>Unregisters and frees the native helper; later calls do nothing.</summary>
        protected unsafe void Destruct()
        {
            if (nativeWrapper == null) return;
            global::Module1.HelperDestruct(nativeWrapper);
            nativeWrapper = null;
        }

        #region Implementation of IHelperObject

        /// <summary>
        /// Show, Hide and Visible all use the byte at offset 20; Visible reads any nonzero value
        /// there as true.
        /// </summary>
        public unsafe void Show()
        {
            *(sbyte*)((IntPtr)nativeWrapper + 20) = 1;
        }

        public unsafe void Hide()
        {
            *(sbyte*)((IntPtr)nativeWrapper + 20) = 0;
        }

        public unsafe IntPtr Handle => new IntPtr(nativeWrapper);

        public unsafe bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => (byte) *(byte*)((IntPtr)nativeWrapper + 20) != 0;
            [param: MarshalAs(UnmanagedType.U1)]
            set => *(bool*)((IntPtr)nativeWrapper + 20) = value;
        }

        public unsafe int StrokeColor
        {
            get => *(int*)((IntPtr)nativeWrapper + 8);
            set => *(int*)((IntPtr)nativeWrapper + 8) = value;
        }

        public unsafe int StrokeWidth
        {
            get => *(int*)((IntPtr)nativeWrapper + 12);
            set => *(int*)((IntPtr)nativeWrapper + 12) = value;
        }

        public unsafe DashStyle PenStyle
        {
            get => (DashStyle)(*(int*)((IntPtr)nativeWrapper + 16));
            set => *(int*)((IntPtr)nativeWrapper + 16) = (int) value;
        }

        #endregion

        #region Implementation of IEquatable<out IHelperObject>

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(IHelperObject other)
        {
            // Compares native handles only, so separate managed wrappers around the same native
            // pointer are equal.
            return other.Handle == Handle;
        }

        #endregion

        public override unsafe int GetHashCode()
        {
            // Truncates the pointer to 32 bits; equal handles always give equal hashes, which
            // keeps it consistent with Equals.
            return (int) (nint) nativeWrapper;
        }

        #region Destructors and dispose pattern

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) Destruct();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
