using BravaZa.GeoCAD.CommandForms;
using BravaZa.GeoCAD.Commands.Helper;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using BravaZa.Shared;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands;

public unsafe partial class GeometrySelector
{
    /// <summary>
    /// Starts selecting for the owner command: types limited to the owner's scope (and to the config's types),
    /// geometries inside the chosen area, the bar shown. A config also picks the layers and the mode to start in.
    /// </summary>
    public GeometrySelector(ICommand owner, GeometrySelectorConfig config = null)
        : base(owner.Project, null, (Types.Command*)global::Module1.CommandConstruct((uint)sizeof(SelectionCommand)), owner)
    {
        nativeSelector = (SelectionCommand*)nativeWrapper;
        nativeSelector->Location = Types.GeometryLocation.In;
        helperRect = new HelperRect(this) { Visible = false, StrokeColor = SelectColor };
        helperLine = new HelperLine(this) { Visible = false, StrokeColor = SelectColor };
        _defaultCanvas = CreateCanvas(false);
        commandForm = new CommandForms.GeometrySelector(this);
        geometrySelectorBar = new GeometrySelectorBar(this);
        if (config != null)
        {
            SelectionType = config.SelectionType;
            SelectObject = config.SelectObject;
            if (config.Layers.Count != 0)
                GeometrySelectorN.Filter(nativeSelector).Layers = new List<ILayer>(config.Layers);
        }
        UpdateScope(SelectObject & CommandScope);
        Cursor = CommandCursor.Select;
        Message = DefaultMessage();
        GeometrySelectorBarState = true;
        geometrySelectorBar.Show(HostApplication.MainForm);
        switch (config?.SelectionType)
        {
            case SelectionType.SelectAll: SelectAll(); break;
            case SelectionType.DrawRect: DrawRect(); break;
            case SelectionType.SelectPolygon: SelectPoly(); break;
            case SelectionType.DrawPolygon: DrawPoly(); break;
            case SelectionType.DrawLine: DrawLine(); break;
        }
    }

    /// <summary>The dialog's filters: location, layers (null: all), text and the advanced criteria.</summary>
    internal SelectionFilter Filter => GeometrySelectorN.Filter(nativeSelector);

    internal void SetFilterText(string text)
    {
        filterText = string.IsNullOrEmpty(text) ? null : text;
        Filter.Text?.Dispose();
        Filter.Text = filterText == null ? null : new Utils.TextFilter(filterText);
    }

    /// <summary>Hands the selection to the owner, ends the selector and runs the owner.</summary>
    public override void Execute()
    {
        var owner = Owner;
        GeometrySelectorN.StoreLast(nativeSelector);
        owner.PreSelect(Geometries, SelectType.Append);
        Dispose();
        owner.Execute();
    }

    /// <summary>Selects again the geometries of the project's last selection that still exist.</summary>
    public void ExecuteLastSelect()
    {
        GeometrySelectorN.SelectLast(nativeSelector);
        EndStep();
    }

    /// <summary>Callback of DrawPoly: selects relative to the drawn ring (null when the drawing was cancelled).</summary>
    public void ExecuteRing(ILinearRing ring)
    {
        if (ring != null)
            GeometrySelectorN.SelectRing(nativeSelector, ring);
        EndStep();
    }

    /// <summary>Callback of the polygon drawn from the bar or the dialog.</summary>
    public void DrawPolygonCallback(ILinearRing ring) => ExecuteRing(ring);

    /// <summary>Ends the step in progress, hides the helpers and shows the selection and its count.</summary>
    private void EndStep()
    {
        if (nativeSelector == null)
            return;
        nativeSelector->SetStateToEnd();
        lineFirstVertex = false;
        helperRect.Visible = helperLine.Visible = false;
        ClearCanvas(DefaultCanvas);
        var ctx = BeginContext(SelectedCanvas);
        DrawOther(ctx);
        ctx.Draw(Geometries, Owner.DefaultDrawParameter);
        ctx.End(true);
        ctx.Dispose();
        Cursor = CommandCursor.Select;
        Message = DefaultMessage();
    }

    public sealed override void MouseDown(MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
            return;
        var position = Project.MousePosition;
        switch (nativeSelector->Kind)
        {
            case SelectionCommandKind.SelectRectStep0:
                helperRect.First = position;
                helperRect.Last = position;
                helperRect.Visible = true;
                nativeSelector->Kind = SelectionCommandKind.SelectRectStep1;
                Message = "Kutunun ikinci noktasını gösterin";
                break;
            case SelectionCommandKind.SelectRectStep1:
                helperRect.Last = position;
                IExtent extent = helperRect;
                nativeSelector->rect = new Types.Extent { Bottom = extent.Bottom, Left = extent.Left, Top = extent.Top, Right = extent.Right };
                GeometrySelectorN.SelectRect(nativeSelector);
                EndStep();
                break;
            case SelectionCommandKind.SelectLineDraw:
                if (!lineFirstVertex)
                {
                    helperLine.First = position;
                    helperLine.Last = position;
                    helperLine.Visible = lineFirstVertex = true;
                    Message = "Hattın ikinci noktasını gösterin";
                    break;
                }
                helperLine.Last = position;
                GeometrySelectorN.SelectLine(nativeSelector, helperLine.First, helperLine.Last, Project.SnapTolerance());
                EndStep();
                break;
            case SelectionCommandKind.SelectPolyPoint:
                var polygon = Project.PointInPolygon(position);
                if (polygon != null)
                    GeometrySelectorN.SelectPolygon(nativeSelector, polygon);
                EndStep();
                break;
            case SelectionCommandKind.SelectPolyDraw:
                // The ring command above takes the clicks.
                break;
            default:
                GeometrySelectorN.SelectSingle(nativeSelector, position, Project.SnapTolerance());
                EndStep();
                break;
        }
    }

    /// <summary>The rubber band of a rectangle or a line follows the cursor.</summary>
    public sealed override void MouseMove(MouseEventArgs e)
    {
        var kind = nativeSelector->Kind;
        if (kind == SelectionCommandKind.SelectRectStep1)
            helperRect.Last = Project.MousePosition;
        else if (kind == SelectionCommandKind.SelectLineDraw && lineFirstVertex)
            helperLine.Last = Project.MousePosition;
        else
            return;
        var ctx = BeginContext(DefaultCanvas);
        ctx.ClearCanvas();
        ctx.DrawArticle();
        ctx.End(true);
        ctx.Dispose();
    }
}
