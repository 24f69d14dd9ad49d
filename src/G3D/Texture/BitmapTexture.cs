/*
 * 2D texture whose pixels come from a System.Drawing bitmap: SetBitmap stores it and runs the base
 * Create, which calls TexImage to upload the whole image. BeginUpdate lets callers draw into the
 * bitmap and EndUpdate copies it again into the texture's existing storage. Dispose deletes the GL
 * texture and the bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace G3D.Texture
{
    public class BitmapTexture : Texture
    {
        protected Bitmap B;

        /// <summary>
        /// Leaves B null; subclasses call SetBitmap before Width, Height or updates are used.
        /// </summary>
        public BitmapTexture()
        {

        }

        public BitmapTexture(Bitmap B)
        {
            SetBitmap(B);
        }

        protected void SetBitmap(Bitmap _B)
        {
            B = _B;
            Create();
        }

        public Graphics BeginUpdate()
        {
            return Graphics.FromImage(B);
        }

        public void EndUpdate()
        {
            Bind();
            BitmapData Data = B.LockBits(new Rectangle(0, 0, B.Width, B.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // TexSubImage2D rewrites storage without reallocating, so the bitmap must keep the
            // size it had at creation.
            GL.TexSubImage2D(TextureTarget.Texture2D, 0, 0, 0, Data.Width, Data.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, Data.Scan0);
            B.UnlockBits(Data);
        }

        protected override void TexImage()
        {
            BitmapData Data = B.LockBits(new Rectangle(0, 0, B.Width, B.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, Data.Width, Data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, Data.Scan0);
            B.UnlockBits(Data);
        }

        public override void Dispose()
        {
            base.Dispose();
            B.Dispose();
        }

        public virtual int Width { get { return B.Width; } }

        public virtual int Height { get { return B.Height; } }
    }
}
