/*
 * An action placed inside the sub item whose action Id equals Parent, instead of in a ribbon
 * group. The parent must be created earlier in the sorted order to be found.
 */
using System;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class ChildActionAttribute : ActionAttribute
{
	private int _parent;

	public ChildActionAttribute(int id, int parent, string caption)
		: base(id, caption)
	{
		Parent = parent;
	}

	public int Parent
	{
		get
		{
			return _parent;
		}
		set
		{
			_parent = value;
		}
	}
}
