/*
 * Delegate that hands the outcome back through the Action<bool> callback instead of a return
 * value.
 */
using BravaZa.GeoCAD.Interfaces;
using System;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Models;

public delegate void ExecuteSingleGeometryInspector(IProject project, IGeometry geometry, Action<bool> callback);
