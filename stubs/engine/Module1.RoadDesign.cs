// Engine stand-in (stubs/engine): std::string/std::vector helpers of the road-design records and the cross-section data model (set, section, line, point).
// Sections and lines are stored by value in their parent's vector, points as owned pointers; adding copies the
// item (deeply), so the caller keeps its own copy.
using System;
using System.Text;
using BravaZa.GeoCAD.Modules.RoadDesign;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

internal static unsafe partial class Module1
{
	#region std::string (std.eg: inline below 16 bytes, else heap pointer @0; size @16, capacity @20)
	internal static sbyte* RdStrChars(std.eg* s) => s->_Myres >= 16u ? s->_Ptr : (sbyte*)s;

	internal static string RdStrGet(std.eg* s) => Encoding.UTF8.GetString((byte*)RdStrChars(s), s->_Mysize);

	internal static void RdStrFree(std.eg* s)
	{
		if (s->_Myres >= 16u) delete(s->_Ptr);
		*s = default;
		s->_Myres = 15;
	}

	internal static void RdStrSet(std.eg* s, string value)
	{
		byte[] b = Encoding.UTF8.GetBytes(value ?? "");
		if (s->_Myres >= 16u) delete(s->_Ptr);
		*s = default;
		sbyte* d = (sbyte*)s;
		// The heap block here is exactly the string's bytes plus a zeroed terminator, and the
		// capacity is set to the length, so 20 bytes gives capacity 20; MSVC's std::string rounds
		// the capacity up and reuses an existing block when the new value fits, whereas this stub
		// always frees it first.
		if (b.Length >= 16) { d = s->_Ptr = (sbyte*)@new((uint)b.Length + 1); s->_Myres = (uint)b.Length; }
		else s->_Myres = 15;
		for (int i = 0; i < b.Length; i++) d[i] = (sbyte)b[i];
		s->_Mysize = b.Length;
	}

	internal static void RdStrCopy(std.eg* dst, std.eg* src) => RdStrSet(dst, RdStrGet(src));
	#endregion

	#region std::vector (ArrayStyleVector<T>)
	internal static void VecReserve<T>(ArrayStyleVector<T>* v, int n) where T : unmanaged
	{
		int cap = (int)(v->_Myend - v->_Myfirst), count = v->Count;
		if (n <= cap) return;
		// Capacity doubles, with a minimum of four slots: a full vector of 6 grows to 12 and an
		// empty one to 4, unlike MSVC's std::vector, which grows by half (6 to 9) or to the
		// requested size if that is larger.
		int newCap = Math.Max(n, Math.Max(4, cap * 2));
		T* block = (T*)@new((uint)(newCap * sizeof(T)));
		if (v->_Myfirst != null)
		{
			Buffer.MemoryCopy(v->_Myfirst, block, (long)count * sizeof(T), (long)count * sizeof(T));
			delete(v->_Myfirst);
		}
		v->_Myfirst = block;
		v->_Mylast = block + count;
		v->_Myend = block + newCap;
	}

	/// <summary>Appends a bitwise copy of item and returns the new slot.</summary>
	internal static T* VecPush<T>(ArrayStyleVector<T>* v, T item) where T : unmanaged
	{
		VecReserve(v, v->Count + 1);
		*v->_Mylast = item;
		return v->_Mylast++;
	}

	internal static T* VecInsert<T>(ArrayStyleVector<T>* v, int index, T item) where T : unmanaged
	{
		VecReserve(v, v->Count + 1);
		T* at = v->_Myfirst + index;
		for (T* p = v->_Mylast - 1; p >= at; p--) p[1] = *p;
		*at = item;
		v->_Mylast++;
		return at;
	}

	/// <summary>Removes the slot at index (the caller has destroyed it).</summary>
	internal static void VecErase<T>(ArrayStyleVector<T>* v, int index) where T : unmanaged
	{
		T* at = v->_Myfirst + index;
		long rest = (long)(v->_Mylast - at - 1) * sizeof(T);
		Buffer.MemoryCopy(at + 1, at, rest, rest);
		v->_Mylast--;
	}

	internal static void VecFree<T>(ArrayStyleVector<T>* v) where T : unmanaged
	{
		if (v->_Myfirst != null) delete(v->_Myfirst);
		*v = default;
	}

	/// <summary>dst (empty) becomes a bitwise copy of src's elements.</summary>
	internal static void VecCopy<T>(ArrayStyleVector<T>* dst, ArrayStyleVector<T>* src) where T : unmanaged
	{
		*dst = default;
		VecReserve(dst, src->Count);
		for (T* p = src->_Myfirst; p < src->_Mylast; p++) *dst->_Mylast++ = *p;
	}

