/*
 * Manages undo and redo for a project by forwarding each history operation to a native history
 * manager read from the project's native object. The recording methods call a native routine and
 * then refresh the active control's text, and Append and Remove first raise their own events with
 * the affected geometries. Undo and Redo check a nesting suspend counter first. They then let the
 * project's last command take the step if it can, and otherwise step the native history and raise
 * OnUndo or OnRedo with the geometries it touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravaZa.GeoCAD.Interfaces;
using static Module1;

namespace BravaZa.GeoCAD.Models;

public class HistoryManager : IHistoryManager
{
    /// <summary>
    /// Nesting depth of Suspend calls: any value above zero blocks undo and redo.
    /// </summary>
    private int suspendCounter;
    private unsafe GeoCAD.HistoryManager* nativeWrapper;
    private readonly IProject Project;
    internal unsafe HistoryManager(Project project)
    {
        Project = project;
        // The native history manager is the pointer stored at byte offset 608 inside the project's
        // native object.
        nativeWrapper = *(GeoCAD.HistoryManager**)((byte*)project.nativeWrapper + 608);
        suspendCounter = 0;
        onDeleteGeometry = null;
        onAppendGeometry = null;
    }

    public void Suspend()
    {
        suspendCounter++;
    }

    public void Resume()
    {
        // Extra Resume calls at zero are ignored. Two Suspend calls followed by one Resume still
        // leave the history suspended.
        if (suspendCounter > 0)
            suspendCounter--;
    }

    public unsafe IntPtr Handle
    {
        get => new(nativeWrapper);
    }

    public unsafe int LastUndoId
    {
        get
        {
            var result = hcm(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe int LastRedoId
    {
        get
        {
            var result = hcn(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe uint UndoCount
    {
        get
        {
            var result = hdb(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe uint RedoCount
    {
        get
        {
            var result = hdc(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe bool UndoAvaible
    {
        get
        {
            // While suspended, no step is reported. Otherwise the native undo stack or the last
            // running command can supply one, so a zero UndoCount still gives true when that
            // command offers its own undo.
            if (suspendCounter != 0) return false;
            var result = UndoCount != 0;
            if (Project.CommandManager.Count == 0) return result;
            return result || Project.CommandManager.Last.UndoAvaible();
        }
    }

    public unsafe bool RedoAvaible
    {
        get
        {
            if (suspendCounter != 0) return false;
            var result = RedoCount != 0;
            if (Project.CommandManager.Count == 0) return result;
            return result || Project.CommandManager.Last.RedoAvaible();
        }
    }

    private event GeometryHistoryEvent? onDeleteGeometry;

    public event GeometryHistoryEvent OnDeleteGeometry
    {
        // Plain delegate combination. Removing a handler that was never added leaves the
        // invocation list unchanged.
        add => onDeleteGeometry = (GeometryHistoryEvent?)Delegate.Combine(onDeleteGeometry, value);
        remove => onDeleteGeometry = (GeometryHistoryEvent?)Delegate.Remove(onDeleteGeometry, value);
    }

    /// <summary>
    /// Subscribers run synchronously on the caller's thread, and with none subscribed nothing
    /// happens.
    /// </summary>
    public void raise_OnDeleteGeometry(IList<IGeometry> geometries)
    {
        if (onDeleteGeometry is not null)
            onDeleteGeometry(geometries);
    }

    private event GeometryHistoryEvent? onAppendGeometry;

    public event GeometryHistoryEvent OnAppendGeometry
    {
        add => onAppendGeometry = (GeometryHistoryEvent?)Delegate.Combine(onAppendGeometry, value);
        remove => onAppendGeometry = (GeometryHistoryEvent?)Delegate.Remove(onAppendGeometry, value);
    }

    /// <summary>
    /// Virtual, so a subclass can change how append notifications go out; both Append overloads
    /// call through it.
    /// </summary>
    public virtual void raise_OnAppendGeometry(IList<IGeometry> geometries)
    {
        if (onAppendGeometry is not null)
            onAppendGeometry(geometries);
    }

    private event UndoRedoHistoryEvent? onUndo;

    public event UndoRedoHistoryEvent OnUndo
    {
        add => onUndo = (UndoRedoHistoryEvent?)Delegate.Combine(onUndo, value);
        remove => onUndo = (UndoRedoHistoryEvent?)Delegate.Remove(onUndo, value);
    }

    public void raise_OnUndo(IList<IGeometry> geometries, HistoryType historyType)
    {
        if (onUndo is not null)
            onUndo(geometries, historyType);
    }

    private event UndoRedoHistoryEvent? onRedo;

    public event UndoRedoHistoryEvent OnRedo
    {
        add => onRedo = (UndoRedoHistoryEvent?)Delegate.Combine(onRedo, value);
        remove => onRedo = (UndoRedoHistoryEvent?)Delegate.Remove(onRedo, value);
    }

    public void raise_OnRedo(IList<IGeometry> geometries, HistoryType historyType)
    {
        if (onRedo is not null)
            onRedo(geometries, historyType);
    }

    public unsafe int ActiveUndoId
    {
        get
        {
            var result = hdf(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe uint Version
    {
        get
        {
            var result = hco(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe int ActiveRedoId
    {
        get
        {
            var result = hdg(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe void BeginBlock()
    {
        // Block grouping lives entirely on the native side, and no managed state tracks whether a
        // block is open.
        hdd(nativeWrapper);
        GC.KeepAlive(this);
    }

    public unsafe void EndBlock()
    {
        hde(nativeWrapper);
        GC.KeepAlive(this);
    }

    public unsafe void Append<T>(INativeList<T> list)
        where T : IGeometry
    {
        // Subscribers get a managed copy of the list before the native history records it.
        raise_OnAppendGeometry(list.Cast<IGeometry>().ToList());
        hcp(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer());
        // Every recording method ends by refreshing the active control's text.
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public unsafe void Append(IGeometry geometry)
    {
        // Like the list overload, the single item goes through the virtual raiser.
        raise_OnAppendGeometry(new List<IGeometry> { geometry });

        // The single-item overload passes a Geometry pointer, so it reaches a different native hcp
        // overload than the list form does.
        hcp(nativeWrapper, (GeoCAD.Geometry*)geometry.Handle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public unsafe void Update<T>(INativeList<T> list)
        where T : IGeometry
    {
        // Unlike Append and Remove, updates raise no event.
        hcq(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public unsafe void Update(IGeometry geometry)
    {
        hcq(nativeWrapper, (GeoCAD.Geometry*)geometry.Handle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public virtual unsafe void Move<T>(INativeList<T> list, IVertex2D delta)
        where T : IGeometry
    {
        // Move, Rotate, Scale and GraphicsTransform are virtual, pass vertex handles as native
        // Vertex2D pointers, and raise no events.
        hcv(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)delta.VertexHandle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public virtual unsafe void Rotate<T>(INativeList<T> list, IVertex2D @ref, double angle)
        where T : IGeometry
    {
        hcw(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)@ref.VertexHandle.ToPointer(), angle);
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public virtual unsafe void Scale<T>(INativeList<T> list, IVertex2D @ref, double rate)
        where T : IGeometry
    {
        hcx(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)@ref.VertexHandle.ToPointer(), rate);
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public virtual unsafe void GraphicsTransform<T>(INativeList<T> list, IVertex2D delta, IVertex2D @ref, double angle, double scale)
        where T : IGeometry
    {
        hcy(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer(), (Types.Vertex2D*)delta.VertexHandle.ToPointer(), (Types.Vertex2D*)@ref.VertexHandle.ToPointer(), angle, scale);
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public unsafe void Remove<T>(INativeList<T> list)
        where T : IGeometry
    {
        // Delete subscribers run before the native removal is recorded.
        raise_OnDeleteGeometry(list.Cast<IGeometry>().ToList());
        hcu(nativeWrapper, (GeoCAD.Geometries*)list.Handle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    public unsafe void Remove(IGeometry geometry)
    {
        raise_OnDeleteGeometry(new List<IGeometry> { geometry });

        hcu(nativeWrapper, (GeoCAD.Geometry*)geometry.Handle.ToPointer());
        Project.ActiveControl.UpdateText();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// A running command that offers its own undo takes it first; otherwise the last recorded step
    /// is undone in the project. Nothing is undone while the history is suspended.
    /// </summary>
    public bool Undo() => Step(true);

    /// <summary>
    /// Follows the same path as Undo, using the command's redo and the native Redo.
    /// </summary>
    public bool Redo() => Step(false);

    private unsafe bool Step(bool back)
    {
        // Suspension takes priority over both the running command and the native history.
        if (suspendCounter != 0) return false;
        var command = Project.CommandManager.Count != 0 ? Project.CommandManager.Last : null;
        // A running command takes the step only when it reports one available. Otherwise control
        // falls through to the native history, even when a command exists.
        if (command != null && (back ? command.UndoAvaible() : command.RedoAvaible()))
        {
            if (back) command.Undo(); else command.Redo();
            return true;
        }
        // A fresh list that the native step fills with the geometries it touched.
        var affected = GeoCAD.Project.CreateGeomList();
        int type = back ? nativeWrapper->Undo(affected) : nativeWrapper->Redo(affected);
        GC.KeepAlive(this);
        // A negative result means the native history took no step, so no event is raised and the
        // text is not refreshed.
        if (type < 0) return false;
        var geometries = new Geometries<IGeometry>(affected, ObjectFactory.Default);
        // The non-negative result is passed on as the HistoryType of the step just taken.
        if (back) raise_OnUndo(geometries, (HistoryType)type); else raise_OnRedo(geometries, (HistoryType)type);
        Project.ActiveControl.UpdateText();
        return true;
    }

    /// <summary>Records the state of the geometries, then runs the change on them.</summary>
    public void ApplyUpdate(INativeList<IGeometry> geometries, Action apply)
    {
        // Recording comes first, so the stored step holds the state from before the change. If
        // apply throws, that recorded step stays in the history.
        Update(geometries);
        apply();
    }
}
