// Engine stand-in (stubs/engine): native records that only the never-called Module1 code names (sizes as it steps them).
using System.Runtime.InteropServices;
public struct ae { public struct __clr_placement_new_t { } }
public struct _bstr_t { public struct Data_t { } }
public struct _variant_t { }
public struct tagVARIANT { public ushort vt, wReserved1, wReserved2, wReserved3; public nint data, data2; }
public struct cb { }
public struct cc { }
public struct ce { }
public struct lg { }
public struct ok { }
public struct os { }
public struct ov { }
namespace BravaZa.GeoCAD
{
	[StructLayout(LayoutKind.Sequential, Size = 32)] public struct AutoSnapObject { }
	public struct BitmapBrush { [StructLayout(LayoutKind.Sequential, Size = 40)] public struct Raster { } }
	public struct FilterObject { }
	public struct HardwareInfoV2 { }
	public struct IOAction { }
	public struct LegacyDatumValue { }
	public struct ManagedBridge { }
	public struct RasterAffine { }
	[StructLayout(LayoutKind.Sequential, Size = 44)] public struct RasterMaskRingState { }
	public struct RasterMaskState { }
	public struct SmartObjectImageData { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] public struct SmartObjectRichTextFeature { public enum FeatureName { } }
	public struct VariantValue { }
	public struct WinIOAction { }
	public struct WinSaveIOAction { }
}
namespace BravaZa.GeoCAD.Models { public struct WinManagedBridge { } }
namespace BravaZa.GeoCAD.LineType { public struct LineTypes { } public struct SymbolGeometry { } }
