/*
 * Waits for one click in the drawing. A left click that lands inside polygons hands them to the
 * selected callback, and a right click cancels. Both outcomes dispose the command first, which
 * takes it off the command stack before the callback runs. A left click that finds nothing leaves
 * the command active for another try.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using BravaZa.GeoCAD.Commands;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using Geometry = BravaZa.GeoCAD.Models.Geometry;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace BravaZa.GeoCAD.Commands;

public class SelectPolygonCommand : AbstractCommand
{
    private readonly Action<INativeList<IPolygon3D>> _selected;
    private readonly Action _cancel;
    private readonly bool _firstBreak;

    public SelectPolygonCommand(IProject project, Action<INativeList<IPolygon3D>> selected, Action cancel, bool firstBreak)
        : base(project, (ICommand)null)
    {
        // If storing the callbacks throws, Dispose(true) releases the native command made by the
        // base constructor rather than leaving it on the stack.
        var dispose = false;
        try
        {
            _selected = selected;
            _cancel = cancel;
            _firstBreak = firstBreak;
            dispose = true;
        }
        finally
        {
            if (!dispose)
            {
                Dispose(true);
            }
        }
    }

    /// <summary>
    /// Because this flag set lacks SelectCommand, pushing this command suspends the one beneath it.
    /// </summary>
    public sealed override CommandFlags CommandFlag => CommandFlags.AddToCommandList;

    public sealed override void MouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            Dispose();
            _cancel.Invoke();
        }
        if (e.Button == MouseButtons.Left)
        {
            unsafe
            {
                Geometries* native = (Geometries*)global::Module1.@new(16u);
                var created = false;
                Geometries* list;
                try
                {
                    // The list given to PointInPolygon is a new native one built in a 16-byte
                    // block, which is freed here only if grr throws.
                    list = native != null ? global::Module1.grr(native) : null;
                    created = true;
                }
                finally
                {
                    if (!created)
                    {
                        global::Module1.delete(native, 16u);
                    }
                }
                var geometries = new Geometries<IPolygon3D>(list, ObjectFactory.Default);
                // When firstBreak is set, FindOption.FirstBreak is passed instead of None.
                if (Project.PointInPolygon(geometries, MousePosition, _firstBreak ? Types.FindOption.FirstBreak : Types.FindOption.None))
                {
                    Dispose();
                    _selected.Invoke(geometries);
                }
            }
        }
    }
}
