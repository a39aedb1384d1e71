/*
 * Runs an interactive selection on behalf of another command, its Owner. A native SelectionCommand
 * holds the selection mode, the rectangle and the selected geometries, and this class turns mouse
 * and key input into changes of that native state, then redraws the selected canvas. Keys pick a
 * mode: select all, rectangle, polygon, line or last selection. Space opens an options dialog
 * whose scope and selection type are applied through UpdateScope and the same mode methods. A
 * right click finishes, and Escape either cancels or finishes. The selector bar is shown by
 * SelectAll, hidden on Suspend, shown again on Resume and closed in Terminate with the native
 * state.
 */
using DevExpress.XtraBars;
using BravaZa.GeoCAD.CommandForms;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using BravaZa.Shared;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands;

/// <summary> Geometry selector command. </summary>
public unsafe partial class GeometrySelector : AbstractCommand
{
    /// <summary>
    /// Native selection state. Its Kind field is the current mode, which CheckSnapActive reads and
    /// the mode methods write. Terminate destroys it and sets it to null.
    /// </summary>
    internal SelectionCommand* nativeSelector;
    internal HelperRect helperRect;
    internal HelperLine helperLine;

    /// <summary>
    /// Not read or written by any code in this class.
    /// </summary>
    internal bool lineFirstVertex;

    /// <summary>
    /// One flag per object type, filled by UpdateScope. Slot 14 is written there, so
    /// Constants.ObjectTypeCount must be at least 15 or UpdateScope throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal bool[] SelectState = new bool[Constants.ObjectTypeCount];
    internal CommandForms.GeometrySelector commandForm;
    internal GeometrySelectorBar geometrySelectorBar;
    /// <summary>
    /// Options that the dialog opened with Space is expected to fill; KeyDown reads them after an
    /// OK result.
    /// </summary>
    internal SelectionType SelectionType = SelectionType.SelectAll;
    internal ObjectQuery SelectObject = ObjectQuery.All;
    /// <summary>
    /// Set to true by SelectAll and never reset here, so from then on Resume shows the bar again.
    /// </summary>
    internal bool GeometrySelectorBarState = false;

    /// <summary> Toolbar holding or null. </summary>
    public static Bar? Toolbar { get; set; }

    /// <summary> True for cancel on ESC key. </summary>
    public bool CancelOnEscape { get; set; } = false;

    /// <summary> Filter text. </summary>
    public string? FilterText => filterText;

    /// <summary> Filter text. </summary>
    protected string? filterText;

    /// <summary> Tells if the command is restricted. </summary>
    public bool RestrictToOwnerScope { get; set; } = false;

    /// <summary>
    /// The result is marshalled as a one-byte value. The native geometry pointer is wrapped through
    /// the default object factory so that the Owner decides whether the geometry may be selected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal bool QuerySelectGeometry(Geometry* g) => Owner.QuerySelectGeometry(((IObjectFactory<IGeometry>)ObjectFactory.Default).Invoke((SpatialLite.Object*)g));

    /// <summary>
    /// Snapping is on in every mode except four: waiting for the first rectangle point, no mode,
    /// free polygon drawing and single selection.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal bool CheckSnapActive()
    {
        var kind = nativeSelector->Kind;
        return kind != SelectionCommandKind.SelectRectStep0 && kind != SelectionCommandKind.None &&
               kind != SelectionCommandKind.SelectPolyDraw && kind != SelectionCommandKind.SelectSingle;
    }

