/*
 * Maps the fields of a native CrossSectionCadViewInput to grid-editable properties, and hands out
 * per-model wrappers that resolve their pointers again through Model. Every accessor goes through
 * Native(), which throws ObjectDisposedException once the input pointer is null. Model checks, in
 * order, that the object is not disposed, that the caller's generation is current and that the
 * index is in range, and then returns an address inside the native model vector. GetModel stamps
 * each new wrapper with the current generation. SetValuesInBox and SelectAllStations write native
 * memory directly, and both Dispose overloads end in Destroy.
 */
using System;
using System.ComponentModel;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using std;

namespace BravaZa.GeoCAD.Models {
    public unsafe sealed partial class CrossSectionCadViewParameters :
        ICrossSectionCadViewParameters {
        /// <summary>
        /// Native settings block; null means disposed. generation is the value that model and label
        /// wrappers must match.
        /// </summary>
        CrossSectionCadViewInput* input;
        int generation;

        /// <summary>
        /// Copies the field to a local first, so the null check and the returned pointer refer to
        /// the same value.
        /// </summary>
        internal CrossSectionCadViewInput* Native() {
            var item = input;
            if (item == null) throw new ObjectDisposedException(
                "CrossSectionCadViewParameters");
            return item;
        }
        /// <summary>
        /// The checks run in a fixed order, so a disposed object reports disposal before any
        /// generation or range error. With three models, index 2 returns _Myfirst + 2 and index 3
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal CrossSectionModelViewInput* Model(int index, int version) {
            Native();
            if (generation != version) throw new
                InvalidOperationException(
                "Model list changed; obtain the model settings again.");
            if (index < 0 || index >= ModelCount) throw new
                ArgumentOutOfRangeException("index");
            // Pointer arithmetic is in elements, so adding index steps over whole model entries.
            return input->models._Myfirst + index;
        }
        void Delete() { Destroy(); }
        /// <summary>
        /// Raw address of the native block; it throws once disposed and is hidden from the grid.
        /// </summary>
        [Browsable(false)] public nint Handle => new IntPtr((void*)Native());
        [Browsable(false)] public int ModelCount {
            get {
                var models = &Native()->models;
                // The difference of the end and begin pointers counts elements, so four entries
                // give 4, and an empty vector gives 0.
                int count = (int)(models->_Mylast - models->_Myfirst);
                // Keeps this object reachable until the raw pointer reads have finished.
                GC.KeepAlive(this);
                return count;
            }
        }
        [DisplayName("Yatay ölçek (1/n)"), Category("Ölçek")]
        public double HorizontalScale {
            get => Native()->horizontalScale;
            set => Native()->horizontalScale = value;
        }
        [DisplayName("Düşey ölçek (1/n)"), Category("Ölçek")]
        public double VerticalScale {
            get => Native()->verticalScale;
            set => Native()->verticalScale = value;
        }
        [DisplayName("Yatay boşluk (mm)"), Category("Yerleşim")]
        public double HorizontalSpacing {
            get => Native()->horizontalSpacing;
            set => Native()->horizontalSpacing = value;
        }
        [DisplayName("Düşey boşluk (mm)"), Category("Yerleşim")]
        public double VerticalSpacing {
            get => Native()->verticalSpacing;
            set => Native()->verticalSpacing = value;
        }
        [DisplayName("Azami sütun yüksekliği (mm; 0=sınırsız)")]
        [Category("Yerleşim")]
        public double MaximumColumnHeight {
            get => Native()->maximumColumnHeight;
            set => Native()->maximumColumnHeight = value;
        }
        [DisplayName("Yazı boyu (mm)"), Category("Yazılar")]
        public double TextHeight {
            get => Native()->textHeight;
            set => Native()->textHeight = value;
        }
        [DisplayName("Yazı tipi"), Category("Yazılar")]
        public string FontFamily => Native()->fontFamily.c_str().ToPais();
        [DisplayName("Kilometre"), Category("Hane sayıları")]
        public int StationDigits {
            get => Native()->stationDigits;
            set => Native()->stationDigits = value;
        }
        [DisplayName("Kot"), Category("Hane sayıları")]
        public int ElevationDigits {
            get => Native()->elevationDigits;
            set => Native()->elevationDigits = value;
        }
        [DisplayName("Eksene mesafe"), Category("Hane sayıları")]
        public int OffsetDigits {
            get => Native()->offsetDigits;
            set => Native()->offsetDigits = value;
        }
        [DisplayName("Koordinat"), Category("Hane sayıları")]
        public int CoordinateDigits {
            get => Native()->coordinateDigits;
            set => Native()->coordinateDigits = value;
        }
        [DisplayName("Eşleştirme toleransı (m)"), Category("Kilometreler")]
        public double StationTolerance {
            get => Native()->stationTolerance;
            set => Native()->stationTolerance = value;
        }
        [DisplayName("Kesiti sınırla"), Category("Sınırlar")]
        public bool LimitOffsets {
            get => Native()->limitOffsets;
            set => Native()->limitOffsets = value;
        }
        [DisplayName("Sol sınır (işaretli metre)"), Category("Sınırlar")]
        public double LeftLimit {
            get => Native()->leftLimit;
            set => Native()->leftLimit = value;
        }
        [DisplayName("Sağ sınır (işaretli metre)"), Category("Sınırlar")]
        public double RightLimit {
            get => Native()->rightLimit;
            set => Native()->rightLimit = value;
        }
        [DisplayName("Çerçeve çiz"), Category("Görünüm")]
        public bool DrawFrame {
            get => Native()->drawFrame;
            set => Native()->drawFrame = value;
        }
        [DisplayName("Başlık yaz"), Category("Görünüm")]
        public bool DrawTitle {
            get => Native()->drawTitle;
            set => Native()->drawTitle = value;
        }
        [DisplayName("Başlık"), Category("Görünüm")]
        public string Title => Native()->title.c_str().ToPais();
        [DisplayName("Ölçek bilgisi yaz"), Category("Görünüm")]
        public bool DrawScaleText {
            get => Native()->drawScaleText;
            set => Native()->drawScaleText = value;
        }
        [DisplayName("Kilometre yaz"), Category("Görünüm")]
        public bool DrawStationText {
            get => Native()->drawStationText;
            set => Native()->drawStationText = value;
        }
        [DisplayName("Kesit numarası yaz"), Category("Görünüm")]
        public bool DrawSectionNumber {
            get => Native()->drawSectionNumber;
            set => Native()->drawSectionNumber = value;
        }
        [DisplayName("Kıyas hattını çiz"), Category("Kıyas hattı")]
        public bool DrawReferenceLine {
            get => Native()->drawReferenceLine;
            set => Native()->drawReferenceLine = value;
        }
        [DisplayName("Kıyas kotunu yaz"), Category("Kıyas hattı")]
        public bool DrawReferenceValue {
            get => Native()->drawReferenceValue;
            set => Native()->drawReferenceValue = value;
        }
        [DisplayName("Kıyas kotu yöntemi"), Category("Kıyas hattı")]
        public ReferenceElevationMode ReferenceMode {
            get => (ReferenceElevationMode)Native()->referenceMode;
            set => Native()->referenceMode = (int)value;
        }
        [DisplayName("Sabit kıyas kotu (m)"), Category("Kıyas hattı")]
        public double FixedReferenceElevation {
            get => Native()->fixedReferenceElevation;
            set => Native()->fixedReferenceElevation = value;
        }
        [DisplayName("En düşük kotun altına mesafe (m)"),
         Category("Kıyas hattı")]
        public double ReferenceDrop {
            get => Native()->referenceDrop;
            set => Native()->referenceDrop = value;
        }
        [DisplayName("Aşağı yuvarlama adımı (m)"), Category("Kıyas hattı")]
        public double ReferenceRounding {
            get => Native()->referenceRounding;
            set => Native()->referenceRounding = value;
        }
        [DisplayName("Eksen çiz"), Category("Görünüm")]
        public bool DrawZeroAxis {
            get => Native()->drawZeroAxis;
            set => Native()->drawZeroAxis = value;
        }
        [DisplayName("Kutu konum çizgilerini çiz"), Category("Görünüm")]
        public bool DrawVerticalHelpers {
            get => Native()->drawVerticalHelpers;
            set => Native()->drawVerticalHelpers = value;
        }

        /// <summary>
        /// Model is called only to validate, so a bad index or stale state throws before any
        /// wrapper exists.
        /// </summary>
        public ICrossSectionCadViewModel GetModel(int index) {
            Model(index, generation);
            return new CrossSectionCadViewModel(this, index, generation);
        }

        /// <summary>
        /// Rewrites the offset and elevation label settings of every model. Coordinate and code
        /// labels are left alone, and an empty list does nothing.
        /// </summary>
        public void SetValuesInBox(bool enabled) {
            var models = &Native()->models;
            var last = models->_Mylast;
            for (var item = models->_Myfirst; item != last; item++) {
                // With enabled true, both locations become 3 and both placements 3; with false,
                // locations become 1 and elevation placement 0, while offset placement is 3 in
                // both cases.
                var location = enabled ? 3 : 1;
                item->offset.location = item->elevation.location = location;
                item->elevation.placement = enabled ? 3 : 0;
                item->offset.placement = 3;
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Clears the byte at offset 29 and empties the int vector at offset 32 by moving its end
        /// back to its begin; the vector's storage is kept, not released.
        /// </summary>
        public void SelectAllStations() {
            *((byte*)Native() + 29) = 0;
            var values = (ArrayStyleVector<int>*)((byte*)input + 32);
            values->_Mylast = values->_Myfirst;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The disposing flag is ignored; Destroy runs on either path.
        /// </summary>
        protected void Dispose(bool disposing) {
            Destroy();
        }
        /// <summary>
        /// After explicit disposal, a finalizer has nothing left to do.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
