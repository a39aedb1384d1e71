/*
 * Gives the map-sheet wrapper its native-backed members on top of the geometry base, which holds
 * the same pointer typed as a plain geometry. The explicit IMapSheet setters write names,
 * captions, datum and reference system straight into the native sheet record, while the getters
 * read through the class's own properties. ToRing copies the frame's corners into a new native
 * ring, and ToPolygon wraps that ring in a polygon of the sheet's layer.
 */
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models
{
    public partial class MapSheet
    {
        /// <summary>
        /// The sheet pointer is passed to the base as a geometry pointer; Native casts it back
        /// whenever sheet fields are needed.
        /// </summary>
        internal unsafe MapSheet(GeoCAD.MapSheet* wrapper) : base((GeoCAD.Geometry*)wrapper)
        {
        }

        private unsafe GeoCAD.MapSheet* Native => (GeoCAD.MapSheet*)nativeWrapper;

        /// <summary>
        /// Each setter assigns into the native string field through StringAssign, so the change
        /// lives in the native sheet.
        /// </summary>
        string IMapSheet.Name { get => Name; set { unsafe { Module1.StringAssign(&Native->Name, value); } } }
        string IMapSheet.Caption1 { get => Caption1; set { unsafe { Module1.StringAssign(&Native->Caption1, value); } } }
        string IMapSheet.Caption2 { get => Caption2; set { unsafe { Module1.StringAssign(&Native->Caption2, value); } } }
        string IMapSheet.Ust { get => Ust; set { unsafe { Module1.StringAssign(&Native->Ust, value); } } }
        string IMapSheet.Alt { get => Alt; set { unsafe { Module1.StringAssign(&Native->Alt, value); } } }
        string IMapSheet.Sol { get => Sol; set { unsafe { Module1.StringAssign(&Native->Sol, value); } } }
        string IMapSheet.Sag { get => Sag; set { unsafe { Module1.StringAssign(&Native->Sag, value); } } }

        IDatum IMapSheet.Datum
        {
            get => Datum;
            // Dereferencing the handle copies the whole datum struct into the sheet's own field;
            // later changes to the source datum don't reach the sheet.
            set { unsafe { Native->Datum = *(GeoCAD.Datum*)value.Handle.ToPointer(); } }
        }

        /// <summary>
        /// The sheet's own reference system when one was set, else the one its datum describes.
        /// </summary>
        public unsafe CrsSnapshot CoordinateReferenceSystem
        {
            // Either branch yields a new native CRS for the snapshot, a copy of the stored one or
            // one built from the datum.
            get => new CrsSnapshot(Native->Crs != null ? CrsResolution.Copy(Native->Crs) : GeoCAD.Crs.FromDatum(&Native->Datum));
            set
            {
                // The old CRS is freed before a copy of the new one is stored; assigning null
                // clears it, and the getter then falls back to the datum.
                CrsResolution.Delete(Native->Crs);
                Native->Crs = value != null ? CrsResolution.Copy(value.Native) : null;
            }
        }

        /// <summary>
        /// The five corners (the first repeated last) as a closed ring of its own.
        /// </summary>
        public unsafe ILinearRing ToRing()
        {
            // The ring's memory is a new native block of sizeof(LinearRing), set up by gsg before
            // its vertex list gets Count entries.
            var ring = Module1.gsg((Types.LinearRing*)Module1.@new((uint)sizeof(Types.LinearRing)));
            Module1.grv(&ring->Vertices, (uint)Count);
            for (int i = 0; i < Count; i++)
            {
                // Each corner's Y, X and Z are copied one field at a time into the ring's vertex
                // of the same index.
                var corner = Native->GetVertex(i);
                var vertex = Module1.hme(&ring->Vertices, (uint)i);
                vertex->Y = corner->Y;
                vertex->X = corner->X;
                vertex->Z = corner->Z;
            }
            GC.KeepAlive(this);
            return new LinearRing(ring);
        }

        /// <summary>
        /// A polygon of the sheet's frame, created in the sheet's layer but not added to it.
        /// </summary>
        public IPolygon3D ToPolygon()
        {
            // The false flag is handed to CreatePolygon together with the one ring from ToRing.
            return Layer.CreatePolygon(new List<ILinearRing> { ToRing() }, false);
        }

        /// <summary>
        /// The enumerator walks the sheet's corners through the shared internal enumerator.
        /// </summary>
        public IEnumerator<IVertex3D> GetEnumeratorT() => new Internals.Enumerator<IVertex3D>(this);

        IEnumerator<IVertex3D> IEnumerable<IVertex3D>.GetEnumerator() => GetEnumeratorT();
    }
}
