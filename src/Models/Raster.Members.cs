/*
 * Forwards each Raster member to a native raster reached by casting the base geometry's pointer,
 * covering affine placement, file saving, mask rings and map-to-pixel conversion. Ring objects are
 * built natively from managed data and handed to the raster, while clones, crops and rings read
 * back come out as new managed wrappers around native pointers. File names for the RSTX and DRE
 * savers are copied to unmanaged ANSI memory only for the length of the call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models
{
    public partial class Raster
    {
        internal unsafe Raster(GeoCAD.Raster* wrapper) : base((GeoCAD.Geometry*)wrapper)
        {
        }

        /// <summary>
        /// Reinterprets the pointer kept by the base class, which the constructor received as this
        /// raster's native object.
        /// </summary>
        private unsafe GeoCAD.Raster* Native => (GeoCAD.Raster*)nativeWrapper;

        public override unsafe IGeometry Clone()
        {
            var clone = new Raster(Native->Clone());
            // Keeps this wrapper reachable until the native Clone has returned, so it cannot be
            // collected mid-call.
            GC.KeepAlive(this);
            return clone;
        }

        public unsafe RasterAffineMatrix ImageToMap
        {
            get => Native->ImageToMap();
            set => Native->SetImageToMap(value);
        }

        public unsafe RasterAffineMatrix BaseImageToMap => Native->BaseImageToMap;

        public unsafe RasterAffineMatrix AdditionalTransform
        {
            get => Native->AdditionalTransform;
            // Setting keeps the current base matrix and replaces only the additional one, by
            // initializing the placement again from both.
            set => Native->InitializeAffinePlacement(Native->BaseImageToMap, value);
        }

        public unsafe void ApplyMapTransform(RasterAffineMatrix value) => Native->ApplyMapTransform(value);

        public unsafe void InitializeAffinePlacement(RasterAffineMatrix baseMatrix, RasterAffineMatrix additionalMatrix)
            => Native->InitializeAffinePlacement(baseMatrix, additionalMatrix);

        /// <summary>
        /// Negative native values read as unknown (null); 1 gives true and any other non-negative
        /// value, such as 0, gives false.
        /// </summary>
        public unsafe bool? HasEmbeddedImagePlacement => Native->EmbeddedPlacement < 0 ? null : Native->EmbeddedPlacement == 1;

        public unsafe void RestoreProjectMasks(byte[] data) => Native->RestoreProjectMasks(data);

        public unsafe void Open() => Native->Open();

        public unsafe void Save() => Native->Save();

        public unsafe void SaveReference(string referencePath, string imagePath, [MarshalAs(UnmanagedType.U1)] bool currentAsBase,
            [MarshalAs(UnmanagedType.U1)] bool overwriteReference, [MarshalAs(UnmanagedType.U1)] bool overwriteImage)
            => Native->SaveReference(referencePath, imagePath, currentAsBase, overwriteReference, overwriteImage);

        public unsafe void SaveRSTX(string fileName)
        {
            // The ANSI copy lives on the unmanaged heap and is freed in finally even when the
            // native save throws.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(fileName);
            try { Native->SaveRSTX((sbyte*)ptr); }
            finally { Marshal.FreeHGlobal(ptr); }
        }

        public unsafe void SaveDRE(string fileName)
        {
            IntPtr ptr = Marshal.StringToHGlobalAnsi(fileName);
            try { Native->SaveDRE((sbyte*)ptr); }
            finally { Marshal.FreeHGlobal(ptr); }
        }

        string IRaster.FilePath { get => FilePath; set { unsafe { Native->SetFilePath(value); } } }

        string IRaster.ImagePath { get => ImagePath; set { unsafe { Native->SetImagePath(value); } } }

        public void AddRing(IRasterRing item) => InsertRing(GetRingCount(), item);

        /// <summary>
        /// The raster keeps its own copy of the ring's name, flags and vertices.
        /// </summary>
        public unsafe void InsertRing(int index, IRasterRing item)
        {
            var ring = GeoCAD.RasterRing.New(item.Name, item.Visible, (int)item.Type, item.Vertices);
            try { Native->InsertRing(index, ring); }
            catch { GeoCAD.RasterRing.Delete(ring); throw; }
            GC.KeepAlive(this);
        }

        public unsafe void RemoveRingAt(int index) => Native->RemoveRingAt(index);

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RemoveRing(IRasterRing item)
        {
            // Only a RasterRing wrapper carries a native pointer to search for; any other
            // IRasterRing gives -1, so nothing is removed and false is returned.
            int index = item is RasterRing ring ? Native->IndexOfRing(ring.nativeWrapper) : -1;
            if (index >= 0)
                Native->RemoveRingAt(index);
            return index >= 0;
        }

        public unsafe IRasterRing GetRing(int index)
        {
            // The unsigned compare catches negative indexes too: -1 becomes 4294967295, which is
            // never below the count.
            if ((uint)index >= (uint)GetRingCount())
                throw new ArgumentOutOfRangeException(nameof(index));
            return new RasterRing(Native->Rings.First[index]);
        }

        public unsafe Bitmap GetRasterBitmap() => Native->GetRasterBitmap();

        public unsafe Point VertexToPoint(IVertex2D vertex)
        {
            Native->MapToPixel(vertex.Y, vertex.X, out double col, out double row);
            // Floor rather than a cast, so a pixel coordinate of -0.2 maps to -1, not 0, while 3.7
            // maps to 3.
            return new Point((int)Math.Floor(col), (int)Math.Floor(row));
        }

        public unsafe IRaster Crop(ILinearRing polyVertexArray)
            => new Raster(Native->Crop(polyVertexArray.Cast<IVertex2D>().ToList()));

        public IEnumerator<IVertex3D> GetEnumeratorT() => new Internals.Enumerator<IVertex3D>(this);

        IEnumerator<IVertex3D> IEnumerable<IVertex3D>.GetEnumerator() => GetEnumeratorT();
    }
}
