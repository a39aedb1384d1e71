/*
 * Wraps a native symbol record and exposes its angle, height, scale and style index, with Style
 * packing the scale and the index into one text value.
 */
using BravaZa.GeoCAD.Interfaces;
using System;
using static Module1;

namespace BravaZa.GeoCAD.Models
{
    public unsafe partial class Symbol3D : SingleVertexGeometry, ISymbol3D
    {
        private new BravaZa.GeoCAD.Symbol3D* nativeWrapper => (BravaZa.GeoCAD.Symbol3D*)base.nativeWrapper;

        internal Symbol3D(BravaZa.GeoCAD.Symbol3D* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
        {
        }

        public sealed override string DisplayType
        {
            get { return "Sembol"; }
        }

        public float Angle
        {
            get { return geo_Symbol3D_Get_Angle(nativeWrapper); }
            set { geo_Symbol3D_Set_Angle(nativeWrapper, value); }
        }

        public float Height
        {
            get { return geo_Symbol3D_Get_Height(nativeWrapper); }
            set { geo_Symbol3D_Set_Height(nativeWrapper, value); }
        }

        public unsafe virtual string Style
        {
            get
            {
                var sym = nativeWrapper;
                // Formats as scale, colon, index, so scale 2 with index 15 gives "2:15".
                return string.Format("{0}:{1}", sym->mScale, sym->mIndex);
            }

            set
            {
                // Empty parts are dropped, so "2::15" parses like "2:15"; fewer than two parts
                // makes items[1] throw, and parts after the second are ignored.
                var items = value.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Values are parsed as Int32 and then narrowed, so out-of-range values wrap: 300
                // becomes 44 as an sbyte.
                sbyte mScale = (sbyte)Int32.Parse(items[0]);
                nativeWrapper->mScale = mScale;
                short mIndex = (short)Int32.Parse(items[1]);
                nativeWrapper->mIndex = mIndex;
            }
        }

        public sealed override IGeometry Clone()
        {
            return new Symbol3D(geo_Symbol3D_Clone(nativeWrapper));
        }

        public sealed override void Transform(ITransform transform)
        {
            transform.Transform((IVertex2D)this);
        }
    }
}
