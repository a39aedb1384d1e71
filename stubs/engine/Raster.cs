// Engine stand-in (stubs/engine): raster images (placement, corners, masks, the image through System.Drawing's
// decoders, world-file references), map sheets and the web map service record. Placement matrices map an image
// pixel position (col, row; (0, 0) is the top-left corner of the image) to the map: Y = A col + B row + C,
// X = D col + E row + F. A reference file is an ESRI world file (A, D, B, E, C, F; C/F at the centre of the
// top-left pixel).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using T = BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct RasterRingVector
	{
		[FieldOffset(0)] public RasterRing** First;
		[FieldOffset(8)] public RasterRing** Last;
		[FieldOffset(16)] public RasterRing** End;
	}

	/// <summary>A mask ring of a raster: the map area inside (InTransparent) or outside (OutTransparent) it is hidden.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public unsafe struct RasterRing
	{
		[FieldOffset(0)] public BravaZa.String Name;
		[FieldOffset(4)] public int Visible;
		[FieldOffset(8)] public int Type;
		[FieldOffset(12)] public int Count;
		[FieldOffset(16)] public T.Vertex2D* Vertices;
		[FieldOffset(24)] public Raster* Owner;

		public sbyte* GetName() { fixed (RasterRing* p = &this) return global::Module1.gsl(&p->Name); }
		public void SetName(sbyte* name) { fixed (RasterRing* p = &this) global::Module1.StringAssign(&p->Name, name); }
		public T.Vertex2D* GetVertices() => Vertices;

		internal static RasterRing* New(string name, bool visible, int type, IList<IVertex2D> vertices)
		{
			var ring = (RasterRing*)global::Module1.@new((uint)sizeof(RasterRing));
			global::Module1.StringAssign(&ring->Name, name);
			ring->Visible = visible ? 1 : 0;
			ring->Type = type;
			ring->Count = vertices.Count;
			ring->Vertices = (T.Vertex2D*)global::Module1.@new((uint)(vertices.Count * sizeof(T.Vertex2D)));
			for (int i = 0; i < vertices.Count; i++) ring->Vertices[i] = new T.Vertex2D { Y = vertices[i].Y, X = vertices[i].X };
			return ring;
		}

		internal static void Delete(RasterRing* ring)
		{
			global::Module1.DestroyString(&ring->Name);
			global::Module1.delete(ring->Vertices);
			global::Module1.delete(ring);
		}
	}

	/// <summary>A raster: a geometry record holding the image (by GCHandle), its placement, corners and masks.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 368)]
	public unsafe struct Raster
	{
		[FieldOffset(0)] public Geometry Base;
		/// <summary>Corners in map units: top-left, top-right, bottom-right, bottom-left, top-left again.</summary>
		[FieldOffset(72)] public fixed byte Corners[100];
		[FieldOffset(176)] public RasterRingVector Rings;
		[FieldOffset(200)] public Project* ProjectId;
		[FieldOffset(208)] public int Locked;
		[FieldOffset(212)] public int HasImageToMap;
		[FieldOffset(216)] public int OnlyFrame;
		[FieldOffset(220)] public int Visible;
		[FieldOffset(224)] public int Bold;
		[FieldOffset(228)] public int ImageWidth;
		[FieldOffset(232)] public int ImageHeight;
		[FieldOffset(236)] public int MaskChanges;
		[FieldOffset(240)] public sbyte* FilePath;
		[FieldOffset(248)] public sbyte* ImagePath;
		[FieldOffset(256)] public RasterAffineMatrix BaseImageToMap;
		[FieldOffset(304)] public RasterAffineMatrix AdditionalTransform;
		[FieldOffset(352)] public IntPtr Image;
		/// <summary>-1 unknown (no image read), 0 no, 1 the image file holds its own placement (GeoTIFF tags).</summary>
		[FieldOffset(360)] public int EmbeddedPlacement;

		internal Raster* Self { get { fixed (Raster* p = &this) return p; } }
		internal Bitmap Bitmap => Image == IntPtr.Zero ? null : (Bitmap)GCHandle.FromIntPtr(Image).Target;

		internal static readonly RasterAffineMatrix Identity = new RasterAffineMatrix { A = 1, E = 1 };

		/// <summary>A new visible raster of project, with no image and the identity placement.</summary>
		public static Raster* New(Project* project)
		{
			var r = (Raster*)global::Module1.@new((uint)sizeof(Raster));
			r->Base.Type = Types.ObjectType.Raster;
			r->Base.ObjectId = global::Module1.NewObjectId();
			r->ProjectId = project;
			r->Visible = 1;
			r->EmbeddedPlacement = -1;
			r->BaseImageToMap = r->AdditionalTransform = Identity;
			r->UpdateCorners();
			return r;
		}

		/// <summary>Frees the raster with its masks, image and paths.</summary>
		public static void Delete(Raster* r)
		{
			for (var ring = r->Rings.First; ring < r->Rings.Last; ring++) RasterRing.Delete(*ring);
			global::Module1.delete(r->Rings.First);
			r->SetImage(null);
			global::Module1.delete(r->FilePath);
			global::Module1.delete(r->ImagePath);
			global::Module1.delete(r);
		}

		/// <summary>A copy with its own image, placement, flags, paths and masks, not in any list.</summary>
		public Raster* Clone()
		{
			var copy = New(ProjectId);
			copy->Base = Base;
			CloneBase(&copy->Base);
			copy->Locked = Locked;
			copy->OnlyFrame = OnlyFrame;
			copy->Visible = Visible;
			copy->Bold = Bold;
			copy->EmbeddedPlacement = EmbeddedPlacement;
			copy->SetFilePath(Str(FilePath));
			copy->SetImagePath(Str(ImagePath));
			if (Bitmap != null) copy->SetImage(new Bitmap(Bitmap));
			copy->InitializeAffinePlacement(BaseImageToMap, AdditionalTransform);
			copy->HasImageToMap = HasImageToMap;
			for (var ring = Rings.First; ring < Rings.Last; ring++)
			{
				var vertices = Enumerable.Range(0, (*ring)->Count).Select(i => (IVertex2D)new Models.Vertex2D { Y = (*ring)->Vertices[i].Y, X = (*ring)->Vertices[i].X }).ToList();
				copy->InsertRing(copy->RingCount(), RasterRing.New(Str((*ring)->GetName()), (*ring)->Visible == 1, (*ring)->Type, vertices));
			}
			copy->MaskChanges = MaskChanges;
			return copy;
		}

		/// <summary>The base of a copy: a new object id, not selected, no command or file references, free-standing.</summary>
		internal static void CloneBase(Geometry* g)
		{
			g->ObjectId = global::Module1.NewObjectId();
			g->DGNHandle = 0;
			g->Command = null;
			g->FileReferences = default;
			g->Flags |= 1;
		}

		public sbyte* GetFilePath() => FilePath;
		public sbyte* GetImagePath() => ImagePath;
		public void SetFilePath(string path) => SetPath(ref FilePath, path);
		public void SetImagePath(string path) => SetPath(ref ImagePath, path);

		static void SetPath(ref sbyte* field, string path)
		{
			global::Module1.delete(field);
			field = null;
			if (path == null) return;
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(path + "\0");
			field = (sbyte*)global::Module1.@new((uint)bytes.Length);
			Marshal.Copy(bytes, 0, (IntPtr)field, bytes.Length);
		}

		internal static string Str(sbyte* s) => s == null ? null : Marshal.PtrToStringAnsi((IntPtr)s);

		internal void SetImage(Bitmap bitmap)
		{
			if (Image != IntPtr.Zero)
			{
				var handle = GCHandle.FromIntPtr(Image);
				((Bitmap)handle.Target).Dispose();
				handle.Free();
			}
			Image = bitmap == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(bitmap));
			ImageWidth = bitmap?.Width ?? 0;
			ImageHeight = bitmap?.Height ?? 0;
			UpdateCorners();
		}

		#region placement
		public bool HasMaskChanges() => MaskChanges != 0;
		/// <summary>The placement differs from the reference (the base) while an additional transform is set.</summary>
		public bool HasReferenceChanges() => !Same(AdditionalTransform, Identity);

		static bool Same(RasterAffineMatrix a, RasterAffineMatrix b) => a.A == b.A && a.B == b.B && a.C == b.C && a.D == b.D && a.E == b.E && a.F == b.F;

		/// <summary>second after first.</summary>
		internal static RasterAffineMatrix Compose(RasterAffineMatrix second, RasterAffineMatrix first) => new RasterAffineMatrix
		{
			A = second.A * first.A + second.B * first.D, B = second.A * first.B + second.B * first.E, C = second.A * first.C + second.B * first.F + second.C,
			D = second.D * first.A + second.E * first.D, E = second.D * first.B + second.E * first.E, F = second.D * first.C + second.E * first.F + second.F
		};

		internal static bool Invert(RasterAffineMatrix m, out RasterAffineMatrix inverse)
		{
			double det = m.A * m.E - m.B * m.D;
			inverse = default;
			if (det == 0) return false;
			inverse = new RasterAffineMatrix { A = m.E / det, B = -m.B / det, D = -m.D / det, E = m.A / det };
			inverse.C = -(inverse.A * m.C + inverse.B * m.F);
			inverse.F = -(inverse.D * m.C + inverse.E * m.F);
			return true;
		}

		public RasterAffineMatrix ImageToMap() => Compose(AdditionalTransform, BaseImageToMap);

		/// <summary>The placement becomes value; the base stays and the difference goes to the additional transform.</summary>
		public void SetImageToMap(RasterAffineMatrix value)
		{
			if (Invert(BaseImageToMap, out var inverse)) AdditionalTransform = Compose(value, inverse);
			else
			{
				BaseImageToMap = value;
				AdditionalTransform = Identity;
			}
			HasImageToMap = 1;
			UpdateCorners();
		}

		public void InitializeAffinePlacement(RasterAffineMatrix baseMatrix, RasterAffineMatrix additional)
		{
			BaseImageToMap = baseMatrix;
			AdditionalTransform = additional;
			HasImageToMap = 1;
			UpdateCorners();
		}

		/// <summary>Applies a map-to-map transform after the current placement.</summary>
		public void ApplyMapTransform(RasterAffineMatrix value)
		{
			AdditionalTransform = Compose(value, AdditionalTransform);
			UpdateCorners();
		}

		public T.Vertex2D PixelToMap(double col, double row)
		{
			var m = ImageToMap();
			return new T.Vertex2D { Y = m.A * col + m.B * row + m.C, X = m.D * col + m.E * row + m.F };
		}

		public bool MapToPixel(double y, double x, out double col, out double row)
		{
			col = row = 0;
			if (!Invert(ImageToMap(), out var inv)) return false;
			col = inv.A * y + inv.B * x + inv.C;
			row = inv.D * y + inv.E * x + inv.F;
			return true;
		}

		internal void UpdateCorners()
		{
			double w = ImageWidth, h = ImageHeight;
			double[] cols = { 0, w, w, 0, 0 }, rows = { 0, 0, h, h, 0 };
			for (int i = 0; i < 5; i++)
			{
				var v = PixelToMap(cols[i], rows[i]);
				*GetVertex(i) = new T.Vertex3D { Y = v.Y, X = v.X };
			}
		}

		public T.Vertex3D* GetVertex(int index)
		{
			if ((uint)index > 4) throw new ArgumentOutOfRangeException(nameof(index));
			return (T.Vertex3D*)((byte*)Self + 72) + index;
		}

		/// <summary>The placement through corners 0, 1 and 3 as they now stand (after an edit of the corners).</summary>
		public void FitCorners()
		{
			var p0 = GetVertex(0);
			SetVertex(0, p0);
		}

		/// <summary>Moves corner index; its two neighbours stay and the opposite corner follows (a parallelogram).</summary>
		public void SetVertex(int index, T.Vertex3D* v)
		{
			if (index == 4) index = 0;
			var p = new T.Vertex2D[4];
			for (int i = 0; i < 4; i++) p[i] = new T.Vertex2D { Y = GetVertex(i)->Y, X = GetVertex(i)->X };
			p[index] = new T.Vertex2D { Y = v->Y, X = v->X };
			int opposite = (index + 2) % 4, next = (index + 1) % 4, previous = (index + 3) % 4;
			p[opposite] = new T.Vertex2D { Y = p[next].Y + p[previous].Y - p[index].Y, X = p[next].X + p[previous].X - p[index].X };
			double w = Math.Max(ImageWidth, 1), h = Math.Max(ImageHeight, 1);
			SetImageToMap(new RasterAffineMatrix
			{
				A = (p[1].Y - p[0].Y) / w, B = (p[3].Y - p[0].Y) / h, C = p[0].Y,
				D = (p[1].X - p[0].X) / w, E = (p[3].X - p[0].X) / h, F = p[0].X
			});
		}

		/// <summary>Scales the placement about a map point, Y by sy and X by sx.</summary>
		public void Scale(T.Vertex2D* reference, double sy, double sx, bool update) =>
			ApplyMapTransform(new RasterAffineMatrix { A = sy, C = reference->Y * (1 - sy), E = sx, F = reference->X * (1 - sx) });

		/// <summary>The point lies within tolerance of the frame or of a visible mask ring.</summary>
		public bool IsPointOnVisibleBoundary(T.Vertex2D* p, double tolerance)
		{
			for (int i = 0; i < 4; i++)
				if (global::Module1.SegmentDistance(p->Y, p->X, GetVertex(i)->Y, GetVertex(i)->X, GetVertex(i + 1)->Y, GetVertex(i + 1)->X) <= tolerance) return true;
			for (var ring = Rings.First; ring < Rings.Last; ring++)
			{
				if ((*ring)->Visible != 1) continue;
				var v = (*ring)->Vertices;
				for (int i = 0, n = (*ring)->Count; i < n; i++)
					if (global::Module1.SegmentDistance(p->Y, p->X, v[i].Y, v[i].X, v[(i + 1) % n].Y, v[(i + 1) % n].X) <= tolerance) return true;
			}
			return false;
		}
		#endregion

		#region rings
		public int RingCount() => (int)(Rings.Last - Rings.First);

		public void InsertRing(int index, RasterRing* ring)
		{
			int n = RingCount();
			if ((uint)index > (uint)n) throw new ArgumentOutOfRangeException(nameof(index));
			if (Rings.Last == Rings.End)
			{
				int capacity = Math.Max(4, n * 2);
				var block = (RasterRing**)global::Module1.@new((uint)(capacity * sizeof(void*)));
				for (int i = 0; i < n; i++) block[i] = Rings.First[i];
				global::Module1.delete(Rings.First);
				Rings.First = block;
				Rings.Last = block + n;
				Rings.End = block + capacity;
			}
			for (int i = n; i > index; i--) Rings.First[i] = Rings.First[i - 1];
			Rings.First[index] = ring;
			Rings.Last++;
			ring->Owner = Self;
			MaskChanges = 1;
		}

		public void RemoveRingAt(int index)
		{
			int n = RingCount();
			if ((uint)index >= (uint)n) throw new ArgumentOutOfRangeException(nameof(index));
			RasterRing.Delete(Rings.First[index]);
			for (int i = index; i < n - 1; i++) Rings.First[i] = Rings.First[i + 1];
			Rings.Last--;
			MaskChanges = 1;
		}

		public int IndexOfRing(RasterRing* ring)
		{
			for (int i = 0, n = RingCount(); i < n; i++) if (Rings.First[i] == ring) return i;
			return -1;
		}

		/// <summary>
		/// Replaces the masks with the polygons of a WKB geometry: each exterior ring keeps its inside visible
		/// (OutTransparent), each hole hides its inside (InTransparent).
		/// </summary>
		public void RestoreProjectMasks(byte[] wkb)
		{
			var geometry = new NetTopologySuite.IO.WKBReader().Read(wkb);
			while (RingCount() > 0) RemoveRingAt(RingCount() - 1);
			for (int i = 0; i < geometry.NumGeometries; i++)
				if (geometry.GetGeometryN(i) is NetTopologySuite.Geometries.Polygon polygon)
				{
					AddRing(polygon.ExteriorRing, RasterRingType.OutTransparent);
					foreach (var hole in polygon.InteriorRings) AddRing(hole, RasterRingType.InTransparent);
				}
			MaskChanges = 0;
		}

		void AddRing(NetTopologySuite.Geometries.LineString ring, RasterRingType type)
		{
			var vertices = ring.Coordinates.Select(c => (IVertex2D)new Models.Vertex2D { Y = c.X, X = c.Y }).ToList();
			if (vertices.Count > 1 && vertices[0].Y == vertices[vertices.Count - 1].Y && vertices[0].X == vertices[vertices.Count - 1].X)
				vertices.RemoveAt(vertices.Count - 1);
			InsertRing(RingCount(), RasterRing.New("", true, (int)type, vertices));
		}
		#endregion

		#region image and files
		/// <summary>Reads the image (ImagePath, else FilePath) and, when there is one, its world file (FilePath
		/// when that is not the image, else the one beside the image); the placement comes from the world file, else
		/// the GeoTIFF's own tags, else the image is placed one map unit a pixel with its bottom-left corner at the origin.</summary>
		public void Open()
		{
			string path = Str(ImagePath) ?? Str(FilePath);
			SetImagePath(path);
			Bitmap bitmap;
			RasterAffineMatrix embedded = default;
			using (var source = new Bitmap(path))
			{
				bitmap = new Bitmap(source);
				EmbeddedPlacement = source.RawFormat.Equals(ImageFormat.Tiff) && ReadGeoTiff(path, out embedded) ? 1 : 0;
			}
			SetImage(bitmap);
			string reference = Str(FilePath);
			if (reference == null || reference == path || !File.Exists(reference)) reference = WorldFileOf(path);
			if (reference != null && File.Exists(reference) && ReadWorldFile(reference, out var m))
				InitializeAffinePlacement(m, Identity);
			else if (EmbeddedPlacement == 1)
				InitializeAffinePlacement(embedded, Identity);
			else
			{
				InitializeAffinePlacement(new RasterAffineMatrix { A = 1, E = -1, F = ImageHeight }, Identity);
				HasImageToMap = 0;
			}
		}

		/// <summary>The world file beside an image: the extension's first and last letters and "w" (".pgw" for ".png").</summary>
		internal static string WorldFileOf(string imagePath)
		{
			string ext = Path.GetExtension(imagePath ?? "");
			return ext.Length < 3 ? null : Path.ChangeExtension(imagePath, "." + ext[1] + ext[ext.Length - 1] + "w");
		}

		static bool ReadWorldFile(string path, out RasterAffineMatrix m)
		{
			m = default;
			var v = new double[6];
			var lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
			if (lines.Length < 6) return false;
			for (int i = 0; i < 6; i++)
				if (!double.TryParse(lines[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
			m = new RasterAffineMatrix { A = v[0], D = v[1], B = v[2], E = v[3] };
			m.C = v[4] - (m.A + m.B) / 2;
			m.F = v[5] - (m.D + m.E) / 2;
			return true;
		}

		/// <summary>The placement that a GeoTIFF's tags give: ModelTransformation (34264), else ModelPixelScale (33550)
		/// with the first ModelTiepoint (33922); libgdiplus does not list these tags. A raster type key (1025) of 2,
		/// PixelIsPoint, in the GeoKeyDirectory (34735) puts the tiepoint at a pixel's centre, so half a pixel comes off.</summary>
		static bool ReadGeoTiff(string path, out RasterAffineMatrix m)
		{
			m = default;
			using (var tiff = BitMiracle.LibTiff.Classic.Tiff.Open(path, "r"))
			{
				double[] Doubles(int tag) => tiff?.GetField((BitMiracle.LibTiff.Classic.TiffTag)tag)?[1].ToDoubleArray();
				double[] t = Doubles(34264), scale = Doubles(33550), tie = Doubles(33922);
				if (t != null && t.Length >= 8) m = new RasterAffineMatrix { A = t[0], B = t[1], C = t[3], D = t[4], E = t[5], F = t[7] };
				else if (scale != null && scale.Length >= 2 && tie != null && tie.Length >= 6)
					m = new RasterAffineMatrix { A = scale[0], C = tie[3] - tie[0] * scale[0], E = -scale[1], F = tie[4] + tie[1] * scale[1] };
				else return false;
				var keys = tiff.GetField((BitMiracle.LibTiff.Classic.TiffTag)34735)?[1].ToShortArray();
				for (int k = 4; keys != null && k + 3 < keys.Length; k += 4)
					if (keys[k] == 1025 && keys[k + 3] == 2) { m.C -= (m.A + m.B) / 2; m.F -= (m.D + m.E) / 2; }
				return true;
			}
		}

		static void WriteWorldFile(string path, RasterAffineMatrix m)
		{
			double[] v = { m.A, m.D, m.B, m.E, m.C + (m.A + m.B) / 2, m.F + (m.D + m.E) / 2 };
			File.WriteAllLines(path, v.Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
		}

		static ImageFormat FormatOf(string path)
		{
			switch (Path.GetExtension(path).ToLowerInvariant())
			{
				case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
				case ".bmp": return ImageFormat.Bmp;
				case ".gif": return ImageFormat.Gif;
				case ".tif": case ".tiff": return ImageFormat.Tiff;
				default: return ImageFormat.Png;
			}
		}

		/// <summary>
		/// Writes the placement to referencePath as a world file and the image to imagePath (each only when absent
		/// or allowed to be overwritten); the raster then refers to both. currentAsBase makes the current placement
		/// the base (no additional transform left).
		/// </summary>
		public void SaveReference(string referencePath, string imagePath, bool currentAsBase, bool overwriteReference, bool overwriteImage)
		{
			if (!File.Exists(referencePath) || overwriteReference) WriteWorldFile(referencePath, ImageToMap());
			string current = Str(ImagePath);
			if (imagePath != null && Bitmap != null && (current == null || Path.GetFullPath(imagePath) != Path.GetFullPath(current)) && (!File.Exists(imagePath) || overwriteImage))
				Bitmap.Save(imagePath, FormatOf(imagePath));
			if (currentAsBase) InitializeAffinePlacement(ImageToMap(), Identity);
			SetFilePath(referencePath);
			if (imagePath != null) SetImagePath(imagePath);
		}

		/// <summary>Saves the placement into the raster's reference file (the image's world file when FilePath is the image or unset).</summary>
		public void Save()
		{
			string image = Str(ImagePath), reference = Str(FilePath);
			SaveReference(reference == null || reference == image ? WorldFileOf(image) : reference, image, true, true, false);
		}

		public void SaveRSTX(sbyte* fileName) => throw new NotSupportedException("The RSTX raster format is not known to this engine stand-in.");
		public void SaveDRE(sbyte* fileName) => throw new NotSupportedException("The DRE raster format is not known to this engine stand-in.");

		/// <summary>A copy of the image where the visible masks have made pixels transparent: a pixel is hidden when
		/// its centre lies inside an InTransparent ring, or outside every OutTransparent one where there is any.</summary>
		public Bitmap GetRasterBitmap()
		{
			var source = Bitmap;
			if (source == null) return null;
			var result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			using (var g = Graphics.FromImage(result)) g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
			var data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			bool anyOut = false;
			bool[] inOut = new bool[data.Width * data.Height], inIn = new bool[inOut.Length];
			for (var ring = Rings.First; ring < Rings.Last; ring++)
			{
				if ((*ring)->Visible != 1 || (*ring)->Count < 3) continue;
				var p = PixelPoints(*ring);
				bool outside = (*ring)->Type == (int)RasterRingType.OutTransparent;
				anyOut |= outside;
				for (int row = 0; row < data.Height; row++)
				{
					double y = row + 0.5;
					var crossings = new List<double>();
					for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
						if ((p[i].Y > y) != (p[j].Y > y)) crossings.Add(p[j].X + (y - p[j].Y) * (p[i].X - p[j].X) / (p[i].Y - p[j].Y));
					crossings.Sort();
					for (int col = 0, left = 0; col < data.Width; col++)
					{
						while (left < crossings.Count && crossings[left] < col + 0.5) left++;
						if (left % 2 == 1) (outside ? inOut : inIn)[row * data.Width + col] = true;
					}
				}
			}
			for (int i = 0; i < inOut.Length; i++)
				if (inIn[i] || anyOut && !inOut[i]) ((byte*)data.Scan0 + i / data.Width * data.Stride)[i % data.Width * 4 + 3] = 0;
			result.UnlockBits(data);
			return result;
		}

		(double X, double Y)[] PixelPoints(RasterRing* ring)
		{
			var points = new (double X, double Y)[ring->Count];
			for (int i = 0; i < points.Length; i++)
			{
				MapToPixel(ring->Vertices[i].Y, ring->Vertices[i].X, out double col, out double row);
				points[i] = (col, row);
			}
			return points;
		}

		/// <summary>A new raster of the image part inside the ring (pixels outside it transparent), placed where that part lies.</summary>
		public Raster* Crop(IList<IVertex2D> ring)
		{
			var source = Bitmap;
			Invert(ImageToMap(), out var inv);
			var points = ring.Select(v => new PointF((float)(inv.A * v.Y + inv.B * v.X + inv.C), (float)(inv.D * v.Y + inv.E * v.X + inv.F))).ToArray();
			int x0 = Math.Max(0, (int)Math.Floor(points.Min(p => p.X))), y0 = Math.Max(0, (int)Math.Floor(points.Min(p => p.Y)));
			int x1 = Math.Min(ImageWidth, (int)Math.Ceiling(points.Max(p => p.X))), y1 = Math.Min(ImageHeight, (int)Math.Ceiling(points.Max(p => p.Y)));
			var result = New(ProjectId);
			if (source == null || x1 <= x0 || y1 <= y0) return result;
			var bitmap = new Bitmap(x1 - x0, y1 - y0, PixelFormat.Format32bppArgb);
			using (var g = Graphics.FromImage(bitmap))
			using (var path = new GraphicsPath())
			{
				path.AddPolygon(points.Select(p => new PointF(p.X - x0, p.Y - y0)).ToArray());
				g.SetClip(path);
				g.DrawImage(source, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(x0, y0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
			}
			result->SetImage(bitmap);
			result->InitializeAffinePlacement(Compose(ImageToMap(), new RasterAffineMatrix { A = 1, C = x0, E = 1, F = y0 }), Identity);
			result->HasImageToMap = HasImageToMap;
			return result;
		}
		#endregion
	}

	/// <summary>A map sheet (pafta): its corners, geographic position, scale, captions, margin texts and datum.</summary>
	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct MapSheet
	{
		[FieldOffset(0)] public Geometry Base;
		/// <summary>Corners: the four sheet corners and the first one again.</summary>
		[FieldOffset(72)] public fixed byte Corners[100];
		[FieldOffset(176)] public double B;
		[FieldOffset(184)] public double L;
		[FieldOffset(192)] public int St;
		[FieldOffset(196)] public int ShowKarelaj;
		[FieldOffset(200)] public int Scale;
		[FieldOffset(204)] public BravaZa.String Name;
		[FieldOffset(208)] public BravaZa.String Caption1;
		[FieldOffset(212)] public BravaZa.String Caption2;
		[FieldOffset(216)] public BravaZa.String Ust;
		[FieldOffset(220)] public BravaZa.String Alt;
		[FieldOffset(224)] public BravaZa.String Sol;
		[FieldOffset(228)] public BravaZa.String Sag;
		[FieldOffset(232)] public CrsResolution* Crs;
		[FieldOffset(240)] public Datum Datum;

		internal MapSheet* Self { get { fixed (MapSheet* p = &this) return p; } }

		public T.Vertex3D* GetVertex(int index)
		{
			if ((uint)index > 4) throw new ArgumentOutOfRangeException(nameof(index));
			return (T.Vertex3D*)((byte*)Self + 72) + index;
		}

		/// <summary>Sets a corner; the first corner and its closing copy stay equal.</summary>
		public void SetVertex(int index, T.Vertex3D* v)
		{
			*GetVertex(index) = *v;
			if (index == 0) *GetVertex(4) = *v;
			else if (index == 4) *GetVertex(0) = *v;
		}

		public sbyte* GetName() => global::Module1.gsl(&Self->Name);
		public sbyte* GetCaption1() => global::Module1.gsl(&Self->Caption1);
		public sbyte* GetCaption2() => global::Module1.gsl(&Self->Caption2);
		public sbyte* GetUst() => global::Module1.gsl(&Self->Ust);
		public sbyte* GetAlt() => global::Module1.gsl(&Self->Alt);
		public sbyte* GetSol() => global::Module1.gsl(&Self->Sol);
		public sbyte* GetSag() => global::Module1.gsl(&Self->Sag);

		/// <summary>Frees what the sheet owns (strings, reference system); the record itself stays.</summary>
		public void Destroy()
		{
			BravaZa.String* s = &Self->Name;
			for (int i = 0; i < 7; i++) global::Module1.DestroyString(s + i);
			CrsResolution.Delete(Crs);
			Crs = null;
		}

		/// <summary>A copy in the same layer (not in its list), with its own strings; free-standing.</summary>
		public MapSheet* Clone()
		{
			var copy = (MapSheet*)global::Module1.@new((uint)sizeof(MapSheet));
			*copy = this;
			Raster.CloneBase(&copy->Base);
			copy->Crs = Crs != null ? CrsResolution.Copy(Crs) : null;
			BravaZa.String* from = &Self->Name, to = &copy->Name;
			for (int i = 0; i < 7; i++)
			{
				to[i] = default;
				global::Module1.StringCopy(to + i, from + i);
			}
			return copy;
		}
	}

	/// <summary>A web map service: bounds (bottom, left, top, right), user name and password, visibility.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct WMService
	{
		[FieldOffset(0)] public T.Extent Bounds;
		[FieldOffset(36)] public BravaZa.String Username;
		[FieldOffset(40)] public BravaZa.String Password;
		[FieldOffset(44)] public int Visible;
	}

	public static unsafe partial class NativeMethods
	{
		/// <summary>An image whose pixel count exceeds the threshold is drawn from a pyramid cache; unreadable files need none.</summary>
		internal static bool NeedsPyramidCache(sbyte* path, ulong thresholdPixels)
		{
			try
			{
				using (var stream = File.OpenRead(Marshal.PtrToStringAnsi((IntPtr)path)))
				using (var image = Image.FromStream(stream, false, false))
					return (ulong)image.Width * (ulong)image.Height > thresholdPixels;
			}
			catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException)
			{
				return false;
			}
		}
	}
}
