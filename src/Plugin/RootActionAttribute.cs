/*
 * Marks an action method that InitializeType builds as a sub item able to hold
 * ChildActionAttribute children, instead of a plain button.
 */
using System;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class RootActionAttribute : Attribute
{
}
