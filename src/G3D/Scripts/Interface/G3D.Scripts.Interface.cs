/*
 * Declares a camera control that rotates by given vertical and horizontal angles.
 */
using OpenTK;

namespace G3D.Scripts.Interface
{
    public interface ICameraControl { void RotateVertical(float Angle); void RotateHorizontal(float Angle); }
}
