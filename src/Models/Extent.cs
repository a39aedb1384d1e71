/*
 * An immutable axis-aligned box stored as four doubles, built either from values or by copying a
 * native extent record. The corner and centre properties allocate a new native vertex on each
 * read, and the remaining members are plain arithmetic on the stored bounds.
 */
using System;
using BravaZa.GeoCAD.Types;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models
{
	public struct Extent : IExtent
	{
		internal readonly double _Bottom;
		internal readonly double _Left;
		internal readonly double _Top;
		internal readonly double _Right;

		public Extent(double bottom, double left, double top, double right)
		{
			_Bottom = bottom;
			_Left = left;
			_Top = top;
			_Right = right;
		}

		internal unsafe Extent(BravaZa.GeoCAD.Types.Extent* e)
		{
			_Bottom = e->Bottom;
			_Left = e->Left;
			_Top = e->Top;
			_Right = e->Right;
		}

		public unsafe IVertex2D BottomLeft
		{
			get
			{
				Types.Vertex2D* result = (Types.Vertex2D*)NativeMethods.@new(16u);
				if (result != null)
					result = NativeMethods.new_v2(result, _Left, _Bottom);
				return new Vertex2D(result);
			}
		}

		public unsafe IVertex2D TopRight
		{
			get
			{
				Types.Vertex2D* result = (Types.Vertex2D*)NativeMethods.@new(16u);
				if (result != null)
					result = NativeMethods.new_v2(result, _Right, _Top);
				return new Vertex2D(result);
			}
		}

		/// <summary>
		/// Takes the midpoint of each axis: Left 0, Right 10, Bottom 2, Top 6 gives (5, 4). A new
		/// native vertex is allocated on every read.
		/// </summary>
		public unsafe IVertex2D Center
		{
			get
			{
				Types.Vertex2D* result = (Types.Vertex2D*)NativeMethods.@new(16u);
				if (result != null)
					result = NativeMethods.new_v2(result, (_Left + _Right) * 0.5, (_Bottom + _Top) * 0.5);
				return new Vertex2D(result);
			}
		}

		public double Bottom => _Bottom;
		public double Left => _Left;
		public double Top => _Top;
		public double Right => _Right;
		/// <summary>
		/// Math.Abs keeps width and height non-negative even when the bounds are reversed.
		/// </summary>
		public double Width => Math.Abs(_Right - _Left);
		public double Height => Math.Abs(_Top - _Bottom);

		/// <summary>
		/// vertex.Y is compared with Left and Right, and vertex.X with Bottom and Top. The
		/// tolerance widens every side, so with Left 0 and tolerance 0.5 a Y of -0.4 still passes.
		/// </summary>
		public bool VertexIn(IVertex2D vertex, double tolerance)
		{
			return !(_Left - tolerance > vertex.Y)
				&& !(_Top + tolerance < vertex.X)
				&& !(_Right + tolerance < vertex.Y)
				&& !(_Bottom - tolerance > vertex.X);
		}

		public bool VertexIn(IVertex2D vertex)
		{
			return !(_Left > vertex.Y)
				&& !(_Top < vertex.X)
				&& !(_Right < vertex.Y)
				&& !(_Bottom > vertex.X);
		}

		/// <summary>
		/// Left and Right move out by w, Bottom and Top by h.
		/// </summary>
		public IExtent Inflate(double w, double h) => new Extent(_Bottom - h, _Left - w, _Top + h, _Right + w);

		/// <summary>
		/// Deflating by more than half the width or height leaves Left above Right or Bottom above
		/// Top, which IsValid rejects.
		/// </summary>
		public IExtent Deflate(double w, double h) => Inflate(-w, -h);

		/// <summary>
		/// All bounds finite and ordered (an empty extent has infinite bounds).
		/// </summary>
		public bool IsValid => !double.IsInfinity(_Left) && !double.IsInfinity(_Right) && !double.IsInfinity(_Bottom) && !double.IsInfinity(_Top)
			&& !double.IsNaN(_Left + _Right + _Bottom + _Top) && _Left <= _Right && _Bottom <= _Top;

		/// <summary>
		/// The comparisons are strict, so extents that share only an edge or a corner count as
		/// intersecting.
		/// </summary>
		public bool IsIntersect(IExtent other)
		{
			return !(_Right < other.Left)
				&& !(_Bottom > other.Top)
				&& !(_Left > other.Right)
				&& !(_Top < other.Bottom);
		}
	}
}
