/*
 * Handler that receives the affected geometries and the HistoryType of the undo or redo.
 */
using System.Collections.Generic;
using BravaZa.GeoCAD.Models;

namespace BravaZa.GeoCAD.Interfaces;

public delegate void UndoRedoHistoryEvent(IList<IGeometry> geometries, HistoryType type);
