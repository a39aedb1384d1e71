/*
 * Set of snap-mode switches, each a bool marshalled as one byte, plus a read-only Empty flag. Save
 * returns an int and Restore takes one, so a caller can keep the value from Save and reapply those
 * switches later. Reset also returns an int.
 */
using BravaZa.GeoCAD.Types;
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces;

public interface ISnapSetting
{
    /// <summary>
    /// Has no setter, so it can only be read, never assigned.
    /// </summary>
    bool Empty { [return: MarshalAs(UnmanagedType.U1)] get; }

    bool Object { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Point { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool VertexPoint { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Intersect { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool MiddlePoint { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Reference { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Auto { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool ApplicationPoint { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    /// Call Save before changing switches for a temporary operation, and pass its value to Restore
    /// afterwards.
    /// </summary>
    int Reset();
    int Save();
    void Restore(int state);
}
