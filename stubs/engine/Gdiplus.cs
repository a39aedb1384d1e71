// Engine stand-in (stubs/engine): the GDI+ C++ wrapper records (namespace Gdiplus) and the GDI+ flat API, imported
// from gdiplus.dll (mapped to libgdiplus by GeoCAD.dll.config); handles are nint, 64-bit.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Gdiplus
{
	public enum Status
	{
		Ok, GenericError, InvalidParameter, OutOfMemory, ObjectBusy, InsufficientBuffer, NotImplemented, Win32Error,
		WrongState, Aborted, FileNotFound, ValueOverflow, AccessDenied, UnknownImageFormat, FontFamilyNotFound,
		FontStyleNotFound, NotTrueTypeFont, UnsupportedGdiplusVersion, GdiplusNotInitialized, PropertyNotFound,
		PropertyNotSupported
	}

	public enum MatrixOrder { MatrixOrderPrepend, MatrixOrderAppend }

	public enum Unit { UnitWorld, UnitDisplay, UnitPixel, UnitPoint, UnitInch, UnitDocument, UnitMillimeter }

	/// <summary>Gdiplus::Graphics: the flat-API handle and the last failed status.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct Graphics
	{
		[FieldOffset(0)] public nint nativeGraphics;
		[FieldOffset(8)] public Status lastResult;
	}

	[StructLayout(LayoutKind.Explicit, Size = 16)] public struct Matrix { [FieldOffset(0)] public nint nativeMatrix; [FieldOffset(8)] public Status lastResult; }
	[StructLayout(LayoutKind.Explicit, Size = 16)] public struct GraphicsPath { [FieldOffset(0)] public nint nativePath; [FieldOffset(8)] public Status lastResult; }
	[StructLayout(LayoutKind.Explicit, Size = 16)] public struct StringFormat { [FieldOffset(0)] public nint nativeFormat; [FieldOffset(8)] public Status lastResult; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct Image { [FieldOffset(8)] public nint nativeImage; [FieldOffset(16)] public Status lastResult; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct Bitmap { [FieldOffset(0)] public Image Base; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct Brush { [FieldOffset(8)] public nint nativeBrush; [FieldOffset(16)] public Status lastResult; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct TextureBrush { [FieldOffset(0)] public Brush Base; }
	public struct GpImage { }
	public struct GpPath { }
	public struct GpBrush { }
	public struct GpStringFormat { }
	public struct Color { public uint Argb; }
	public struct Point { public int X, Y; }
	public struct PointF { public float X, Y; }
	public struct Size { public int Width, Height; }
	public struct SizeF { public float Width, Height; }
	public struct Rect { public int X, Y, Width, Height; }
	public struct RectF { public float X, Y, Width, Height; }
	public unsafe struct BitmapData { public uint Width, Height; public int Stride, PixelFormat; public void* Scan0; public nuint Reserved; }
	public unsafe struct ColorPalette { public uint Flags, Count; public fixed uint Entries[1]; }

	/// <summary>Bridges System.Drawing objects and flat-API handles.</summary>
	internal static class Interop
	{
		static readonly FieldInfo graphicsHandle = typeof(System.Drawing.Graphics).GetField("nativeGraphics", BindingFlags.Instance | BindingFlags.NonPublic)
			?? typeof(System.Drawing.Graphics).GetField("nativeObject", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly ConstructorInfo graphicsFromHandle = typeof(System.Drawing.Graphics).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IntPtr) }, null);

		internal static nint HandleOf(System.Drawing.Graphics g) => (IntPtr)graphicsHandle.GetValue(g);

		/// <summary>A System.Drawing view of a flat-API graphics handle; the handle stays owned by its creator.</summary>
		internal static System.Drawing.Graphics View(nint handle)
		{
			var g = (System.Drawing.Graphics)graphicsFromHandle.Invoke(new object[] { (IntPtr)handle });
			GC.SuppressFinalize(g);
			return g;
		}
	}
}

internal static unsafe partial class Module1
{
	const string Gdip = "gdiplus.dll";
	[DllImport(Gdip)] internal static extern void* GdipAlloc(nuint size);
	[DllImport(Gdip)] internal static extern void GdipFree(void* ptr);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipDeleteGraphics(nint graphics);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipResetWorldTransform(nint graphics);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipSetWorldTransform(nint graphics, nint matrix);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipTranslateWorldTransform(nint graphics, float dx, float dy, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipRotateWorldTransform(nint graphics, float angle, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipGraphicsClear(nint graphics, uint argb);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipDeleteMatrix(nint matrix);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipTranslateMatrix(nint matrix, float dx, float dy, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipRotateMatrix(nint matrix, float angle, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipScaleTextureTransform(nint brush, float sx, float sy, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipRotateTextureTransform(nint brush, float angle, Gdiplus.MatrixOrder order);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipCloneStringFormat(nint format, Gdiplus.GpStringFormat** clone);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipGetImageBounds(nint image, Gdiplus.RectF* rect, Gdiplus.Unit* unit);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipGetImagePalette(nint image, Gdiplus.ColorPalette* palette, int size);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipBitmapLockBits(nint bitmap, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* data);
	[DllImport(Gdip)] internal static extern Gdiplus.Status GdipBitmapUnlockBits(nint bitmap, Gdiplus.BitmapData* data);
}
