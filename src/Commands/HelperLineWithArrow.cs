/*
 * Extends the helper line with point-marker settings stored in the native block right after the
 * line's fields, starting at offset 64, where the 20-byte Last vertex that begins at 44 ends. The
 * constructor passes its own kind and LineWithArrowSize, so the base allocates room for these
 * extra fields.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Internals;
using System.Runtime.ExceptionServices;

namespace BravaZa.GeoCAD.Commands
{
    public class HelperLineWithArrow : HelperLine
    {
        public HelperLineWithArrow(AbstractCommand command) : base(command, HelperKind.LineWithArrow, LineWithArrowSize) { }

        #region Destructors and dispose pattern

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) { base.Dispose(false); return; }
            try
            {
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }

        #endregion

        public unsafe bool ShowPoint
        {
            // Stored as an int; only the exact value 1 reads as true, and the setter writes 1 or
            // 0. ShowPointNo at 68 works the same way.
            get => *(int*)((IntPtr)nativeWrapper + 64) == 1;
            set => *(int*)((IntPtr)nativeWrapper + 64) = value ? 1 : 0;
        }

        public unsafe bool ShowPointNo
        {
            get => *(int*)((IntPtr)nativeWrapper + 68) == 1;
            set => *(int*)((IntPtr)nativeWrapper + 68) = value ? 1 : 0;
        }
        
        public virtual unsafe int PointSize
        {
            get => *(int*)((IntPtr)nativeWrapper + 72);
            set => *(int*)((IntPtr)nativeWrapper + 72) = value;
        }

        public unsafe byte PointColor
        {
            // Stored as a full int, but the getter keeps only the low byte, so a stored 300 reads
            // back as 44.
            get => (byte)(*(int*)((IntPtr)nativeWrapper + 76));
            set => *(int*)((IntPtr)nativeWrapper + 76) = value;
        }

        public unsafe string FirstPointNo
        {
            get
            {
                // Read-only: the native string at offset 80 is converted as ANSI text into a new
                // managed string, and LastPointNo does the same at offset 84.
                var ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(new IntPtr(CallMethod_String_GetChars((BravaZa.String*)((IntPtr)nativeWrapper + 80))));
                GC.KeepAlive(this);
                return ret;
            }
        }

        public unsafe string LastPointNo
        {
            get
            {
                var ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(new IntPtr(CallMethod_String_GetChars((BravaZa.String*)((IntPtr)nativeWrapper + 84))));
                GC.KeepAlive(this);
                return ret;
            }
        }
    }
}
