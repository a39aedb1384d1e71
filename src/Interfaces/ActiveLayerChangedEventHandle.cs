/*
 * Event signature that receives the layer that was active before the change and the layer that is
 * active now.
 */
namespace BravaZa.GeoCAD.Interfaces
{
    public delegate void ActiveLayerChangedEventHandle(ILayer prev, ILayer curr);
}
