/*
 * Owns one OpenGL 2D texture name, -1 meaning none. Create generates and binds it, turns on
 * automatic mipmapping, lets the subclass's TexImage upload level 0, then sets 16× anisotropic and
 * trilinear filtering; Release deletes the name once.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace G3D.Texture
{
    public class Texture : IDisposable
    {
        private int iId = -1;

        /// <summary>
        /// The base version uploads nothing; overrides run with the new texture bound.
        /// </summary>
        protected virtual void TexImage()
        {

        }

        protected void Create()
        {
            iId = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, iId);
            // Set before TexImage so the upload itself builds the mipmap levels that
            // LinearMipmapLinear samples.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.GenerateMipmap, 1);

            TexImage();

            GL.TexParameter(TextureTarget.Texture2D, (TextureParameterName)ExtTextureFilterAnisotropic.TextureMaxAnisotropyExt, 16f);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.LinearMipmapLinear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
        }

        public int Id
        {
            get
            {
                return iId;
            }
        }

        public void Bind()
        {
            GL.BindTexture(TextureTarget.Texture2D, iId);
        }

        public static void UnbindAll()
        {
            GL.BindTexture(TextureTarget.Texture2D, 0);
        }

        public void Release()
        {
            // Does nothing if Create never ran or the texture was already released.
            if (iId != -1)
            {
                GL.DeleteTexture(iId);
                iId = -1;
            }
        }

        public virtual void Dispose()
        {
            Release();
        }
    }
}
