// Engine stand-in (stubs/engine): the MSVC std::string / std::vector records that live wrappers read, 64-bit.
using System.Runtime.InteropServices;

namespace std
{
	// std::string (24 bytes): text inline in _Buf while _Myres < 16, else the heap pointer sits at +0; size @16, capacity @20.
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct eg { [FieldOffset(0)] public fixed sbyte _Buf[16]; [FieldOffset(0)] public sbyte* _Ptr; [FieldOffset(16)] public int _Mysize; [FieldOffset(20)] public uint _Myres; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct @string { [FieldOffset(0)] public fixed sbyte _Buf[16]; [FieldOffset(0)] public sbyte* _Ptr; [FieldOffset(16)] public int _Mysize; [FieldOffset(20)] public uint _Myres; }
	// std::vector<std::string> of Geometry.FileReferences: begin @0, end @8, capacity end @16 (addresses as nint).
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct afn { [FieldOffset(0)] public nint Mypnextnode; [FieldOffset(8)] public nint Mynextnode; [FieldOffset(16)] public nint _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public struct nj { [FieldOffset(0)] public afn _Mypair; }
	// std::vector<T> with 8-byte pointers: first @0, last @8, end @16.
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct aeq { [FieldOffset(0)] public void** _Myfirst; [FieldOffset(8)] public void** _Mylast; [FieldOffset(16)] public void** _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct dn { [FieldOffset(0)] public void** _Myfirst; [FieldOffset(8)] public void** _Mylast; [FieldOffset(16)] public void** _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct cg { [FieldOffset(0)] public void** _Myfirst; [FieldOffset(8)] public void** _Mylast; [FieldOffset(16)] public void** _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct IntVector { [FieldOffset(0)] public int* _Myfirst; [FieldOffset(8)] public int* _Mylast; [FieldOffset(16)] public int* _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct CrossSectionVector { [FieldOffset(0)] public byte* _Myfirst; [FieldOffset(8)] public byte* _Mylast; [FieldOffset(16)] public byte* _Myend; }
	[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe struct CrossSectionLineVector { [FieldOffset(0)] public byte* _Myfirst; [FieldOffset(8)] public byte* _Mylast; [FieldOffset(16)] public byte* _Myend; }
	// One slot of the road-design data set's alignment-pointer vector.
	public unsafe struct qg { public void* _Ptr; }
	// <algorithm>: std::reverse over the pointer range [first, last).
	public static unsafe class algorithm { public static void reverse<T>(T* first, T* last) where T : unmanaged { for (last--; first < last; first++, last--) { T t = *first; *first = *last; *last = t; } } }
}
