using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Commands.Helper
{
    public partial class CreatePolyline
    {
        /// <summary>The polyline being drawn is shown with its vertices.</summary>
        public override GeometryDrawParameter DefaultDrawParameter => _gdp;

        /// <summary>
        /// The first click starts the polyline with the vertex plus a rubber-band copy that MouseMove keeps
        /// moving; each later click fixes the rubber-band vertex and adds a new one, so the last vertex is
        /// always the rubber band.
        /// </summary>
        public override void MouseDown(MouseEventArgs e)
        {
            // Replayed redo clicks skip the snap check, because their position was already accepted once.
            if (e.Button != MouseButtons.Left || !(RedoMode || Project.CheckSnap()))
                return;
            if (!RedoMode)
                CommandEvents.Clear();

            Project.LastPosition = Project.MousePosition;
            if (_currentPolyline == null)
            {
                _currentPolyline = Project.ActiveLayer.CreatePolyline(false);
                _currentPolyline.Add(Project.MousePosition);
                _currentPolyline.Add(Project.MousePosition);
                Geometries.Add(_currentPolyline);
                UpdateMessage("Çokludoğrunun sonraki noktasını gösteriniz...");
                return;
            }
            if (Project.SteepMode)
                Project.CheckSteepMode(_currentPolyline[_currentPolyline.Count - 2], Project.MousePosition);
            _currentPolyline.Last().@set(Project.MousePosition);
            _currentPolyline.Add(Project.MousePosition);
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_currentPolyline == null)
                return;
            int count = _currentPolyline.Count;
            IVertex3D start = _currentPolyline[count - 2];
            if (Project.SteepMode)
                Project.CheckSteepMode(start, Project.MousePosition);
            IVertex3D end = _currentPolyline.Last();
            end.@set(Project.MousePosition);
            // With two placed vertices a circle sized to the snap tolerance marks the first vertex when the
            // cursor is within reach of it.
            if (count > 2)
            {
                double tolerance = Project.SnapTolerance();
                _vertexCircle.Radius = tolerance;
                _vertexCircle.Visible = _currentPolyline[0].IsSame(Project.MousePosition, tolerance);
                _vertexCircle.@set(_currentPolyline[0]);
            }
            UpdateGuides(start, end);
            InternalDraw(true);
        }

        /// <summary>The angle and distance guides of the segment being drawn, as CreateRing lays them out.</summary>
        private void UpdateGuides(IVertex3D start, IVertex3D end)
        {
            double distance = start.Distance(end);
            if (distance < 0.001)
                return;
            GMath.MakeParallel(start, end, -Project.PixelToDistance(32), _parallelLine.First, _parallelLine.Last);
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
            _angleText.Text = $" {angle:F3} grad";
            _distanceText.Text = $" {distance:F3} m";
        }
    }
}
