// Engine stand-in (stubs/engine): coordinate reference system records (CRS definition, datum, ellipsoid, unit,
// catalogue entry, resolution) built from a project's datum, and the transforms between them (ProjNET).
// A CRS is geographic (degrees) or a transverse Mercator zone: a 6° UTM zone (scale 0.9996) or a 3° zone (scale 1).
// A zone's slice number is its UTM zone number, or for a 3° zone its central meridian / 3.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using BravaZa.GeoCAD.Interfaces;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using DatumType = BravaZa.GeoCAD.Interfaces.DatumType;

namespace BravaZa.GeoCAD
{
	public enum CrsProjectionPreset { None, Utm, Tm3 }

	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct CrsUnit
	{
		[FieldOffset(0)] public std.@string Name;
		/// <summary>To radians or metres.</summary>
		[FieldOffset(24)] public double Factor;
	}

	[StructLayout(LayoutKind.Explicit, Size = 96)]
	public struct CrsEllipsoid
	{
		[FieldOffset(0)] public std.@string Authority;
		[FieldOffset(24)] public int Code;
		[FieldOffset(28)] public std.@string Name;
		[FieldOffset(52)] public std.@string Description;
		[FieldOffset(80)] public double SemiMajorAxis;
		[FieldOffset(88)] public double InverseFlattening;
	}

	[StructLayout(LayoutKind.Explicit, Size = 176)]
	public struct CrsDatum
	{
		[FieldOffset(0)] public std.@string Authority;
		[FieldOffset(24)] public int Code;
		[FieldOffset(28)] public std.@string Name;
		[FieldOffset(52)] public std.@string Description;
		[FieldOffset(80)] public CrsEllipsoid Ellipsoid;
	}

	/// <summary>A catalogue entry: the CRS and its datum by authority, code, name and description.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 156)]
	public struct CrsCatalogChoice
	{
		[FieldOffset(0)] public std.@string Authority;
		[FieldOffset(24)] public int Code;
		[FieldOffset(28)] public std.@string Name;
		[FieldOffset(52)] public std.@string Description;
		[FieldOffset(76)] public std.@string DatumName;
		[FieldOffset(100)] public std.@string DatumDescription;
		[FieldOffset(124)] public std.@string DatumAuthority;
		[FieldOffset(148)] public int DatumCode;
		[FieldOffset(152)] public CrsProjectionPreset Preset;
	}

	/// <summary>A CRS definition; gsm hands out the record itself, gsp its authority at +404.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 512)]
	public struct CoordinateReferenceSystem
	{
		/// <summary>0 undefined, 1 geographic, 2 projected.</summary>
		[FieldOffset(0)] public int Kind;
		[FieldOffset(4)] public std.@string Name;
		[FieldOffset(28)] public CrsProjectionPreset Preset;
		[FieldOffset(32)] public int Zone;
		[FieldOffset(36)] public int South;
		[FieldOffset(40)] public int Slice;
		[FieldOffset(52)] public CrsDatum Datum;
		[FieldOffset(260)] public CrsUnit AngularUnit;
		[FieldOffset(292)] public CrsUnit LinearUnit;
		/// <summary>0 east-north, 1 north-east.</summary>
		[FieldOffset(324)] public int AxisOrder;
		[FieldOffset(328)] public double CentralMeridian;
		[FieldOffset(336)] public double LatitudeOfOrigin;
		[FieldOffset(344)] public double ScaleFactor;
		[FieldOffset(352)] public double FalseEasting;
		[FieldOffset(360)] public double FalseNorthing;
		[FieldOffset(368)] public byte HasEpoch;
		[FieldOffset(372)] public double Epoch;
		[FieldOffset(380)] public std.@string DeformationModel;
		[FieldOffset(404)] public std.@string Authority;
		[FieldOffset(428)] public int Code;
	}

	/// <summary>A CRS as the engine resolved it: flags at +512 (bit 5: unresolved) and a note.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 544)]
	public unsafe struct CrsResolution
	{
		public const int Unresolved = 1 << 5;

