using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using System;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Utils
{
    public partial class PolygonSelectorForm
    {
        public PolygonSelectorForm()
        {
            InitializeComponent();
            // The INI section of this dialog's settings is its type name.
            _settingSectionName = GetType().FullName;
        }

        /// <summary>
        /// Copies the focused polygon into the application's copy container, like CopyAllPolygon does
        /// for the whole list.
        /// </summary>
        private void CopySinglePolygon(object sender, EventArgs e)
        {
            var polygon = FocusedQueryPolygon();
            if (polygon == null)
                return;
            var s = _command.Project.CreateList<IGeometry>();
            s.Add(polygon);
            HostApplication.CopyContainer.Project = new Models.Project(s);
            HostApplication.CopyContainer.Reference = polygon[0][0];
        }

        /// <summary>
        /// Saves the listed polygons as KML through the export dialog, in the datum of the command's
        /// project.
        /// </summary>
        private void btExportToKML_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "KML (*.kml)|*.kml", DefaultExt = "kml" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                var s = _command.Project.CreateList<IGeometry>();
                foreach (var polygon in _polygonList)
                    s.Add(polygon);
                IProject project = new Models.Project(s);
                project.Datum = _command.Project.Datum;
                using (var form = new ExportToKML(project, dialog.FileName))
                    form.ShowDialog(this);
            }
        }
    }
}
