/*
 * Exposes a native arc record as a managed geometry. Radius, start angle and sweep angle are read
 * and written directly at fixed byte offsets in the native object. Perimeter, total angle, stroke
 * direction, tangent fitting and cloning go through Module1 calls. Angles are in grads. The end
 * points are derived from the inherited centre vertex, the radius and those angles, and Transform
 * relies on that: it moves both end points and the centre, then rebuilds radius and angles from
 * where they landed.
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
	public partial class Arc3D : SingleVertexGeometry, IArc3D
	{
		internal unsafe Arc3D(BravaZa.GeoCAD.Arc3D* wrapper) : base((BravaZa.GeoCAD.Geometry*) wrapper)
		{
		}

		/// <summary>
		/// The arc's start point: centre + Radius·(sin, cos) of StartAngle (grads).
		/// </summary>
		public IVertex2D StartVertex => PointAt(StartAngle);

		/// <summary>
		/// End of the arc, found like the start but at StartAngle + SweepAngle, so a negative sweep
		/// lands on the other side of the start angle.
		/// </summary>
		public IVertex2D SweepVertex => PointAt(StartAngle + SweepAngle);

		/// <summary>
		/// Converts grads to radians and fills a new 16-byte native vertex through grk, passing the
		/// Y coordinate first and the X second; for example 100 grads is π/2 radians, giving Y +
		/// Radius and X unchanged.
		/// </summary>
		private unsafe IVertex2D PointAt(double angle)
		{
			double a = GMath.Grad2Rad(angle);
			return new Vertex2D(Module1.grk((BravaZa.GeoCAD.Types.Vertex2D*) Module1.@new(16u), Y + Radius * Math.Sin(a), X + Radius * Math.Cos(a)));
		}
		public override sealed unsafe ILineType LineType
        {
        	get
        	{
        		// The line type is kept as a short index at byte 26 and resolved through the
        		// owning layer's project, so the getter needs Layer to be non-null.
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
		
		public override sealed string DisplayType
        {
            get { return "Yay"; }
        }
		
		public virtual unsafe double Perimeter
		{
			get
			{
				var ret = Module1.get_Perimeter(
				    (BravaZa.GeoCAD.Arc3D*) nativeWrapper);
				return ret;
			}
		}
		
		/// <summary>
		/// Radius, StartAngle and SweepAngle are consecutive doubles at bytes 92, 100 and 108 of
		/// the native record; their setters write memory directly without any native call.
		/// </summary>
		public unsafe double StartAngle
		{
			get
			{
				return (*(double*) ((IntPtr) this.nativeWrapper + (int) 100));
			}
			set
			{
				*(double*) ((IntPtr) this.nativeWrapper + (int) 100) = value;
			}
		}
		
		public unsafe double TotalAngle
		{
			get
			{
				var ret = Module1.get_TotalAngle(
				    (BravaZa.GeoCAD.Arc3D*) nativeWrapper);
				return ret;
			}
		}
		
		public unsafe double Perimeter1Degree
		{
			get
			{
				var ret = Module1.get_Perimeter1Degree(
				    (BravaZa.GeoCAD.Arc3D*) nativeWrapper);
				return ret;
			}
		}
		
		public unsafe double SweepAngle
		{
			get
			{
				return (*(double*) ((IntPtr) this.nativeWrapper + (int) 108));
			}
			set
			{
			    *(double*) ((IntPtr) this.nativeWrapper + (int) 108) = value;
			}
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
				    (BravaZa.GeoCAD.Arc3D*) nativeWrapper);
				return ((StrokeDirection) (ret));
			}
			set
			{
				Module1.set_StrokeDirection(
				    (BravaZa.GeoCAD.Arc3D*) nativeWrapper,
				    (WidthDirection.Type) value);
			}
		}
		
		public unsafe void CalculateFor2Tangent(
		    IVertex2D first,
		    IVertex2D middle,
		    IVertex2D last)
		{
			var lastPointer =  (last.VertexHandle).ToPointer();
			var middlePointer =  (middle.VertexHandle).ToPointer();
			var firstPointer =  (first.VertexHandle).ToPointer();
			
			Module1.CalculateFor2Tangent_handle(
			    (BravaZa.GeoCAD.Arc3D*) nativeWrapper,
			    (BravaZa.GeoCAD.Types.Vertex2D*) firstPointer,
			    (BravaZa.GeoCAD.Types.Vertex2D*) middlePointer,
			    (BravaZa.GeoCAD.Types.Vertex2D*) lastPointer);
		}

		public override sealed unsafe IGeometry Clone()
		{
			var ret = Module1.Clone_handle(
			    (BravaZa.GeoCAD.Arc3D*) nativeWrapper);
			var _retVal = new BravaZa.GeoCAD.Models.Arc3D(ret);
			return _retVal;
		}

		public override sealed void Transform(ITransform transform)
		{
			// Both end points must be taken before the centre moves, because StartVertex and
			// SweepVertex are computed from the current centre, radius and angles.
			var start =  StartVertex;
			var sweep =  SweepVertex;
			
			transform.Transform(start);
			transform.Transform(sweep);
			transform.Transform((IVertex2D)this);
			
			// The radius and start angle are the distance and direction from the new centre to the moved
			// start point; the sweep is the angle from there to the moved end point, turning the arc's own way.
			Radius = Distance (start);
			StartAngle = GMath.Angle (this, start);
			// StartAngle is assigned first because the sweep is measured from the new start; the
			// right-hand side still reads the old SweepAngle, and when that was negative 400 grads
			// is taken off so the arc keeps turning the negative way.
			SweepAngle = GMath.CheckAngle (GMath.Angle (this, sweep) - StartAngle) - (SweepAngle < 0 ? 400 : 0);
		}
    }
}