		[FieldOffset(0)] public CoordinateReferenceSystem Crs;
		[FieldOffset(512)] public int Flags;
		[FieldOffset(516)] public std.@string Note;

		internal static CrsResolution* New() => (CrsResolution*)global::Module1.@new((uint)sizeof(CrsResolution));

		/// <summary>A deep copy (null for null).</summary>
		internal static CrsResolution* Copy(CrsResolution* source)
		{
			if (source == null) return null;
			CrsResolution* r = New();
			*r = *source;
			foreach (int offset in StringOffsets) BravaZa.GeoCAD.Crs.Text((std.@string*)((byte*)r + offset), BravaZa.GeoCAD.Crs.Text((std.@string*)((byte*)source + offset)));
			return r;
		}

		internal static void Delete(CrsResolution* r)
		{
			if (r == null) return;
			foreach (int offset in StringOffsets) BravaZa.GeoCAD.Crs.Free((std.@string*)((byte*)r + offset));
			global::Module1.delete(r, (uint)sizeof(CrsResolution));
		}

		/// <summary>Every string of the record (the copy above duplicates them, the delete frees them).</summary>
		static readonly int[] StringOffsets = { 4, 52, 80, 104, 132, 160, 184, 260, 292, 380, 404, 516 };
	}

	internal static unsafe class Crs
	{
		#region std::string
		/// <summary>The text of a std::string (UTF-8).</summary>
		internal static string Text(std.@string* s) => global::Module1.ckn(s);

		/// <summary>Assigns text; short text sits inline, longer text in a block of its own.</summary>
		internal static void Text(std.@string* s, string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
			*s = default;
			sbyte* chars;
			if (bytes.Length < 16)
			{
				chars = s->_Buf;
				s->_Myres = 15;
			}
			else
			{
				chars = (sbyte*)global::Module1.@new((uint)bytes.Length + 1);
				s->_Ptr = chars;
				// The capacity recorded here is the text's exact byte count, so a 20-byte text
				// gets 20, whereas the MSVC std::string this record imitates rounds a newly
				// allocated heap capacity up to the length with its low four bits set, giving 31
				// for the same text; here the block holds only that many bytes plus the
				// terminator.
				s->_Myres = (uint)bytes.Length;
			}
			Marshal.Copy(bytes, 0, (IntPtr)chars, bytes.Length);
			chars[bytes.Length] = 0;
			s->_Mysize = bytes.Length;
		}

		internal static void Free(std.@string* s)
		{
			if (s->_Myres >= 16) global::Module1.delete(s->_Ptr);
			*s = default;
			s->_Myres = 15;
		}
		#endregion

		static readonly Dictionary<DatumType, (string datum, string ellipsoid)> Names = new Dictionary<DatumType, (string, string)>
		{
			[DatumType.WGS84] = ("WGS 84", "WGS 84"),
			[DatumType.ED50] = ("ED50", "International 1924"),
			[DatumType.GRS80] = ("GRS80", "GRS 1980"),
			[DatumType.ITRF] = ("ITRF96", "GRS 1980"),
		};

		/// <summary>The scale factor and preset of a zone from its slice number and central meridian.</summary>
		internal static bool IsThreeDegree(int slice, double centralMeridian) => slice * 3 == (int)Math.Round(centralMeridian);

		/// <summary>The CRS that a project datum describes.</summary>
		internal static CrsResolution* FromDatum(Datum* d)
		{
			CrsResolution* r = CrsResolution.New();
			var crs = &r->Crs;
			(string datum, string ellipsoid) names = Names.TryGetValue(d->Name, out var n) ? n : (d->Name.ToString(), d->Name.ToString());
			Text(&crs->Datum.Name, names.datum);
			Text(&crs->Datum.Ellipsoid.Name, names.ellipsoid);
			crs->Datum.Ellipsoid.SemiMajorAxis = d->MajorAxis;
			crs->Datum.Ellipsoid.InverseFlattening = d->MajorAxis == d->MinorAxis || d->MinorAxis == 0 ? 0 : d->MajorAxis / (d->MajorAxis - d->MinorAxis);
			Text(&crs->AngularUnit.Name, "degree");
			crs->AngularUnit.Factor = Math.PI / 180;
			switch (d->Projection)
			{
				case ProjectionType.Geographic:
					Geographic(crs);
					break;
				case ProjectionType.TM3:
					Zone(crs, d->DOM / 3, d->DOM, true);
					break;
				case ProjectionType.UTM6:
					Zone(crs, d->Zone != 0 ? d->Zone : (d->DOM + 183) / 6, d->DOM, true);
					break;
				default:
					crs->Kind = 0;
					Text(&crs->Name, "");
					break;
			}
			return r;
		}

