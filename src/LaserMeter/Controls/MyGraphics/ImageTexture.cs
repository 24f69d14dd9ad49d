/*
 * Cache entry that pairs a bitmap with its texture; GetImage matches entries by that bitmap.
 */
using System.Drawing;

namespace LaserMeter.Controls.MyGraphics
{
    class ImageTexture : TextureBuffer
    {
        public object Bmp = null;
        public ImageTexture(Bitmap Img) : base(new G3D.Texture.BitmapTexture(Img)) { Bmp = Img; }
    }
}