	internal static double[] VecToArray(ArrayStyleVector<double>* v)
	{
		var r = new double[v->Count];
		for (int i = 0; i < r.Length; i++) r[i] = v->_Myfirst[i];
		return r;
	}

	internal static void VecFromArray(ArrayStyleVector<double>* v, double[] values)
	{
		v->_Mylast = v->_Myfirst;
		if (values != null) foreach (var d in values) VecPush(v, d);
	}
	#endregion

	#region section point
	internal static NtvSectionPoint* SectionPointClone(NtvSectionPoint* src)
	{
		var p = (NtvSectionPoint*)@new((uint)sizeof(NtvSectionPoint));
		*p = *src;
		p->Code = default;
		StringCopy(&p->Code, &src->Code);
		return p;
	}

	internal static void SectionPointDelete(NtvSectionPoint* p)
	{
		DestroyString(&p->Code);
		delete(p, (uint)sizeof(NtvSectionPoint));
	}
	#endregion

	#region cross-section line
	/// <summary>Destructor: frees the tag and the owned points (not the line block).</summary>
	internal static void DestroyCrossSectionLine(NtvCrossSectionLine* line)
	{
		RdStrFree(&line->Tag);
		for (nint* p = line->points._Myfirst; p < line->points._Mylast; p++) SectionPointDelete((NtvSectionPoint*)*p);
		VecFree(&line->points);
	}
	internal static void cnw(NtvCrossSectionLine* line) => DestroyCrossSectionLine(line);

	/// <summary>dst (raw memory) becomes a deep copy of src.</summary>
	internal static void CrossSectionLineCopy(NtvCrossSectionLine* dst, NtvCrossSectionLine* src)
	{
		*dst = *src;
		dst->Tag = default;
		RdStrCopy(&dst->Tag, &src->Tag);
		dst->points = default;
		for (nint* p = src->points._Myfirst; p < src->points._Mylast; p++) VecPush(&dst->points, (nint)SectionPointClone((NtvSectionPoint*)*p));
	}

	internal static void CrossSectionLineAddPoint(NtvCrossSectionLine* line, NtvSectionPoint* point) =>
		VecPush(&line->points, (nint)SectionPointClone(point));

	/// <summary>Replaces point index with a copy of point.</summary>
	internal static void CrossSectionLineSetPoint(NtvCrossSectionLine* line, int index, NtvSectionPoint* point)
	{
		if ((uint)index >= (uint)line->points.Count) ThrowOutOfRange();
		var old = (NtvSectionPoint*)line->points._Myfirst[index];
		if (old == point) return;
		line->points._Myfirst[index] = (nint)SectionPointClone(point);
		SectionPointDelete(old);
	}

	internal static bool CrossSectionLineRemovePointAt(NtvCrossSectionLine* line, int index)
	{
		if ((uint)index >= (uint)line->points.Count) return false;
		SectionPointDelete((NtvSectionPoint*)line->points._Myfirst[index]);
		VecErase(&line->points, index);
		return true;
	}

	/// <summary>Removes the given point of the line: the same block, else the first point with the same values.</summary>
	internal static bool RemovePoint(NtvCrossSectionLine* line, NtvSectionPoint* point)
	{
		int n = line->points.Count;
		for (int i = 0; i < n; i++) if ((NtvSectionPoint*)line->points._Myfirst[i] == point) return CrossSectionLineRemovePointAt(line, i);
		for (int i = 0; i < n; i++)
		{
			var p = (NtvSectionPoint*)line->points._Myfirst[i];
			if (p->Offset == point->Offset && p->Z == point->Z && p->HasWorldXY == point->HasWorldXY && p->World.Y == point->World.Y
				&& p->World.X == point->World.X && p->World.Z == point->World.Z && StringValue(&p->Code) == StringValue(&point->Code))
				return CrossSectionLineRemovePointAt(line, i);
		}
		return false;
	}
	#endregion

	#region cross section
	internal static void DestroyCrossSection(NtvCrossSection* s)
	{
		for (var l = s->lines._Myfirst; l < s->lines._Mylast; l++) DestroyCrossSectionLine(l);
		VecFree(&s->lines);
	}

	/// <summary>Scalar deleting destructor: flag bit 0 also frees the block.</summary>
	internal static void DeleteCrossSection(NtvCrossSection* s, uint flags)
	{
		DestroyCrossSection(s);
		if ((flags & 1u) != 0) delete(s, (uint)sizeof(NtvCrossSection));
	}
	internal static void cny(NtvCrossSection* s, uint flags) => DeleteCrossSection(s, flags);

