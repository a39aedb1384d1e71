// Engine stand-in (stubs/engine): the engine's string (BravaZa.String) and its functions (c_str, empty test, assign, copy, destroy).
// A BravaZa.String is a 4-byte handle into the engine's string table, so it fits the 4-byte slots the records
// give it (Point3D No@92/Kod@96, Layer name@12, ...). Each handle owns a NUL-terminated UTF-8 buffer from
// Module1.@new; handle 0 is the empty string.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace BravaZa
{
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public unsafe struct String
	{
		[FieldOffset(0)] public int Handle;

		public sbyte* GetChars() { fixed (String* p = &this) return global::Module1.gsl(p); }
		public override string ToString() { fixed (String* p = &this) return global::Module1.StringValue(p); }
		/// <summary>Same characters.</summary>
		public bool Equals(String* other) => other != null && ToString() == other->ToString();
	}
}

internal static unsafe partial class Module1
{
	static readonly List<System.IntPtr> stringTable = new List<System.IntPtr> { System.IntPtr.Zero };
	static readonly Stack<int> freeStrings = new Stack<int>();
	static sbyte* emptyChars;

	/// <summary>c_str(): the UTF-8 characters of the string (never null).</summary>
	internal static sbyte* gsl(BravaZa.String* s)
	{
		lock (stringTable)
		{
			if (s != null && s->Handle > 0 && s->Handle < stringTable.Count && stringTable[s->Handle] != System.IntPtr.Zero)
				return (sbyte*)stringTable[s->Handle];
			if (emptyChars == null) emptyChars = (sbyte*)@new(1);
			return emptyChars;
		}
	}

	internal static sbyte* cstr(BravaZa.String* s) => gsl(s);

	/// <summary>True when the string is empty.</summary>
	internal static bool gym(BravaZa.String* s) => *gsl(s) == 0;

	internal static string StringValue(BravaZa.String* s) => Marshal.PtrToStringAnsi((System.IntPtr)gsl(s));

	/// <summary>Assigns UTF-8 characters (null or "" gives the empty string).</summary>
	internal static void StringAssign(BravaZa.String* s, sbyte* chars)
	{
		int n = 0;
		if (chars != null) while (chars[n] != 0) n++;
		byte* buffer = null;
		if (n > 0)
		{
			buffer = (byte*)@new((uint)n + 1);
			System.Buffer.MemoryCopy(chars, buffer, n, n);
		}
		lock (stringTable)
		{
			DestroyString(s);
			if (buffer == null) return;
			int h;
			if (freeStrings.Count > 0) { h = freeStrings.Pop(); stringTable[h] = (System.IntPtr)buffer; }
			else { h = stringTable.Count; stringTable.Add((System.IntPtr)buffer); }
			s->Handle = h;
		}
	}

	internal static void StringAssign(BravaZa.String* s, string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes((value ?? "") + "\0");
		fixed (byte* b = bytes) StringAssign(s, (sbyte*)b);
	}

	/// <summary>Copy-assign: dst gets its own copy of src's characters.</summary>
	internal static void StringCopy(BravaZa.String* dst, BravaZa.String* src)
	{
		if (dst != src) StringAssign(dst, gsl(src));
	}

	/// <summary>Constructor: the empty string.</summary>
	internal static BravaZa.String* gyg(BravaZa.String* s) { s->Handle = 0; return s; }
	internal static void gyh(BravaZa.String* s) => DestroyString(s);

	/// <summary>Destructor: frees the characters; the string is empty afterwards.</summary>
	internal static void DestroyString(BravaZa.String* s)
	{
		lock (stringTable)
		{
			int h = s->Handle;
			s->Handle = 0;
			if (h <= 0 || h >= stringTable.Count || stringTable[h] == System.IntPtr.Zero) return;
			delete((void*)stringTable[h], 0);
			stringTable[h] = System.IntPtr.Zero;
			freeStrings.Push(h);
		}
	}
}
