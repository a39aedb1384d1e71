/*
 * Gives managed access to a native record through raw pointer arithmetic on a pointer handed in by
 * internal code. Typed getters and setters read and write at byte offsets from the record's start,
 * so the index-based accessors and the named properties can overlap the same bytes. Nothing is
 * copied: every read and write goes straight to native memory.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public unsafe class SmartObjectFeature
    {
        private BravaZa.GeoCAD.SmartObjectFeature* nativeWrapper;
        internal SmartObjectFeature(BravaZa.GeoCAD.SmartObjectFeature* wrapper)
        {
            nativeWrapper = wrapper;
        }
        public double Double {
            get
            {
                return *(double*) nativeWrapper;
            }
            set
            {
                *(double*) nativeWrapper = value;
            }
        }
        /// <summary>
        /// The index counts float-sized slots, so GetFloat(2) reads bytes 8 to 11, the same bytes
        /// as ScaleFactor. Nothing checks the index against the record's size.
        /// </summary>
        public float GetFloat(int index)
        {
            return *(float*) ((byte*) nativeWrapper + sizeof(float) * index);
        }
        public void SetFloat(int index, float value)
        {
            *(float*) ((byte*) nativeWrapper + sizeof(float) * index) = value;
        }
        public int GetInt(int index)
        {
            return *(int*) ((byte*) nativeWrapper + sizeof(int) * index);
        }
        public void SetInt(int index, int value)
        {
            *(int*) ((byte*) nativeWrapper + sizeof(int) * index) = value;
        }
        public ushort GetWord(int index)
        {
            return *(ushort*) ((byte*) nativeWrapper + sizeof(ushort) * index);
        }
        public void SetWord(int index, ushort value)
        {
            *(ushort*) ((byte*) nativeWrapper + sizeof(ushort) * index) = value;
        }
        public string Text {
            get
            {
                // The length comes from the native side, and the characters are read as ANSI from
                // the record's start address.
                var nativeStrLen = Module1.got_Text(nativeWrapper);
                var nativeString = new IntPtr(nativeWrapper);
            
                var text = Marshal.PtrToStringAnsi(nativeString, nativeStrLen);
                GC.KeepAlive(this);
                return text;
            }
        }
        public float ScaleFactor {
            get
            {
                return *(float*) ((byte*) nativeWrapper + 8);
            }
            set
            {
                *(float*) ((byte*) nativeWrapper + 8) = value;
            }
        }
        public bool Visible {
            get
            {
                return *((byte*) nativeWrapper + 12) != 0;
            }
            set
            {
                *((byte*) nativeWrapper + 12) = (byte) (value ? 1 : 0);
            }
        }
    }
}
