/*
 * Exposes the fields of a native cross-section build-parameter block as read/write properties that
 * load and store directly at fixed byte offsets, so every setter changes the native object at
 * once. The wrapper neither owns nor frees the block and checks nothing before dereferencing it.
 */
namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    using BravaZa.GeoCAD.Interfaces;
    using std;

    public unsafe class CrossSectionBuildParams : ICrossSectionBuildParams
    {
        /// <summary>
        /// Borrowed pointer; every accessor dereferences it without a null check, so a null here
        /// fails on first use.
        /// </summary>
        internal BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionBuildParams* nativeWrapper;
        internal  CrossSectionBuildParams(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionBuildParams* wrapper
        )
        {
            nativeWrapper = wrapper;
        }

        public nint Handle
        {
            get
            {
                return (nint)nativeWrapper;
            }
        }
        /// <summary>Native field <c>LeftWidth</c> from the wrapped native object.</summary>
        public double LeftWidth
        {
            get
            {
                return ((double*)this.nativeWrapper)[0];
            }
            set
            {
                ((double*)this.nativeWrapper)[0] = value;
            }
        }
        /// <summary>Native field <c>RightWidth</c> from the wrapped native object.</summary>
        public double RightWidth
        {
            get
            {
                return ((double*)this.nativeWrapper)[1];
            }
            set
            {
                ((double*)this.nativeWrapper)[1] = value;
            }
        }
        /// <summary>Native field <c>OffsetStep</c> from the wrapped native object.</summary>
        public double OffsetStep
        {
            get
            {
                return *(double*)((byte*)this.nativeWrapper + 20);
            }
            set
            {
                *(double*)((byte*)this.nativeWrapper + 20) = value;
            }
        }
        /// <summary>Native field <c>UserBorder</c> from the wrapped native object.</summary>
        public IPolygon3D UserBorder
        {
            get
            {
                // A null native border gives null.
                var _border = *(BravaZa.GeoCAD.Polygon3D**)((byte*)this.nativeWrapper + 32);
                // Each read builds a new Polygon3D around the same native pointer, so two reads
                // give distinct managed objects.
                return _border == null ? null : new Polygon3D(_border);
            }
            // Only the pointer is stored; the assigned polygon must outlive these parameters, and
            // null clears the border.
            set
            {
                *(BravaZa.GeoCAD.Polygon3D**)((byte*)this.nativeWrapper + 32) = value == null ? null : (BravaZa.GeoCAD.Polygon3D*)value.Handle.ToPointer();
            }
        }
    }
}
