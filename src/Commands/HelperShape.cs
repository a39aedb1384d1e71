/*
 * Abstract base for fillable helper shapes: the fill flag, colour and alpha are read and written
 * in place through nativeWrapper cast to GeoCAD.HelperShape. Each subclass's native struct must
 * therefore hold these fields where that layout places them.
 */
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Commands {
    public abstract unsafe class HelperShape : HelperObject, IHelperShape {

        internal HelperShape(AbstractCommand command, HelperKind kind, int size) : base(command, kind, size) { }

        /// <inheritdoc />
        public bool Filled {
            get => ((GeoCAD.HelperShape*)nativeWrapper)->filled;
            set => ((GeoCAD.HelperShape*)nativeWrapper)->filled = value;
        }

        /// <inheritdoc />
        public int FillColor {
            get => ((GeoCAD.HelperShape*)nativeWrapper)->fillColor;
            set => ((GeoCAD.HelperShape*)nativeWrapper)->fillColor = value;
        }
        /// <inheritdoc />
        public int FillAlpha {
            get => ((GeoCAD.HelperShape*)nativeWrapper)->fillAlpha;
            set => ((GeoCAD.HelperShape*)nativeWrapper)->fillAlpha = value;
        }
    }
}
