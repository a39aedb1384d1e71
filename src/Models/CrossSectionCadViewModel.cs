/*
 * Exposes one entry of a CrossSectionCadViewParameters model list, and that entry's label blocks,
 * as objects a property grid can expand and edit. Neither class keeps a native pointer. Each
 * stores the owner, an index and the generation it was created under, and resolves the pointer
 * again on every access through owner.Model. That call throws once the owner is disposed, when the
 * owner's generation no longer matches, or when the index is out of range.
 * CrossSectionValueLabelSettings narrows the same entry to one of four label blocks chosen by
 * kind.
 */
using std;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;

namespace BravaZa.GeoCAD.Models {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe sealed class CrossSectionCadViewModel :
        ICrossSectionCadViewModel {
        /// <summary>
        /// The parameters object whose native model list this wrapper points into; all reads and
        /// writes go through it.
        /// </summary>
        CrossSectionCadViewParameters owner;
        /// <summary>
        /// Position in the model list and the owner's generation captured at creation; owner.Model
        /// rejects the wrapper once the owner's generation differs.
        /// </summary>
        int index, generation;

        /// <summary>
        /// Resolved on every property access, so a wrapper whose list has changed throws instead of
        /// using an old address.
        /// </summary>
        CrossSectionModelViewInput* Native() => owner.Model(index, generation);
        /// <summary>
        /// The Native call only validates and its result is discarded, so a stale wrapper throws
        /// here rather than returning a label object that fails later.
        /// </summary>
        ICrossSectionValueLabelSettings Label(int kind) {
            Native();
            return new CrossSectionValueLabelSettings(owner, index, generation,
                kind);
        }
        /// <summary>
        /// Only the owner creates wrappers, through GetModel, after it has checked the index.
        /// </summary>
        internal CrossSectionCadViewModel(CrossSectionCadViewParameters root,
            int i, int version) => (owner, index, generation) = (root, i, version);

        [DisplayName("Model adı"), Category("Model")]
        public string Name => Native()->entityWrapper.c_str().ToPais();
        /// <summary>
        /// The public Name has no setter, so the grid shows it read-only; renaming is possible only
        /// through the interface, which writes the native string with Module1.RdStrSet.
        /// </summary>
        string ICrossSectionCadViewModel.Name {
            get => Name; set => Module1.RdStrSet(&Native()->entityWrapper, value);
        }
        [DisplayName("Çizime dahil et"), Category("Model")]
        public bool Visible {
            get => Native()->visible;
            set => Native()->visible = value;
        }
        [DisplayName("Renk indeksi (-1=otomatik)"), Category("Model")]
        public int ColorIndex {
            get => Native()->colorIndex;
            set => Native()->colorIndex = value;
        }
        [DisplayName("Çizgi kalınlığı"), Category("Model")]
        public double LineWeight {
            get => Native()->lineWeight;
            set => Native()->lineWeight = value;
        }
        [DisplayName("Kesit çizgilerini çiz"), Category("Model")]
        public bool DrawLines {
            get => Native()->drawLines;
            set => Native()->drawLines = value;
        }
        [DisplayName("Kaynak dosya"), ReadOnly(true)]
        public string SourceFile => Native()->sourceFileName.c_str().ToPais();
        /// <summary>
        /// Hidden from the grid but readable from code.
        /// </summary>
        [Browsable(false)] public int SourceIndex => Native()->sourceIndex;

        [DisplayName("Kot yazıları"), Category("Değer yazıları")]
        public ICrossSectionValueLabelSettings ElevationLabel =>
            Label(0);
        [DisplayName("Eksene mesafe yazıları"), Category("Değer yazıları")]
        public ICrossSectionValueLabelSettings OffsetLabel =>
            Label(1);
        [DisplayName("Koordinat yazıları"), Category("Değer yazıları")]
        public ICrossSectionValueLabelSettings CoordinateLabel =>
            Label(2);
        [DisplayName("Kod yazıları"), Category("Değer yazıları")]
        public ICrossSectionValueLabelSettings CodeLabel =>
            Label(3);
        /// <summary>
        /// Gives the collapsed grid row the model name instead of the type name.
        /// </summary>
        public override string ToString() => Name;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe sealed class CrossSectionValueLabelSettings
        : ICrossSectionValueLabelSettings {
        CrossSectionCadViewParameters owner;
        int index, generation, kind;

        /// <summary>
        /// Kind 0 selects elevation, 1 offset and 2 coordinate; any other value, for example 3 or
        /// 7, falls through to the code block.
        /// </summary>
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionValueLabelSettings* Native() {
            var model = owner.Model(index, generation);
            return kind switch {
                0 => &model->elevation, 1 => &model->offset,
                2 => &model->coordinate, _ => &model->code
            };
        }
        /// <summary>
        /// The channel argument becomes kind, which picks the label block inside the model entry.
        /// </summary>
        internal CrossSectionValueLabelSettings(CrossSectionCadViewParameters root,
            int i, int version, int channel) =>
            (owner, index, generation, kind) = (root, i, version, channel);
        [DisplayName("Yazılsın"), Category("Yazılar")]
        public bool Enabled {
            get => Native()->enabled; set => Native()->enabled = value;
        }
        [DisplayName("Yazılacağı yer"), Category("Yazılar")]
        public SectionValueLocation Location {
            get => (SectionValueLocation)Native()->location;
            set => Native()->location = (int)value;
        }
        [DisplayName("Yön ve konum"), Category("Yazılar")]
        public SectionTextPlacement Placement {
            get => (SectionTextPlacement)Native()->placement;
            set => Native()->placement = (int)value;
        }
        [DisplayName("Yazı boyu (mm; 0=genel)"), Category("Yazılar")]
        public double TextHeight {
            get => Native()->textHeight; set => Native()->textHeight = value;
        }
        [DisplayName("Hane sayısı (-1=genel)"), Category("Yazılar")]
        public int Digits {
            get => Native()->digits; set => Native()->digits = value;
        }
        [DisplayName("Noktadan boşluk (mm)"), Category("Yazılar")]
        public double Gap {
            get => Native()->gap; set => Native()->gap = value;
        }
        [DisplayName("Satır başlığı"), Category("Kutu")]
        public string Caption => Native()->caption.c_str().ToPais();
        string ICrossSectionValueLabelSettings.Caption {
            // Caption is read-only on the class but writable through the interface, the same split
            // as the model Name.
            get => Caption; set => Module1.RdStrSet(&Native()->caption, value);
        }
        /// <summary>
        /// Has no display attributes, so the grid lists it under its property name; both directions
        /// pass the native vector to Module1 helpers.
        /// </summary>
        public double[] ExcludedOffsets {
            get => Module1.VecToArray(&Native()->excludedOffsets);
            set => Module1.VecFromArray(&Native()->excludedOffsets, value);
        }
        [DisplayName("Satır sırası"), Category("Kutu")]
        public int BoxOrder {
            get => Native()->boxOrder; set => Native()->boxOrder = value;
        }
        [DisplayName("Satır yüksekliği (mm)"), Category("Kutu")]
        public double BoxHeight {
            get => Native()->boxHeight; set => Native()->boxHeight = value;
        }
        /// <summary>
        /// Sums up the enabled flag so a collapsed label row shows whether labels are on.
        /// </summary>
        public override string ToString() => Enabled ? "Açık" : "Kapalı";
    }
}
