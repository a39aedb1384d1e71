namespace BravaZa.GeoCAD.Models
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    using BravaZa.GeoCAD.Interfaces;
    using std;

    /// <summary>
    /// Writes go straight to native memory with no null check; the native struct must outlive this
    /// wrapper.
    /// </summary>
    public unsafe class StationGenParams : IStationGenParams
    {
        internal BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvStationGenParams* nativeWrapper;
        internal  StationGenParams(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvStationGenParams* wrapper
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
        /// <summary>Native field <c>minSTA</c> from the wrapped native object.</summary>
        public double minSTA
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
        /// <summary>Native field <c>maxSTA</c> from the wrapped native object.</summary>
        public double maxSTA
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
        /// <summary>Native field <c>step</c> from the wrapped native object.</summary>
        public double step
        {
            get
            {
                return ((double*)this.nativeWrapper)[2];
            }
            set
            {
                ((double*)this.nativeWrapper)[2] = value;
            }
        }
        /// <summary>Native field <c>StepGridMode</c> from the wrapped native object.</summary>
        public byte StepGridMode
        {
            get
            {
                // Byte offset 24 follows the three doubles.
                return ((byte*)this.nativeWrapper)[24];
            }
            set
            {
                ((byte*)this.nativeWrapper)[24] = value;
            }
        }
        /// <summary>
        /// Stores the polygon's pointer (null clears it); the polygon must outlive these parameters.
        /// </summary>
        public void ClipPolygon( IPolygon3D item)
        {
            this.nativeWrapper->clipPolygon = item == null ? null : (BravaZa.GeoCAD.Polygon3D*)item.Handle.ToPointer();
        }
    }
}
