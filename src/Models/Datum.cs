/*
 * Wraps a native datum record held by pointer and exposes its fields as properties that read and
 * write that record directly. The Name setter also fills in the ellipsoid axes for the four known
 * datums. The two text methods format the name together with the projection and the DOM value.
 * Clone allocates fresh native memory and copies the whole record into it, so writes through the
 * clone land in its own record.
 */
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System;

namespace BravaZa.GeoCAD.Models
{
	public class Datum : IDatum
	{
		internal unsafe BravaZa.GeoCAD.Datum* nativeWrapper;

		/// <summary>
		/// Keeps the pointer without copying it, and every setter writes through it, so any other
		/// holder of the same pointer sees the changes.
		/// </summary>
		internal unsafe Datum(BravaZa.GeoCAD.Datum* wrapper)
		{
			nativeWrapper = wrapper;
		}

		public unsafe IntPtr Handle => new IntPtr(nativeWrapper);

		public unsafe string ToShortString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			// Projections 0 and 1 print no degree figure. Larger values print as degrees after
			// the datum name.
			switch (nativeWrapper->Name)
			{
				case DatumType.WGS84:
					stringBuilder.Append("WGS84");
					break;
				case DatumType.ED50:
					stringBuilder.Append("ED50");
					break;
				case DatumType.GRS80:
					stringBuilder.Append("GRS80");
					break;
				case DatumType.ITRF:
					stringBuilder.Append("ITRF");
					break;
			}
			if ((int)nativeWrapper->Projection > 1)
				stringBuilder.Append(" ").Append((int)nativeWrapper->Projection).Append("°");
			return stringBuilder.ToString();
		}

		public override unsafe string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			// Uses the same switch as ToShortString except that ED50 is spelled out; a name
			// outside the four cases adds no text, leaving only the projection part or an empty
			// string.
			switch (nativeWrapper->Name)
			{
				case DatumType.WGS84:
					stringBuilder.Append("WGS84");
					break;
				case DatumType.ED50:
					stringBuilder.Append("Hayford 1924 (ED50)");
					break;
				case DatumType.GRS80:
					stringBuilder.Append("GRS80");
					break;
				case DatumType.ITRF:
					stringBuilder.Append("ITRF");
					break;
			}
			if ((int)nativeWrapper->Projection > 1)
				stringBuilder.Append(" ").Append((int)nativeWrapper->Projection).Append("° DOM: ").Append(nativeWrapper->DOM);
			return stringBuilder.ToString();
		}

		public virtual string Value => ToString();

		public unsafe ProjectionType Projection
		{
			get => nativeWrapper->Projection;
			set => nativeWrapper->Projection = value;
		}

		public unsafe DatumType Name
		{
			get => nativeWrapper->Name;
			// Axes are set only for the four listed names, and any other value leaves the previous
			// axes in place. GRS80 and ITRF get identical axes, while WGS84 differs from them only
			// in the minor axis.
			set
			{
				nativeWrapper->Name = value;
				switch (value)
				{
					case DatumType.WGS84:
						nativeWrapper->MajorAxis = 6378137.0;
						nativeWrapper->MinorAxis = 6356752.3142451793;
						break;
					case DatumType.ED50:
						nativeWrapper->MajorAxis = 6378388.0;
						nativeWrapper->MinorAxis = 6356911.9461279461;
						break;
					case DatumType.GRS80:
						nativeWrapper->MajorAxis = 6378137.0;
						nativeWrapper->MinorAxis = 6356752.3141403561;
						break;
					case DatumType.ITRF:
						nativeWrapper->MajorAxis = 6378137.0;
						nativeWrapper->MinorAxis = 6356752.3141403561;
						break;
				}
			}
		}

		public unsafe int Zone
		{
			get => nativeWrapper->Zone;
			set => nativeWrapper->Zone = value;
		}

		public unsafe int DOM
		{
			get => nativeWrapper->DOM;
			set => nativeWrapper->DOM = value;
		}

		public unsafe double MinorAxis => nativeWrapper->MinorAxis;

		public unsafe double MajorAxis => nativeWrapper->MajorAxis;

		public unsafe int Slice => NativeMethods.getSliceNumber(nativeWrapper);

		/// <summary>
		/// A copy in its own native memory.
		/// </summary>
		public unsafe IDatum Clone()
		{
			var copy = (BravaZa.GeoCAD.Datum*)Module1.@new((uint)sizeof(BravaZa.GeoCAD.Datum));
			*copy = *nativeWrapper;
			return new Datum(copy);
		}
	}
}
