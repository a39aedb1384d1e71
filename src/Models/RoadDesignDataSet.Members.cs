/*
 * Wraps a native road-design data set: alignments are read from its native list, created, loaded,
 * saved, or drawn as CAD geometry through Module1 entry points. Each member first checks that the
 * data set is still alive, passes its native pointer with the handles of the other objects cast to
 * their native types, and calls GC.KeepAlive afterwards so this wrapper outlives the native call.
 * Alignments handed back are tied to this data set as their owner.
 */
using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign;
using NtvAlignment = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment;

namespace BravaZa.GeoCAD.Models {
    public unsafe partial class RoadDesignDataSet {
        public IAlignment GetAlignment(int index) {
            EnsureAlive();
            // Valid indexes run from 0 to AlignmentCount - 1; with 3 alignments, index 3 throws
            // before the native vector's first-element pointer is indexed.
            if (index < 0 || index >= AlignmentCount) throw new ArgumentOutOfRangeException("index");
            var result = new Alignment((NtvAlignment*)nativeWrapper->alignments._Myfirst[index], this);
            GC.KeepAlive(this);
            return result;
        }
        public IAlignment CreateAlignment(string name) {
            EnsureAlive();
            var result = new Alignment(Module1.RoadDesignCreateAlignment(nativeWrapper, name), this);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// The alignment file format is not available to this engine: the engine refuses and the
        /// call throws.
        /// </summary>
        public IAlignment LoadAlignmentFromFile(string fileName) {
            CheckFileName(fileName);
            EnsureAlive();
            var item = Module1.RoadDesignLoadAlignment(nativeWrapper, fileName);
            // A null result from the native loader is reported as the format being unavailable
            // rather than returned to the caller.
            if (item == null) throw new NotSupportedException("Alignment file format is not available: " + fileName);
            GC.KeepAlive(this);
            return new Alignment(item, this);
        }
        /// <summary>
        /// Fails like LoadAlignmentFromFile: the file format is not available.
        /// </summary>
        public void SaveAlignmentToFile(IAlignment alignment, string fileName, bool ktbSaveSome) {
            CheckFileName(fileName);
            EnsureAlive();
            // Checked before the alignment's Handle is read, which would otherwise throw a
            // NullReferenceException.
            if (alignment == null) throw new ArgumentNullException("alignment");
            // The native saver returns false when it refuses the file; that is turned into
            // NotSupportedException.
            if (!Module1.RoadDesignSaveAlignment(nativeWrapper, (NtvAlignment*)alignment.Handle.ToPointer(), fileName, ktbSaveSome))
                throw new NotSupportedException("Alignment file format is not available: " + fileName);
            GC.KeepAlive(this);
        }
        public INativeList<IGeometry> CreateCadEntitiesFromAlignment(IAlignment alignment, ILayer lineLayer,
            ILayer arcLayer, ILayer spiralLayer) {
            EnsureAlive();
            // The three layer handles are passed as native layer pointers, one for each element
            // kind: lines, arcs and spirals; the native list that comes back is wrapped for
            // managed access.
            var result = new RoadDesignCadGeometryList(Module1.RoadDesignDrawAlignment(nativeWrapper,
                (NtvAlignment*)alignment.Handle.ToPointer(), (GeoCAD.Layer*)lineLayer.Handle.ToPointer(),
                (GeoCAD.Layer*)arcLayer.Handle.ToPointer(), (GeoCAD.Layer*)spiralLayer.Handle.ToPointer()));
            GC.KeepAlive(this);
            return result;
        }
        public INativeList<IGeometry> CreateCadEntitiesFromAlignment(IAlignment alignment,
            AlignmentCadParameters parameters, IProject project) {
            EnsureAlive();
            var result = new RoadDesignCadGeometryList(Module1.RoadDesignDrawAlignment(nativeWrapper,
                (NtvAlignment*)alignment.Handle.ToPointer(), parameters, (GeoCAD.Project*)project.Handle.ToPointer()));
            GC.KeepAlive(this);
            return result;
        }
        public INativeList<IGeometry> GenerateCrossSectCadView(ICrossSectionCadViewParameters parameters,
            IProject project) {
            EnsureAlive();
            // The parameters object's Handle is taken as the native cross-section view input.
            var result = new RoadDesignCadGeometryList(Module1.GenerateCrossSectCadView(nativeWrapper,
                (Modules.RoadDesign.CrossSection.CrossSectionCadViewInput*)parameters.Handle.ToPointer(),
                (GeoCAD.Project*)project.Handle.ToPointer()));
            GC.KeepAlive(this);
            return result;
        }
    }
}
