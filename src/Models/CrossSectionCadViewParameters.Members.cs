using System;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models {
    public unsafe sealed partial class CrossSectionCadViewParameters {
        internal CrossSectionCadViewParameters() => input = Module1.CadViewNew();
        void Destroy() {
            var item = input;
            input = null;
            if (item != null) Module1.CadViewDelete(item);
            GC.KeepAlive(this);
        }
        string ICrossSectionCadViewParameters.FontFamily {
            get => FontFamily; set => Module1.RdStrSet(&Native()->fontFamily, value);
        }
        string ICrossSectionCadViewParameters.Title {
            get => Title; set => Module1.RdStrSet(&Native()->title, value);
        }
        /// <summary>
        /// Reading cross-section files needs their format, which this engine does not have: the
        /// engine refuses and the call throws.
        /// </summary>
        public void AddFile(string file) {
            if (!Module1.CadViewAddFile(Native(), file)) throw new NotSupportedException(
                "Cross-section file format is not available: " + file);
            generation++;
        }
        /// <summary>
        /// The model gets its own copy of the sections.
        /// </summary>
        public void AddModel(ICrossSectionSet sections) {
            if (!(sections is CrossSectionSet set) || set.nativeWrapper == null) throw new
                ArgumentException("sections");
            Module1.CadViewAddModel(Native(), set.nativeWrapper, -1);
            generation++;
            GC.KeepAlive(set);
        }
        public ICrossSectionSet CopyModelSections(int index) =>
            new CrossSectionSet(Module1.CrossSectionSetClone(Model(index, generation)->sections), true);
        public void RemoveModel(int index) {
            Model(index, generation);
            Module1.CadViewRemoveModel(input, index);
            generation++;
        }
        public void MoveModel(int index, int destination) {
            Model(index, generation);
            if (destination < 0 || destination >= ModelCount) throw new
                ArgumentOutOfRangeException("destination");
            Module1.CadViewMoveModel(input, index, destination);
            generation++;
        }
        /// <summary>
        /// Stations of all models, merged within StationTolerance and sorted.
        /// </summary>
        public double[] GetStations() => Module1.CadViewStations(Native());
        /// <summary>
        /// Draws only the given stations (matched within StationTolerance).
        /// </summary>
        public void SelectStations(double[] stations) {
            Module1.CadViewSelectStations(Native(), stations ?? new double[0]);
            GC.KeepAlive(this);
        }
    }
}
