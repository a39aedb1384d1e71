/*
 * Adds a float Z and vector operations to IVertex2D. Z is float while X and Y are double, so
 * heights keep about seven significant digits.
 */
namespace BravaZa.GeoCAD.Interfaces;

public interface IVertex3D : IVertex2D
{
    void @set(IVertex3D other);

    float Z { get; set; }

    double Magnitude();
    
    IVertex3D Cross(IVertex3D other);
    IVertex3D Add(IVertex3D other);
    IVertex3D Subtract(IVertex3D other);
}
