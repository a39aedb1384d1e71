/*
 * Runs a short modal command that takes a geometry list, copies it into the command's native
 * geometry set, and waits for one input: a left mouse press reports true, any other mouse press or
 * Escape reports false. It then disposes itself and passes the result and the original list to the
 * callback.
 */
using DevExpress.XtraBars;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System;
using BravaZa.GeoCAD.Models;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands;

public unsafe partial class ReportHelper : AbstractCommand
{
    internal ReportHelperCallBack _Callback;
    internal INativeList<IGeometry> geometries;

    public ReportHelper(IProject project, INativeList<IGeometry> list, ReportHelperCallBack callback) : base(project, (BarButtonItem)null!)
    {
        // If any step below throws, the finally block disposes the partly built command before the
        // exception propagates.
        var needDispose = true;
        try
        {
            _Callback = callback;
            geometries = list;
            // Copies the list's native geometries into this command's own set; the list object
            // itself is kept for the callback.
            GeometrySetN.Copy(&nativeWrapper->Geometries, (Geometries*)list.Handle.ToPointer(), false);
            var canvas = CreateCanvas(false);
            _defaultCanvas = canvas;
            Cursor = CommandCursor.Draw;

            GC.KeepAlive(this);

            needDispose = false;
        }
        finally
        {
            if (needDispose)
            {
                base.Dispose(true);
            }
        }
    }

    public sealed override void KeyUp(KeyEventArgs e)
    {
        // Input that arrives once nativeWrapper is null is ignored.
        if (nativeWrapper != null && e.KeyCode == Keys.Escape)
        {
            DoCallBack(false);
        }
    }

    public sealed override void MouseDown(MouseEventArgs e)
    {
        if (nativeWrapper != null)
        {
            // Any mouse button ends the command. Only the left button counts as success.
            Project.CancelDraw();

            DoCallBack(e.Button == MouseButtons.Left);
        }
    }

    public sealed override void OnDraw()
    {
    }

    public sealed override CommandFlags CommandFlag => CommandFlags.AddToCommandList;

    /// <summary>Ends the command, then hands the result and the list to the callback.</summary>
    internal void DoCallBack(bool result)
    {
        // The callback is read before Dispose so that it can still be invoked after the command is
        // torn down.
        var callback = _Callback;
        Dispose();
        callback?.Invoke(result, geometries);
    }
}
