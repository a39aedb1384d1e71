/*
 * Gives managed access to a native service record by fixed byte offsets. Four doubles at offsets
 * 0–24 hold the bounds, string objects at 36 and 40 are read as ANSI text, and an int flag at 44
 * backs Visible.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
    public class WMService
    {
        /// <summary>
        /// This pointer must be set before any member is used, because every member dereferences
        /// it.
        /// </summary>
        internal unsafe BravaZa.GeoCAD.WMService* nativeWrapper;

        public unsafe string Username
        {
            get
            {
                // The pointer returned for the string at offset 36 is copied into a managed
                // string; a zero pointer yields null.
                var returnedNativeValue_ = new IntPtr(Module1.gsl((BravaZa.String*)((byte*)nativeWrapper + 36)));
                var returnValue_ = Marshal.PtrToStringAnsi(returnedNativeValue_);
                GC.KeepAlive(this);
                return returnValue_;
            }
        }

        public unsafe string Password
        {
            get
            {
                var returnedNativeValue_ = new IntPtr(Module1.gsl((BravaZa.String*)((byte*)nativeWrapper + 40)));
                var returnValue_ = Marshal.PtrToStringAnsi(returnedNativeValue_);
                GC.KeepAlive(this);
                return returnValue_;
            }
        }

        /// <summary>
        /// The parameters are written in the order bottom, left, top, right, at offsets 0, 8, 16
        /// and 24.
        /// </summary>
        public unsafe void SetBounds(double bottom, double left, double top, double right)
        {
            *(double*)nativeWrapper = bottom;
            *(double*)((byte*)nativeWrapper + 8) = left;
            *(double*)((byte*)nativeWrapper + 16) = top;
            *(double*)((byte*)nativeWrapper + 24) = right;
        }

        public unsafe bool Visible
        {
            // Only a stored 1 reads as true, so a stored 2 reads as false.
            get => *(int*)((byte*)nativeWrapper + 44) == 1;
            set => *(int*)((byte*)nativeWrapper + 44) = value ? 1 : 0;
        }
    }
}
