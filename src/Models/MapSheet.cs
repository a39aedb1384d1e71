/*
 * Exposes a native map sheet as a geometry with five read-only vertex slots, names and captions,
 * and editable numeric and flag fields. Each member casts the inherited nativeWrapper to the
 * native sheet type and reads or writes it directly. Strings are read as ANSI text and flags are
 * stored as integers. The list-changing members do nothing, so vertices change only through the
 * indexer setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using BravaZa.GeoCAD.Internals;

namespace BravaZa.GeoCAD.Models
{
    public partial class MapSheet : Geometry, IMapSheet
    {
        /// <summary>
        /// The segment is built from the inherited native pointer and the index, not from copied
        /// vertices.
        /// </summary>
        public ILineSegment GetSegment(int index)
        {
            unsafe
            {
                return new Types.LineSegment(nativeWrapper, index);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        /// <summary>
        /// Fixed at five whatever the native contents are, while GetLineSegments yields only four
        /// segments.
        /// </summary>
        public int Count
            => 5;

        public bool IsReadOnly => true;

        /// <summary>
        /// Add, Clear, CopyTo, Insert and RemoveAt are empty, and Contains, Remove and IndexOf
        /// return fixed values, which matches IsReadOnly being true.
        /// </summary>
        public virtual void Add(IVertex3D item)
        {
        }

        public virtual void Clear()
        {
        }

        public virtual bool Contains(IVertex3D item)
            => false;

        public virtual void CopyTo(IVertex3D[] array, int arrayIndex)
        {
        }

        public virtual bool Remove(IVertex3D item)
            => false;

        public virtual int IndexOf(IVertex3D item)
            => -1;

        public virtual void Insert(int index, IVertex3D item)
        {
        }

        public virtual void RemoveAt(int index)
        {
        }

        public IVertex3D this[int index]
        {
            get
            {
                unsafe
                {
                    // Each read creates a new Vertex3D from what the native GetVertex returns for
                    // index.
                    return new Internals.Vertex3D(((GeoCAD.MapSheet*)nativeWrapper)->GetVertex(index));
                }
            }
            set
            {
                // Hands the value's native vertex pointer, taken from VertexHandle, to SetVertex.
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->SetVertex(index, (Types.Vertex3D*)value.VertexHandle.ToPointer());
                    GC.KeepAlive(this);
                }
            }
        }

        public sealed override string DisplayType => "Pafta";

        public override IGeometry Clone()
        {
            unsafe
            {
                // The native Clone produces a new native sheet that gets its own managed wrapper,
                // so edits to the clone do not go through this wrapper's pointer.
                var clone = new MapSheet(((GeoCAD.MapSheet*)nativeWrapper)->Clone());
                GC.KeepAlive(this);
                return clone;
            }
        }

        public string Name
        {
            get
            {
                unsafe
                {
                    // PtrToStringAnsi returns null for a null native pointer, so Name, and through
                    // it ToString, can be null.
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetName());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public string Caption1
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetCaption1());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public string Caption2
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetCaption2());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public virtual double B
        {
            get
            {
                unsafe
                {
                    // Read and written directly on the native field, with no native method call.
                    return ((GeoCAD.MapSheet*)nativeWrapper)->B;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->B = value;
                }
            }
        }

        public virtual double L
        {
            get
            {
                unsafe
                {
                    return ((GeoCAD.MapSheet*)nativeWrapper)->L;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->L = value;
                }
            }
        }

        public virtual bool St
        {
            get
            {
                unsafe
                {
                    // True only when the stored integer is exactly 1, so any other nonzero value
                    // reads as false; the setter writes only 1 or 0.
                    return ((GeoCAD.MapSheet*)nativeWrapper)->St == 1;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->St = value ? 1 : 0;
                }
            }
        }

        public virtual bool ShowKarelaj
        {
            get
            {
                unsafe
                {
                    // Same integer flag rule as St: only exactly 1 reads as true.
                    return ((GeoCAD.MapSheet*)nativeWrapper)->ShowKarelaj == 1;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->ShowKarelaj = value ? 1 : 0;
                }
            }
        }

        public virtual int Scale
        {
            get
            {
                unsafe
                {
                    // Stored as an integer, and no range is checked before the value is written to
                    // the native field.
                    return ((GeoCAD.MapSheet*)nativeWrapper)->Scale;
                }
            }
            set
            {
                unsafe
                {
                    ((GeoCAD.MapSheet*)nativeWrapper)->Scale = value;
                }
            }
        }

        public string Ust
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetUst());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public string Alt
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetAlt());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public string Sol
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetSol());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        /// <summary>
        /// Adds segments 0 through 3 to the caller's list without clearing it first, so existing
        /// entries stay, and it always returns true.
        /// </summary>
        public sealed override bool GetLineSegments(IList<ILineSegment> list)
        {
            unsafe
            {
                for (int i = 0; i < 4; i++)
                {
                    list.Add(new Types.LineSegment(nativeWrapper, i));
                }
            }

            return true;
        }

        public string Sag
        {
            get
            {
                unsafe
                {
                    var result = Marshal.PtrToStringAnsi((IntPtr)((GeoCAD.MapSheet*)nativeWrapper)->GetSag());
                    GC.KeepAlive(this);
                    return result;
                }
            }
        }

        public IDatum Datum
        {
            get
            {
                unsafe
                {
                    // Passes the address of the datum stored inside the native sheet, so the Datum
                    // wraps that embedded field rather than a separate allocation.
                    return new Datum(&((GeoCAD.MapSheet*)nativeWrapper)->Datum);
                }
            }
        }

        public override string ToString()
            => Name;
    }
}
