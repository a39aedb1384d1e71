/*
 * Collects polygon vertices by clicking and returns them as a closed LinearRing through a
 * callback, drawing a rubber-band outline and a dimension overlay while the cursor moves.
 * _helperPoly holds the placed vertices, then a rubber-band vertex that follows the cursor, and
 * from the second click on a closing entry added from the first vertex. MouseDown, MouseMove,
 * Update, Undo and the right-click finish all index the list by that layout. Update turns the last
 * segment into a dimension drawing: an offset parallel line, extension lines, an arc and labels
 * for angle and length. Undo records each removed vertex as a left-click event, and Redo replays
 * it with snapping bypassed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using Vertex3D = BravaZa.GeoCAD.Models.Vertex3D;
using LinearRing = BravaZa.GeoCAD.Models.LinearRing;

namespace BravaZa.GeoCAD.Commands.Helper
{
    public class CreateRing : AbstractCommand
    {
        /// <summary>
        /// After three clicks the list holds five entries: p0, p1, p2, the rubber-band vertex and
        /// the closing entry.
        /// </summary>
        internal readonly HelperPoly _helperPoly;
        internal readonly HelperLine _angleLine;
        internal readonly HelperText _angleText;
        internal readonly HelperText _distanceText;
        internal readonly HelperArc _helperArc;
        /// <summary>
        /// Dimension line parallel to the current segment, offset by 32 screen pixels; its ends
        /// anchor the extension lines, and its middle anchors the distance label.
        /// </summary>
        internal readonly HelperLine _parallelLine;
        /// <summary>
        /// Extension lines from the segment's start and end to the matching ends of _parallelLine.
        /// </summary>
        internal readonly HelperLine _steepFirst;
        internal readonly HelperLine _steepLast;
        /// <summary>
        /// Shown at the first vertex while the cursor is within snap tolerance of it, marking the
        /// ring's start.
        /// </summary>
        internal readonly HelperCircle _vertexCircle;

        /// <summary>
        /// Receives the finished ring, or null when the user finishes with too few vertices.
        /// </summary>
        internal readonly Action<ILinearRing> _commandCallback;
        /// <summary>
        /// All helpers are created first, then the message, cursor, canvas and callback are set; if
        /// any step throws, Dispose(true) releases what was built and the exception is rethrown.
        /// </summary>
        public CreateRing(IProject project, Action<ILinearRing> commandCallback) : base(project, null)
        {
            try
            {
                _helperPoly = new HelperPoly(this) { StrokeColor = 0, Visible = false };
                _parallelLine = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _steepFirst = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _steepLast = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _angleLine = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _helperArc = new HelperArc(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _distanceText = new HelperText(this);
                _angleText = new HelperText(this);
                _vertexCircle = new HelperCircle(this) { Visible = false, StrokeColor = 84, Filled = false };

                UpdateMessage("Alanın ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);

                _commandCallback = commandCallback;
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Same setup as the project constructor, but tied to an owning command.
        /// </summary>
        public CreateRing(AbstractCommand owner, Action<ILinearRing> commandCallback) : base(owner.Project, owner)
        {
            try
            {
                _helperPoly = new HelperPoly(this) { StrokeColor = 0, Visible = false };
                _parallelLine = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _steepFirst = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _steepLast = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _angleLine = new HelperLine(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _helperArc = new HelperArc(this) { PenStyle = DashStyle.Dot, StrokeColor = 48 };
                _distanceText = new HelperText(this);
                _angleText = new HelperText(this);
                _vertexCircle = new HelperCircle(this) { Visible = false, StrokeColor = 84, Filled = false };

                UpdateMessage("Alanın ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);

                _commandCallback = commandCallback;
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Message must be set on the main form's UI thread; from another thread the call is
        /// marshalled there through Invoke.
        /// </summary>
        internal void UpdateMessage(string message)
        {
            Form form = (Form)HostApplication.MainForm;
            if (form.InvokeRequired)
                form.Invoke(new Action<string>(UpdateMessage), message);
            else
                Message = message;
        }
        internal void UpdateCursor(CommandCursor cursor)
        {
            Form form = (Form)HostApplication.MainForm;
            if (form.InvokeRequired)
                form.Invoke(new Action<CommandCursor>(UpdateCursor), cursor);
            else
                Cursor = cursor;
        }

        public override CommandFlags CommandFlag => CommandFlags.AddToCommandList;

        public override ObjectQuery CommandScope => ObjectQuery.Polygon;

        /// <summary>
        /// Keystrokes are ignored, and the override is sealed so subclasses cannot handle them
        /// either.
        /// </summary>
        public sealed override void KeyDown(KeyEventArgs e)
        {
        }
        /// <summary>
        /// The cast to the concrete LinearRing means only that type can be posted here.
        /// </summary>
        public void Send(object obj)
        {
            _commandCallback((LinearRing)obj);
        }
        public sealed override void MouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // More than 4 entries means at least three placed vertices besides the rubber-band
                // and closing ones. For example, 5 entries gives a ring of 4: three placed vertices
                // plus the closing copy. With 4 or fewer, the callback gets null.
                int count = _helperPoly.Count;
                if (count > 4)
                {
                    // The ring is sized before the rubber-band entry is removed. With count 5 it
                    // gets 4 slots, and after RemoveAt(3) the list [p0, p1, p2, closing] lines up
                    // index for index with it.
                    LinearRing ring = new LinearRing(count - 1, RingState.Positive);
                    _helperPoly.RemoveAt(count - 2);
                    for (int index = 0; index < ring.Count; index++)
                    {
                        IPolyVertex vertex1 = ring[index];
                        IVertex3D vertex2 = _helperPoly[index];
                        ((IVertex3D)vertex1).@set(vertex2);
                    }
                    // The callback is posted to the current synchronization context rather than
                    // called directly, so it runs after this handler and the Dispose below. The
                    // null branch, by contrast, calls it synchronously.
                    SynchronizationContext.Current.Post(Send, ring);
                }
                else
                {
                    _commandCallback(null);
                }
                Dispose();
            }
        }
        public sealed override void MouseDown(MouseEventArgs e)
        {
            int count = _helperPoly.Count;
            if (e.Button == MouseButtons.Left)
            {
                // A replayed redo position is accepted without a snap check. A real click must
                // pass the snap check, and it clears the redo history.
                if (RedoMode || Project.CheckSnap())
                {
                    if (!RedoMode)
                        CommandEvents.Clear();

                    Project.LastPosition = Project.MousePosition;
                    // First click: the same position is added twice, giving the first vertex and
                    // the rubber band that MouseMove drags.
                    if (count == 0)
                    {
                        _helperPoly.Add(Project.MousePosition);
                        _helperPoly.Add(Project.MousePosition);
                        _helperPoly._isHot = true;
                        UpdateMessage("Alanın sonraki noktasını gösteriniz...");
                    }
                    else if (count == 2)
                    {
                        // Second click: the rubber band at index 1 becomes the fixed second
                        // vertex. A new rubber band and a closing entry from the first vertex are
                        // then appended, so count goes from 2 to 4.
                        IVertex3D first = _helperPoly[0];
                        if (Project.SteepMode)
                            Project.CheckSteepMode(first, Project.MousePosition);
                        _helperPoly[1].@set(Project.MousePosition);
                        _helperPoly.Add(Project.MousePosition);
                        _helperPoly.Add(_helperPoly[0]);
                    }
                    else
                    {
                        // Later clicks: the rubber-band entry at count - 2 is set to the click and
                        // inserted at its own index, ahead of the rubber band, so the closing
                        // entry stays last; count 4 becomes 5.
                        IVertex3D last = _helperPoly[count - 2];
                        if (Project.SteepMode)
                            Project.CheckSteepMode(last, Project.MousePosition);
                        last.@set(Project.MousePosition);
                        _helperPoly.Insert(count - 2, last);
                    }
                }
            }
        }
        public sealed override void MouseMove(MouseEventArgs e)
        {
            int count = _helperPoly.Count;
            // Nothing has been placed yet, so there is no preview to update.
            if (count == 0)
                return;

            // With count 2 the rubber band is index 1, because count - 2 would be the first
            // vertex; otherwise it sits just before the closing entry.
            IVertex3D previous = count != 2 ? _helperPoly[count - 2] : _helperPoly[1];
            // Steep mode squares the cursor to the last placed vertex, just before the rubber band.
            if (Project.SteepMode)
                Project.CheckSteepMode(_helperPoly[count != 2 ? count - 3 : 0], Project.MousePosition);
            previous.@set(Project.MousePosition);
            // The start marker is checked only once the closing entry exists, from count 4 on. The
            // snap tolerance is re-read on each move and serves as both the circle's radius and
            // the match distance.
            if (count > 3)
            {
                double tolerance = Project.SnapTolerance();
                _vertexCircle.Radius = tolerance;
                if (_helperPoly[0].IsSame(Project.MousePosition, tolerance))
                {
                    _vertexCircle.@set(_helperPoly[0]);
                    _vertexCircle.Visible = true;
                }
                else
                {
                    _vertexCircle.Visible = false;
                }
            }
            Update();
            InternalDraw(true);
        }

        /// <summary>
        /// Rebuilds the dimension overlay for the segment from the last placed vertex to the rubber
        /// band, or for the first segment when count is 2.
        /// </summary>
        public void Update()
        {
            int count = _helperPoly.Count;
            if (count == 0)
            {
                _parallelLine.Visible = false;
                _angleLine.Visible = false;
                _steepFirst.Visible = false;
                _steepLast.Visible = false;
                _helperArc.Visible = false;
                _angleText.Visible = false;
                _distanceText.Visible = false;
            }
            else
            {
                IVertex3D start;
                IVertex3D end;
                if (count == 2)
                {
                    start = _helperPoly[0];
                    end = _helperPoly[1];
                }
                else
                {
                    start = _helperPoly[count - 3];
                    end = _helperPoly[count - 2];
                }
                double distance = start.Distance(end);
                // Below 0.001 the segment is treated as degenerate, and the method returns early,
                // leaving the helpers as last drawn.
                if (distance < 0.001)
                    return;
                // 32 screen pixels converted to a map distance; the sign selects the side of the
                // segment the parallel line is placed on.
                double minimum = -Project.PixelToDistance(32);
                GMath.MakeParallel(start, end, minimum, _parallelLine.First, _parallelLine.Last);
                // The offset line keeps the segment's direction, so its angle serves as the arc's
                // sweep around start, beside _angleLine, a horizontal line from start as long as
                // the segment.
                double angle = _parallelLine.Angle;
                _helperArc.@set(start);
                _helperArc.Radius = distance;
                _helperArc.SweepAngle = angle;
                _angleLine.First = start;
                _angleLine.Last.Y = start.Y;
                _angleLine.Last.X = start.X + distance;
                _steepFirst.First = start;
                _steepFirst.Last = _parallelLine.First;
                _steepLast.First = end;
                _steepLast.Last = _parallelLine.Last;
                _angleText.@set(_helperArc.ArcCenter());
                _distanceText.@set(_parallelLine.Middle);
                // Both labels use three decimals; for example, a 12.3456 m segment is shown as "
                // 12.346 m".
                _angleText.Text = $" {angle:F3} grad";
                _distanceText.Text = $" {distance:F3} m";
                // The graphic helpers are switched on together, only while the parallel line is
                // still hidden; the two text helpers are not part of this switch.
                if (!_parallelLine.Visible)
                {
                    _parallelLine.Visible = _steepFirst.Visible = _steepLast.Visible = _angleLine.Visible = _helperArc.Visible = true;
                }
            }
        }
        /// <summary>
        /// Redo is available while recorded undo events remain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool RedoAvaible() => CommandEvents.Count != 0;
        [SuppressMessage("ReSharper", "InvertIf")]
        public override void Redo()
        {
            // Replays the most recently undone click. The event is popped, the project's mouse
            // position is temporarily set to the recorded vertex, and the handler runs in
            // RedoMode, so it skips snapping and keeps the remaining history.
            int index = CommandEvents.Count - 1;
            if (index != -1)
            {
                CommandEvent commandEvent = CommandEvents[index];
                CommandEvents.RemoveAt(index);
                MouseEventArgs eventArgs = new MouseEventArgs(commandEvent.Button, 1, 0, 0, 0);
                // The live cursor position is saved as a copy so it can be restored after the
                // replay.
                Vertex3D lastPosition = new Vertex3D(Project.MousePosition);
                Project.MousePosition = commandEvent.Vertex;
                RedoMode = true;
                switch (commandEvent.Event)
                {
                    case Event.MouseDown:
                        MouseDown(eventArgs);
                        break;
                    case Event.MouseUp:
                        MouseUp(eventArgs);
                        break;
                    // Move events need no replay, since the MouseMove call after the switch
                    // refreshes the preview.
                    case Event.MouseMove:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Restoring the position before the MouseMove below brings the rubber band back to
                // the real cursor instead of leaving it on the replayed vertex.
                Project.MousePosition = lastPosition;
                RedoMode = false;
                // update draw
                MouseMove(eventArgs);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool UndoAvaible() => _helperPoly.Visible;
        /// <summary>
        /// Removes the most recent vertex and records it as a left MouseDown at that position, so
        /// Redo can put it back.
        /// </summary>
        public override void Undo()
        {
            CommandEvent commandEvent = new CommandEvent { Button = MouseButtons.Left, Event = Event.MouseDown };
            int count = _helperPoly.Count;
            switch (count)
            {
                // Only the first vertex and the rubber band exist: the list is emptied, the
                // command goes back to waiting for a first point, and the canvas is cleared.
                case 2:
                    commandEvent.Vertex = new Vertex3D(_helperPoly[0]);
                    _helperPoly.Clear();
                    _helperPoly._isHot = false;
                    UpdateMessage("Alanın ilk noktasını gösteriniz...");
                    ClearCanvas(DefaultCanvas);
                    Project.ActiveControl.UpdateDraw();
                    break;
                // Two placed vertices: trimming to two entries drops the rubber band and the
                // closing entry, and the second vertex at index 1 becomes the new rubber band.
                case 4:
                    commandEvent.Vertex = new Vertex3D(_helperPoly[1]);
                    _helperPoly.Resize(2);
                    break;
                // For example, count 5 records p2 and removes the rubber band at index 3, which
                // leaves p2 just before the closing entry, where it now serves as the rubber band.
                default:
                    commandEvent.Vertex = new Vertex3D(_helperPoly[count - 3]);
                    _helperPoly.RemoveAt(count - 2);
                    break;
            }
            CommandEvents.Add(commandEvent);
            // A synthetic move with no button redraws the preview and pulls the new rubber band to
            // the cursor.
            MouseMove(new MouseEventArgs(MouseButtons.None, 1, 0, 0, 0));
        }
    }
}
