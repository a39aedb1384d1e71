/*
 * Builds a 3D polyline interactively: the user picks points with the mouse, a right-click finishes
 * or cancels, and the result is handed to a callback. The constructors set up dotted helper
 * graphics, a hidden vertex circle, the prompt, the cursor and a canvas. The polyline's last
 * vertex tracks the mouse until the next point is fixed. Undo drops that tracking vertex and
 * records a left MouseDown at the point it undid. Redo replays those recorded events through the
 * mouse handlers.
 */
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using Vertex3D = BravaZa.GeoCAD.Models.Vertex3D;
using System;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands.Helper
{
    public partial class CreatePolyline : AbstractCommand
    {
        /// <summary>
        /// Receives the finished polyline, or null when fewer than three vertices exist at
        /// right-click; MouseUp calls it directly for null and through Send otherwise.
        /// </summary>
        private readonly Action<IPolyline3D> _commandCallback;
        /// <summary>
        /// The four helper lines and the arc share a dotted pen and stroke color 48; the two texts
        /// use their defaults.
        /// </summary>
        private readonly HelperLine _angleLine;
        private readonly HelperText _angleText;
        private readonly HelperText _distanceText;
        private readonly HelperArc _helperArc;
        private readonly HelperLine _parallelLine;
        private readonly HelperLine _steepFirst;
        private readonly HelperLine _steepLast;
        /// <summary>
        /// Starts hidden with stroke color 84 and no fill.
        /// </summary>
        private readonly HelperCircle _vertexCircle;

        private readonly GeometryDrawParameter _gdp;
        /// <summary>
        /// Stays null until a first point exists; its last vertex is the one that follows the
        /// mouse, which Undo and MouseUp both rely on.
        /// </summary>
        private IPolyline3D _currentPolyline;

        /// <summary>
        /// When called off the main form's thread, Invoke re-enters this method on that thread, so
        /// Message is only assigned there.
        /// </summary>
        private void UpdateMessage(string message)
        {
            Form form = (Form)HostApplication.MainForm;
            if (form.InvokeRequired)
                form.Invoke(new Action<string>(UpdateMessage), message);
            else
                Message = message;
        }

        private void UpdateCursor(CommandCursor cursor)
        {
            Form form = (Form)HostApplication.MainForm;
            if (form.InvokeRequired)
                form.Invoke(new Action<CommandCursor>(UpdateCursor), cursor);
            else
                Cursor = cursor;
        }

        /// <summary>
        /// Standalone variant: passes a null owner to the base.
        /// </summary>
        public CreatePolyline(IProject project, Action<IPolyline3D> commandCallback)
         : base(project, null)
        {
            // If anything before the flag is set throws, the finally block disposes the partly
            // built command and the exception still propagates.
            var completeSuccessfully = false;
            try
            {

                _gdp = GeometryDrawParameter.Vertex;

                _parallelLine = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _steepFirst = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _steepLast = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _angleLine = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _helperArc = new HelperArc(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _distanceText = new HelperText(this);
                _angleText = new HelperText(this);

                _vertexCircle = new HelperCircle(this)
                {
                    Visible = false,
                    StrokeColor = 84,
                    Filled = false,
                };

                // The cast's result is discarded; if the main form is not a Form it throws here,
                // before the prompt is shown, and the finally block cleans up.
                _ = (Form)HostApplication.MainForm;
                UpdateMessage("Çokludoğrunun ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);

                _commandCallback = commandCallback;

                completeSuccessfully = true;
            }
            finally
            {
                if (!completeSuccessfully)
                    Dispose(true);
            }
        }


        /// <summary>
        /// Nested variant: takes the project from the owner and passes the owner to the base; the
        /// remaining setup matches the other constructor.
        /// </summary>
        public CreatePolyline(AbstractCommand owner, Action<IPolyline3D> commandCallback)
            : base(owner.Project, owner)
        {

            var completeSuccessfully = false;
            try
            {

                _gdp = GeometryDrawParameter.Vertex;

                _parallelLine = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _steepFirst = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _steepLast = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _angleLine = new HelperLine(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _helperArc = new HelperArc(this)
                {
                    PenStyle = DashStyle.Dot,
                    StrokeColor = 48,
                };

                _distanceText = new HelperText(this);
                _angleText = new HelperText(this);

                _vertexCircle = new HelperCircle(this)
                {
                    Visible = false,
                    StrokeColor = 84,
                    Filled = false,
                };

                _ = (Form)HostApplication.MainForm;
                UpdateMessage("Çokludoğrunun ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);

                _commandCallback = commandCallback;

                completeSuccessfully = true;
            }
            finally
            {
                if (!completeSuccessfully)
                    Dispose(true);
            }
        }

        public override void Execute()
        {
        }

        public override CommandFlags CommandFlag => CommandFlags.AddToCommandList;

        public override ObjectQuery CommandScope => ObjectQuery.Polygon;

        public sealed override void KeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Target of the Post in MouseUp; unboxes the posted state back into a polyline.
        /// </summary>
        public void Send(object obj)
        {
            _commandCallback.Invoke((IPolyline3D)obj);
        }

        public override void MouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // For example [A, B, m] has Count 3, so the tracking vertex m is removed and [A,
                // B] is sent; [A, m] or no polyline yields null.
                if (_currentPolyline is { Count: > 2 })
                {
                    _currentPolyline.RemoveAt(_currentPolyline.Count - 1);
                    _currentPolyline.Update();

                    // Post queues Send on the current synchronization context, so the callback
                    // runs after this handler returns and after the Dispose below.
                    SynchronizationContext.Current.Post(Send, _currentPolyline);

                }
                else
                {
                    _commandCallback.Invoke(null);
                }

                Dispose();
            }
        }

        public override bool UndoAvaible()
        {
            return _currentPolyline != null;
        }

        /// <summary>
        /// Callers must check UndoAvaible first, since _currentPolyline is read without a null
        /// check.
        /// </summary>
        public override void Undo()
        {
            var polylineLength = _currentPolyline.Count;
            var commandEvent = new CommandEvent
            {
                Button = MouseButtons.Left,
                Event = Event.MouseDown
            };
            // With only [A, m], the whole polyline is dropped, the canvas is cleared, and a
            // MouseDown at A is stored so Redo can restart from A.
            if (polylineLength == 2)
            {
                Geometries.Clear();
                commandEvent.Vertex = new Vertex3D(_currentPolyline[0]);
                _currentPolyline?.Dispose();
                _currentPolyline = null;
                UpdateMessage("Çoklu doğrunun ilk noktasını gösteriniz...");
                ClearCanvas(DefaultCanvas);
                Project.ActiveControl.UpdateDraw();
                CommandEvents.Add(commandEvent);
                return;
            }

            // For [A, B, C, m], C is recorded, m is removed, and C becomes the new tracking vertex
            // at the mouse, leaving [A, B, m'].
            commandEvent.Vertex = new Vertex3D(_currentPolyline[polylineLength - 2]);
            _currentPolyline.RemoveAt(polylineLength - 1);
            _currentPolyline.Last().set(Project.MousePosition);
            CommandEvents.Add(commandEvent);
            // A synthetic move with no buttons refreshes the preview after the vertex change.
            MouseMove(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        }


        public override bool RedoAvaible()
        {
            return CommandEvents.Count != 0;
        }

        public override void Redo()
        {
            // Events are replayed newest first; an empty list gives -1 and nothing happens.
            var last = CommandEvents.Count - 1;
            if (last == -1)
                return;
            var commandEvent = CommandEvents[last];
            CommandEvents.RemoveAt(last);
            var mouseEventArgs = new MouseEventArgs(commandEvent.Button, 1, 0, 0, 0);
            var mousePosition = new Vertex3D(Project.MousePosition);
            // The handler sees the recorded point as the mouse position while RedoMode is set; the
            // real position is restored afterwards.
            Project.MousePosition = commandEvent.Vertex;
            RedoMode = true;
            switch (commandEvent.Event)
            {
                case Event.MouseDown:
                    MouseDown(mouseEventArgs);
                    break;
                case Event.MouseUp:
                    MouseUp(mouseEventArgs);
                    break;
                // Recorded moves carry nothing to replay.
                case Event.MouseMove:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            RedoMode = false;
            Project.MousePosition = mousePosition;
            // Redraws the preview against the restored real mouse position.
            MouseMove(mouseEventArgs);
        }
    }
}