		internal static void Geographic(CoordinateReferenceSystem* crs)
		{
			crs->Kind = 1;
			crs->Preset = CrsProjectionPreset.None;
			crs->Zone = crs->Slice = crs->South = 0;
			crs->CentralMeridian = crs->LatitudeOfOrigin = crs->FalseEasting = crs->FalseNorthing = 0;
			crs->ScaleFactor = 1;
			crs->AxisOrder = 0;
			Free(&crs->LinearUnit.Name);
			crs->LinearUnit.Factor = 0;
			Free(&crs->Name);
			Text(&crs->Name, Text(&crs->Datum.Name));
		}

		internal static void Zone(CoordinateReferenceSystem* crs, int slice, double centralMeridian, bool north)
		{
			bool three = IsThreeDegree(slice, centralMeridian);
			crs->Kind = 2;
			crs->Preset = three ? CrsProjectionPreset.Tm3 : CrsProjectionPreset.Utm;
			crs->Slice = slice;
			crs->Zone = three ? 0 : slice;
			crs->South = north ? 0 : 1;
			crs->CentralMeridian = centralMeridian;
			crs->LatitudeOfOrigin = 0;
			crs->ScaleFactor = three ? 1 : 0.9996;
			crs->FalseEasting = 500000;
			crs->FalseNorthing = north ? 0 : 10000000;
			Free(&crs->LinearUnit.Name);
			Text(&crs->LinearUnit.Name, "metre");
			crs->LinearUnit.Factor = 1;
			Free(&crs->Name);
			Text(&crs->Name, Text(&crs->Datum.Name) + (three ? " / TM" + centralMeridian : " / UTM zone " + slice + (north ? "N" : "S")));
		}

		#region ProjNET
		static readonly CoordinateSystemFactory Factory = new CoordinateSystemFactory();
		static readonly CoordinateTransformationFactory Transformations = new CoordinateTransformationFactory();

		internal static CoordinateSystem System(CoordinateReferenceSystem* crs)
		{
			var e = &crs->Datum.Ellipsoid;
			var ellipsoid = e->InverseFlattening == 0
				? Factory.CreateEllipsoid(Text(&e->Name), e->SemiMajorAxis, e->SemiMajorAxis, LinearUnit.Metre)
				: Factory.CreateFlattenedSphere(Text(&e->Name), e->SemiMajorAxis, e->InverseFlattening, LinearUnit.Metre);
			var datum = Factory.CreateHorizontalDatum(Text(&crs->Datum.Name), ProjNet.CoordinateSystems.DatumType.HD_Geocentric, ellipsoid, null);
			var geographic = Factory.CreateGeographicCoordinateSystem(Text(&crs->Datum.Name), AngularUnit.Degrees, datum, PrimeMeridian.Greenwich,
				new AxisInfo("Lon", AxisOrientationEnum.East), new AxisInfo("Lat", AxisOrientationEnum.North));
			if (crs->Kind != 2) return geographic;
			var projection = Factory.CreateProjection("Transverse Mercator", "transverse_mercator", new List<ProjectionParameter>
			{
				new ProjectionParameter("latitude_of_origin", crs->LatitudeOfOrigin),
				new ProjectionParameter("central_meridian", crs->CentralMeridian),
				new ProjectionParameter("scale_factor", crs->ScaleFactor),
				new ProjectionParameter("false_easting", crs->FalseEasting),
				new ProjectionParameter("false_northing", crs->FalseNorthing),
			});
			return Factory.CreateProjectedCoordinateSystem(Text(&crs->Name), geographic, projection, LinearUnit.Metre,
				new AxisInfo("East", AxisOrientationEnum.East), new AxisInfo("North", AxisOrientationEnum.North));
		}

