/*
 * Marks a class as a loadable module. PluginManager loads a type carrying it only when Id and Guid
 * equal those of its manifest entry, with Guid compared ordinally, and uses Group as the caption
 * of the ribbon page its actions go on.
 */
using System;

namespace BravaZa.GeoCAD.Plugin;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class ModuleAttribute : Attribute
{
    private int _id;

    private int _order;

    private string _group;

    private string _guid;

    public ModuleAttribute(int id, string group)
    {
        // Order stays -1 unless a named argument sets it.
        Order = -1;
        Id = id;
        Group = group;
    }

    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public int Order
    {
        get
        {
            return _order;
        }
        set
        {
            _order = value;
        }
    }

    public string Group
    {
        get
        {
            return _group;
        }
        set
        {
            _group = value;
        }
    }

    public string Guid
    {
        get
        {
            return _guid;
        }
        set
        {
            _guid = value;
        }
    }
}
