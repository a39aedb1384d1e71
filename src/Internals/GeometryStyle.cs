using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Internals
{
	internal unsafe class GeometryStyle : ILineType, ISymbolStyle
	{
		internal readonly unsafe GeoCAD.GeometryStyle* nativeWrapper = null;
		internal unsafe GeometryStyle(GeoCAD.GeometryStyle* wrapper)
		{
			nativeWrapper = wrapper;
		}

		public IntPtr Handle => new IntPtr(nativeWrapper);

		/// <summary>
		/// Native storage is a signed byte; values 128 to 255 round-trip through the casts.
		/// </summary>
		public byte File
		{
			get => (byte) nativeWrapper->File;
			set => nativeWrapper->File = (sbyte) value;
		}

		public short Index
		{
			get => nativeWrapper->Index;
			set => nativeWrapper->Index = value;
		}

		/// <summary>
		/// Name of the line type with this index in the active project.
		/// </summary>
		string ILineType.Name => Models.HostApplication.ActiveProject?.GetLineType(Index)?.Name;

		/// <summary>
		/// Name of the symbol with this file and index.
		/// </summary>
		string ISymbolStyle.Name => new Models.SymbolStyle(File, Index).Name;
	}
}