		internal static MathTransform Between(CoordinateReferenceSystem* source, CoordinateReferenceSystem* target) =>
			Transformations.CreateFromCoordinateSystems(System(source), System(target)).MathTransform;

		/// <summary>Transforms a vertex in place (Y east, X north).</summary>
		internal static void Apply(MathTransform transform, Types.Vertex2D* v)
		{
			(double east, double north) = transform.Transform(v->Y, v->X);
			v->Y = east;
			v->X = north;
		}

		/// <summary>Transforms every vertex of the listed geometries; the step goes into the history when asked.</summary>
		internal static bool Apply(Project* project, Geometries* list, CoordinateReferenceSystem* source, CoordinateReferenceSystem* target, bool history)
		{
			if (source->Kind == 0 || target->Kind == 0) return false;
			var transform = new VertexTransform(Between(source, target));
			if (history && project != null && project->history != null) global::Module1.hcq(project->history, list);
			try
			{
				foreach (IntPtr g in ProjectEngine.Items(list)) ProjectEngine.Wrap((Geometry*)g).Transform(transform);
			}
			catch (Exception e) when (e is ArgumentException || e is ArithmeticException)
			{
				return false;
			}
			return true;
		}

		/// <summary>The ITransform the geometries call back with their vertices.</summary>
		sealed class VertexTransform : ITransform
		{
			readonly MathTransform transform;
			internal VertexTransform(MathTransform transform) => this.transform = transform;

			public void Transform<T>(IEnumerable<T> array) where T : class, IVertex2D
			{
				foreach (var v in array) Transform(v);
			}

			public void Transform(IVertex2D vertex)
			{
				(double east, double north) = transform.Transform(vertex.Y, vertex.X);
				vertex.Y = east;
				vertex.X = north;
			}
		}
		#endregion
	}
}

namespace BravaZa.GeoCAD.Transform
{
	/// <summary>Seven-parameter datum shift (metres, seconds, ppm) and the rotation convention at +56.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct DatumTransformParameters
	{
		[FieldOffset(0)] public double Tx;
		[FieldOffset(8)] public double Ty;
		[FieldOffset(16)] public double Tz;
		[FieldOffset(24)] public double Rx;
		[FieldOffset(32)] public double Ry;
		[FieldOffset(40)] public double Rz;
		[FieldOffset(48)] public double ScalePpm;
		[FieldOffset(56)] public int Convention;
	}

	/// <summary>The zone table of a geographic-to-zone conversion (read by byte offset).</summary>
	public struct LLAtoUTM { }
}

