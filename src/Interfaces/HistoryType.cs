/*
 * Kinds of history entry: append, delete, update, four transform variants, and block.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public enum HistoryType
    {
        Append,
        Delete,
        Update,
        TransformMove,
        TransformRotate,
        TransformScale,
        TransformGraphics,
        Block
    }
}
