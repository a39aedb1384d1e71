// Engine stand-in (stubs/engine): the MSVC std records that only the never-called Module1 template code names.
namespace std
{
	public struct _Container_base0 { }
	public struct _Equal_allocators { }
	public struct _Exact_args_t { }
	public struct _Fake_allocator { }
	public struct _Iterator_base12 { }
	public struct _One_then_variadic_args_t { }
	public struct _Unused_parameter { }
	public struct _Value_init_tag { }
	public struct _Zero_then_variadic_args_t { }
	public struct aac { }
	public struct aad { }
	public struct aae { }
	public struct aaf { }
	public struct aah { }
	public struct aai { }
	public struct aaj { }
	public struct aak { }
	public struct aal { }
	public struct aan { }
	public struct aao { }
	public struct aap { }
	public struct aaq { }
	public struct aar { }
	public struct aas { }
	public struct aau { }
	public struct aav { }
	public struct aaw { }
	public struct aax { }
	public struct aay { }
	public struct aaz { }
	public struct abb { }
	public struct abc { }
	public struct abd { }
	public struct abe { }
	public struct abf { }
	public struct abg { }
	public struct abh { }
	public struct abi { }
	public struct abj { }
	public struct abm { }
	public struct abo { }
	public struct abp { }
	public struct abq { }
	public struct abr { }
	public struct abt { }
	public struct abu { }
	public struct abv { }
	public struct abw { }
	public struct abz { }
	public struct aca { }
	public struct acg { }
	public struct ach { }
	public struct ack { }
	public struct acr { }
	public struct acs { }
	public struct act { }
	public struct acu { }
	public struct acv { }
	public struct acw { }
	public struct acy { }
	public struct acz { }
	public struct ada { }
	public struct adb { }
	public struct ade { }
	public struct adf { }
	public struct adg { }
	public struct adi { }
	public struct adj { }
	public struct adk { }
	public struct adl { }
	public struct adm { }
	public struct adt { }
	public struct adv { }
	public struct adx { }
	public struct aea { }
	public struct aeb { }
	public struct aec { }
	public struct aed { }
	public struct aei { }
	public struct ael { }
	public struct aeo { }
	public struct aet { }
	public struct afb { }
	public struct afi { }
	public struct afm { }
	public struct afq { }
	public struct afr { }
	public struct afs { }
	public struct afw { }
	public struct afx { }
	public struct afz { }
	public struct aga { }
	public struct agb { }
	public struct agc { }
	public struct agd { }
	public struct age { }
	public struct agf { }
	public struct agm { }
	public struct agn { }
	public struct agp { }
	public struct agr { }
	public struct agw { }
	public struct agx { }
	public struct agz { }
	public struct ahu { }
	public struct ahx { }
	public struct ahy { }
	public struct aip { }
	public struct aiu { }
	public struct aiv { }
	public struct aiw { }
	public struct aiz { }
	public struct aja { }
	public struct ajc { }
	public struct ajn { }
	public struct akb { }
	public unsafe struct akf { public eg* _Ptr; }
	public unsafe struct akg { public eg* _Ptr; }
	public struct akt { public eg first, second; }
	public unsafe struct akx { public BravaZa.String* _Myfirst, _Mylast, _Myend; }
	public unsafe struct aky { public BravaZa.GeoCAD.Types.Vertex2D* _Myfirst, _Mylast, _Myend; }
	public struct akz { }
	public struct al { public struct _Container_proxy { } }
	public unsafe struct alr { public BravaZa.GeoCAD.CoordinateReferenceSystem* _Myfirst, _Mylast, _Myend; }
	public unsafe struct alx { public BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Myfirst, _Mylast, _Myend; }
	public unsafe struct amc { public BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Myfirst, _Mylast, _Myend; }
	public unsafe struct amd { public BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Myfirst, _Mylast, _Myend; }
	public unsafe struct ame { public BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Myfirst, _Mylast, _Myend; }
	public struct amu { }
	public struct amv { }
	public struct ane { }
	public struct anf { }
	public struct anh { }
	public unsafe struct ani { public ou* first; public int second; }
	public unsafe struct anm { public ou* _Myfirst, _Mylast, _Myend; }
	public struct ann { }
	public struct anp { }
	public struct anq { }
	public struct ans { }
	public struct anu { }
	public struct anv { }
	public struct bs { }
	public struct bz { }
	public struct ca { }
	public struct cd { }
	public struct cp { }
	public struct cs { }
	public struct ct { }
	public struct cv { }
	public struct cw { }
	public struct cy { }
	public struct dc { }
	public struct de { }
	public struct di { }
	public struct dj { }
	public struct dk { }
	public struct dl { }
	public struct dm { }
	public struct dp { }
	public struct dq { }
	public struct ds { }
	public struct dt { }
	public struct dv { }
	public struct ef { }
	public struct ej { }
	public struct ek { }
	public struct ep { }
	/// <summary>
	/// This stub holds one pointer-sized field, while MSVC's std::exception_ptr holds two pointers
	/// (_Data1 and _Data2), so this record is half the size of the library's.
	/// </summary>
	public struct exception_ptr { public nint _Data; }
	public unsafe struct fe { public yt* _Myhead; public nint _Mysize; public struct _Copy_tag { } }
	public unsafe struct fo { public void* _Ptr; }
	public struct forward_iterator_tag { }
	/// <summary>
	/// This stub ends after _Wide, while MSVC's std::ios_base goes on with the _Arr, _Calls and
	/// _Ploc pointers. Anything that reads past _Wide, or sizes a stream from this record, gets a
	/// shorter layout than the library's.
	/// </summary>
	public unsafe struct ios_base { public void* _Vfptr; public nuint _Stdstr; public int _Mystate, _Except, _Fmtfl; public long _Prec, _Wide; }
	public struct iw { }
	public struct jw { }
	public struct jx { }
	public struct ko { }
	public struct kp { }
	public struct kq { }
	public struct kr { }
	public struct ma { }
	public struct mb { }
	public struct mc { }
	public struct md { }
	public struct mf { }
	public struct mg { }
	public struct my { }
	public struct ng { }
	public struct nk { }
	public struct nt { }
	public struct nw { }
	public struct ob { }
	public struct oc { }
	public struct of { }
	public struct oq { }
	public unsafe struct ou { public void* _Myptr; }
	public struct ow { }
	public unsafe struct ox { public al._Container_proxy* _Myproxy; public yx* _Myhead; public _Pair _Mypair; public struct _Pair { public void* _Myval2; } }
	public struct oz { }
	public struct pa { }
	public struct pb { }
	public struct ph { }
	public struct piecewise_construct_t { }
	public struct pj { }
	public struct pl { }
	public struct pm { }
	public struct pn { }
	public struct po { }
	public unsafe struct pp { public void* _Myptr; }
	public struct pq { }
	public struct ps { }
	public struct pv { }
	public unsafe struct pw { public void* _Myptr; }
	public unsafe struct pz { public void* _Myptr; }
	public unsafe struct qa { public void* _Myptr; }
	public struct qb { }
	public struct qj { }
	public struct qk { }
	public struct ql { }
	public struct qm { }
	public struct qn { }
	public struct qw { }
	public struct qz { }
	public struct ra { }
	public struct rb { }
	public struct rg { }
	public struct rm { }
	public struct rn { }
	public struct rs { }
	public struct rv { }
	public struct sa { }
	public struct se { }
	public struct sf { }
	public struct sh { }
	public struct sj { }
	public struct sq { }
	public struct sr { }
	public struct te { }
	public struct tn { }
	public struct to { }
	public struct tp { }
	public struct tw { }
	public struct ua { }
	public struct ux { }
	public unsafe struct vs { public vs* _Next, _Prev; }
	public struct vt { }
	public struct vw { }
	public struct vx { }
	public struct wa { public struct _Bxty { } }
	public struct wb { public struct _Bxty { } }
	public struct wm { }
	public struct wo { }
	public struct wq { }
	public struct wr { }
	public struct xa { }
	public struct xb { }
	public struct xc { }
	public struct xd { }
	public struct xe { }
	public struct xf { }
	public unsafe struct xg { public void* _Myval2; }
	public unsafe struct xi { public void* _Myval2; }
	public struct xj { }
	public unsafe struct xk { public void* _Myval2; }
	public struct xl { }
	public struct xm { }
	public struct xn { }
	public struct xp { }
	public struct xq { }
	public struct xs { }
	public struct xu { }
	public unsafe struct xw { public void* _Myval2; }
	public struct xx { }
	public struct xy { }
	public struct xz { }
	public struct ya { }
	public struct yc { }
	public struct ye { }
	public struct yf { }
	public struct yg { }
	public struct yh { }
	public struct yj { }
	public struct yk { }
	public struct yn { }
	public struct ys { }
	public unsafe struct yt { public yt* _Left, _Parent, _Right; public sbyte _Color, _Isnil; public akt _Myval; }
	public struct yu { }
	public struct yv { }
	public struct yx { }
	public struct yy { }
	public struct yz { }
	public struct za { }
	public struct zb { }
	public struct zd { }
	public struct zh { }
	public struct zi { }
	public struct zm { }
	public struct zo { }
	public struct zp { }
	public struct zu { }
}
