/*
 * Collection contract for cross sections behind a native handle, with a model name, a source path,
 * an int format code, and indexed read, add, remove and clear.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public interface ICrossSectionSet
    {
        System.IntPtr Handle { get; }
        string ModelName { get; set; }
        string SourcePath { get; set; }
        int SourceFormat { get; set; }

        int GetSectionCount();
        ICrossSection GetSection(int index);
        ICrossSection[] GetAllSections();
        void AddSection(ICrossSection item);
        void RemoveSectionAt(int index);
        void Clear();
    }
}