internal static unsafe partial class Module1
{
	internal static byte* gsm(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => (byte*)crs;
	internal static byte* gsp(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => (byte*)&crs->Authority;
	internal static bool gsn(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->Kind != 0;
	internal static bool gso(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->Kind != 0 && crs->Datum.Ellipsoid.SemiMajorAxis > 0;
	internal static double hgf(BravaZa.GeoCAD.CrsEllipsoid* e) => e->InverseFlattening == 0 ? e->SemiMajorAxis : e->SemiMajorAxis * (1 - 1 / e->InverseFlattening);
	internal static BravaZa.GeoCAD.CrsProjectionPreset hht(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->Preset;
	internal static int hhu(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->Zone;
	internal static int hhv(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->South;
	internal static int hhw(BravaZa.GeoCAD.CoordinateReferenceSystem* crs) => crs->Slice;
	/// <summary>How often the full CRS catalogue was loaded: never, this engine has no catalogue database to load.</summary>
	internal static uint hng() => 0;

	static void DatumCrs(BravaZa.GeoCAD.Datum* datum, out BravaZa.GeoCAD.CrsResolution* zone, out BravaZa.GeoCAD.CrsResolution* geographic)
	{
		zone = BravaZa.GeoCAD.Crs.FromDatum(datum);
		geographic = BravaZa.GeoCAD.CrsResolution.Copy(zone);
		BravaZa.GeoCAD.Crs.Geographic(&geographic->Crs);
	}

	static bool DatumApply(BravaZa.GeoCAD.Project* project, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Datum* datum, bool toGeographic, bool history)
	{
		DatumCrs(datum, out var zone, out var geographic);
		try
		{
			return toGeographic
				? BravaZa.GeoCAD.Crs.Apply(project, list, &zone->Crs, &geographic->Crs, history)
				: BravaZa.GeoCAD.Crs.Apply(project, list, &geographic->Crs, &zone->Crs, history);
		}
		finally
		{
			BravaZa.GeoCAD.CrsResolution.Delete(zone);
			BravaZa.GeoCAD.CrsResolution.Delete(geographic);
		}
	}

	/// <summary>Zone metres of the datum to geographic degrees, for a geometry list.</summary>
	internal static bool htm(BravaZa.GeoCAD.Project* project, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Datum* datum, bool history) =>
		DatumApply(project, list, datum, true, history);

	internal static bool hdh(BravaZa.GeoCAD.Project* project, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Datum* datum, bool history) =>
		DatumApply(project, list, datum, false, history);

	/// <summary>From the old datum's zone to the new datum's zone.</summary>
	internal static bool hdt(BravaZa.GeoCAD.Project* project, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Datum* old, BravaZa.GeoCAD.Datum* @new, bool history)
	{
		var source = BravaZa.GeoCAD.Crs.FromDatum(old);
		var target = BravaZa.GeoCAD.Crs.FromDatum(@new);
		try { return BravaZa.GeoCAD.Crs.Apply(project, list, &source->Crs, &target->Crs, history); }
		finally
		{
			BravaZa.GeoCAD.CrsResolution.Delete(source);
			BravaZa.GeoCAD.CrsResolution.Delete(target);
		}
	}

	/// <summary>A datum of the zone with that central meridian and slice number on the ellipsoid a, b.</summary>
	static BravaZa.GeoCAD.Datum ZoneDatum(int dom, int slice, double a, double b) => new BravaZa.GeoCAD.Datum
	{
		Projection = BravaZa.GeoCAD.Crs.IsThreeDegree(slice, dom) ? ProjectionType.TM3 : ProjectionType.UTM6,
		DOM = dom,
		Zone = BravaZa.GeoCAD.Crs.IsThreeDegree(slice, dom) ? 0 : slice,
		MajorAxis = a,
		MinorAxis = b,
	};

	static void DatumVertex(BravaZa.GeoCAD.Datum* datum, BravaZa.GeoCAD.Types.Vertex2D* v, bool toGeographic)
	{
		DatumCrs(datum, out var zone, out var geographic);
		try
		{
			BravaZa.GeoCAD.Crs.Apply(toGeographic ? BravaZa.GeoCAD.Crs.Between(&zone->Crs, &geographic->Crs) : BravaZa.GeoCAD.Crs.Between(&geographic->Crs, &zone->Crs), v);
		}
		finally
		{
			BravaZa.GeoCAD.CrsResolution.Delete(zone);
			BravaZa.GeoCAD.CrsResolution.Delete(geographic);
		}
	}

	/// <summary>Zone metres to geographic degrees for one vertex.</summary>
	internal static void hgr(BravaZa.GeoCAD.Datum* datum, BravaZa.GeoCAD.Types.Vertex2D* v) => DatumVertex(datum, v, true);

	internal static void hgr(int dom, int slice, double a, double b, BravaZa.GeoCAD.Types.Vertex2D* v)
	{
		var datum = ZoneDatum(dom, slice, a, b);
		DatumVertex(&datum, v, true);
	}

	internal static void hon(BravaZa.GeoCAD.Types.Vertex2D* v, BravaZa.GeoCAD.Datum* datum) => DatumVertex(datum, v, false);

	internal static void hon(BravaZa.GeoCAD.Types.Vertex2D* v, int dom, int slice, double a, double b)
	{
		var datum = ZoneDatum(dom, slice, a, b);
		DatumVertex(&datum, v, false);
	}
}
