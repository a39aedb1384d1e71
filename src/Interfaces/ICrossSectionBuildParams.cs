/*
 * Exposes only the native handle of the cross-section build parameters.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionBuildParams
    {
        System.IntPtr Handle { get; }
    }
}