    /// <summary> Updates the object scope. </summary>
    /// <param name="scope"> New object scope. </param>
    public void UpdateScope(ObjectQuery scope)
    {
        // CommandScope is the owner's scope, so the flags are cut down to the object types the
        // owner accepts. Example: a scope of Point|Line with an owner scope of Line leaves only
        // Line.
        if (RestrictToOwnerScope)
            scope &= CommandScope;

        // Slots follow ObjectType; 9 (Ellipse) and 13 (Collection) are never written here.
        SelectState[0] = scope.HasFlag(ObjectQuery.Point);
        // Slots that are not written here keep whatever value they had before.
        SelectState[1] = scope.HasFlag(ObjectQuery.Symbol);
        SelectState[2] = scope.HasFlag(ObjectQuery.Line);
        SelectState[3] = scope.HasFlag(ObjectQuery.Polyline);
        SelectState[4] = scope.HasFlag(ObjectQuery.Polygon);
        SelectState[5] = scope.HasFlag(ObjectQuery.Curve);
        SelectState[6] = scope.HasFlag(ObjectQuery.Text);
        SelectState[7] = scope.HasFlag(ObjectQuery.Arc);
        SelectState[8] = scope.HasFlag(ObjectQuery.Circle);
        SelectState[10] = scope.HasFlag(ObjectQuery.Triangle);
        SelectState[11] = scope.HasFlag(ObjectQuery.MapSheet);
        SelectState[14] = scope.HasFlag(ObjectQuery.Raster);
        SelectState[12] = scope.HasFlag(ObjectQuery.Spiral);
        // The native side gets the whole, possibly reduced, scope as raw flags, including bits
        // that have no slot above.
        nativeSelector->Flags = (int)scope;
    }

    /// <summary> Selects all geometries in the area. </summary>
    public void SelectAll()
    {
        // Selects in native code first, so that Geometries already holds the new selection when
        // the canvas is drawn.
        GeometrySelectorN.SelectAll(nativeSelector);
        // Draws the other commands' geometries first, then this selection on top using the owner's
        // default parameters.
        var ctx = BeginContext(SelectedCanvas);
        DrawOther(ctx);
        ctx.Draw(Geometries, Owner.DefaultDrawParameter);
        ctx.End(true);
        ctx.Dispose();
        // Records that the bar should come back when the command resumes.
        GeometrySelectorBarState = true;
        if (!geometrySelectorBar.Visible)
        {
            // The bar is owned by the main form, and focus goes back to the main form after
            // showing it.
            geometrySelectorBar.Show(HostApplication.MainForm!);
            ((Form)HostApplication.MainForm!).Focus();
        }

        HostApplication.MainForm!.Notify((int)MainFormNotification.ShowStatusText, false);
        // Keeps this instance reachable until the native calls above have finished with
        // nativeSelector.
        GC.KeepAlive(this);
    }

    /// <summary> Selects all geometry within a polygon. </summary>
    public void SelectPoly()
    {
        // Picks a polygon by clicking, unlike DrawPoly, which draws one.
        nativeSelector->Kind = SelectionCommandKind.SelectPolyPoint;
        HostApplication.MainForm!.Notify((int)MainFormNotification.ShowStatusText, false);
        Message = "Seçim için alan seçiniz...";
    }

    /// <summary> Selects all geometry within a rectangle. </summary>
    public void DrawRect()
    {
        // The cursor shows drawing with snap, which matches CheckSnapActive once the mode leaves
        // SelectRectStep0.
        Cursor = CommandCursor.Draw | CommandCursor.Snap;
        nativeSelector->Kind = SelectionCommandKind.SelectRectStep0;
        // Resets the native rectangle before the first point is given.
        GeometrySelectorN.SelectRectStep0(&nativeSelector->rect, 2u);
        // The helper rectangle stays hidden until the first corner exists.
        helperRect.Visible = false;
        HostApplication.MainForm!.Notify((int)MainFormNotification.ShowStatusText, false);
        Message = "Kutunun ilk noktasını gösterin";
        GC.KeepAlive(this);
    }

    /// <summary> Selects all geometry within a polygon. </summary>
    public void DrawPoly()
    {
        nativeSelector->Kind = SelectionCommandKind.SelectPolyDraw;
        HostApplication.MainForm!.Notify((int)MainFormNotification.ShowStatusText, false);
        // Starts a ring-drawing command; ExecuteRing receives its result.
        new CreateRing(Project, ExecuteRing);
    }

