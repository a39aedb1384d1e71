using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
    /// <summary>
    /// Represents a CAD layer containing geometric objects in a hierarchical structure.
    /// </summary>
    public unsafe class Layer : ILayer
    {
        internal Dictionary<string, object> valueContainer;

        /// <summary>
        /// Each typed collection is built on first use and cached here, so later reads return the
        /// same instance. Every collection wraps a 16-byte header stored inside the native layer at
        /// a fixed offset.
        /// </summary>
        internal INativeList<IPoint3D> _Points;
        internal INativeList<ISymbol3D> _Symbols;
        internal INativeList<ILine3D> _Lines;
        internal INativeList<IPolyline3D> _Polylines;
        internal INativeList<IPolygon3D> _Polygons;
        internal INativeList<IText3D> _Texts;
        internal INativeList<ICurve3D> _Curves;
        internal INativeList<IArc3D> _Arcs;
        internal INativeList<ICircle3D> _Circles;
        internal INativeList<ITriangle3D> _Triangles;
        internal INativeList<IMapSheet> _MapSheets;
        internal INativeList<ISpiral> _Spirals;
        internal INativeList<ISmartObject> _SmartObjects;
        internal INativeList<IBlockGeometry> _BlockGeometries;
        internal INativeList<IGeometryCollection> _GeometryCollections;

        /// <summary>
        /// This is only the native layer's address. Every member dereferences it, so it must stay
        /// valid for as long as this wrapper is in use.
        /// </summary>
        internal BravaZa.GeoCAD.Layer* nativeWrapper;

        /// <summary>
        /// Backs Alias. It lives only in managed memory and is never written to the native layer,
        /// so a new wrapper for the same handle starts with no alias.
        /// </summary>
        private string idt;


        /// <summary>
        /// The pointer is stored without a null check. The Parent getter calls this constructor on
        /// each read, so two wrappers for one layer are different objects; compare them with
        /// Equals, which goes by Handle.
        /// </summary>
        internal Layer(BravaZa.GeoCAD.Layer* wrapper)
        {
            nativeWrapper = wrapper;
        }

        /// <summary>
        /// Provides access to geometry collections of a specific object type within this layer.
        /// </summary>
        /// <param name="index">The type of geometry objects to access (Points, Lines, Polygons, etc.)</param>
        /// <returns>A typed collection of geometry objects of the specified type</returns>
        public INativeList<IGeometry> this[BravaZa.GeoCAD.Types.ObjectType index] => new Geometries<IGeometry>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0xCC + (int)index * 16), (IObjectFactory<IGeometry>)ObjectFactory.Default);

        /// <summary>
        /// Gets or sets the unique identifier for this layer.
        /// </summary>
        public uint Id { get => (uint)nativeWrapper->Id; set => nativeWrapper->Id = (int)value; }

        /// <summary>
        /// Sets the parent layer of this layer in the layer hierarchy.
        /// </summary>
        /// <param name="layer">The parent layer to assign. If null, the layer will have no parent.</param>
        public void SetParent(ILayer layer) {
            // Both branches go through geoLayer_SetParent, as the Parent property setter does, so
            // the engine keeps the child counts.
            if (layer != null) 
            {
                // If it's already a Layer (models layer), cast directly; otherwise wrap via handle
                if (layer is Models.Layer modelsLayer)
                    HostApplication.geoLayer_SetParent(nativeWrapper, modelsLayer.nativeWrapper);
                else
                    HostApplication.geoLayer_SetParent(nativeWrapper, (BravaZa.GeoCAD.Layer*)layer.Handle.ToPointer());
            }
            else {
                // A null argument detaches the layer, and IsChild then reports false.
                HostApplication.geoLayer_SetParent(nativeWrapper, null);
            }
        }

        /// <summary>
        /// Container to store values from methods whose parameters are objects (not primitive).
        /// </summary>
        public Dictionary<string, object> ValueContainer {
            get
            {
                // The dictionary is created on first access, so the property never returns null.
                if (valueContainer == null)
                {
                    valueContainer = new Dictionary<string, object>();
                }
                return valueContainer;
            }
        }

        /// <summary>
        /// Collection of all point geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Point3D objects in this layer.
        /// </value>
        public INativeList<IPoint3D> Points => _Points ?? (_Points =
            new Models.Geometries<IPoint3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0xCC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all symbol geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Symbol3D objects in this layer.
        /// </value>
        public INativeList<ISymbol3D> Symbols => _Symbols ?? (_Symbols =
            new Models.Geometries<ISymbol3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0xDC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all line geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Line3D objects in this layer.
        /// </value>
        public INativeList<ILine3D> Lines => _Lines ?? (_Lines =
            new Models.Geometries<ILine3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0xEC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all polyline geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Polyline3D objects in this layer.
        /// </value>
        public INativeList<IPolyline3D> Polylines => _Polylines ?? (_Polylines =
            new Models.Geometries<IPolyline3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0xFC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all polygon geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Polygon3D objects in this layer.
        /// </value>
        public INativeList<IPolygon3D> Polygons => _Polygons ?? (_Polygons =
            new Models.Geometries<IPolygon3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x10C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all text geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Text3D objects in this layer.
        /// </value>
        public INativeList<IText3D> Texts => _Texts ?? (_Texts =
            new Models.Geometries<IText3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x12C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all curve geometries in this layer.
        /// </summary>
        /// <value>
        /// A lazily-initialized collection that provides access to all Curve3D objects in this layer.
        /// </value>
        public INativeList<ICurve3D> Curves => _Curves ?? (_Curves =
            new Models.Geometries<ICurve3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x11C),
                ObjectFactory.Default));

        /// <summary>
        /// Gets a value indicating whether this layer contains any geometric objects.
        /// </summary>
        public bool Empty { get { var ret = HostApplication.geoLayer_IsEmpty(nativeWrapper); GC.KeepAlive(this); return ret; } }

        /// <summary>
        /// Collection of all arc geometries in this layer.
        /// </summary>
        public INativeList<IArc3D> Arcs => _Arcs ?? (_Arcs =
            new Models.Geometries<IArc3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x13C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all circle geometries in this layer.
        /// </summary>
        public INativeList<ICircle3D> Circles => _Circles ?? (_Circles =
            new Models.Geometries<ICircle3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x14C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all triangular area geometries in this layer.
        /// </summary>
        public INativeList<ITriangle3D> Triangles => _Triangles ?? (_Triangles =
            new Models.Geometries<ITriangle3D>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x16C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all map sheet geometries in this layer.
        /// </summary>
        public INativeList<IMapSheet> MapSheets => _MapSheets ?? (_MapSheets =
            new Models.Geometries<IMapSheet>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x17C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all spiral geometries in this layer.
        /// </summary>
        public INativeList<ISpiral> Spirals => _Spirals ?? (_Spirals =
            new Models.Geometries<ISpiral>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x18C),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all smart object geometries in this layer.
        /// </summary>
        public INativeList<ISmartObject> SmartObjects => _SmartObjects ?? (_SmartObjects =
            new Models.Geometries<ISmartObject>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x1BC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all block geometries in this layer.
        /// </summary>
        public INativeList<IBlockGeometry> BlockGeometries => _BlockGeometries ?? (_BlockGeometries =
            new Models.Geometries<IBlockGeometry>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x1CC),
                ObjectFactory.Default));

        /// <summary>
        /// Collection of all geometry collection objects in this layer.
        /// </summary>
        public INativeList<IGeometryCollection> GeometryCollections => _GeometryCollections ?? (_GeometryCollections =
            new Models.Geometries<IGeometryCollection>((BravaZa.GeoCAD.Geometries*)((IntPtr)nativeWrapper + 0x19C),
                ObjectFactory.Default));

        /// <summary>
        /// Gets the native handle (pointer) for this layer.
        /// </summary>
        public IntPtr Handle => (IntPtr)nativeWrapper;

        /// <summary>
        /// Gets the native handle of the parent layer.
        /// </summary>
        public IntPtr ParentHandle => (IntPtr)nativeWrapper->Parent;

        /// <summary>
        /// Gets the object type of this layer.
        /// </summary>
        public BravaZa.GeoCAD.Types.ObjectType Type => BravaZa.GeoCAD.Types.ObjectType.Layer;

        /// <summary>
        /// Gets or sets the brush style used for filling area geometries in this layer.
        /// </summary>
        public BrushStyle BrushStyle { get => nativeWrapper->Show.FillStyle; set => nativeWrapper->Show.FillStyle = (BrushStyle)value; }

        /// <summary>
        /// Creates a new Point3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the point to this layer's collection.</param>
        /// <returns>The newly created Point3D object.</returns>
        public IPoint3D CreatePoint(bool add) { var ret = ObjectFactory.Default.Point3D((Object*)HostApplication.geoPoint3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Symbol3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the symbol to this layer's collection.</param>
        /// <returns>The newly created Symbol3D object.</returns>
        public ISymbol3D CreateSymbol(bool add) { var ret = ObjectFactory.Default.Symbol3D((Object*)HostApplication.geoSymbol3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Line3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the line to this layer's collection.</param>
        /// <returns>The newly created Line3D object.</returns>
        public ILine3D CreateLine(bool add) { var ret = ObjectFactory.Default.Line3D((Object*)HostApplication.geoLine3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Polyline3D geometry in this layer with the specified initial vertex count.
        /// </summary>
        /// <param name="count">The initial number of vertices for the polyline.</param>
        /// <param name="add">If true, automatically adds the polyline to this layer's collection.</param>
        /// <returns>The newly created Polyline3D object.</returns>
        public IPolyline3D CreatePolyline(int count, bool add) { var ret = ObjectFactory.Default.Polyline3D((Object*)HostApplication.geoPolyline3D_CreateInLayer(this.nativeWrapper, (uint)count, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Polyline3D geometry in this layer with zero initial vertices.
        /// </summary>
        /// <param name="add">If true, automatically adds the polyline to this layer's collection.</param>
        /// <returns>The newly created Polyline3D object.</returns>
        public IPolyline3D CreatePolyline(bool add) => CreatePolyline(0, add);

        /// <summary>
        /// Creates a new Polygon3D with the specified vertex count.
        /// </summary>
        /// <param name="count">Number of vertices of the polygon.</param>
        /// <param name="add">If true, automatically adds the polygon to this layer's collection.</param>
        /// <returns>The newly created Polygon3D object.</returns>
        public IPolygon3D CreatePolygon(int count, bool add) { var ret = ObjectFactory.Default.Polygon3D((Object*)HostApplication.geoPolygon3D_CreateVertexInLayer(this.nativeWrapper, (uint)count, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Polygon3D from a collection of linear rings.
        /// </summary>
        /// <param name="rings">The list of linear rings defining the polygon.</param>
        /// <param name="add">Whether to add the polygon to the layer</param>
        public IPolygon3D CreatePolygon(List<ILinearRing> rings, bool add)
        {
            // This method assumes rings holds at least one ring, because rings[0] is read before
            // any native call. An empty list throws before anything is created.
            var layer = this.nativeWrapper;

            // The first ring's vertex count is only the starting size. Each ring is resized to its
            // own count in the loop, so rings of different lengths come out right.
            var vc = (uint)rings[0].Count;
            var rn = (uint)rings.Count;

            // The native polygon is created with rn ring slots. The loop below fills one slot per
            // managed ring, and the indexes line up only because rn equals rings.Count.
            var nativeRings = HostApplication.geoPolygon3D_Create(layer, rn, vc, (byte)(add ? 1 : 0));
            // The ring array sits 72 bytes past the start of the returned native polygon. That
            // offset has to match the native layout.
            var ringArray = (BravaZa.GeoCAD.Types.LinearRingArray*)((IntPtr)nativeRings + 72);

            for (int i = 0; i < rings.Count; i++)
            {
                var ring = rings[i];
                var nativeRing = HostApplication.geoLinearRingArray_Item(ringArray, i);
                // The ring is resized before any vertex is assigned, so geoPolyVertexArray_Item
                // for indexes 0 to ring.Count - 1 stays inside the array.
                HostApplication.geoPolyVertexArray_SetCount((BravaZa.GeoCAD.Types.PolyVertexArray*)nativeRing, (uint)ring.Count);

                // The ring state is copied together with the vertices, so each native ring keeps
                // the state of its managed source.
                nativeRing->State = (int)ring.State;
                for (int k = 0; k < ring.Count; k++)
                {
                    // VertexHandle has to point at a native PolyVertex. geoPolyVertex_Assign
                    // copies from it into the slot that belongs to the polygon.
                    IntPtr v = ring[k].VertexHandle;
                    var vptr = v.ToPointer();
                    HostApplication.geoPolyVertex_Assign(HostApplication.geoPolyVertexArray_Item((BravaZa.GeoCAD.Types.PolyVertexArray*)nativeRing, k), (BravaZa.GeoCAD.Types.PolyVertex*)vptr);
                }
            }
            NativeMethods.Geometry_Polygon_Update(nativeRings);

            // This keeps the wrapper, and the layer it refers to, reachable until all the native
            // calls above have returned.
            GC.KeepAlive(this);
            // The returned wrapper points at the same native object as nativeRings.
            return ObjectFactory.Default.Polygon3D((Object*)nativeRings);
        }

        /// <summary>
        /// Creates a new Polygon3D with zero initial vertices.
        /// </summary>
        /// <param name="add">Whether to add the polygon to the layer</param>
        public IPolygon3D CreatePolygon(bool add) => CreatePolygon(0, add);

        /// <summary>
        /// Creates a new Polygon3D with the specified ring configuration.
        /// </summary>
        /// <param name="ringCount">Number of rings in the polygon.</param>
        /// <param name="add">If true, automatically adds the polygon to this layer's collection.</param>
        /// <returns>The newly created Polygon3D object.</returns>
        public IPolygon3D CreatePolygonEx(int ringCount, bool add) { var ret = ObjectFactory.Default.Polygon3D((Object*)HostApplication.geoPolygon3D_Create(this.nativeWrapper, (uint)ringCount, 0, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Curve3D geometry in this layer.
        /// </summary>
        /// <param name="vertexCount">The number of vertices for the curve.</param>
        /// <param name="add">If true, automatically adds the curve to this layer's collection.</param>
        /// <returns>The newly created Curve3D object.</returns>
        public ICurve3D CreateCurve(int vertexCount, bool add) { var ret = ObjectFactory.Default.Curve3D((Object*)HostApplication.geoCurve3D_CreateInLayer(this.nativeWrapper, (uint)vertexCount, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Curve3D geometry in this layer with zero vertices.
        /// </summary>
        /// <param name="add">If true, automatically adds the curve to this layer's collection.</param>
        /// <returns>The newly created Curve3D object.</returns>
        public ICurve3D CreateCurve(bool add) { var ret = ObjectFactory.Default.Curve3D((Object*)HostApplication.geoCurve3D_CreateInLayer(this.nativeWrapper, 0, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Text3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the text to this layer's collection.</param>
        /// <returns>The newly created Text3D object.</returns>
        public IText3D CreateText(bool add) { var ret = ObjectFactory.Default.Text3D((Object*)HostApplication.geoText3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Arc3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the arc to this layer's collection.</param>
        /// <returns>The newly created Arc3D object.</returns>
        public IArc3D CreateArc(bool add) { var ret = ObjectFactory.Default.Arc3D((Object*)HostApplication.geoArc3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Circle3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the circle to this layer's collection.</param>
        /// <returns>The newly created Circle3D object.</returns>
        public ICircle3D CreateCircle(bool add) { var ret = ObjectFactory.Default.Circle3D((Object*)HostApplication.geoCircle3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Triangle3D geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the triangle to this layer's collection.</param>
        /// <returns>The newly created Triangle3D object.</returns>
        public ITriangle3D CreateTriangle(bool add) { var ret = ObjectFactory.Default.Triangle3D((Object*)HostApplication.geoTriangle3D_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new MapSheet geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the MapSheet to this layer's collection.</param>
        /// <returns>The newly created MapSheet object.</returns>
        public IMapSheet CreateMapsheet(bool add) { var ret = ObjectFactory.Default.MapSheet((Object*)HostApplication.geoMapString_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new Spiral geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the Spiral to this layer's collection.</param>
        /// <returns>The newly created Spiral object.</returns>
        public ISpiral CreateSpiral(bool add) { var ret = ObjectFactory.Default.Spiral((Object*)HostApplication.geoSpiral_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new SmartObject geometry in this layer.
        /// </summary>
        /// <param name="type">The type of smart object to create.</param>
        /// <param name="add">If true, automatically adds the smart object to this layer's collection.</param>
        /// <returns>The newly created SmartObject object.</returns>
        public ISmartObject CreateSmartObject(BravaZa.GeoCAD.Types.SmartObject type, bool add) { var ret = ObjectFactory.Default.SmartObject((Object*)HostApplication.geoSmartObject_CreateInLayer(this.nativeWrapper, (BravaZa.GeoCAD.SmartObject.SmartType)type, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new GeometryCollection geometry in this layer.
        /// </summary>
        /// <param name="add">If true, automatically adds the GeometryCollection to this layer's collection.</param>
        /// <returns>The newly created GeometryCollection object.</returns>
        public IGeometryCollection CreateCollection(bool add) { var ret = ObjectFactory.Default.GeometryCollection((Object*)HostApplication.geoGeometryCollection_CreateInLayer(this.nativeWrapper, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Creates a new BlockGeometry geometry in this layer.
        /// </summary>
        /// <param name="definition">The block geometry definition from the BlockGeometryDefinitions collection.</param>
        /// <param name="scale">The scaling factor to apply to the block geometry.</param>
        /// <param name="add">If true, automatically adds the BlockGeometry to this layer's collection.</param>
        /// <returns>The newly created BlockGeometry object.</returns>
        public IBlockGeometry CreateBlock(IBlockGeometryDefinition definition, double scale, bool add) { var ret = ObjectFactory.Default.BlockGeometry((Object*)HostApplication.geoBlockGeometry_CreateInLayer(this.nativeWrapper, (BravaZa.String*)((IntPtr)definition.Handle + 0x14), 0, scale, (byte)(add ? 1 : 0))); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Removes a geometric object from this layer.
        /// </summary>
        /// <param name="geometry">The geometry object to remove from the layer.</param>
        public void Remove(IGeometry geometry) { HostApplication.geoLayer_Remove(this.nativeWrapper, (BravaZa.GeoCAD.Geometry*)geometry.Handle); GC.KeepAlive(this); }

        /// <summary>
        /// Gets the CAD project that contains this layer.
        /// </summary>
        public IProject Project => HostApplication.GetProject(nativeWrapper->ParentProject);

        /// <summary>
        /// Gets the name of this layer.
        /// </summary>
        public string Name { get { var ret = Marshal.PtrToStringAnsi((IntPtr)HostApplication.GeometryGetName((BravaZa.String*)&nativeWrapper->Name)); GC.KeepAlive(this); return ret; } set { Module1.StringAssign(&nativeWrapper->Name, value); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets an alternative name or identifier for this layer.
        /// </summary>
        public virtual string Alias { get

            {
                // The getter returns null until Alias is assigned.
                return idt;
            } set => idt = value; }

        /// <summary>
        /// Gets or sets the parent layer of this layer in the layer hierarchy.
        /// </summary>
        /// <value>
        /// - The parent ILayer if this layer is a child layer
        /// - null if this is a top-level layer (no parent)
        /// </value>
        public ILayer Parent { get => nativeWrapper->Parent != null ? new Layer(nativeWrapper->Parent) : null; set => HostApplication.geoLayer_SetParent(nativeWrapper, (BravaZa.GeoCAD.Layer*)(value != null ? (IntPtr)value.Handle : IntPtr.Zero)); }

        /// <summary>
        /// Gets or sets the line stroke width for line and area hatch geometries.
        /// </summary>
        public float StrokeWidth { get => nativeWrapper->Show.LineWidth; set => nativeWrapper->Show.LineWidth = (float)value; }

        /// <summary>
        /// Gets or sets the ID of a palette color for displaying geometries.
        /// </summary>
        public byte Color { get { var ret = HostApplication.geoShowConfig_GetColor(&nativeWrapper->Show); GC.KeepAlive(this); return ret; } set { HostApplication.geoShowConfig_SetColor(&nativeWrapper->Show, (byte)value); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets a value indicating whether this is a child layer in a hierarchical layer structure.
        /// </summary>
        /// <value>
        /// - true: This layer has a parent layer and is part of a layer hierarchy
        /// - false: This is a top-level layer with no parent
        /// </value>
        public bool IsChild => nativeWrapper->Parent != null;

        /// <summary>
        /// Gets the number of child layers in this layer.
        /// </summary>
        public virtual int ChildLayerCount { get { var ret = (int)HostApplication.geoLayer_GetChildLayersCount(nativeWrapper); GC.KeepAlive(this); return ret; } }

        /// <summary>
        /// Gets or sets whether point numbers should be displayed for point geometries.
        /// </summary>
        public bool ShowPointNo { get { var ret = HostApplication.geoLayer_GetShowPointNumber(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetShowPointNumber(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether Z coordinate values should be displayed for point geometries.
        /// </summary>
        public bool ShowPointZ { get { var ret = HostApplication.geoLayer_GetShowPointHeight(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetShowPointHeight(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether point codes should be displayed for point geometries.
        /// </summary>
        public bool ShowPointKod { get { var ret = HostApplication.geoLayer_GetShowPointCode(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetShowPointCode(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether polygon labels should be displayed in this layer.
        /// </summary>
        public bool ShowPolygonText { get { var ret = HostApplication.geoLayer_GetShowLabel(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetShowLabel(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether balastro geometries should be displayed in this layer.
        /// </summary>
        public bool ShowBalastro { get { var ret = HostApplication.geoLayer_GetShowBalastroGeometry(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetShowBalastroGeometry(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether this layer is locked against editing.
        /// </summary>
        public bool Lock { get { var ret = HostApplication.geoLayer_IsLocked(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetLocked(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether this layer is included when printing the map.
        /// </summary>
        public bool Printable { get { var ret = (nativeWrapper->Show.Flags.PrintEnabled == 1); GC.KeepAlive(this); return ret; } set => nativeWrapper->Show.Flags.PrintEnabled = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets whether this layer is visible in the map display.
        /// </summary>
        public bool Visible { get { var ret = HostApplication.geoLayer_IsVisible(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetVisible(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether all line width settings should be determined by parameters set at the layer level.
        /// </summary>
        public bool AllWidthByLayer { get { var ret = HostApplication.geoLayer_IsPenThinknessByLayer(nativeWrapper); GC.KeepAlive(this); return ret; } set { HostApplication.geoLayer_SetPenThinknessByLayer(nativeWrapper, (byte)(value ? 1 : 0)); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets or sets whether hatch drawing is enabled for closed areas in this layer.
        /// </summary>
        public bool IsShowAreaHatch { get { var ret = (nativeWrapper->Show.FillStyle == BrushStyle.Solid); GC.KeepAlive(this); return ret; } set => HostApplication.geoShowConfig_SetFillStyle(&nativeWrapper->Show, (byte)(value ? BrushStyle.Solid : BrushStyle.None)); }

        /// <summary>
        /// Gets or sets whether hatch backgrounds use the same color as geometry strokes or a separate color.
        /// </summary>
        public bool IsHatchColored { get => nativeWrapper->FillColored == 1; set => nativeWrapper->FillColored = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Finds the polygon area that contains the specified vertex.
        /// </summary>
        /// <param name="vertex">The vertex to test for containment in polygon areas.</param>
        /// <returns>The polygon containing the vertex, or null if no polygon contains the vertex.</returns>
        public virtual IPolygon3D PointInPolygon(IVertex2D vertex) { var p = HostApplication.geoLayer_FindPolygonByPoint(this.nativeWrapper, (BravaZa.GeoCAD.Types.Vertex2D*)vertex.VertexHandle); var ret = p != null ? ObjectFactory.Default.Polygon3D((Object*)p) : null; GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Determines whether two Layer objects are equal by comparing their native handles.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>True if both objects have the same native handle; otherwise, false.</returns>
        public virtual bool Equals(ILayer x, ILayer y)
        {
            // Layers count as equal when they share a native handle, whatever the wrapper
            // instance. Two null layers are equal, a null and a layer are not.
            return x == null ? y == null : (y != null && x.Handle == y.Handle);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current ILayer object.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            // Any failure inside the try makes the method return false. A null obj or an object
            // that is not an ILayer throws inside the block and ends up there.
            try
            {
                var myHandle = this.Handle;
                var otherHandle = ((ILayer)obj).Handle;
                return otherHandle == myHandle;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Determines whether this ILayer instance represents the same logical layer as another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if both objects reference the same underlying layer; otherwise, false.</returns>
        public bool Equals(ILayer other)
        {
            // A null argument is never equal. Otherwise only the native handles are compared.
            return other != null && this.Handle == other.Handle;
        }

        /// <summary>
        /// Returns the name of the current ILayer object.
        /// </summary>
        /// <returns>The name of the current ILayer object.</returns>
        public sealed override string ToString() => this.Name;

        /// <summary>
        /// The hash is built from the handle, so it agrees with Equals(ILayer, ILayer) for the same
        /// native layer.
        /// </summary>
        public virtual int GetHashCode(ILayer obj)
        {
            return obj.Handle.GetHashCode();
        }

        /// <summary>
        /// Equal handles give equal hashes, which is all that Equals needs.
        /// </summary>
        public override int GetHashCode() => ((IntPtr)nativeWrapper).GetHashCode();

        /// <summary>
        /// Gets or sets the active line type for displaying linear geometries in this layer.
        /// </summary>
        public ILineType ActiveLineType
        {
            // CurrentLinetype is stored as a short index and looked up in the owning project on
            // every read, so the result depends on that project's line type table.
            get=> this.Project.GetLineType((short)this.nativeWrapper->CurrentLinetype);
            set {
                // The line type reference is reset to 0 before the index is set, so the new index
                // is read against reference 0. Keep both writes together.
                this.nativeWrapper->LinetypeReference = 0;
                // The index is cut to short. Values outside -32768 to 32767 wrap instead of being
                // rejected.
                this.nativeWrapper->CurrentLinetype = (short)value.Index;
            }
        }

        /// <summary>
        /// Gets or sets the active symbol style for displaying symbol geometries in this layer.
        /// </summary>
        public ISymbolStyle ActiveSymbolStyle
        {
            get
            {
                // Each read wraps the SymbolStyle field inside the native layer directly, so
                // changes made through the returned object change this layer.
                return new BravaZa.GeoCAD.Internals.GeometryStyle(&nativeWrapper->SymbolStyle);
            }
            set
            {
                // A null value clears the style: both Reference and Index become 0.
                if(value == null)
                {
                    nativeWrapper->SymbolStyle.File = 0;
                    nativeWrapper->SymbolStyle.Index = 0;
                }
                else
                {
                    // File is cut to sbyte and Index to short. Values outside those ranges wrap
                    // silently.
                    nativeWrapper->SymbolStyle.File = (sbyte)value.File;
                    nativeWrapper->SymbolStyle.Index = (short)value.Index;
                }
            }
        }

        /// <summary>
        /// Gets the total number of geometric objects of the specified type in this layer.
        /// </summary>
        /// <param name="type">The type of geometric objects to count.</param>
        /// <returns>The number of objects of the specified type in this layer.</returns>
        public virtual int GetObjectCount(BravaZa.GeoCAD.Types.ObjectType type) { var ret = HostApplication.geoLayer_GetObjectCount(nativeWrapper, type); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Gets or sets the layer flags that control special layer behaviors.
        /// </summary>
        public LayerFlags Flags { get => (LayerFlags)nativeWrapper->Flags; set => nativeWrapper->Flags = (ushort)value; }

        /// <summary>
        /// Gets or sets the fill scale factor for area geometry hatches.
        /// </summary>
        public double AreaHatchScale { get => nativeWrapper->FillScale; set => nativeWrapper->FillScale = (double)value; }

        /// <summary>
        /// Gets or sets the fill angle for area geometry hatches.
        /// </summary>
        public double AreaHatchAngle { get => nativeWrapper->FillAngle; set => nativeWrapper->FillAngle = (double)value; }

        /// <summary>
        /// Gets or sets the alpha blending level for area hatch fills.
        /// </summary>
        public int AreaHatchFillAlpha { get => nativeWrapper->FillAlpha; set => nativeWrapper->FillAlpha = (int)value; }

        /// <summary>
        /// Gets or sets the pen index used for rendering geometries in this layer.
        /// </summary>
        public int PenIndex { get => nativeWrapper->Show.PenIndex; set => nativeWrapper->Show.PenIndex = value; }

        /// <summary>
        /// Gets or sets whether Z coordinates should be shown for all points in polyline geometries within this layer.
        /// </summary>
        public bool ShowLineZ { get { var ret = (nativeWrapper->Show.Flags.ShowZOfLineVertexes == 1); GC.KeepAlive(this); return ret; } set => nativeWrapper->Show.Flags.ShowZOfLineVertexes = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets whether symbols should be drawn at the center of polygons.
        /// </summary>
        public bool IsDrawSymbolToPolygonCenter { get { var ret = (nativeWrapper->Show.Flags.DrawSymbolInPolygonCenter == 1); GC.KeepAlive(this); return ret; } set => nativeWrapper->Show.Flags.DrawSymbolInPolygonCenter = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets whether polygon holes should be drawn with straight lines.
        /// </summary>
        public bool IsDrawTheHolesStraight { get { var ret = (nativeWrapper->Show.Flags.HolesAsNets == 1); GC.KeepAlive(this); return ret; } set => nativeWrapper->Show.Flags.HolesAsNets = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets whether polygon borders should be drawn.
        /// </summary>
        public bool IsDrawAreaBorder { get { var ret = (nativeWrapper->Show.Flags.DrawAreaBorder == 1); GC.KeepAlive(this); return ret; } set => nativeWrapper->Show.Flags.DrawAreaBorder = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets whether the layer scale range limits are enabled.
        /// </summary>
        public bool IsVisibleForScale { get => nativeWrapper->EnableScaleRange == 1; set => nativeWrapper->EnableScaleRange = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets the minimum scale value for visibility of this layer.
        /// </summary>
        public int MinVisibleScale { get => nativeWrapper->MinScaleRange; set => nativeWrapper->MinScaleRange = value; }

        /// <summary>
        /// Gets or sets the maximum scale value for visibility of this layer.
        /// </summary>
        public int MaxVisibleScale { get => nativeWrapper->MaxScaleRange; set => nativeWrapper->MaxScaleRange = value; }

        /// <summary>
        /// Gets or sets whether sharp turns in polyline geometries should be shown.
        /// </summary>
        public bool ShowSharpCurve { get => HostApplication.geoShowConfig_IsTurnPointVisibleInZoomRange(&nativeWrapper->Show); set => HostApplication.geoShowConfig_SetShowTurnPoint(&nativeWrapper->Show, (byte)(value ? 1 : 0)); }

        ///<summary>
        /// Gets or sets whether to show direction arrows on polyline geometries.
        /// </summary>
        public bool DrawDirectionArrow { get => HostApplication.geoLayer_GetShowDirectionArrow(nativeWrapper); set => HostApplication.geoLayer_SetShowDirectionArrow(nativeWrapper, (byte)(value ? 1 : 0)); }

        /// <summary>
        /// Gets or sets the threshold for identifying sharp curves.
        /// </summary>
        public float SharpCurveRange { get => nativeWrapper->SharpCurveParam; set => nativeWrapper->SharpCurveParam = value; }

        /// <summary>
        /// Gets or sets whether line point thicknesses should remain constant regardless of drawing scale.
        /// </summary>
        public bool IsFixedLinePointThicknesses { get => nativeWrapper->FixedScaleLine == 1; set => nativeWrapper->FixedScaleLine = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets the size in pixels for points in lines when IsFixedLinePointThicknesses is true.
        /// </summary>
        public int FixedLinePointThicknessesPixel { get => nativeWrapper->FixedLineSize; set => nativeWrapper->FixedLineSize = value; }

        /// <summary>
        /// Gets or sets whether text height should remain constant regardless of drawing scale.
        /// </summary>
        public bool IsFixedTextHeight { get => nativeWrapper->FixedScaleText == 1; set => nativeWrapper->FixedScaleText = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets the text height in pixels when IsFixedTextHeight is true.
        /// </summary>
        public int FixedTextHeightPixel { get => nativeWrapper->FixedTextSize; set => nativeWrapper->FixedTextSize = value; }

        /// <summary>
        /// Gets or sets whether symbol height should remain constant regardless of drawing scale.
        /// </summary>
        public bool IsFixedSymbolHeight { get => nativeWrapper->FixedScaleSymbol == 1; set => nativeWrapper->FixedScaleSymbol = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets the symbol height in pixels when IsFixedSymbolHeight is true.
        /// </summary>
        public int FixedSymbolHeightPixel { get => nativeWrapper->FixedSymbolSize; set => nativeWrapper->FixedSymbolSize = value; }

        /// <summary>
        /// Gets or sets the direction of stroke drawing for this layer's geometries.
        /// </summary>
        public LayerStrokeDirection StrokeDirection { get => (LayerStrokeDirection)nativeWrapper->StrokeDirection; set => nativeWrapper->StrokeDirection = (int)value; }

        /// <summary>
        /// Gets or sets whether point display parameters (size, angle) are determined by layer-level values.
        /// </summary>
        public bool PointByLayerValue { get => nativeWrapper->Show.Flags.PointByLayerValue == 1; set => nativeWrapper->Show.Flags.PointByLayerValue = (uint)(value ? 1 : 0); }

        /// <summary>
        /// Gets or sets the size of points when PointByLayerValue is true.
        /// </summary>
        public float PointSize { get => nativeWrapper->Show.PointSize; set => nativeWrapper->Show.PointSize = (float)value; }

        /// <summary>
        /// Gets or sets the angle of points when PointByLayerValue is true.
        /// </summary>
        public float PointAngle { get => nativeWrapper->Show.PointAngle; set => nativeWrapper->Show.PointAngle = (float)value; }

        /// <summary>
        /// Attempts to assign a Z value to a 3D vertex from the triangles in this layer.
        /// </summary>
        /// <param name="vertex">The 3D vertex that needs its Z value determined.</param>
        /// <returns>
        /// True if the vertex was assigned a Z value from a triangle; 
        /// False if no suitable triangle was found.
        /// </returns>
        public unsafe bool TryAssignZFromTriangles(IVertex3D vertex) { var ret = HostApplication.geoLayer_TryFindTriangleSetZValue(nativeWrapper, (BravaZa.GeoCAD.Types.Vertex3D*)vertex.VertexHandle); GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Gets the display color of this layer.
        /// </summary>
        /// <remarks>
        /// If the stored ARGB value is zero, the color is taken from the palette using the color index;
        /// otherwise the stored ARGB value is used.
        /// </remarks>
        public Color ColorValue {
            // A stored ARGB value of 0 means "use the palette", so the colour comes from the
            // palette entry that Show holds. Any other value is read as ARGB; for example,
            // 0xFF0000FF gives opaque blue. Because 0 is the marker, fully transparent black
            // cannot be stored as an explicit colour.
            get { uint c; if ((c = nativeWrapper->Color) == 0) { var ret = HostApplication.GetPaletteColor(HostApplication.geoShowConfig_GetColor(&nativeWrapper->Show)); GC.KeepAlive(this); return ret; } else { var ret = System.Drawing.Color.FromArgb((int)c); GC.KeepAlive(this); return ret; } }
            set { nativeWrapper->Color = (uint)value.ToArgb(); GC.KeepAlive(this); }
        }

        /// <summary>
        /// Moves the geometry into this layer's list of its kind (out of the layer that held it).
        /// </summary>
        public void Add(IGeometry geometry) { HostApplication.geoLayer_Add(nativeWrapper, (BravaZa.GeoCAD.Geometry*)geometry.Handle); GC.KeepAlive(this); }

        /// <summary>
        /// The union of the extents of the layer's geometries.
        /// </summary>
        public IExtent Extent()
        {
            IExtent result = null;
            for (var type = BravaZa.GeoCAD.Types.ObjectType.Point; type < BravaZa.GeoCAD.Types.ObjectType.View; type++)
                foreach (var geometry in this[type])
                {
                    var e = geometry.Extent;
                    result = result == null ? e : new Extent(Math.Min(result.Bottom, e.Bottom), Math.Min(result.Left, e.Left), Math.Max(result.Top, e.Top), Math.Max(result.Right, e.Right));
                }
            return result ?? new Extent(0, 0, 0, 0);
        }

        public IGeometry FindGeometryById(uint id) { var g = HostApplication.geoLayer_FindGeometryById(nativeWrapper, id); var ret = g != null ? ObjectFactory.Default.Invoke((Object*)g) : null; GC.KeepAlive(this); return ret; }

        /// <summary>
        /// Uses the hatch pattern guid of the hatch file for the layer's areas; false when the file does not exist.
        /// </summary>
        public bool LoadAreaHatch(string fileName, string guid, double scale, double angle, double ppm)
        {
            if (!System.IO.File.Exists(fileName)) return false;
            Module1.StringAssign(&nativeWrapper->HatchFile, fileName);
            Module1.StringAssign(&nativeWrapper->HatchId, guid);
            nativeWrapper->FillScale = scale;
            nativeWrapper->FillAngle = angle;
            nativeWrapper->HatchPpm = ppm;
            nativeWrapper->Show.FillStyle = BrushStyle.Texture;
            GC.KeepAlive(this);
            return true;
        }

        public void ClearAreaHatch()
        {
            Module1.DestroyString(&nativeWrapper->HatchFile);
            Module1.DestroyString(&nativeWrapper->HatchId);
            if (nativeWrapper->Show.FillStyle == BrushStyle.Texture) nativeWrapper->Show.FillStyle = BrushStyle.Solid;
            GC.KeepAlive(this);
        }

        public string AreaHatchId { get { var ret = Module1.gym(&nativeWrapper->HatchId) ? null : Module1.StringValue(&nativeWrapper->HatchId); GC.KeepAlive(this); return ret; } }

        /// <summary>
        /// Rounds the coordinates of every geometry of the layer to precision decimals.
        /// </summary>
        public void RoundGeometryYX(int precision, bool update)
        {
            for (var type = BravaZa.GeoCAD.Types.ObjectType.Point; type < BravaZa.GeoCAD.Types.ObjectType.View; type++)
                foreach (var geometry in this[type]) geometry.RoundYX(precision, update);
        }
    }
}
