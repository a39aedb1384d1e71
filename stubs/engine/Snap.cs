// Engine stand-in (stubs/engine): the project's snap settings (one flag word) and their accessors.
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD
{
	/// <summary>Snap settings: every flag in the first int; the last point auto-snap found follows.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct SnapSetting
	{
		public const int Object = 1, Point = 2, VertexPoint = 4, Intersect = 8, MiddlePoint = 16, Reference = 32, Auto = 64, ApplicationPoint = 128;
		/// <summary>The flags that choose what is snapped to (Auto only says when).</summary>
		public const int Kinds = Object | Point | VertexPoint | Intersect | MiddlePoint | Reference | ApplicationPoint;

		[FieldOffset(0)] public int Flags;
		/// <summary>1 while SnapPoint holds the point the last auto-snap found.</summary>
		[FieldOffset(4)] public int HasSnapPoint;
		[FieldOffset(8)] public Types.Vertex3D SnapPoint;

		internal bool Get(int flag) => (Flags & flag) != 0;
		internal void Set(int flag, bool on) => Flags = on ? Flags | flag : Flags & ~flag;
	}
}

internal static unsafe partial class Module1
{
	internal static bool gta(BravaZa.GeoCAD.SnapSetting* s) => (s->Flags & BravaZa.GeoCAD.SnapSetting.Kinds) == 0;
	internal static bool gtb(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.Object);
	internal static bool gtc(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.Point);
	internal static bool gtd(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.VertexPoint);
	internal static bool gte(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.Intersect);
	internal static bool gtf(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.MiddlePoint);
	internal static bool gtg(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.Reference);
	internal static bool gth(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.Auto);
	internal static bool gsz(BravaZa.GeoCAD.SnapSetting* s) => s->Get(BravaZa.GeoCAD.SnapSetting.ApplicationPoint);
	internal static void gtn(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.Object, on);
	internal static void gti(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.Point, on);
	internal static void gtj(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.VertexPoint, on);
	internal static void gtk(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.Intersect, on);
	internal static void gtl(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.MiddlePoint, on);
	internal static void gtm(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.Reference, on);
	internal static void gto(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.Auto, on);
	internal static void gtp(BravaZa.GeoCAD.SnapSetting* s, bool on) => s->Set(BravaZa.GeoCAD.SnapSetting.ApplicationPoint, on);
}
