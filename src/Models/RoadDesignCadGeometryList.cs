/*
 * Presents a native geometry collection as Geometries<IGeometry>, creating elements through
 * ObjectFactory.Default, and frees the native wrapper when disposed.
 */
using System;
using System.Reflection;
using std;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign;

namespace BravaZa.GeoCAD.Models {
    [DefaultMember("Item")]
	unsafe sealed class RoadDesignCadGeometryList :
		Geometries<IGeometry> {
		internal RoadDesignCadGeometryList(BravaZa.GeoCAD.Geometries*
			source) : base(source, ObjectFactory.Default) {}
		void Delete() { Destroy(); }
		/// <summary>
		/// Destructs the wrapper and frees its 16-byte block, then nulls the pointer so a second
		/// call does nothing.
		/// </summary>
		void Destroy() {
			var item = nativeWrapper;
			if (item != null) {
				item->Destruct();
				Module1.delete((void*)item, 16u);
			}
			nativeWrapper = null;
			GC.KeepAlive(this);
		}
		protected sealed override
		void Dispose(bool disposing) {
			// The finally block makes sure base disposal runs even if native teardown throws.
			try { Destroy(); }
			finally { base.Dispose(disposing); }
		}
    }
}
