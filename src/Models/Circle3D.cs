/*
 * Wraps a native circle as a managed geometry whose only stored shape value is the radius at byte
 * 92, with the centre held by the inherited single vertex. It presents itself as a full arc:
 * StartAngle is always 0 and SweepAngle always 400 grads, and writes to either are ignored. Both
 * perimeter values are computed here from the radius rather than by native calls.
 */
using System;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using Object = SpatialLite.Object;

namespace BravaZa.GeoCAD.Models
{
	public partial class Circle3D : SingleVertexGeometry, ICircle3D
	{
		internal unsafe Circle3D(BravaZa.GeoCAD.Circle3D* wrapper) : base((BravaZa.GeoCAD.Geometry*) wrapper)
		{
		}
		public override sealed string DisplayType
        {
            get { return "Daire"; }
        }

		public unsafe double Radius
		{
			get
			{
				return (*(double*) ((IntPtr) this.nativeWrapper + (int) 92));
			}
			set
			{
				*(double*) ((IntPtr) this.nativeWrapper + (int) 92) = value;
			}
		}
		
		public unsafe StrokeDirection StrokeDirection
		{
			get
			{
				var ret = Module1.get_StrokeDirection(
				    (BravaZa.GeoCAD.Circle3D*) nativeWrapper);
				return ((StrokeDirection) (ret));
			}
			set
			{
				Module1.set_StrokeDirection(
				    (BravaZa.GeoCAD.Circle3D*) nativeWrapper,
				    (WidthDirection.Type) value);
			}
		}
		
		
		public double StartAngle
		{
			get { return 0.0; }
			set {  }
		}
		
		public double SweepAngle
		{
			get { return 400.0; }
			set {  }
		}
		

		public override sealed unsafe IGeometry Clone()
		{
			var ret = Module1.Clone_handle(
			    (BravaZa.GeoCAD.Circle3D*) nativeWrapper);
			var _retVal = new BravaZa.GeoCAD.Models.Circle3D(ret);
			return _retVal;
		}
		
		public override sealed unsafe ILineType LineType
        {
        	get
        	{
        		IProject project = Layer.Project;
        		short index;
        		short* indexPointer =  (short*) ((IntPtr) nativeWrapper + (int) 26);
        		index = (*indexPointer);
        		return project.GetLineType(index);
        	}
        	set
        	{
        		short index =  (value.Index);
        		short* indexPointer =  (short*) ((IntPtr) nativeWrapper + (int) 26);
        		*indexPointer = index;
        	}
        }
		
		/// <summary>
		/// Only the centre is passed to the transform, so the radius keeps its value even under a
		/// scaling transform.
		/// </summary>
		public override sealed void Transform(ITransform transform)
		{
			transform.Transform((IVertex2D)this);
		}
		
		public virtual unsafe double Perimeter
		{
			get
			{
				return ((*(double*) ((IntPtr) this.nativeWrapper + (int) 92)) * 6.2831853071795862);
			}
		}
		
		/// <summary>
		/// Circumference length per grad: with radius 10 the perimeter is about 62.83, and this
		/// gives 62.83 / 400 ≈ 0.157.
		/// </summary>
		public virtual unsafe double Perimeter1Degree
		{
			get
			{
				return (((*(double*) ((IntPtr) this.nativeWrapper + (int) 92) * 6.2831853071795862) / (double) 400));
			}
		}
	}
}
