// Engine stand-in (stubs/engine): the C runtime, COM, C++ runtime, STL and record helpers that only the never-called
// Module1 template code calls. Vectors are laid out as first/last/end (8-byte pointers), map nodes as std.yt.
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Modules.RoadDesign.Alignment;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using G = BravaZa.GeoCAD;
using Cx = BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx;
using MVI = BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput;

internal static unsafe partial class Module1
{
	#region C runtime, COM, C++ runtime
	internal static void* malloc(uint n) => (void*)Marshal.AllocHGlobal((IntPtr)Math.Max(n, 1u));
	internal static void free(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
	internal static void free(nint p) => free((void*)p);
	internal static void free(nuint p) => free((void*)p);
	internal static sbyte* strdup(nint s)
	{
		if (s == 0) return null;
		int n = 0;
		while (((sbyte*)s)[n] != 0) n++;
		var d = (sbyte*)malloc((uint)n + 1);
		Buffer.MemoryCopy((void*)s, d, n + 1, n + 1);
		return d;
	}
	internal static int isspace(int c) => c == ' ' || (c >= '\t' && c <= '\r') ? 8 : 0;
	internal static int toupper(int c) => c >= 'a' && c <= 'z' ? c - 32 : c;
	internal static double trunc(double x) => Math.Truncate(x);
	internal static char* SysAllocString(char* s) => s == null ? null : (char*)Marshal.StringToBSTR(new string(s));
	internal static void SysFreeString(char* s) { if (s != null) Marshal.FreeBSTR((IntPtr)s); }
	/// <summary>_com_util::ConvertStringToBSTR: a BSTR copy of ANSI (UTF-8) text.</summary>
	internal static char* gyc(sbyte* s) => s == null ? null : (char*)Marshal.StringToBSTR(Marshal.PtrToStringAnsi((IntPtr)s));
	internal static void VariantInit(tagVARIANT* v) => v->vt = 0;
	/// <summary>dst takes src's value; a BSTR (VT_BSTR = 8) gets a copy of its own.</summary>
	internal static int VariantCopy(tagVARIANT* dst, tagVARIANT* src)
	{
		// Unlike the Windows VariantCopy, this stub frees and duplicates only BSTRs. The Windows
		// function first clears dst of any type, then copies what the variant owns: it calls
		// AddRef on interfaces and copies arrays and records. Here every other type is copied bit
		// for bit, and the result is always 0 (S_OK) with no failure path. The BSTR copy also goes
		// through a null-terminated string, so it ends at the first embedded null character, where
		// the Windows copy keeps the stored length.
		if (dst->vt == 8) SysFreeString((char*)dst->data);
		*dst = *src;
		if (src->vt == 8) dst->data = (nint)SysAllocString((char*)src->data);
		return 0;
	}
	/// <summary>
	/// The Visual C++ COM support's _com_issue_error throws a _com_error carrying the HRESULT. This
	/// stub throws a managed COMException with that HRESULT instead, so only handlers for
	/// COMException catch it.
	/// </summary>
	internal static void _com_issue_error(int hr) => throw new COMException("COM error", hr);
	/// <summary>exception_ptr holds a GCHandle of the managed exception; each copy owns a handle.</summary>
	internal static void __ExceptionPtrDestroy(std.exception_ptr* p)
	{
		if (p->_Data != 0) GCHandle.FromIntPtr(p->_Data).Free();
		p->_Data = 0;
	}
	internal static void __ExceptionPtrCopy(std.exception_ptr* dst, std.exception_ptr* src) =>
		dst->_Data = src->_Data == 0 ? 0 : GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(src->_Data).Target));
	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p) => dtor(p);
	/// <summary>ios_base::setf(flags, mask) and setf(flags).</summary>
	internal static void gsa(std.ios_base* s, int flags, int mask) => s->_Fmtfl = (s->_Fmtfl & ~mask) | (flags & mask);
	internal static void gsa(std.ios_base* s, int flags) => s->_Fmtfl |= flags;
	/// <summary>delete[] of an ANSI buffer.</summary>
	internal static void grn(sbyte* p) => delete(p);
	#endregion

	#region allocation and length errors
	/// <summary>Blocks of 4096 bytes or more.</summary>
	internal static void* ccd(uint n) => @new(n);
	internal static void cei(void* p) => delete(p);
	internal static void cei(uint p) => delete((void*)p);
	/// <summary>
	/// The standard vector reports this case with std::length_error, but this stub throws an
	/// InvalidOperationException. That is also what fgs raises, since it calls this method.
	/// </summary>
	internal static void ccq() => throw new InvalidOperationException("vector<T> too long");
	internal static void fgs() => ccq();
	internal static void gmz() => ThrowOutOfRange();
	/// <summary>unique_ptr deleters handed the stored pointer.</summary>
	internal static void dly(uint p) => delete((void*)p);
	internal static void dov(uint p) => dly(p);
	internal static void doz(uint p) => dly(p);
	internal static void dpm(uint p) => dly(p);
	internal static void fyx(uint p) => dly(p);
	internal static void ekp(uint p, int al) => dly(p);
	internal static BravaZa.String* fhg(std.ua* al, uint n) => Allocate(al, n);
	internal static std.md* gxg(std.md* al) => al;
	#endregion

	#region std::string (std.eg)
	/// <summary>Constructs s from C text.</summary>
	internal static void dfw(std.eg* s, sbyte* text) { *s = default; RdStrSet(s, Marshal.PtrToStringAnsi((IntPtr)text)); }
	/// <summary>_Tidy: frees the heap buffer, leaves s empty.</summary>
	internal static void dqf(std.eg* s) => RdStrFree(s);
	/// <summary>_Eos: the text ends after n bytes.</summary>
	internal static void dqh(std.eg* s, uint n) { s->_Mysize = (int)n; RdStrChars(s)[n] = 0; }
	internal static void dqo(std.eg* d, std.eg* s) => RdStrCopy(d, s);
	/// <summary>compare: bytewise, then by length.</summary>
	internal static int dfc(std.eg* a, std.eg* b)
	{
		sbyte* p = RdStrChars(a), q = RdStrChars(b);
		int n = Math.Min(a->_Mysize, b->_Mysize);
		for (int i = 0; i < n; i++) if (p[i] != q[i]) return (byte)p[i] < (byte)q[i] ? -1 : 1;
		return a->_Mysize.CompareTo(b->_Mysize);
	}
	static std.eg* StrCopies(std.eg* f, std.eg* l, std.eg* d)
	{
		for (; f != l; f++, d++) { *d = default; RdStrCopy(d, f); }
		return d;
	}
	internal static std.eg* esx(std.eg* f, std.eg* l, std.eg* d, std.tp* al) => StrCopies(f, l, d);
	internal static std.eg* fnw(std.eg* f, std.eg* l, std.eg* d, std.tp* al) => StrCopies(f, l, d);
	static ArrayStyleVector<std.eg>* Strs(std.nj* v) => (ArrayStyleVector<std.eg>*)v;
	/// <summary>emplace_back into spare capacity.</summary>
	internal static std.eg* con(std.nj* v, std.eg* value) { std.eg* e = Strs(v)->_Mylast++; *e = default; RdStrCopy(e, value); return e; }
	/// <summary>_Emplace_reallocate: grows the vector and constructs the new element at where.</summary>
	internal static std.eg* edv(std.nj* v, std.eg* where, std.eg* value)
	{
		std.eg* e = VecInsert(Strs(v), (int)(where - Strs(v)->_Myfirst), default(std.eg));
		RdStrCopy(e, value);
		return e;
	}
	internal static std.eg* ece(std.nj* v, std.eg* where, sbyte** text)
	{
		std.eg* e = VecInsert(Strs(v), (int)(where - Strs(v)->_Myfirst), default(std.eg));
		RdStrSet(e, Marshal.PtrToStringAnsi((IntPtr)(*text)));
		return e;
	}
	#endregion

	#region map<string, string> (std.fe head + std.yt nodes holding std.akt)
	internal static std.yt* faf(std.yu* al, uint n) => (std.yt*)@new(n * (uint)sizeof(std.yt));
	internal static void gkg(std.akt* d, std.akt* s) { *d = default; RdStrCopy(&d->first, &s->first); RdStrCopy(&d->second, &s->second); }
	/// <summary>_Buynode: a red node whose links point at the head, holding a copy of v.</summary>
	internal static std.yt* giz(std.yu* al, std.yt* head, std.akt* v)
	{
		std.yt* n = faf(al, 1);
		n->_Left = n->_Parent = n->_Right = head;
		gkg(&n->_Myval, v);
		return n;
	}
	internal static void fmn(std.yu* al, std.yt* n) { RdStrFree(&n->_Myval.first); RdStrFree(&n->_Myval.second); delete(n); }
	/// <summary>clear: frees every node, the head stays.</summary>
	internal static void dah(std.fe* t)
	{
		std.yt* h = t->_Myhead;
		if (h == null) return;
		gdb((std.ys*)t, (std.yu*)t, h->_Parent);
		h->_Parent = h->_Left = h->_Right = h;
		t->_Mysize = 0;
	}
	static std.yt* CopyNodes(std.yu* al, std.yt* s, std.yt* parent, std.yt* head)
	{
		if (s->_Isnil != 0) return head;
		std.yt* n = giz(al, head, &s->_Myval);
		n->_Color = s->_Color;
		n->_Parent = parent;
		n->_Left = CopyNodes(al, s->_Left, n, head);
		n->_Right = CopyNodes(al, s->_Right, n, head);
		return n;
	}
	/// <summary>_Copy: d (empty) gets the nodes of s in the same shape.</summary>
	internal static void erq(std.fe* d, std.fe* s, std.fe._Copy_tag tag)
	{
		std.yt* h = d->_Myhead, m;
		h->_Parent = CopyNodes((std.yu*)d, s->_Myhead->_Parent, h, h);
		d->_Mysize = s->_Mysize;
		if (h->_Parent == h) return;
		for (m = h->_Parent; m->_Left != h; m = m->_Left) { }
		h->_Left = m;
		for (m = h->_Parent; m->_Right != h; m = m->_Right) { }
		h->_Right = m;
	}
	/// <summary>~_Tree: all nodes and the head.</summary>
	internal static void ekp(std.ys* t, std.yu* al)
	{
		dah((std.fe*)t);
		delete(((std.fe*)t)->_Myhead);
		((std.fe*)t)->_Myhead = null;
	}
	#endregion

	#region list (std.vs nodes), list node, polygon holders
	/// <summary>~list: frees the nodes and the head node.</summary>
	internal static void eet(std.vt* list, std.xd* al)
	{
		std.vs* head = *(std.vs**)list;
		if (head == null) return;
		for (std.vs* n = head->_Next, next; n != head; n = next) { next = n->_Next; delete(n); }
		delete(head);
		*(std.vs**)list = null;
		((nint*)list)[1] = 0;
	}
	internal static void erv(std.adg* al, std.xb* node) => delete(node);
	/// <summary>~unique_ptr&lt;Polygon3D&gt;.</summary>
	internal static void fxk(std.pp* p) => GeometryDelete((G.Geometry*)p->_Myptr);
	internal static void dhv(std.pq* v)
	{
		var a = (ArrayStyleVector<nint>*)v;
		for (nint* p = a->_Myfirst; p < a->_Mylast; p++) fxk((std.pp*)p);
		VecFree(a);
	}
	internal static void dhp(std.pn* v) => *(ArrayStyleVector<nint>*)v = default;
	#endregion

	#region vectors
	internal static void ctt(std.ql* v)
	{
		var a = (ArrayStyleVector<NtvCrossSection>*)v;
		for (var p = a->_Myfirst; p < a->_Mylast; p++) DestroyCrossSection(p);
		VecFree(a);
	}
	internal static void dki(std.qm* v)
	{
		var a = (ArrayStyleVector<NtvCrossSectionLine>*)v;
		for (var p = a->_Myfirst; p < a->_Mylast; p++) DestroyCrossSectionLine(p);
		VecFree(a);
	}
	internal static void dkv(std.qn* v)
	{
		var a = (ArrayStyleVector<nint>*)v;
		for (nint* p = a->_Myfirst; p < a->_Mylast; p++) cut((std.ou*)p);
		VecFree(a);
	}
	internal static void djm(std.qk* v) => VecFree((ArrayStyleVector<double>*)v);
	internal static void fyw(std.amu* v) => VecFree((ArrayStyleVector<CrossSectionMatchedModel>*)v);
	internal static void cyy(std.of* v) => VecFree((ArrayStyleVector<byte>*)v);
	/// <summary>The container proxy of a release build owns nothing.</summary>
	internal static void gxe(std.ux* proxy) { }
	/// <summary>Assignments: d is emptied, then gets deep copies of s's elements.</summary>
	internal static void exc(std.qn* d, std.qn* s)
	{
		dkv(d);
		var a = (ArrayStyleVector<nint>*)d;
		var b = (ArrayStyleVector<nint>*)s;
		for (nint* p = b->_Myfirst; p < b->_Mylast; p++) VecPush(a, (nint)SectionPointClone((NtvSectionPoint*)*p));
	}
	internal static void ija(std.qm* d, std.qm* s) => foi(d, ((ArrayStyleVector<NtvCrossSectionLine>*)s)->_Myfirst, ((ArrayStyleVector<NtvCrossSectionLine>*)s)->_Mylast, default);
	internal static void fog(std.ql* v, NtvCrossSection* f, NtvCrossSection* l, std.forward_iterator_tag tag)
	{
		ctt(v);
		for (; f != l; f++) CrossSectionCopy(VecPush((ArrayStyleVector<NtvCrossSection>*)v, default), f);
	}
	internal static void foi(std.qm* v, NtvCrossSectionLine* f, NtvCrossSectionLine* l, std.forward_iterator_tag tag)
	{
		dki(v);
		for (; f != l; f++) CrossSectionLineCopy(VecPush((ArrayStyleVector<NtvCrossSectionLine>*)v, default), f);
	}
	internal static void fop(std.kr* v, uint* f, uint* l, std.forward_iterator_tag tag)
	{
		var a = (ArrayStyleVector<uint>*)v;
		a->_Mylast = a->_Myfirst;
		for (; f != l; f++) VecPush(a, *f);
	}
	/// <summary>resize with reallocation: new elements are value-initialised.</summary>
	internal static void fnu(std.to* v, uint n, std._Value_init_tag* tag)
	{
		var a = (ArrayStyleVector<G.Types.Vertex2D>*)v;
		// Unlike std::vector::resize, this never shrinks the vector. When n is below the current
		// count the loop below adds nothing, and the extra elements stay in place.
		VecReserve(a, (int)n);
		while (a->Count < n) VecPush(a, default);
	}
	internal static G.Types.Vertex2D* ftd(G.Types.Vertex2D* d, uint n, std.ack* al) { for (uint i = 0; i < n; i++) *d++ = default; return d; }
	internal static BravaZa.String* fth(BravaZa.String* d, uint n, std.ua* al) { for (uint i = 0; i < n; i++) gyg(d++); return d; }
	internal static void gmq(std.sh* v, G.BlockGeometryDef** value) => VecPush((ArrayStyleVector<nint>*)v, (nint)(*value));
	#endregion

	#region unique_ptr
	internal static void cut(std.ou* u) { if (u->_Myptr != null) SectionPointDelete((NtvSectionPoint*)u->_Myptr); }
	internal static void fxz(std.ou* u, NtvSectionPoint* p) { void* old = u->_Myptr; u->_Myptr = p; if (old != null) SectionPointDelete((NtvSectionPoint*)old); }
	internal static void crr(std.qa* u) { if (u->_Myptr != null) ProfileDelete((NtvProfile*)u->_Myptr); }
	internal static void fxr(std.qa* u, NtvProfile* p) { void* old = u->_Myptr; u->_Myptr = p; if (old != null) ProfileDelete((NtvProfile*)old); }
	internal static void crn(std.pz* u)
	{
		var p = (NtvProfilePoint*)u->_Myptr;
		if (p == null) return;
		RdStrFree(&p->description);
		delete(p);
	}
	#endregion

	#region uninitialised copies of ranges (each returns the end of the copy)
	static T* Bits<T>(T* f, T* l, T* d) where T : unmanaged
	{
		long n = (byte*)l - (byte*)f;
		Buffer.MemoryCopy(f, d, n, n);
		return d + (l - f);
	}
	static nint* Moves(void** f, void** l, void** d) { for (; f != l; f++, d++) { *d = *f; *f = null; } return (nint*)d; }
	internal static int* fng(int* f, int* l, int* d, std.zd* al) => Bits(f, l, d);
	internal static int* fsu(int* f, int* l, int* d, std.zd* al) => Bits(f, l, d);
	internal static double* fkp(double* f, double* l, double* d, std.xq* al) => Bits(f, l, d);
	internal static G.Types.Vertex3D* flw(G.Types.Vertex3D* f, G.Types.Vertex3D* l, G.Types.Vertex3D* d, std.rv* al) => Bits(f, l, d);
	internal static G.Types.Vertex3D* fsd(G.Types.Vertex3D* f, G.Types.Vertex3D* l, G.Types.Vertex3D* d, std.rv* al) => Bits(f, l, d);
	internal static CurveDesignSpeed* frv(CurveDesignSpeed* f, CurveDesignSpeed* l, CurveDesignSpeed* d, std.yf* al) => Bits(f, l, d);
	internal static G.Line3D** fmc(G.Line3D** f, G.Line3D** l, G.Line3D** d, std.sa* al) => (G.Line3D**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.Line3D** fse(G.Line3D** f, G.Line3D** l, G.Line3D** d, std.sa* al) => fmc(f, l, d, al);
	internal static G.Geometry** fnl(G.Geometry** f, G.Geometry** l, G.Geometry** d, std.md* al) => (G.Geometry**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.Polygon3D** fsb(G.Polygon3D** f, G.Polygon3D** l, G.Polygon3D** d, std.yk* al) => (G.Polygon3D**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.Project** fsh(G.Project** f, G.Project** l, G.Project** d, std.yx* al) => (G.Project**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.Raster** fsm(G.Raster** f, G.Raster** l, G.Raster** d, std.yy* al) => (G.Raster**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.WMService** fsp(G.WMService** f, G.WMService** l, G.WMService** d, std.yz* al) => (G.WMService**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.Layer** fss(G.Layer** f, G.Layer** l, G.Layer** d, std.zb* al) => (G.Layer**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static G.RasterRing** fsw(G.RasterRing** f, G.RasterRing** l, G.RasterRing** d, std.zh* al) => (G.RasterRing**)Bits((nint*)f, (nint*)l, (nint*)d);
	internal static std.ou* esp(std.ou* f, std.ou* l, std.ou* d, std.xy* al) => (std.ou*)Moves((void**)f, (void**)l, (void**)d);
	internal static std.qa* frq(std.qa* f, std.qa* l, std.qa* d, std.ya* al) => (std.qa*)Moves((void**)f, (void**)l, (void**)d);
	internal static std.pz* frt(std.pz* f, std.pz* l, std.pz* d, std.ye* al) => (std.pz*)Moves((void**)f, (void**)l, (void**)d);
	internal static NtvSomePoint* frd(NtvSomePoint* f, NtvSomePoint* l, NtvSomePoint* d, std.xm* al) { for (; f != l; f++, d++) gvs(d, f); return d; }
	internal static MVI* fkk(MVI* f, MVI* l, MVI* d, std.xn* al) { for (; f != l; f++, d++) cof(d, f); return d; }
	internal static MVI* frg(MVI* f, MVI* l, MVI* d, std.xn* al) => fkk(f, l, d, al);
	internal static NtvCrossSection* fkt(NtvCrossSection* f, NtvCrossSection* l, NtvCrossSection* d, std.xs* al) { for (; f != l; f++, d++) CrossSectionCopy(d, f); return d; }
	internal static NtvCrossSection* frh(NtvCrossSection* f, NtvCrossSection* l, NtvCrossSection* d, std.xs* al) => fkt(f, l, d, al);
	internal static NtvCrossSectionLine* fky(NtvCrossSectionLine* f, NtvCrossSectionLine* l, NtvCrossSectionLine* d, std.xu* al) { for (; f != l; f++, d++) CrossSectionLineCopy(d, f); return d; }
	internal static NtvCrossSectionLine* fri(NtvCrossSectionLine* f, NtvCrossSectionLine* l, NtvCrossSectionLine* d, std.xu* al) => fky(f, l, d, al);
	internal static NtvCrossSectionModelInput* esl(NtvCrossSectionModelInput* f, NtvCrossSectionModelInput* l, NtvCrossSectionModelInput* d, std.xf* al) { for (; f != l; f++, d++) cnq(d, f); return d; }
	internal static G.CoordinateReferenceSystem* fry(G.CoordinateReferenceSystem* f, G.CoordinateReferenceSystem* l, G.CoordinateReferenceSystem* d, std.yj* al) { for (; f != l; f++, d++) imm(d, f); return d; }
	internal static G.RasterMaskRingState* esu(G.RasterMaskRingState* f, G.RasterMaskRingState* l, G.RasterMaskRingState* d, std.zi* al) => Bits(f, l, d);
	internal static G.BitmapBrush.Raster* gkp(G.BitmapBrush.Raster* f, G.BitmapBrush.Raster* l, G.BitmapBrush.Raster* d, std.zm* al) => Bits(f, l, d);
	#endregion

	#region road-design records: copies and destructors
	internal static void cmg(NtvCrossSectionLine* d, NtvCrossSectionLine* s) => CrossSectionLineCopy(d, s);
	internal static void cmh(NtvCrossSectionLine* d, NtvCrossSectionLine* s) => CrossSectionLineCopy(d, s);
	internal static void iiq(NtvCrossSectionLine* d, NtvCrossSectionLine* s) => CrossSectionLineCopy(d, s);
	internal static void cmp(NtvCrossSection* d, NtvCrossSection* s) => CrossSectionCopy(d, s);
	internal static void cmq(NtvCrossSection* d, NtvCrossSection* s) => CrossSectionCopy(d, s);
	internal static void iis(NtvCrossSection* d, NtvCrossSection* s) => CrossSectionCopy(d, s);
	internal static void cnq(NtvCrossSectionModelInput* d, NtvCrossSectionModelInput* s)
	{
		*d = *s;
		d->ModelName = default; d->OutputFile = default;
		RdStrCopy(&d->ModelName, &s->ModelName);
		RdStrCopy(&d->OutputFile, &s->OutputFile);
	}
	internal static void imh(NtvCrossSectionModelInput* d, NtvCrossSectionModelInput* s) => cnq(d, s);
	internal static void gvs(NtvSomePoint* d, NtvSomePoint* s) { *d = *s; d->no = default; RdStrCopy(&d->no, &s->no); }
	internal static void imn(NtvSomePoint* d, NtvSomePoint* s) => gvs(d, s);
	internal static void gvt(NtvSomePoint* p) => RdStrFree(&p->no);
	internal static void ftx(SuperelevationIssue* p, uint flags)
	{
		RdStrFree(&p->curve);
		RdStrFree(&p->code);
		if ((flags & 1u) != 0) delete(p);
	}
	static void LabelCopy(CrossSectionValueLabelSettings* d, CrossSectionValueLabelSettings* s)
	{
		d->caption = default; d->format = default;
		RdStrCopy(&d->caption, &s->caption);
		RdStrCopy(&d->format, &s->format);
		VecCopy(&d->excludedOffsets, &s->excludedOffsets);
	}
	/// <summary>Copy constructor: strings, label settings and the model's own section set are copied.</summary>
	internal static void cof(MVI* d, MVI* s)
	{
		*d = *s;
		d->entityWrapper = default; d->sourceFileName = default;
		RdStrCopy(&d->entityWrapper, &s->entityWrapper);
		RdStrCopy(&d->sourceFileName, &s->sourceFileName);
		LabelCopy(&d->elevation, &s->elevation);
		LabelCopy(&d->offset, &s->offset);
		LabelCopy(&d->coordinate, &s->coordinate);
		LabelCopy(&d->code, &s->code);
		d->sections = s->sections == null ? null : CrossSectionSetClone(s->sections);
	}
	internal static void iiv(MVI* d, MVI* s) => cof(d, s);
	internal static void coe(MVI* p)
	{
		RdStrFree(&p->entityWrapper);
		RdStrFree(&p->sourceFileName);
		LabelFree(&p->elevation); LabelFree(&p->offset); LabelFree(&p->coordinate); LabelFree(&p->code);
		if (p->sections != null) { DestroyCrossSectionSet(p->sections); delete(p->sections); p->sections = null; }
	}
	/// <summary>Move assignment: d releases what it holds and takes over s's contents.</summary>
	internal static void etc(MVI* d, MVI* s)
	{
		coe(d);
		*d = *s;
		*s = default;
	}
	#endregion

	#region CRS records (std::string members at fixed offsets)
	static readonly int[] CrsStrings = { 4, 52, 80, 104, 132, 160, 184, 260, 292, 380, 404 };
	static readonly int[] DatumStrings = { 0, 28, 52, 80, 108, 132 };
	static readonly int[] ChoiceStrings = { 0, 28, 52, 76, 100, 124 };
	static void FreeStrings(void* r, int[] offsets) { foreach (int o in offsets) G.Crs.Free((std.@string*)((byte*)r + o)); }
	internal static void gst(G.CoordinateReferenceSystem* c) => FreeStrings(c, CrsStrings);
	internal static void cff(G.CrsDatum* d) => FreeStrings(d, DatumStrings);
	internal static void fun(G.CrsCatalogChoice* c) => FreeStrings(c, ChoiceStrings);
	internal static void imm(G.CoordinateReferenceSystem* d, G.CoordinateReferenceSystem* s)
	{
		*d = *s;
		foreach (int o in CrsStrings) G.Crs.Text((std.@string*)((byte*)d + o), G.Crs.Text((std.@string*)((byte*)s + o)));
	}
	#endregion

	#region other records
	internal static G.Types.Vertex3D* ecl(std.nt* v, G.Types.Vertex3D* where, double* x, double* y, float* z)
	{
		var a = (ArrayStyleVector<G.Types.Vertex3D>*)v;
		G.Types.Vertex3D* e = VecInsert(a, (int)(where - a->_Myfirst), default);
		gsc(e, *x, *y, *z);
		return e;
	}
	internal static void gsx(G.TextFilter* f) => TextFilterDestruct(f);
	internal static void gvj(G.RasterRing* r) { DestroyString(&r->Name); delete(r->Vertices); }
	internal static void gyw(G.Project* p) => p->Destruct();
	internal static void hic(G.GdiplusRenderer* r) => G.RendererNative.BravaZa_Renderer_Destruct(r);
	internal static void gya(G.ManagedBridge* b) { }
	internal static void gxx(G.AutoSnapObject* d, G.AutoSnapObject* s) => *d = *s;
	internal static void clq(G.RasterMaskRingState* d, G.RasterMaskRingState* s) => *d = *s;
	internal static void gli(G.BitmapBrush.Raster* d, G.BitmapBrush.Raster* s) => *d = *s;
	internal static void fud(G.BitmapBrush.Raster* p, uint flags) { if ((flags & 1u) != 0) delete(p); }
	/// <summary>Deleting destructor; flag 2: an array whose element count sits in the word before it.</summary>
	internal static void cig(G.SmartObjectRichTextFeature* p, uint flags)
	{
		if ((flags & 2u) == 0) { cif(p); if ((flags & 1u) != 0) delete(p); return; }
		nint* block = (nint*)p - 1;
		// C++ destroys array elements in the reverse order of their construction, but this loop
		// runs cif from the first element to the last.
		for (nint i = 0; i < *block; i++) cif(p + i);
		if ((flags & 1u) != 0) delete(block);
	}
	internal static void cig(G.SmartObjectRichTextFeature* p, int flags) => cig(p, (uint)flags);
	/// <summary>_bstr_t::Data_t::Release: the last reference frees it.</summary>
	internal static void cjq(_bstr_t.Data_t* d) { if (--*(int*)((byte*)d + 8) == 0) cjr(d, 1u); }
	internal static G.Interfaces.IOpenFileAction cxx(ok* p) => (G.Interfaces.IOpenFileAction)GCHandle.FromIntPtr(*(nint*)p).Target;
	internal static G.Interfaces.ISaveFileAction dhw(ov* p) => cql(p);
	internal static G.Commands.AbstractCommand cbs(lg* p) => gmf(p);
	#endregion

	#region GDI+ Bitmap
	[DllImport(Gdip, CharSet = CharSet.Unicode)] static extern Gdiplus.Status GdipCreateBitmapFromFile(char* file, nint* bitmap);
	[DllImport(Gdip, CharSet = CharSet.Unicode)] static extern Gdiplus.Status GdipCreateBitmapFromFileICM(char* file, nint* bitmap);
	[DllImport(Gdip)] static extern Gdiplus.Status GdipCloneBitmapArea(float x, float y, float w, float h, int format, nint src, nint* clone);
	/// <summary>Bitmap(filename, useEmbeddedColorManagement).</summary>
	internal static Gdiplus.Bitmap* cht(Gdiplus.Bitmap* b, char* file, int icm)
	{
		nint h = 0;
		*b = default;
		b->Base.lastResult = icm != 0 ? GdipCreateBitmapFromFileICM(file, &h) : GdipCreateBitmapFromFile(file, &h);
		b->Base.nativeImage = h;
		return b;
	}
	/// <summary>Bitmap::Clone(x, y, width, height, format): a new Bitmap, or null when GDI+ fails.</summary>
	internal static Gdiplus.Bitmap* chv(Gdiplus.Bitmap* b, float x, float y, float w, float h, int format)
	{
		nint clone = 0;
		b->Base.lastResult = GdipCloneBitmapArea(x, y, w, h, format, b->Base.nativeImage, &clone);
		if (b->Base.lastResult != Gdiplus.Status.Ok) return null;
		var r = (Gdiplus.Bitmap*)GdipAlloc((nuint)sizeof(Gdiplus.Bitmap));
		*r = default;
		r->Base.nativeImage = clone;
		return r;
	}
	#endregion

	#region stable sort of section points (std.ou = unique_ptr<NtvSectionPoint>, ordered by Offset)
	static bool Less(std.ou* a, std.ou* b) => ((NtvSectionPoint*)a->_Myptr)->Offset < ((NtvSectionPoint*)b->_Myptr)->Offset;
	/// <summary>Insertion sort; returns last.</summary>
	internal static std.ou* fiw(std.ou* f, std.ou* l, Cx pred)
	{
		if (f == l) return l;
		for (std.ou* i = f + 1; i != l; i++)
		{
			std.ou v = *i;
			std.ou* j = i;
			for (; j != f && Less(&v, j - 1); j--) *j = *(j - 1);
			*j = v;
		}
		return l;
	}
	/// <summary>Sorts [f, l) when the scratch buffer holds it.</summary>
	internal static void gaf(std.ou* f, std.ou* l, int count, std.ou* temp, Cx pred) => fiw(f, l, pred);
	internal static void gag(std.ou* f, std.ou* m, std.ou* l, int c1, int c2, std.ou* temp, int cap, Cx pred) => gfz(f, m, l, c1, c2, temp, cap, pred);
	/// <summary>Merges with the first run moved to the buffer.</summary>
	internal static void gil(std.ou* f, std.ou* m, std.ou* l, std.ou* temp, Cx pred)
	{
		long n = (byte*)m - (byte*)f;
		Buffer.MemoryCopy(f, temp, n, n);
		std.ou* a = temp, ae = temp + (m - f), b = m, d = f;
		while (a != ae && b != l) *d++ = Less(b, a) ? *b++ : *a++;
		while (a != ae) *d++ = *a++;
	}
	/// <summary>Merges backwards with the second run moved to the buffer.</summary>
	internal static void gim(std.ou* f, std.ou* m, std.ou* l, std.ou* temp, Cx pred)
	{
		long n = (byte*)l - (byte*)m;
		Buffer.MemoryCopy(m, temp, n, n);
		std.ou* a = m, b = temp + (l - m), d = l;
		while (a != f && b != temp) *--d = Less(b - 1, a - 1) ? *--a : *--b;
		while (b != temp) *--d = *--b;
	}
	/// <summary>lower_bound of *value in [f, l).</summary>
	internal static std.ou* gjt(std.ou* f, std.ou* l, std.ou* value, Cx pred)
	{
		while (f < l) { std.ou* mid = f + (l - f) / 2; if (Less(mid, value)) f = mid + 1; else l = mid; }
		return f;
	}
	/// <summary>upper_bound of *value in [f, l).</summary>
	internal static std.ou* gjw(std.ou* f, std.ou* l, std.ou* value, Cx pred)
	{
		while (f < l) { std.ou* mid = f + (l - f) / 2; if (!Less(value, mid)) f = mid + 1; else l = mid; }
		return f;
	}
	/// <summary>Rotates [f, m) behind [m, l); returns where the first part now starts.</summary>
	internal static std.ou* gko(std.ou* f, std.ou* m, std.ou* l, int c1, int c2, std.ou* temp, int cap)
	{
		std.algorithm.reverse(f, m);
		std.algorithm.reverse(m, l);
		std.algorithm.reverse(f, l);
		return f + (l - m);
	}
	#endregion
}
