/*
 * Declares an undo/redo history over geometry changes. Callers record appends, updates, removals
 * and transforms, either of single geometries or of native lists. BeginBlock/EndBlock and
 * Suspend/Resume are provided as paired calls. Counts, availability flags, ids and Version
 * describe the current state, and events report deleted and appended geometry as well as each undo
 * or redo.
 */
using BravaZa.GeoCAD.Types;
using System;
using System.Runtime.InteropServices;

namespace BravaZa.GeoCAD.Interfaces
{
    public interface IHistoryManager : INativeWrapper
    {
        uint UndoCount { get; }
        uint RedoCount { get; }
        bool UndoAvaible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool RedoAvaible { [return: MarshalAs(UnmanagedType.U1)] get; }
        uint Version { get; }
        void Suspend();
        void Resume();
        [return: MarshalAs(UnmanagedType.U1)]
        bool Undo();
        [return: MarshalAs(UnmanagedType.U1)]
        bool Redo();
        int LastUndoId { get; }
        int LastRedoId { get; }
        int ActiveUndoId { get; }
        int ActiveRedoId { get; }

        event GeometryHistoryEvent OnDeleteGeometry;
        event GeometryHistoryEvent OnAppendGeometry;
        event UndoRedoHistoryEvent OnUndo;
        event UndoRedoHistoryEvent OnRedo;
        void Append<T>(INativeList<T> list) where T : IGeometry;
        void Append(IGeometry geometry);
        void Update<T>(INativeList<T> list) where T : IGeometry;
        void Update(IGeometry geometry);
        /// <summary>
        /// ApplyUpdate takes the affected geometries together with an Action to run.
        /// </summary>
        void ApplyUpdate(INativeList<IGeometry> geometries, Action apply);
        void Remove<T>(INativeList<T> list) where T : IGeometry;
        void Remove(IGeometry geometry);
        void Move<T>(INativeList<T> list, IVertex2D delta) where T : IGeometry;
        void Rotate<T>(INativeList<T> list, IVertex2D @ref, double angle) where T : IGeometry;
        void Scale<T>(INativeList<T> list, IVertex2D @ref, double angle) where T : IGeometry;
        /// <summary>
        /// GraphicsTransform combines a move delta, a reference point, an angle and a scale in a
        /// single call.
        /// </summary>
        void GraphicsTransform<T>(INativeList<T> list, IVertex2D delta, IVertex2D @ref, double angle, double scale) where T : IGeometry;
        void BeginBlock();
        void EndBlock();
    }
}
