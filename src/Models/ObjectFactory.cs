/*
 * Turns raw pointers to native geometry objects into managed wrapper objects. Each kind has a
 * public method that casts the generic Object pointer to that kind's native struct pointer and
 * passes it to the matching wrapper's constructor. Each kind also has an explicit
 * IObjectFactory<T>.Invoke that forwards to that method, so generic code can ask for a wrapper by
 * interface type. The general Invoke reads the object's Type tag and dispatches to the right
 * per-kind method. One shared instance is exposed through Default, and the class has no instance
 * fields.
 */
using BravaZa.GeoCAD.Interfaces;
using System;
using System.Runtime.CompilerServices;
using BravaZa.GeoCAD.Types;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
	public sealed class ObjectFactory : IObjectFactory<IGeometry>, IObjectFactory<IPoint3D>, IObjectFactory<ISymbol3D>,
		IObjectFactory<ILine3D>, IObjectFactory<IPolyline3D>, IObjectFactory<IPolygon3D>, IObjectFactory<ICurve3D>,
		IObjectFactory<IText3D>, IObjectFactory<IArc3D>, IObjectFactory<ICircle3D>, IObjectFactory<ITriangle3D>,
		IObjectFactory<IMapSheet>, IObjectFactory<ISpiral>, IObjectFactory<IRaster>, IObjectFactory<ISmartObject>,
		IObjectFactory<IBlockGeometry>, IObjectFactory<IGeometryCollection>, IObjectFactory<ILayer>
	{
		/// <summary>
		/// Created once by the static constructor and returned by Default on every call.
		/// </summary>
		private static readonly ObjectFactory @default;

		static ObjectFactory()
		{
			ObjectFactory.@default = new ObjectFactory();
		}

		/// <summary>
		/// The pointer is reinterpreted without looking at its Type tag, so callers must pass a
		/// point object. A null pointer is passed on unchanged, because only the general Invoke
		/// tests for null. The per-kind methods below follow the same pattern.
		/// </summary>
		public unsafe IPoint3D Point3D(Object* A_0)
		{
			return new Point3D((BravaZa.GeoCAD.Point3D*)A_0);
		}

		/// <summary>
		/// Lets code typed against IObjectFactory&lt;IPoint3D&gt; reach Point3D; each kind below
		/// has an explicit implementation like this that only forwards.
		/// </summary>
		unsafe IPoint3D IObjectFactory<IPoint3D>.Invoke(Object* A_0)
		{
			return this.Point3D(A_0);
		}

		public unsafe ISymbol3D Symbol3D(Object* A_0)
		{
			return new Symbol3D((BravaZa.GeoCAD.Symbol3D*)A_0);
		}

		unsafe ISymbol3D IObjectFactory<ISymbol3D>.Invoke(Object* A_0)
		{
			return this.Symbol3D(A_0);
		}

		public unsafe ILine3D Line3D(Object* A_0)
		{
			return new Line3D((BravaZa.GeoCAD.Line3D*)A_0);
		}

		unsafe ILine3D IObjectFactory<ILine3D>.Invoke(Object* A_0)
		{
			return this.Line3D(A_0);
		}

		public unsafe IPolyline3D Polyline3D(Object* A_0)
		{
			return new Polyline3D((BravaZa.GeoCAD.Polyline3D*)A_0);
		}

		unsafe IPolyline3D IObjectFactory<IPolyline3D>.Invoke(Object* A_0)
		{
			return this.Polyline3D(A_0);
		}

		public unsafe IPolygon3D Polygon3D(Object* A_0)
		{
			return new Polygon3D((BravaZa.GeoCAD.Polygon3D*)A_0);
		}

		unsafe IPolygon3D IObjectFactory<IPolygon3D>.Invoke(Object* A_0)
		{
			return this.Polygon3D(A_0);
		}

		public unsafe ICurve3D Curve3D(Object* A_0)
		{
			return new Curve3D((BravaZa.GeoCAD.Curve3D*)A_0);
		}

		unsafe ICurve3D IObjectFactory<ICurve3D>.Invoke(Object* A_0)
		{
			return this.Curve3D(A_0);
		}

		public unsafe IText3D Text3D(Object* A_0)
		{
			return new Text3D((BravaZa.GeoCAD.Text3D*)A_0);
		}

		unsafe IText3D IObjectFactory<IText3D>.Invoke(Object* A_0)
		{
			return this.Text3D(A_0);
		}

		public unsafe IArc3D Arc3D(Object* A_0)
		{
			return new Arc3D((BravaZa.GeoCAD.Arc3D*)A_0);
		}

		unsafe IArc3D IObjectFactory<IArc3D>.Invoke(Object* A_0)
		{
			return this.Arc3D(A_0);
		}

		public unsafe ICircle3D Circle3D(Object* A_0)
		{
			return new Circle3D((BravaZa.GeoCAD.Circle3D*)A_0);
		}

		unsafe ICircle3D IObjectFactory<ICircle3D>.Invoke(Object* A_0)
		{
			return this.Circle3D(A_0);
		}

		public unsafe ITriangle3D Triangle3D(Object* A_0)
		{
			return new Triangle3D((BravaZa.GeoCAD.Triangle3D*)A_0);
		}

		unsafe ITriangle3D IObjectFactory<ITriangle3D>.Invoke(Object* A_0)
		{
			return this.Triangle3D(A_0);
		}

		public unsafe ISpiral Spiral(Object* A_0)
		{
			return new Spiral((BravaZa.GeoCAD.Spiral*)A_0);
		}

		unsafe ISpiral IObjectFactory<ISpiral>.Invoke(Object* A_0)
		{
			return this.Spiral(A_0);
		}

		public unsafe ISmartObject SmartObject(Object* A_0)
		{
			return new SmartObject((BravaZa.GeoCAD.SmartObject*)A_0);
		}

		unsafe ISmartObject IObjectFactory<ISmartObject>.Invoke(Object* A_0)
		{
			return this.SmartObject(A_0);
		}

		public unsafe IBlockGeometry BlockGeometry(Object* A_0)
		{
			return new BlockGeometry((BravaZa.GeoCAD.BlockGeometry*)A_0);
		}

		unsafe IBlockGeometry IObjectFactory<IBlockGeometry>.Invoke(Object* A_0)
		{
			return this.BlockGeometry(A_0);
		}

		public unsafe IGeometryCollection GeometryCollection(Object* A_0)
		{
			return new GeometryCollection((BravaZa.GeoCAD.GeometryCollection*)A_0);
		}

		unsafe IGeometryCollection IObjectFactory<IGeometryCollection>.Invoke(Object* A_0)
		{
			return this.GeometryCollection(A_0);
		}

		public unsafe IMapSheet MapSheet(Object* A_0)
		{
			return new MapSheet((BravaZa.GeoCAD.MapSheet*)A_0);
		}

		unsafe IMapSheet IObjectFactory<IMapSheet>.Invoke(Object* A_0)
		{
			return this.MapSheet(A_0);
		}

		public unsafe IRaster Raster(Object* A_0)
		{
			return new Raster((BravaZa.GeoCAD.Raster*)A_0);
		}

		unsafe IRaster IObjectFactory<IRaster>.Invoke(Object* A_0)
		{
			return this.Raster(A_0);
		}

		/// <summary>
		/// No case in the general Invoke's switch calls this method, so an ILayer comes only from
		/// here or from IObjectFactory&lt;ILayer&gt;.
		/// </summary>
		public unsafe ILayer Layer(Object* A_0)
		{
			return new Layer((BravaZa.GeoCAD.Layer*)A_0);
		}

		unsafe ILayer IObjectFactory<ILayer>.Invoke(Object* A_0)
		{
			return this.Layer(A_0);
		}

		/// <summary>
		/// Builds the wrapper of the kind the native object's type tag names; null for a kind without one (ellipse, view).
		/// </summary>
		public unsafe IGeometry Invoke(Object* A_0)
		{
			// Tested before the switch, because reading Type dereferences the pointer.
			if (A_0 == null)
				return null;
			// The tag chooses the per-kind method, so the pointer cast inside it matches the
			// object's kind. For example, a tag of ObjectType.Arc goes to Arc3D and yields an
			// IArc3D, returned as IGeometry.
			switch (A_0->Type)
			{
				case ObjectType.Point: return Point3D(A_0);
				case ObjectType.Symbol: return Symbol3D(A_0);
				case ObjectType.Line: return Line3D(A_0);
				case ObjectType.Polyline: return Polyline3D(A_0);
				case ObjectType.Polygon: return Polygon3D(A_0);
				case ObjectType.Curve: return Curve3D(A_0);
				case ObjectType.Text: return Text3D(A_0);
				case ObjectType.Arc: return Arc3D(A_0);
				case ObjectType.Circle: return Circle3D(A_0);
				case ObjectType.Triangle: return Triangle3D(A_0);
				case ObjectType.MapSheet: return MapSheet(A_0);
				case ObjectType.Spiral: return Spiral(A_0);
				case ObjectType.Collection: return GeometryCollection(A_0);
				case ObjectType.Raster: return Raster(A_0);
				case ObjectType.SmartObject: return SmartObject(A_0);
				case ObjectType.Block: return BlockGeometry(A_0);
				// Any tag not listed yields null rather than an exception, so callers must test
				// the result.
				default: return null;
			}
		}

		/// <summary>
		/// Gives generic code over IObjectFactory&lt;IGeometry&gt; the tag-based dispatch.
		/// </summary>
		unsafe IGeometry IObjectFactory<IGeometry>.Invoke(Object* A_0)
		{
			return this.Invoke(A_0);
		}

		/// <summary>
		/// Since no instance constructor is declared, the class keeps its implicit public one, so
		/// this is not the only possible instance.
		/// </summary>
		public static ObjectFactory Default
		{
			get => ObjectFactory.@default;
		}
	}
}
