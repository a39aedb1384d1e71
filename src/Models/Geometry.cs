/*
 * Wraps a native geometry record behind the IGeometry interface. The constructor stores a raw
 * pointer, and properties read or write the record's fields through it in place, so the managed
 * object keeps no copy of its own. Work that plain field access cannot do goes to Module1
 * functions that take the pointer. Those calls are followed by GC.KeepAlive(this), so the wrapper
 * stays reachable until the call returns. Identity is the pointer itself: Handle, both Equals
 * overloads and GetHashCode compare or hash it. Subclasses supply DisplayType and Clone and may
 * override the virtual members that return empty defaults here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using std;

namespace BravaZa.GeoCAD.Models;

public abstract unsafe partial class Geometry : IGeometry
{
    /// <summary>
    /// Must point to a live native record whenever a member runs, because the accessors dereference
    /// it directly; Handle exposes the same address.
    /// </summary>
    internal unsafe BravaZa.GeoCAD.Geometry* nativeWrapper;

    public abstract string DisplayType { get; }

    public abstract IGeometry Clone();

    internal unsafe Geometry(BravaZa.GeoCAD.Geometry* wrapper)
    {
        nativeWrapper = wrapper;
    }

    public uint ObjectHandle
    {
        get
        {
            // The native int is reinterpreted as uint, so a stored -1 reads back as 4294967295; Id
            // does the same, and its setter casts back, so a round trip keeps the bit pattern.
            return (uint)nativeWrapper->ObjectId;
        }
    }

    public uint Id
    {
        get
        {
            return (uint)nativeWrapper->Id;
        }
        set
        {
            nativeWrapper->Id = (int)value;
        }
    }

    public int Index
    {
        get
        {
            return nativeWrapper->Index;
        }
    }

    public virtual bool GetLineSegments(IList<ILineSegment> list)
    {
        return false;
    }

    public bool Equals(IGeometry other)
    {
        // Two wrappers compare equal when they hold the same native address, even if they are
        // distinct managed objects; other must be non-null.
        return Handle == other.Handle;
    }

    public virtual bool Equals(IGeometry left, IGeometry right)
    {
        return left.Handle == right.Handle;
    }

    public int GetHashCode(IGeometry obj)
    {
        // Hashes the pointer, so it agrees with both Equals overloads: equal handles give equal
        // hashes.
        return obj.Handle.GetHashCode();
    }

    public IntPtr Handle
    {
        get
        {
            return (IntPtr)nativeWrapper;
        }
    }

    public bool IsSelected
    {
        get
        {
            // Selection is read from DGNHandle being non-zero; there is no separate flag and no
            // setter.
            return nativeWrapper->DGNHandle != 0;
        }
    }

    public byte StyleColor
    {
        get
        {
            return nativeWrapper->StyleColor;
        }
        set
        {
            nativeWrapper->StyleColor = value;
        }
    }

    public sbyte StyleFile
    {
        get
        {
            return nativeWrapper->StyleFile;
        }
        set
        {
            nativeWrapper->StyleFile = value;
        }
    }

    public short StyleIndex
    {
        get
        {
            return nativeWrapper->StyleIndex;
        }
        set
        {
            nativeWrapper->StyleIndex = value;
        }
    }

    public virtual ILineType LineType
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public override string ToString()
    {
        // With DisplayType "Nokta" and DisplayText "P1", as a Point3D gives, this yields "Nokta
        // [P1]"; the base DisplayText gives empty brackets.
        return $"{DisplayType} [{DisplayText}]";
    }

    public float StyleWidth
    {
        get
        {
            // Width maps to the native StyleSize field, which Point3D.Size also uses, so both
            // properties read and change the same value.
            return nativeWrapper->StyleSize;
        }
        set
        {
            nativeWrapper->StyleSize = value;
        }
    }

    public virtual string DisplayText
    {
        get
        {
            return string.Empty;
        }
        set
        {
        }
    }

    public virtual ILayer Layer
    {
        get
        {
            // Each read builds a new Layer wrapper around the native layer pointer, so two reads
            // give distinct objects over one native layer.
            return new Layer(nativeWrapper->TheLayer);
        }
        set
        {
            // value must be non-null, since its Handle is taken as the native layer pointer.
            global::Module1.GeometrySetLayer(nativeWrapper, (BravaZa.GeoCAD.Layer*)value.Handle.ToPointer());
        }
    }

    public string LayerName
    {
        get
        {
            // Reads a string at a fixed offset inside the native layer, passes it to gsl and
            // copies the returned characters as ANSI into a managed string.
            string result = Marshal.PtrToStringAnsi((IntPtr)global::Module1.gsl((BravaZa.String*)((byte*)nativeWrapper->TheLayer + 12)));
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual string StyleText { get; set; }

    public virtual unsafe ICommand Command
    {
        get => CommandOf(nativeWrapper->Command);
        set
        {
            BravaZa.GeoCAD.Geometry* geometry = nativeWrapper;
            BravaZa.GeoCAD.Types.Command* handle;
            // A null command passes a null pointer to grf; any other value passes its Handle as
            // the native command pointer.
            if (value == null)
            {
                handle = null;
            }
            else
            {
                handle = (BravaZa.GeoCAD.Types.Command*)value.Handle.ToPointer();
            }
            global::Module1.grf(geometry, handle);
            GC.KeepAlive(this);
        }
    }

    public virtual void Transform(ITransform transform)
    {
    }

    public virtual unsafe bool LocationForPolygon(IPolygon3D polygon, BravaZa.GeoCAD.Types.GeometryLocation location)
    {
        // The polygon's Handle must be the address of a native Polygon3D, since it is cast
        // straight to that type.
        void* pointer = polygon.Handle.ToPointer();
        bool result = global::Module1.hnj(nativeWrapper, (BravaZa.GeoCAD.Polygon3D*)pointer, location);
        GC.KeepAlive(this);
        return result;
    }

    public unsafe int GetFileReferenceCount()
    {
        afn* fileReferences = &nativeWrapper->FileReferences;
        // The count is the byte distance between the two pointer fields divided by 24: a distance
        // of 72 gives 3 entries, and equal pointers give 0.
        int count = (int)((fileReferences->Mynextnode - fileReferences->Mypnextnode) / 24);
        GC.KeepAlive(this);
        return count;
    }

    public unsafe string GetFileReference(int index)
    {
        afn* fileReferences = &nativeWrapper->FileReferences;
        // Rejects negative indexes and any index at or past the count, so with 3 entries, index 3
        // throws IndexOutOfRangeException.
        if (index < (fileReferences->Mynextnode - fileReferences->Mypnextnode) / 24 && index >= 0)
        {
            eg* entry = (eg*)(index * 24 + fileReferences->Mypnextnode);
            sbyte* chars = (sbyte*)entry;
            // When the value at offset 20 of the entry is 16 or more, the entry's first field is
            // read as a pointer to the characters; otherwise the characters start at the entry
            // itself.
            if (16u <= *(uint*)((byte*)entry + 20))
            {
                chars = *(sbyte**)entry;
            }
            string result = Marshal.PtrToStringAnsi((IntPtr)chars);
            GC.KeepAlive(this);
            return result;
        }
        throw new IndexOutOfRangeException("index");
    }

    public unsafe void ClearReferenceFiles()
    {
        // Passes the address of the file reference field itself, cast to nj*, so the clearing acts
        // on the record in place.
        global::Module1.dec((nj*)&nativeWrapper->FileReferences);
        GC.KeepAlive(this);
    }

    public unsafe string FileReferencesDesc
    {
        get
        {
            afn* fileReferences = &nativeWrapper->FileReferences;
            int count = (int)((fileReferences->Mynextnode - fileReferences->Mypnextnode) / 24);
            // Formats the entry count followed by a fixed suffix.
            string result = $"{(uint)count} Adet Dosya";
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string[] FileReferences
    {
        get
        {
            afn* fileReferences = &nativeWrapper->FileReferences;
            uint index = 0u;
            // The array is sized from the count at entry. The loop re-reads the count on every
            // pass and fetches each name through GetFileReference, which checks the index again.
            // Equal pointer fields give an empty array.
            string[] names = new string[(fileReferences->Mynextnode - fileReferences->Mypnextnode) / 24];
            afn* fileReferences2 = &nativeWrapper->FileReferences;
            if (index < (uint)((fileReferences2->Mynextnode - fileReferences2->Mypnextnode) / 24))
            {
                do
                {
                    names[index] = GetFileReference((int)index);
                    index++;
                    fileReferences2 = &nativeWrapper->FileReferences;
                }
                while (index < (uint)((fileReferences2->Mynextnode - fileReferences2->Mypnextnode) / 24));
            }
            GC.KeepAlive(this);
            return names;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the disposing path calls icp; Dispose(false) does nothing here, and Dispose()
            // suppresses finalization afterwards.
            icp();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
