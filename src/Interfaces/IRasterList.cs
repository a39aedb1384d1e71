/*
 * List of rasters that also wraps a native object, indexed through Item.
 */
using System.Collections.Generic;
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces;

[DefaultMember("Item")]
public interface IRasterList : IList<IRaster>, INativeWrapper
{
}
