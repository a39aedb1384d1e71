/*
 * Wraps a native text record as a managed geometry placed by its single inherited vertex. Several
 * properties read or write fields at fixed byte offsets: the frame at 92, scale width at 208, a
 * FontStyle block at 216, application type at 252 and application point at 256. Text, font family,
 * angle, height, measured size and updates go through Module1 calls instead. Strings cross the
 * boundary as ANSI, and the style flags cross as one-byte booleans.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
	public partial class Text3D : SingleVertexGeometry, IText3D
	{
		internal unsafe Text3D(BravaZa.GeoCAD.Text3D* wrapper) : base((BravaZa.GeoCAD.Geometry*) wrapper)
		{
		}

		public override sealed string DisplayType
        {
            get { return "Yazı"; }
        }

        /// <summary>
        /// Shown text is the text content itself, so editing DisplayText rewrites Text.
        /// </summary>
        public override sealed string DisplayText
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }
		
		public unsafe string Text
		{
			get
			{
				// The returned native character pointer is read up to its terminating zero as an
				// ANSI string.
				var ret = Module1.get_Text(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				var _retVal = new IntPtr(ret);
				return Marshal.PtrToStringAnsi(_retVal);
			}
			set
			{
				// The native text takes a copy, so the temporary buffer is freed here.
				var textPointer =  (Marshal.StringToHGlobalAnsi(value)).ToPointer();
				
				Module1.set_Text(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
				    textPointer);
				Marshal.FreeHGlobal((IntPtr) textPointer);
			}
		}
		
		public unsafe float ScaleWidth
		{
			get
			{
				return (*(float*) ((IntPtr) this.nativeWrapper + (int) 208));
			}
			set
			{
				*(float*) ((IntPtr) this.nativeWrapper + (int) 208) = value;
			}
		}
		
		/// <summary>
		/// Angle and Height go through native accessors, unlike ScaleWidth, which is a raw float at
		/// byte 208.
		/// </summary>
		public unsafe float Angle
		{
			get
			{
				var ret = Module1.get_Angle(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				return ret;
			}
			set
			{
				Module1.set_Angle(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
				    value);
			}
		}
		
		public unsafe float Height
		{
			get
			{
				var ret = Module1.get_Height(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				return ret;
			}
			set
			{
				Module1.set_Height(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
				    value);
			}
		}
		
		/// <summary>
		/// Every style flag here works on the FontStyle block at byte 216 through a Module1 getter
		/// or setter, and the U1 marshalling makes each bool a single byte.
		/// </summary>
		public unsafe bool GeoFont
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.GeoFont_handle((FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_GeoFont((FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216), value);
			}
		}
		
		public unsafe bool Bold
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Bold(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Bold(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool Italic
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Italic(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Italic(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool Underline
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Underline(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Underline(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool Strikethrough
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Strikethrough(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Strikethrough(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool Onlyframe
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Onlyframe(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Onlyframe(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool Box
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_Box(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_Box(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe bool DotDash
		{
			[return: MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				var ret = Module1.get_DotDash(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216));
				return ret;
			}
			[param: MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				Module1.set_DotDash(
				    (FontStyle*) ((IntPtr) this.nativeWrapper + (int) 216),
				    value);
			}
		}
		
		public unsafe string FontFamily
		{
			get
			{
				var ret = Module1.get_FontFamily(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				var _retVal = new System.IntPtr(ret);
				System.String family = Marshal.PtrToStringAnsi(_retVal);
				return family;
			}
			set
			{
				// Uses the same temporary ANSI buffer as the Text setter, passed as a signed-byte
				// pointer and freed as soon as set_FontFamily returns.
				var familyPointer =  (Marshal.StringToHGlobalAnsi(value)).ToPointer();
				
				Module1.set_FontFamily(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
				    (SByte*) familyPointer);
				Marshal.FreeHGlobal((IntPtr) familyPointer);
			}
		}
		
		public unsafe double TextHeight
		{
			get
			{
				var ret = Module1.TextHeight_handle(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				return ret;
			}
		}
		
		public unsafe double TextWidth
		{
			get
			{
				var ret = Module1.TextWidth_handle(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
				return ret;
			}
		}
		
		/// <summary>
		/// Update with caller-supplied glyph advance widths, passing the native handle held by g;
		/// unlike Update(), it makes a single native call.
		/// </summary>
		public virtual unsafe void Update(
		    GlyphAdvanceWidths g)
		{
			Module1.Update_handle(
			    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
			    g.nativeWrapper);
		}
		
		public override sealed unsafe void Update()
		{
			Module1.Update_handle(
			    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
			Module1.Update_handle2(
			    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
		}
		
		/// <summary>
		/// Clone_handle returns a new native text pointer, which gets its own managed wrapper.
		/// </summary>
		public override sealed unsafe IGeometry Clone()
		{
			var ret = Module1.Clone_handle(
			    (BravaZa.GeoCAD.Text3D*) nativeWrapper);
			var _retVal = new BravaZa.GeoCAD.Models.Text3D(ret);
			return _retVal;
		}

		/// <summary>
		/// Only the inherited single vertex is passed to the transform; height, angle and scale
		/// width are not changed.
		/// </summary>
		public override sealed void Transform(ITransform transform)
		{
			transform.Transform((IVertex2D)this);
		}
		
		/// <summary>
		/// IndexerName makes this indexer appear as a property called Frame to other .NET
		/// languages; each index goes to get_Frame together with the Frame block at byte 92, and
		/// the returned vertex pointer is wrapped.
		/// </summary>
		[IndexerName("Frame")]
		public unsafe IVertex2D this[int index]
		{
			get
			{
				var ret = Module1.get_Frame(
				    (BravaZa.GeoCAD.Types.Frame*) ((IntPtr) this.nativeWrapper + (int) 92),
				    ((int) index));
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex2D(ret);
				return _retVal;
			}
		}

		public unsafe IVertex2D ApplicationPoint
		{
			get
			{
				// The getter wraps the vertex stored at byte 256 of the native record, while the
				// setter goes through set_ApplicationPoint with the given vertex's handle instead
				// of writing that field directly.
				BravaZa.GeoCAD.Types.Vertex2D* ret = (BravaZa.GeoCAD.Types.Vertex2D*) ((IntPtr) this.nativeWrapper + (int) 256);
				var _retVal = new BravaZa.GeoCAD.Internals.Vertex2D(ret);
				return _retVal;
			}
			set
			{
				var pointPointer =  (value.VertexHandle).ToPointer();
				
				Module1.set_ApplicationPoint(
				    (BravaZa.GeoCAD.Text3D*) nativeWrapper,
				    (BravaZa.GeoCAD.Types.Vertex2D*) pointPointer);
			}
		}

		public virtual unsafe BravaZa.GeoCAD.Types.ApplicationPoint ApplicationType
		{
			get
			{
				return ((BravaZa.GeoCAD.Types.ApplicationPoint) (*(byte*) ((IntPtr) this.nativeWrapper + (int) 252)));
			}
			set
			{
				*(BravaZa.GeoCAD.Types.ApplicationPoint*) ((IntPtr) this.nativeWrapper + (int) 252) = value;
			}
		}
    }
}
