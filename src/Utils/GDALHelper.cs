/*
 * Runs an external gdalw.exe, found in a gdal folder beside this assembly, either to convert a
 * raster using its extent ("gtif") or to warp it using control points ("warp"). Each call starts
 * the process, blocks until it exits and reports success as exit code 0. Warp passes the points in
 * a binary file next to the executable, which is written and closed before the process starts.
 */
using BravaZa.GeoCAD.Interfaces;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BravaZa.GeoCAD.Utils
{
    /// <summary>
    /// Pairs an image pixel position with its target X and Y; Warp writes the four fields in the
    /// order PixelX, PixelY, X, Y.
    /// </summary>
    public class GCPoint
    {
        public double PixelX;
        public double PixelY;
        public double X;
        public double Y;
    }

    public static class GDALHelper
    {
        private static readonly string Path;

        static GDALHelper()
        {
            const string exeName = "gdalw.exe";
            const string gdalFolderName = "gdal";
            // Resolved once, from the location of the executing assembly, when the class is first
            // used.
            Path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), gdalFolderName, exeName);
        }

        public static bool ConvertToGTif(IRaster raster, string target)
        {
            var processStartInfo = new ProcessStartInfo(Path);
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WindowStyle = ProcessWindowStyle.Normal;

            var ext = raster.Extent;
            // North-up geotransform: positive pixel width, negative pixel height, in invariant
            // culture. For example, extent width 100 across 50 pixels passes 2.
            processStartInfo.Arguments = System.FormattableString.Invariant(
                $"{"gtif"} \"{raster.ImagePath}\" \"{target}\" {ext.Left} {ext.Top} {ext.Width / raster.ImageWidth} {-(ext.Height / raster.ImageHeight)}");

            var process = Process.Start(processStartInfo);
            process.WaitForExit();
            // Blocks the caller until the process exits; any exit code other than 0 is reported as
            // false.
            return process.ExitCode == 0;
        }

        public static bool Warp(IRaster raster, string temp, GCPoint[] points)
        {
            var processStartInfo = new ProcessStartInfo(Path);
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;
            processStartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(Path);
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.Arguments = $"{"warp"} \"{raster.ImagePath}\" \"{temp}\"";

            // Same folder and file name as the executable, with the extension changed to .bin;
            // File.Delete does not throw when the file is absent.
            var filepath = System.IO.Path.ChangeExtension(Path, ".bin");
            File.Delete(filepath);
            using (var output = File.Create(filepath))
            using (var writer = new BinaryWriter(output))
            {
                // Each point takes 32 bytes, four 8-byte doubles, so 3 points give a 96-byte file.
                foreach (var point in points)
                {
                    writer.Write(point.PixelX);
                    writer.Write(point.PixelY);
                    writer.Write(point.X);
                    writer.Write(point.Y);
                }
            }

            // Started only after the using blocks above have closed the file, so the whole point
            // list has been written by then.
            using (var process = Process.Start(processStartInfo))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
