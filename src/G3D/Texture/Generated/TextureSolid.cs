/*
 * Builds a Width×Height 32-bit ARGB bitmap filled with color C and uploads it through SetBitmap,
 * so C's alpha carries into every texel.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace G3D.Texture.Generated
{
    public class TextureSolid : BitmapTexture
    {
        public TextureSolid(int Width, int Height, Color C)
        {
            Bitmap B = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            using (Graphics G = Graphics.FromImage(B))
            {
                using (SolidBrush Fill = new SolidBrush(C))
                    G.FillRectangle(Fill, new Rectangle(0, 0, Width, Height));
            }

            SetBitmap(B);
        }
    }
}
