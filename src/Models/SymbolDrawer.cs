/*
 * Wraps an 8-byte native drawing object whose first two 32-bit ints are its width and height. The
 * constructor allocates and constructs it. DrawSymbol borrows the GDI device context of a managed
 * Graphics, converts the two colours to COLORREF and has the native side draw one symbol from a
 * symbol file. Width and Height read and write that native memory directly, so they need a
 * constructed object.
 */
using System;
using System.Drawing;

namespace BravaZa.GeoCAD.Models
{
    public unsafe class SymbolDrawer
    {
        internal BravaZa.GeoCAD.SymbolDrawer* nativeWrapper;

        public SymbolDrawer(int width, int height)
        {
            // Eight bytes fit the two ints that Width and Height address at offsets 0 and 4.
            BravaZa.GeoCAD.SymbolDrawer* memory = (BravaZa.GeoCAD.SymbolDrawer*)SymbolDrawerNative.Allocate(8u);
            BravaZa.GeoCAD.SymbolDrawer* created;
            try
            {
                if (memory != null)
                    created = SymbolDrawerNative.Construct(memory, width, height);
                else
                    created = null;
            }
            catch
            {
                // If native construction throws, the raw block is returned before the exception is
                // rethrown, so it is not lost.
                SymbolDrawerNative.Free((void*)memory, 8u);
                throw;
            }
            nativeWrapper = created;
            // KeepAlive keeps this wrapper reachable until the native work above has finished.
            GC.KeepAlive(this);
        }

        public void DrawSymbol(Graphics target, int symbolFile, int symbolIndex, Color strokeColor,
            Color backColor)
        {
            // The native drawer paints on a raw HDC, which stays borrowed from target until
            // released below.
            IntPtr hdc = target.GetHdc();
            BravaZa.GeoCAD.SymbolDrawer* native = nativeWrapper;
            // colours are passed as COLORREF (0x00BBGGRR)
            uint back = (uint)(backColor.R | ((backColor.G | (backColor.B << 8)) << 8));
            // Example: R=0x12, G=0x34, B=0x56 gives 0x34|(0x56<<8)=0x5634, then
            // 0x12|(0x5634<<8)=0x563412.
            uint stroke = (uint)(strokeColor.R | ((strokeColor.G | (strokeColor.B << 8)) << 8));
            SymbolDrawerNative.Draw(native, (HDC__*)hdc.ToPointer(), symbolFile, symbolIndex, stroke, back);
            // Releasing the HDC hands the surface back to GDI+, and target can be drawn on again.
            target.ReleaseHdcInternal(hdc);
            GC.KeepAlive(this);
        }

        public int GetSymbolCount(int symbolFile)
        {
            int count = SymbolDrawerNative.GetSymbolCount(symbolFile);
            GC.KeepAlive(this);
            return count;
        }

        public int Width
        {
            get
            {
                // Width is the int at offset 0 of the native object.
                return *(int*)nativeWrapper;
            }
            set
            {
                *(int*)nativeWrapper = value;
            }
        }

        public int Height
        {
            get
            {
                // Height is the int stored 4 bytes after Width.
                return *(int*)((byte*)nativeWrapper + 4);
            }
            set
            {
                *(int*)((byte*)nativeWrapper + 4) = value;
            }
        }
    }
}
