/*
 * Exposes only the native handle of a cross-section model input object.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionModelInput
    {
        System.IntPtr Handle { get; }
    }
}
