/*
 * Loads an image file into a Bitmap and uploads it as a texture through SetBitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace G3D.Texture.Format
{
    public class TextureImage : BitmapTexture
    {
        public TextureImage(string FileName)
        {
            Bitmap B = new Bitmap(FileName);
            SetBitmap(B);
        }
    }
}
