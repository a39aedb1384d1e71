using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe std.ael* ejy(std.ael* _Val)
    {
        return _Val;
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** ejz(BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, BravaZa.GeoCAD.Line3D** _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (BravaZa.GeoCAD.Line3D**)((int)num + (int)_Dest);
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** eka(BravaZa.GeoCAD.Line3D** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ekb(std.sa* _, BravaZa.GeoCAD.Line3D** _Ptr)
    {
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** ekc(BravaZa.GeoCAD.Line3D** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** ekd(BravaZa.GeoCAD.Line3D** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void eke(std.sa* _, BravaZa.GeoCAD.Line3D** _Ptr, BravaZa.GeoCAD.Line3D** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.sa* ekg(std.sa* _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** ekh(BravaZa.GeoCAD.Line3D*** _Val, void** _New_val)
    {
        uint result = (uint)(*_Val);
        *_Val = (BravaZa.GeoCAD.Line3D**)(*_New_val);
        return (BravaZa.GeoCAD.Line3D**)result;
    }

    internal static unsafe std.abm* eki(std.abm* _Result, std._One_then_variadic_args_t _, std.sa* _Val1, BravaZa.GeoCAD.Line3D*** _First, BravaZa.GeoCAD.Line3D*** _Last, BravaZa.GeoCAD.Line3D*** _Ptr)
    {
        *(uint*)_Result = (uint)(*_First);
        *(uint*)((int)_Result + 4) = (uint)(*_Last);
        *(uint*)((int)_Result + 8) = (uint)(*_Ptr);
        return _Result;
    }

    internal static unsafe std.abm* ekj(std.abm* _Result, std._One_then_variadic_args_t _, std.sa* _Val1)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe BravaZa.GeoCAD.Line3D** ekk(std.oc* _, BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, BravaZa.GeoCAD.Line3D** _Dest)
    {
        return fmc(_First, _Last, _Dest, (std.sa*)_);
    }

    internal static unsafe int* ekl(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void eko(std.ys* _, std.yu* _Al, std.yt* _Rootnode)
    {
        if (*((sbyte*)_Rootnode + 13) == 0)
        {
            do
            {
                eko(_, _Al, (std.yt*)(*((uint*)_Rootnode + 2)));
                std.yt* _Rootnode2 = _Rootnode;
                _Rootnode = (std.yt*)(*(uint*)_Rootnode);
                fmn(_Al, _Rootnode2);
            } while (*((sbyte*)_Rootnode + 13) == 0);
        }
    }

    internal static unsafe BravaZa.GeoCAD.Project** ekq(BravaZa.GeoCAD.Project** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Project** ekr(BravaZa.GeoCAD.Project** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Project** eks(BravaZa.GeoCAD.Project** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ekt(std.yx* _, BravaZa.GeoCAD.Project** _Ptr, BravaZa.GeoCAD.Project** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.aeq* ekv(std.aeq* _Val)
    {
        return _Val;
    }

    internal static unsafe BravaZa.GeoCAD.Raster** ekw(BravaZa.GeoCAD.Raster** _First, BravaZa.GeoCAD.Raster** _Last, BravaZa.GeoCAD.Raster** _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (BravaZa.GeoCAD.Raster**)((int)num + (int)_Dest);
    }

    internal static unsafe BravaZa.GeoCAD.Raster** ekx(BravaZa.GeoCAD.Raster** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void eky(std.yy* _, BravaZa.GeoCAD.Raster** _Ptr)
    {
    }

    internal static unsafe BravaZa.GeoCAD.Raster** ekz(BravaZa.GeoCAD.Raster** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Raster** elb(BravaZa.GeoCAD.Raster** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void elc(std.yy* _, BravaZa.GeoCAD.Raster** _Ptr, BravaZa.GeoCAD.Raster** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe BravaZa.GeoCAD.Raster** ele(BravaZa.GeoCAD.Raster** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void elf(std.yy* _, BravaZa.GeoCAD.Raster** _Ptr, BravaZa.GeoCAD.Raster** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe BravaZa.GeoCAD.WMService** elh(BravaZa.GeoCAD.WMService** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.WMService** eli(BravaZa.GeoCAD.WMService** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.WMService** elj(BravaZa.GeoCAD.WMService** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void elk(std.yz* _, BravaZa.GeoCAD.WMService** _Ptr, BravaZa.GeoCAD.WMService** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.aet* elm(std.aet* _Val)
    {
        return _Val;
    }

    internal static unsafe BravaZa.GeoCAD.AutoSnapObject* eln(BravaZa.GeoCAD.AutoSnapObject* _First, BravaZa.GeoCAD.AutoSnapObject* _Last, BravaZa.GeoCAD.AutoSnapObject* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                gxx(_Dest, _First);
                _Dest = (BravaZa.GeoCAD.AutoSnapObject*)((int)_Dest + 32);
                _First = (BravaZa.GeoCAD.AutoSnapObject*)((int)_First + 32);
            } while (_First != _Last);
        }
        return _Dest;
    }

    internal static unsafe BravaZa.GeoCAD.AutoSnapObject* elo(BravaZa.GeoCAD.AutoSnapObject* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void elp(std.za* _, BravaZa.GeoCAD.AutoSnapObject* _Ptr)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool els(std.sj* _, std.xb* _Bound, std.eg* _Keyval)
    {
        int result;
        if (*((sbyte*)_Bound + 13) == 0 && dfc(_Keyval, (std.eg*)((int)_Bound + 16)) >= 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    internal static unsafe std.ek* elu(std.ek* _It)
    {
        return _It;
    }

    internal static unsafe std.jx* elv(std.jx* _Val)
    {
        return _Val;
    }

    internal static unsafe BravaZa.GeoCAD.Layer** elw(BravaZa.GeoCAD.Layer** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Layer** elx(BravaZa.GeoCAD.Layer** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ely(std.zb* _, BravaZa.GeoCAD.Layer** _Ptr, BravaZa.GeoCAD.Layer** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.abv* ema(std.abv* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe int* emb(int* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void emc(std.zd* _, int* _Ptr, int* _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.abw* emd(std.abw* _Result, std._One_then_variadic_args_t _, std.zd* _Val1)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe int* eme(std.ox* _, int* _First, int* _Last, int* _Dest)
    {
        return fng(_First, _Last, _Dest, (std.zd*)_);
    }

    internal static unsafe std.abw* emf(std.abw* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObjectFeature* emg(BravaZa.GeoCAD.SmartObjectFeature* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe byte* emh(byte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.mc* emi(std.mc* _Result, std._One_then_variadic_args_t _, std.iw* _Val1)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe BravaZa.GeoCAD.Geometry** emj(std.md* _, BravaZa.GeoCAD.Geometry** _First, BravaZa.GeoCAD.Geometry** _Last, BravaZa.GeoCAD.Geometry** _Dest)
    {
        return fnl(_First, _Last, _Dest, gxg(_));
    }

    internal static unsafe std.afb* emk(std.afb* _Val)
    {
        return _Val;
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** eml(BravaZa.GeoCAD.RasterRing** _First, BravaZa.GeoCAD.RasterRing** _Last, BravaZa.GeoCAD.RasterRing** _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (BravaZa.GeoCAD.RasterRing**)((int)num + (int)_Dest);
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** emm(BravaZa.GeoCAD.RasterRing** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void emn(std.zh* _, BravaZa.GeoCAD.RasterRing** _Ptr)
    {
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** emp(BravaZa.GeoCAD.RasterRing** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** emq(BravaZa.GeoCAD.RasterRing** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void emr(std.zh* _, BravaZa.GeoCAD.RasterRing** _Ptr, BravaZa.GeoCAD.RasterRing** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** emt(BravaZa.GeoCAD.RasterRing** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void emu(std.zh* _, BravaZa.GeoCAD.RasterRing** _Ptr, BravaZa.GeoCAD.RasterRing** _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe BravaZa.GeoCAD.RasterMaskRingState* emw(BravaZa.GeoCAD.RasterMaskRingState* _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.RasterMaskRingState* emx(BravaZa.GeoCAD.RasterMaskRingState* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void emy(std.zi* _, BravaZa.GeoCAD.RasterMaskRingState* _Ptr, BravaZa.GeoCAD.RasterMaskRingState* _Src)
    {
        clq(_Ptr, _Src);
    }

    internal static unsafe BravaZa.GeoCAD.BitmapBrush.Raster* ena(BravaZa.GeoCAD.BitmapBrush.Raster* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.adi* enb(std.adi* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.zo* enc(std.zo* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe void end(std.to* _, uint _Newsize, std._Value_init_tag* _Val)
    {
        int last = *(int*)((int)_ + 4);
        int first = *(int*)_;
        uint size = (uint)(last - first >> 4);
        if (_Newsize < size)
        {
            *(int*)((int)_ + 4) = (int)_Newsize * 16 + first;
        }
        else if (_Newsize > size)
        {
            if (_Newsize > (uint)(*(int*)((int)_ + 8) - first >> 4))
            {
                fnu(_, _Newsize, _Val);
            }
            else
            {
                BravaZa.GeoCAD.Types.Vertex2D* lastVertex = (BravaZa.GeoCAD.Types.Vertex2D*)last;
                std._Value_init_tag flag = *_Val;
                *(int*)((int)_ + 4) = (int)ftd(lastVertex, _Newsize - size, (std.ack*)_);
            }
        }
    }

    internal static unsafe std.adj* ene(std.adj* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.afn* enf(std.afn* _Val)
    {
        return _Val;
    }

    internal static unsafe std.eg* eng(std.eg* _First, std.eg* _Last, std.eg* _Dest)
    {
        if (_First != _Last)
        {
            std.eg* val = _First;
            do
            {
                if (_Dest != val)
                {
                    dqf(_Dest);
                    dqo(_Dest, val);
                }
                _Dest = (std.eg*)((int)_Dest + 24);
                val = (std.eg*)((int)val + 24);
            } while (val != _Last);
        }
        return _Dest;
    }

    internal static unsafe std.eg* eni(std.eg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zp* enj(std.zp* _Result, std._One_then_variadic_args_t _, std.tp* _Val1)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.eg* enk(std.nj* _, std.eg* _First, std.eg* _Last, std.eg* _Dest)
    {
        return fnw(_First, _Last, _Dest, (std.tp*)_);
    }

    internal static unsafe std.zp* enl(std.zp* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.adk* enm(std.adk* _Result, std._One_then_variadic_args_t _, std.ua* _Val1)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.kr* eno(std.kr* _Val)
    {
        return _Val;
    }

    internal static unsafe uint* enp(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* enq(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void enr(std.ko* _, uint* _Ptr, uint* _V)
    {
        *_Ptr = *_V;
    }

    internal static unsafe std.ko* ent(std.ko* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* enu(uint** _Val, void** _New_val)
    {
        uint result = (uint)(*_Val);
        *_Val = (uint*)(*_New_val);
        return (uint*)result;
    }

    internal static unsafe std.kq* env(std.kq* _Result, std._One_then_variadic_args_t _, std.ko* _Val1, uint** _First, uint** _Last, uint** _Ptr)
    {
        *(uint*)_Result = (uint)(*_First);
        *(uint*)((int)_Result + 4) = (uint)(*_Last);
        *(uint*)((int)_Result + 8) = (uint)(*_Ptr);
        return _Result;
    }

    internal static unsafe std.kq* enw(std.kq* _Result, std._Zero_then_variadic_args_t _)
    {
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        *(int*)((int)_Result + 8) = 0;
        return _Result;
    }

    internal static unsafe std.zu* enx(std.zu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint eob(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte* _Needle, uint _Needle_size)
    {
        if (_Needle_size <= _Hay_size && _Start_at <= _Hay_size - _Needle_size)
        {
            if (_Needle_size == 0)
            {
                return _Start_at;
            }
            sbyte* _End = _Haystack + (_Hay_size - _Needle_size + 1);
            sbyte* _Ptr = _Haystack + _Start_at;
            sbyte _Target = *_Needle;
            while (true)
            {
                uint remaining = (uint)(_End - _Ptr);
                sbyte* found = null;
                if (remaining != 0)
                {
                    sbyte* scan = _Ptr;
                    while (*scan != _Target)
                    {
                        if (remaining == 1)
                        {
                            scan = null;
                            break;
                        }
                        remaining--;
                        scan++;
                    }
                    found = scan;
                }
                _Ptr = found;
                if (_Ptr == null)
                {
                    return uint.MaxValue;
                }
                uint matched = 1;
                while (matched < _Needle_size && *(byte*)(_Ptr + matched) == *(byte*)(_Needle + matched))
                {
                    matched++;
                }
                if (matched == _Needle_size)
                {
                    return (uint)(_Ptr - _Haystack);
                }
                _Ptr++;
            }
        }
        return uint.MaxValue;
    }

    internal static unsafe sbyte* eoc(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.wb* eod(std.wb* _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte* eoe(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.wb* eof(std.wb* _Val)
    {
        return _Val;
    }

    internal static unsafe void eog(std.ca* _First, std.ca* _Last)
    {
    }

    internal static unsafe sbyte* eoh(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static uint eoj(uint _Len)
    {
        return _Len;
    }

    internal static unsafe std.eg* eok(std.eg* _Val)
    {
        return _Val;
    }

    internal static unsafe std.eg* eol(std.eg* _Val)
    {
        return _Val;
    }

    internal static unsafe std.rg* eom(std.rg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* eop(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe std.vt* eoq(std.vt* _Val)
    {
        return _Val;
    }

    internal static unsafe std.afq* eor(std.afq* _Result, std._One_then_variadic_args_t _, std.xe* _Val1, std._Zero_then_variadic_args_t* _0)
    {
        std._Zero_then_variadic_args_t zero = *_0;
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        return _Result;
    }

    internal static unsafe void eos(double** _Left, double** _Right)
    {
        uint num = (uint)(*_Left);
        *_Left = *_Right;
        *_Right = (double*)num;
    }

    internal static unsafe void eot(double* _First, double* _Last, std.xq* _Al)
    {
    }

    internal static unsafe void eou(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last, std.xs* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cny(_First, 0u);
                _First = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)((int)_First + 196);
            } while (_First != _Last);
        }
    }

    internal static unsafe void eov(std.xs* _Left, std.xs* _Right)
    {
    }

    internal static unsafe void eow(std.ql* _, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last)
    {
        std.forward_iterator_tag _2 = default(std.forward_iterator_tag);
        fog(_, _First, _Last, _2);
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* eox(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _It)
    {
        return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)(*_It);
    }

    internal static unsafe void eoy(std.xs* _Left, std.xs* _Right)
    {
    }

    internal static unsafe void eoz(std.xu* _Left, std.xu* _Right)
    {
    }

    internal static unsafe void epa(std.qm* _, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Last)
    {
        std.forward_iterator_tag _2 = default(std.forward_iterator_tag);
        foi(_, _First, _Last, _2);
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* epb(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine** _It)
    {
        return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine*)(*_It);
    }

    internal static unsafe void epc(std.ou* _First, std.ou* _Last, std.xy* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cut(_First);
                _First = (std.ou*)((int)_First + 4);
            } while (_First != _Last);
        }
    }

    internal static unsafe void epd(std.afr** _Left, std.afr** _Right)
    {
        std.afr* afr = *_Left;
        *_Left = *_Right;
        *_Right = afr;
    }

    internal static unsafe void epe(std.pz** _Left, std.pz** _Right)
    {
        std.pz* pz = *_Left;
        *_Left = *_Right;
        *_Right = pz;
    }

    internal static unsafe std.bz* epf(std.bz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void epg(BravaZa.GeoCAD.Types.Vertex3D* _First, BravaZa.GeoCAD.Types.Vertex3D* _Last, std.rv* _Al)
    {
    }

    internal static unsafe void eph(BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, std.sa* _Al)
    {
    }

    internal static unsafe std.ys* epi(std.ys* _Val)
    {
        return _Val;
    }

    internal static unsafe std.fe* epj(std.fe* _Val)
    {
        return _Val;
    }

    internal static unsafe std.fe* epk(std.fe* _Val)
    {
        return _Val;
    }

    internal static unsafe std.yu* epl(std.yu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.adl* epm(std.adl* _Result, std._One_then_variadic_args_t _, std.yv* _Val1, std._One_then_variadic_args_t* _0, std.yu* __unnamed003)
    {
        std._One_then_variadic_args_t one = *_0;
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        return _Result;
    }

    internal static unsafe std.adl* epn(std.adl* _Result, std._One_then_variadic_args_t _, std.yv* _Val1, std._Zero_then_variadic_args_t* _0)
    {
        std._Zero_then_variadic_args_t zero = *_0;
        *(int*)_Result = 0;
        *(int*)((int)_Result + 4) = 0;
        return _Result;
    }

    internal static unsafe void epo(BravaZa.GeoCAD.Raster** _First, BravaZa.GeoCAD.Raster** _Last, std.yy* _Al)
    {
    }

    internal static unsafe void epp(BravaZa.GeoCAD.Geometry** _First, BravaZa.GeoCAD.Geometry** _Last, std.iw* _Al)
    {
    }

    internal static unsafe std.afn* epr(std.afn* _Val)
    {
        return _Val;
    }

    internal static unsafe void eps(BravaZa.String* _First, BravaZa.String* _Last, std.ua* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                gyh(_First);
                _First = (BravaZa.String*)((int)_First + 4);
            } while (_First != _Last);
        }
    }

    internal static unsafe void ept(uint* _First, uint* _Last, std.ko* _Al)
    {
    }

    internal static unsafe void epu(std.ko* _Left, std.ko* _Right)
    {
    }

    internal static unsafe void epv(std.kr* _, uint* _First, uint* _Last)
    {
        std.forward_iterator_tag _2 = default(std.forward_iterator_tag);
        fop(_, _First, _Last, _2);
    }

    internal static unsafe uint* epw(uint** _It)
    {
        return (uint*)(*_It);
    }

    internal static unsafe void epx(char** _Obj)
    {
    }

    internal static unsafe void epy(char** _Obj, char** _Rhs)
    {
        *_Obj = *_Rhs;
    }

    internal static unsafe char* epz(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void eqa(sbyte** _Obj)
    {
    }

    internal static unsafe void eqe(std.rg* _Left, std.rg* _Right)
    {
    }

    internal static unsafe void eqf(sbyte** _Obj, sbyte** _Rhs)
    {
        *_Obj = *_Rhs;
    }

    internal static unsafe void eqg(sbyte** _Obj, sbyte** _Rhs)
    {
        *_Obj = *_Rhs;
    }

    internal static unsafe void eqh(std.rg* _Left, std.rg* _Right)
    {
    }

    internal static uint eqi(uint _Count)
    {
        return _Count;
    }

    internal static unsafe void eqj(std.ph* _First, std.ph* _Last, std.xa* _Al)
    {
        if (_First != _Last)
        {
            std.ph* val = (std.ph*)((int)_First + 4);
            do
            {
                uint num = (uint)(*(int*)val);
                if (num != 0)
                {
                    cei(num);
                }
                val = (std.ph*)((int)val + 8);
            } while ((int)val - 4 != (int)_Last);
        }
    }

    internal static unsafe std.vs* eqk(std.xd* _Al)
    {
        std.vs* ptr = (std.vs*)evb(_Al, 1u);
        *(uint*)ptr = (uint)ptr;
        *(uint*)((int)ptr + 4) = (uint)ptr;
        *(uint*)((int)ptr + 8) = (uint)ptr;
        *((sbyte*)ptr + 12) = 1;
        *((sbyte*)ptr + 13) = 1;
        return ptr;
    }

    internal static unsafe void eql(std.pp* _First, std.pp* _Last, std.aad* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                fxk(_First);
                _First = (std.pp*)((int)_First + 4);
            } while (_First != _Last);
        }
    }

    internal static unsafe void eqm(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet* _Last, std.aae* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cob(_First);
                _First = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet*)((int)_First + 120);
            } while (_First != _Last);
        }
    }

    internal static uint eqo(uint _Count)
    {
        if (_Count > 67108863)
        {
            ccq();
        }
        return _Count * 64;
    }

    internal static unsafe void eqp(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionStationView* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionStationView* _Last, std.aah* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                fyw((std.amu*)((int)_First + 12));
                _First = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionStationView*)((int)_First + 24);
            } while (_First != _Last);
        }
    }

    internal static unsafe void eqq(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _First, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Last, std.xm* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                gvt(_First);
                _First = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint*)((int)_First + 148);
            } while (_First != _Last);
        }
    }

    internal static unsafe void equ(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Last, std.xn* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                coe(_First);
                _First = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*)((int)_First + 548);
            } while (_First != _Last);
        }
    }

    internal static uint eqv(uint _Count)
    {
        if (_Count > 7837531)
        {
            ccq();
        }
        return _Count * 548;
    }

    internal static uint eqw(uint _Count)
    {
        if (_Count > 536870911)
        {
            ccq();
        }
        return _Count * 8;
    }

    internal static uint eqx(uint _Count)
    {
        if (_Count > 21913098)
        {
            ccq();
        }
        return _Count * 196;
    }
}
