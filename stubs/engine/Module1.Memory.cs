// Engine stand-in (stubs/engine): the native engine's allocator. Every block the engine hands out comes from here.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>operator new: zeroed unmanaged memory, freed by delete.</summary>
	internal static unsafe void* @new(uint size)
	{
		var p = Marshal.AllocHGlobal((IntPtr)Math.Max(size, 1u));
		for (var b = (byte*)p; b < (byte*)p + size; b++) *b = 0;
		return (void*)p;
	}
}
