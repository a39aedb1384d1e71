/*
 * Wraps a native smart object, a single-vertex geometry that carries a kind, a scale factor, an
 * angle, a digit and an array of features. Most properties read or write one native field
 * directly. Count works out the feature count from the byte span of the native array, and
 * GetFeature builds a feature from a pointer into that array. The indexer hands back GetFeature's
 * result typed as object.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
    public partial class SmartObject : SingleVertexGeometry, ISmartObject
    {
        /// <summary>
        /// Reinterprets the base pointer as the native smart object type. The constructor always
        /// receives such a pointer.
        /// </summary>
        private unsafe new BravaZa.GeoCAD.SmartObject* nativeWrapper => (BravaZa.GeoCAD.SmartObject*)base.nativeWrapper;

        internal unsafe SmartObject(BravaZa.GeoCAD.SmartObject* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
        {
        }

        /// <summary>
        /// The feature at the index.
        /// </summary>
        public object this[int index] => GetFeature(index);

        #region Properties
        public unsafe Types.SmartObject SmartType
        {
            // The native Kind value is cast to the enum with no range check.
            get { return (Types.SmartObject)nativeWrapper->Kind; }
        }
        public sealed override string DisplayType
        {
            get { return "Akıllı Nesne"; }
        }
        /// <summary>
        /// Always reads as an empty string, and the setter throws the assigned value away.
        /// </summary>
        public sealed override string DisplayText
        {
            get { return string.Empty; }
            set {}
        }
        public unsafe double ScaleFactor
        {
            get { return nativeWrapper->ScaleFactor; }
            set { nativeWrapper->ScaleFactor = value; }
        }
        public unsafe int Count
        {
            get
            {
                // The feature count is the byte span of the native array shifted right by 4, so
                // each feature takes 16 bytes: a 48-byte span gives 3.
                var _result = (int)((byte*)(&nativeWrapper->Features)->_Finish - (byte*)(&nativeWrapper->Features)->_Start) >> 4;
                GC.KeepAlive(this);
                return _result;
            }
        }
        public unsafe float Angle
        {
            get { return nativeWrapper->Angle; }
            set { nativeWrapper->Angle = value; }
        }
        public unsafe int Digit
        {
            get { return nativeWrapper->Digit; }
            set { nativeWrapper->Digit = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// No bounds check is made. The index is added to the array's start pointer, so it must lie
        /// between 0 and Count - 1. For example, an index of 2 addresses the element two places
        /// past the start.
        /// </summary>
        public unsafe Interfaces.SmartObjectFeature GetFeature(int index)
        {
            var _result = new Interfaces.SmartObjectFeature(nativeWrapper->Features._Start + index);
            GC.KeepAlive(this);
            return _result;
        }
        #endregion

        #region ICloneable implementation
        public sealed override unsafe IGeometry Clone()
        {
            // Wraps the native clone in a new SmartObject.
            var _result = new SmartObject(nativeWrapper->Clone());
            GC.KeepAlive(this);
            return _result;
        }
        #endregion

        #region ITransformable implementation
        /// <summary>
        /// Passes this object to the transform's 2D-vertex overload.
        /// </summary>
        public sealed override void Transform(ITransform transform)
        {
            transform.Transform((IVertex2D)this);
        }
        #endregion
    }
}
