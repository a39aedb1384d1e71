/*
 * Owns a native block of NativeSize bytes, built in place from a height and an ANSI copy of the
 * font name. Its style flags are exposed as single bytes at offsets 40 to 43. Dispose releases the
 * block and clears the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Models
{
public unsafe class GlyphAdvanceWidths : IDisposable
{
	private const uint NativeSize = 4148;

	internal unsafe BravaZa.GeoCAD.GlyphAdvanceWidths*  nativeWrapper;
	public unsafe GlyphAdvanceWidths(double height,string font)
	{
	    var native_font = Marshal.StringToHGlobalAnsi(font);
	    var m = (BravaZa.GeoCAD.GlyphAdvanceWidths*) Module1.@new(NativeSize);
	    // If construction throws, the block is released before the exception is rethrown, and the
	    // ANSI font copy is freed on every path. A null allocation leaves nativeWrapper null.
	    try
        {
            nativeWrapper = m != null ? Module1.construct(m, height, (sbyte*)native_font.ToPointer()) : null;
        }
        catch
        {
            Module1.delete(m, NativeSize);
            throw;
        }
        finally
        {
            Marshal.FreeHGlobal(native_font);    
        }
        GC.KeepAlive(this);
	}
	
	private unsafe void delete()
	{
		Module1.delete(nativeWrapper, NativeSize);
		// Cleared so the field does not keep pointing at released memory.
		nativeWrapper =null;
        GC.KeepAlive(this);
	}
	
	public unsafe void Update()
	{
		Module1.Update(nativeWrapper);
        GC.KeepAlive(this);
	}
	
	public unsafe bool Bold { get {
		return *((byte*) nativeWrapper + 40) != 0;
	} set {
		*((byte*) nativeWrapper + 40) = (byte) (value ? 1 : 0);
	} }
	
	public unsafe bool Italic { get {
		return *((byte*) nativeWrapper + 41) != 0;
	} set {
		*((byte*) nativeWrapper + 41) = (byte) (value ? 1 : 0);
	} }
	
	public unsafe bool Underline { get {
		return *((byte*) nativeWrapper + 42) != 0;
	} set {
		*((byte*) nativeWrapper + 42) = (byte) (value ? 1 : 0);
	} }
	
	public unsafe bool Strikethrough { get {
		return *((byte*) nativeWrapper + 43) != 0;
	} set {
		*((byte*) nativeWrapper + 43) = (byte) (value ? 1 : 0);
	} }
	
	#region IDisposable Support
	/// <summary>
	/// Only the disposing path releases the native block.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			delete();
		}
	}
	
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	#endregion
}
}