    /// <summary> Selects all geometry along a line. </summary>
    public void DrawLine()
    {
        nativeSelector->Kind = SelectionCommandKind.SelectLineDraw;
        Cursor = CommandCursor.Draw | CommandCursor.Snap;
        Message = "Hattın ilk noktasını gösterin";
    }

    /// <summary> Gets number of selected geometries or "none selected" string. </summary>
    public string DefaultMessage()
    {
        string message;

        // Reads the native selection count. When the count is not zero it is read again for the
        // text, so 3 selected objects give "3 adet nesne seçildi...".
        if (GeometrySelectorN.Count(&nativeSelector->Geometries) == 0)
        {
            message = "Hiç nesne seçilmedi...";
        }
        else
        {
            message = string.Format("{0} adet nesne seçildi...", GeometrySelectorN.Count(&nativeSelector->Geometries));
        }

        GC.KeepAlive(this);
        return message;
    }

    /// <summary>
    /// A right click finishes the selection. Other buttons are ignored here.
    /// </summary>
    public sealed override void MouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            Execute();
        }
    }

    /// <summary>
    /// Escape acts on key release, so the matching key-down has already gone through KeyDown.
    /// </summary>
    public sealed override void KeyUp(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            // When cancelling, the key is marked handled and the owner command is disposed without
            // running Execute.
            if (CancelOnEscape)
            {
                e.Handled = true;

                Owner?.Dispose();
            }
            else
            {
                // Otherwise the owner's selection is emptied first, so Execute finishes with no
                // geometries.
                Owner.Geometries.Clear();
                Execute();
            }
        }
    }

    /// <summary>
    /// OemBackslash is checked first. Space, P and Ctrl+A are tested only for other keys, and P
    /// matches regardless of modifier keys.
    /// </summary>
    public sealed override void KeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.OemBackslash)
        {
            ExecuteLastSelect();
        }
        else
        {
            if (e.KeyCode == Keys.Space)
            {
                // Records whether the bar was visible so that it comes back only when the dialog
                // is cancelled. After OK it stays hidden.
                var geometrySelectorBarIsVisible = false;
                if (geometrySelectorBar.Visible)
                {
                    geometrySelectorBarIsVisible = true;
                    geometrySelectorBar.Hide();
                }

                if (commandForm.ShowDialog() == DialogResult.OK)
                {
                    // The scope is reduced by the owner's scope here, and again inside UpdateScope
                    // when RestrictToOwnerScope is set.
                    UpdateScope(SelectObject & CommandScope);

                    switch (SelectionType)
                    {
                        case SelectionType.SelectAll:
                        {
                            // Same steps as SelectAll, but the bar is neither shown nor marked for
                            // Resume.
                            GeometrySelectorN.SelectAll(nativeSelector);
                            var ctx = BeginContext(SelectedCanvas);
                            DrawOther(ctx);
                            ctx.Draw(Geometries, Owner.DefaultDrawParameter);
                            ctx.End(true);
                            ctx.Dispose();
                            break;
                        }
                        // No action for this type, and for DrawCircle below.
                        case SelectionType.SingleObject:

                            break;
                        case SelectionType.DrawRect:
                        {
                            DrawRect();
                            break;
                        }
                        case SelectionType.SelectPolygon:
                        {
                            Cursor = CommandCursor.Select;
                            nativeSelector->Kind = SelectionCommandKind.SelectPolyPoint;
                            Message = "Nesne seçimi için bir alan seçiniz...";
                            break;
                        }
                        case SelectionType.DrawPolygon:
                        {
                            nativeSelector->Kind = SelectionCommandKind.SelectPolyDraw;
                            Message = "Alanın ilk noktasını gösteriniz...";
                            // The ring result goes to DrawPolygonCallback here, unlike DrawPoly,
                            // which passes ExecuteRing.
                            new CreateRing(Project, DrawPolygonCallback);
                            break;
                        }
                        case SelectionType.DrawCircle:

                            break;
                        case SelectionType.DrawLine:
                        {
                            DrawLine();
                            break;
                        }
                    }
                }
                else if (geometrySelectorBarIsVisible)
                {
                    geometrySelectorBar.Show(HostApplication.MainForm!);
                    ((Form)HostApplication.MainForm!).Focus();
                }
            }

            else if (e.KeyCode == Keys.P)
            {
                DrawRect();
            }
            else if (e.Control && e.KeyCode == Keys.A)
            {
                // Ctrl+A selects and redraws without showing the bar or setting
                // GeometrySelectorBarState.
                GeometrySelectorN.SelectAll(nativeSelector);
                var ctx = BeginContext(SelectedCanvas);
                DrawOther(ctx);
                ctx.Draw(Geometries, Owner.DefaultDrawParameter);
                ctx.End(true);
                ctx.Dispose();
            }
        }

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Every entry in the command manager is cast to AbstractCommand, so any entry of another type
    /// throws InvalidCastException.
    /// </summary>
    protected void DrawOther(IRendererContext ctx)
    {
        for (var i = 0; i < Project.CommandManager.Count; i++)
        {
            var c = (Commands.AbstractCommand)Project.CommandManager[i];
            // Skips this command and its owner, and commands with nothing to draw. This command's
            // selection is drawn afterwards by the caller.
            if (c != this && c != Owner && c.Geometries.Count != 0)
            {
                ctx.Draw(c.Geometries, c.DefaultDrawParameter);
            }
        }

        // An owner with ForceDraw draws itself after the other commands.
        if (((Commands.AbstractCommand)Owner).CommandFlag.HasFlag((CommandFlags)CommandFlags.ForceDraw))
        {
            ((Commands.AbstractCommand)Owner).OnDraw();
        }
    }

    public sealed override CommandFlags CommandFlag =>
        CommandFlags.AddToCommandList | CommandFlags.ShowHelperArticle | CommandFlags.ForceDraw |
        CommandFlags.SelectCommand;

    /// <summary>
    /// Forwards to Owner, so Owner must be set before UpdateScope or KeyDown runs.
    /// </summary>
    public sealed override ObjectQuery CommandScope => Owner.CommandScope;

    /// <summary>
    /// The owner draws first, then the selection is drawn over it with the Selected style.
    /// </summary>
    public override void OnDraw()
    {
        ((AbstractCommand)Owner).OnDraw();
        var ctx = BeginContext(SelectedCanvas);
        ctx.Draw(Geometries, GeometryDrawParameter.Selected);
        ctx.End(false);
        ctx.Dispose();
    }

    protected override void Terminate()
    {
        // The null check makes a second call do nothing, because nativeSelector is cleared at the
        // end.
        if (nativeSelector != null)
        {
            HostApplication.MainForm!.Notify((int)MainFormNotification.ShowStatusText, false);

            // Helpers are disposed before the native selector is destroyed; base.Terminate runs
            // only after that.
            helperRect?.Dispose();
            helperLine?.Dispose();
            GeometrySelectorN.Destruct(nativeSelector);

            base.Terminate();
            geometrySelectorBar.Close();
            geometrySelectorBar?.Dispose();
            geometrySelectorBar = null!;
            nativeSelector = null;
        }
    }

    /// <summary>
    /// Only hides the bar; GeometrySelectorBarState is left unchanged for Resume.
    /// </summary>
    public override void Suspend()
    {
        geometrySelectorBar.Hide();
    }

    public override void Resume()
    {
        // The bar reappears only if SelectAll has run at least once.
        if (GeometrySelectorBarState)
        {
            geometrySelectorBar.Show(HostApplication.MainForm!);
            ((Form)HostApplication.MainForm!).Focus();
        }
    }
}