	internal static void CrossSectionCopy(NtvCrossSection* dst, NtvCrossSection* src)
	{
		*dst = *src;
		dst->lines = default;
		for (var l = src->lines._Myfirst; l < src->lines._Mylast; l++) CrossSectionLineCopy(VecPush(&dst->lines, default(NtvCrossSectionLine)), l);
	}

	/// <summary>
	/// MSVC's vector::at throws std::out_of_range with this same message; this stub throws
	/// ArgumentOutOfRangeException instead.
	/// </summary>
	internal static void ThrowOutOfRange() => throw new ArgumentOutOfRangeException("index", "invalid vector subscript");

	/// <summary>Appends a deep copy of the line.</summary>
	internal static void push_back(std.CrossSectionLineVector* v, NtvCrossSectionLine* line)
	{
		var lines = (ArrayStyleVector<NtvCrossSectionLine>*)v;
		NtvCrossSectionLine copy;
		CrossSectionLineCopy(&copy, line);
		VecPush(lines, copy);
	}

	internal static bool CrossSectionRemoveLineAt(NtvCrossSection* s, int index)
	{
		if ((uint)index >= (uint)s->lines.Count) return false;
		DestroyCrossSectionLine(s->lines._Myfirst + index);
		VecErase(&s->lines, index);
		return true;
	}

	/// <summary>Removes the line: the element itself when line points into the vector.</summary>
	internal static bool CrossSectionRemoveLine(NtvCrossSection* s, NtvCrossSectionLine* line)
	{
		long i = line - s->lines._Myfirst;
		return line >= s->lines._Myfirst && line < s->lines._Mylast && CrossSectionRemoveLineAt(s, (int)i);
	}
	#endregion

	#region cross-section set
	internal static NtvCrossSectionSet* CrossSectionSetNew()
	{
		var set = (NtvCrossSectionSet*)@new((uint)sizeof(NtvCrossSectionSet));
		set->name._Myres = set->description._Myres = set->ModelName._Myres = set->SourcePath._Myres = 15;
		return set;
	}

	/// <summary>Destructor: strings and sections (not the set block).</summary>
	internal static void DestroyCrossSectionSet(NtvCrossSectionSet* set)
	{
		Clear(set);
		VecFree(&set->sections);
	}
	internal static void cob(NtvCrossSectionSet* set) => DestroyCrossSectionSet(set);

	/// <summary>Empties the set: names, source, format and sections.</summary>
	internal static void Clear(NtvCrossSectionSet* set)
	{
		RdStrFree(&set->name);
		RdStrFree(&set->description);
		RdStrFree(&set->ModelName);
		RdStrFree(&set->SourcePath);
		set->SourceFormat = 0;
		for (var s = set->sections._Myfirst; s < set->sections._Mylast; s++) DestroyCrossSection(s);
		set->sections._Mylast = set->sections._Myfirst;
	}

	internal static NtvCrossSectionSet* CrossSectionSetClone(NtvCrossSectionSet* src)
	{
		var set = CrossSectionSetNew();
		RdStrCopy(&set->name, &src->name);
		RdStrCopy(&set->description, &src->description);
		RdStrCopy(&set->ModelName, &src->ModelName);
		RdStrCopy(&set->SourcePath, &src->SourcePath);
		set->SourceFormat = src->SourceFormat;
		for (var s = src->sections._Myfirst; s < src->sections._Mylast; s++) push_back((std.CrossSectionVector*)&set->sections, s);
		return set;
	}

	/// <summary>Appends a deep copy of the section.</summary>
	internal static void push_back(std.CrossSectionVector* v, NtvCrossSection* section)
	{
		NtvCrossSection copy;
		CrossSectionCopy(&copy, section);
		VecPush((ArrayStyleVector<NtvCrossSection>*)v, copy);
	}
	internal static void cty(std.ql* v, NtvCrossSection* section) => push_back((std.CrossSectionVector*)v, section);

	internal static bool RemoveSectionAt(NtvCrossSectionSet* set, int index)
	{
		if ((uint)index >= (uint)set->sections.Count) return false;
		DestroyCrossSection(set->sections._Myfirst + index);
		VecErase(&set->sections, index);
		return true;
	}

	/// <summary>Index of the section whose station is nearest sta and within tol; -1 when none.</summary>
	internal static int GetSectionBySta(NtvCrossSectionSet* set, double sta, double tol)
	{
		int best = -1;
		double bestD = double.MaxValue;
		for (int i = 0; i < set->sections.Count; i++)
		{
			double d = Math.Abs(set->sections._Myfirst[i].Sta - sta);
			if (d <= tol && d < bestD) { best = i; bestD = d; }
		}
		return best;
	}
	internal static int cmy(NtvCrossSectionSet* set, double sta, double tol) => GetSectionBySta(set, sta, tol);
	#endregion
}
