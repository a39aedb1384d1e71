/*
 * Lets the user pick one snapped point and hands it to a callback, optionally showing a circle of
 * a given map radius around the cursor. A left click that passes the project's snap check becomes
 * the project's last position, goes to the callback, and then the command disposes itself. A right
 * click passes null to the callback and disposes the command. Mouse moves redraw the owner's
 * preview, if there is an owner, under the cursor circle.
 */
using System;
using System.Windows.Forms;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Commands.Helper
{
    public class CreatePoint : AbstractCommand
    {
        /// <summary>
        /// Receives the chosen vertex, or null when the user cancels with a right click.
        /// </summary>
        private readonly Action<IVertex2D> _commandCallback;
        /// <summary>
        /// Radius of the cursor circle in map units; zero turns off both the circle and the canvas
        /// clear in MouseMove.
        /// </summary>
        private readonly double Buffer;

        public CreatePoint(IProject project, Action<IVertex2D> commandCallback, double buffer) : base(project, null)
        {
            // If any setup step throws, the partly built command is disposed before the exception
            // is rethrown.
            try
            {
                _commandCallback = commandCallback;
                Buffer = buffer;

                UpdateMessage("Çokludoğrunun ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Same setup as the project constructor, but tied to an owning command whose drawing
        /// MouseMove repeats beneath this one.
        /// </summary>
        public CreatePoint(AbstractCommand owner, Action<IVertex2D> commandCallback, double buffer) : base(owner.Project, owner)
        {
            try
            {
                _commandCallback = commandCallback;
                Buffer = buffer;

                UpdateMessage("Çokludoğrunun ilk noktasını gösteriniz...");
                UpdateCursor(CommandCursor.Draw | CommandCursor.Snap);
                _defaultCanvas = CreateCanvas(false);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Message has to be set on the main form's UI thread; from another thread the method
        /// re-enters itself through Invoke, and the assignment runs there.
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

        public override CommandFlags CommandFlag => CommandFlags.AddToCommandList | CommandFlags.ShowHelperArticle;
        public override ObjectQuery CommandScope => ObjectQuery.Point;
        /// <summary>
        /// Casts the payload to IVertex2D, so a payload of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public void Send(object obj)
        {
            _commandCallback((IVertex2D)obj);
        }
        public override void MouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _commandCallback(null);
                Dispose();
            }
        }
        /// <summary>
        /// Left clicks that fail the snap check are ignored, and the command stays active.
        /// </summary>
        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (Project.CheckSnap())
                {
                    // The position is recorded as the project's last position before the callback
                    // runs, and the command disposes itself only after the callback returns.
                    Project.LastPosition = Project.MousePosition;
                    Send(Project.LastPosition);
                    Dispose();
                }
            }
        }
        /// <summary>
        /// Redraws the preview on each move: the owner's drawing first, then the buffer circle,
        /// then the article, and finally ends and disposes the context.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
            HelperCircle circle = null;
            IRendererContext context = BeginContext(DefaultCanvas);
            if (Buffer != 0)
                context.ClearCanvas();

            ((AbstractCommand)Owner)?.OnDraw(context);
            if (Buffer != 0)
            {
                circle = new HelperCircle(this);
                try
                {
                    circle.@set(Project.MousePosition);
                    // With PixelRadius off, Radius is read as a map distance rather than a pixel
                    // size.
                    circle.PixelRadius = false;
                    circle.Radius = Buffer;
                    circle.StrokeColor = SelectColor;
                    context.Draw(circle);
                }
                finally
                {
                    // The temporary circle is disposed even if drawing it throws.
                    circle.Dispose();
                }
            }
            context.DrawArticle();
            context.End(true);
            context.Dispose();
        }
    }
}
