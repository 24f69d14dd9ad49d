/*
 * Draws textured quads in window pixel coordinates over a 3D scene. Setup saves both matrices and
 * the texture and lighting state, then sets a pixel ortho projection, alpha blending and texturing
 * with lighting and depth test off; Release pops what Setup pushed. Every Draw wraps its single
 * quad in that pair, and the Bitmap overloads upload a texture just for the one draw.
 */
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using G3D.Texture;

namespace G3D.Text
{
    public class ImageOutput
    {
        private int Width;
        private int Height;

        public ImageOutput(int W, int H)
        {
            Width = W;
            Height = H;
        }

        public void Setup()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            // Bottom and top are swapped, so y=0 is the top edge and y grows downward like bitmap
            // rows.
            GL.Ortho(0, Width, Height, 0, -100, 100);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();

            // Two pushes, matched by the two PopAttrib calls in Release.
            GL.PushAttrib(AttribMask.TextureBit);
            GL.PushAttrib(AttribMask.LightingBit);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
        }

        public void Release()
        {
            GL.Disable(EnableCap.Blend);
            GL.Enable(EnableCap.DepthTest);
            GL.PopAttrib();
            GL.PopAttrib();
            // Modelview is still the current mode from Setup, so it pops first; the method ends
            // with modelview current again.
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
        }

        public void Draw(int X, int Y, int Width, int Height, int TextureId)
        {
            Setup();

            GL.BindTexture(TextureTarget.Texture2D, TextureId);
            GL.Color3(Color.White);

            GL.Begin(PrimitiveType.Quads);
            // Texture row 0 (t=0) lands at the top edge Y, so the bitmap appears upright; X=10,
            // Y=20, 100×50 gives corners (10,70), (110,70), (110,20), (10,20).
            GL.TexCoord2(0, 1); GL.Vertex2(X, Y + Height);
            GL.TexCoord2(1, 1); GL.Vertex2(X + Width, Y + Height);
            GL.TexCoord2(1, 0); GL.Vertex2(X + Width, Y);
            GL.TexCoord2(0, 0); GL.Vertex2(X, Y);
            GL.End();

            Release();
        }

        public void Draw(int X, int Y, BitmapTexture Texture)
        {
            Draw(X, Y, Texture.Width, Texture.Height, Texture.Id);
        }

        public void Draw(int X, int Y, Bitmap Img)
        {
            // The texture exists only for this draw; Release deletes its GL name while the Bitmap
            // stays with the caller.
            BitmapTexture Tex = new BitmapTexture(Img);
            Draw(X, Y, Img.Width, Img.Height, Tex.Id);
            Tex.Release();
        }

        public void Draw(float X, float Y, int Width, int Height, int TextureId)
        {
            Setup();

            GL.BindTexture(TextureTarget.Texture2D, TextureId);
            GL.Color3(Color.White);

            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(0, 1); GL.Vertex2(X, Y + Height);
            GL.TexCoord2(1, 1); GL.Vertex2(X + Width, Y + Height);
            GL.TexCoord2(1, 0); GL.Vertex2(X + Width, Y);
            GL.TexCoord2(0, 0); GL.Vertex2(X, Y);
            GL.End();

            Release();
        }

        public void Draw(float X, float Y, Bitmap Img)
        {
            BitmapTexture Tex = new BitmapTexture(Img);
            Draw(X, Y, Img.Width, Img.Height, Tex.Id);
            Tex.Release();
        }

        public void Draw(float X, float Y, BitmapTexture Texture)
        {
            Draw(X, Y, Texture.Width, Texture.Height, Texture.Id);
        }
    }
}
