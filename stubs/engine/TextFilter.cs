// Engine stand-in (stubs/engine): the native text filter. Syntax after the wrapper's rewrite: terms joined by '+';
// "a~b" is a range (numeric when both ends and the value are numbers, else text order; an open end is unbounded),
// '!' before a term excludes it, '*' and '?' are wildcards, other terms match equal (numbers by value, text ignoring case).
// A value passes when it matches some plain term (or there is none) and no excluded term.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD
{
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	internal unsafe struct TextFilter
	{
		[FieldOffset(0)] public sbyte* Pattern;
	}
}

internal partial class Module1
{
	internal static unsafe BravaZa.GeoCAD.TextFilter* TextFilterConstruct(BravaZa.GeoCAD.TextFilter* f, sbyte* pattern)
	{
		var s = Marshal.PtrToStringAnsi((IntPtr)pattern) ?? "";
		var n = System.Text.Encoding.UTF8.GetByteCount(s);
		f->Pattern = (sbyte*)@new((uint)n + 1);
		Marshal.Copy(System.Text.Encoding.UTF8.GetBytes(s), 0, (IntPtr)f->Pattern, n);
		return f;
	}

	internal static unsafe void TextFilterDestruct(BravaZa.GeoCAD.TextFilter* f)
	{
		if (f->Pattern != null) delete(f->Pattern);
		f->Pattern = null;
	}

	internal static unsafe bool TextFilterQuery(BravaZa.GeoCAD.TextFilter* f, BravaZa.String* value) => TextFilterQuery(f, value == null ? null : gsl(value));

	internal static unsafe bool TextFilterQuery(BravaZa.GeoCAD.TextFilter* f, sbyte* value)
	{
		var v = (Marshal.PtrToStringAnsi((IntPtr)value) ?? "").Trim();
		bool any = false, hit = false;
		foreach (var raw in (Marshal.PtrToStringAnsi((IntPtr)f->Pattern) ?? "").Split('+'))
		{
			var t = raw.Trim();
			var not = t.StartsWith("!");
			if (not) t = t.Substring(1).Trim();
			if (t.Length == 0) continue;
			var m = TextFilterTerm(t, v);
			if (not) { if (m) return false; }
			else { any = true; hit |= m; }
		}
		return hit || !any;
	}

	private static bool TextFilterTerm(string t, string v)
	{
		int r = t.IndexOf('~');
		if (r >= 0)
		{
			string lo = t.Substring(0, r).Trim(), hi = t.Substring(r + 1).Trim();
			if ((lo.Length == 0 || TextFilterNumber(lo, out _)) && (hi.Length == 0 || TextFilterNumber(hi, out _)) && TextFilterNumber(v, out var x))
				return (lo.Length == 0 || x >= TextFilterNumber(lo)) && (hi.Length == 0 || x <= TextFilterNumber(hi));
			return (lo.Length == 0 || string.Compare(v, lo, StringComparison.OrdinalIgnoreCase) >= 0) && (hi.Length == 0 || string.Compare(v, hi, StringComparison.OrdinalIgnoreCase) <= 0);
		}
		if (t.IndexOfAny(new[] { '*', '?' }) >= 0) return TextFilterLike(t.ToUpperInvariant(), 0, v.ToUpperInvariant(), 0);
		if (TextFilterNumber(t, out var a) && TextFilterNumber(v, out var b)) return a == b;
		return string.Equals(t, v, StringComparison.OrdinalIgnoreCase);
	}

	private static bool TextFilterLike(string p, int i, string s, int j)
	{
		for (; i < p.Length; i++, j++)
		{
			if (p[i] == '*')
			{
				for (int k = j; k <= s.Length; k++) if (TextFilterLike(p, i + 1, s, k)) return true;
				return false;
			}
			if (j >= s.Length || (p[i] != '?' && p[i] != s[j])) return false;
		}
		return j == s.Length;
	}

	private static double TextFilterNumber(string s) { TextFilterNumber(s, out var d); return d; }

	private static bool TextFilterNumber(string s, out double d) => double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
}
