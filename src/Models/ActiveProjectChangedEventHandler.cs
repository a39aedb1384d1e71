/*
 * Handler that receives both the previous and the current project.
 */
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models;

public delegate void ActiveProjectChangedEventHandler(IProject prev, IProject curr);
