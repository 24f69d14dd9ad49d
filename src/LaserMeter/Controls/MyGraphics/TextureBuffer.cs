/*
 * Wraps a texture with an expiry countdown. Each Tick counts down from 20 and Bind restarts it.
 * Reaching zero releases the texture, runs the Remove hook and marks the entry for removal.
 */
using G3D.Texture;
using OpenTK.Graphics.OpenGL;

namespace LaserMeter.Controls.MyGraphics
{
    class TextureBuffer
    {
        public Texture T;
        private int Timeout = 0;
        public TextureBuffer(Texture T) { this.T = T; Timeout = 20; }
        public void ResetTimeout() { Timeout = 20; }
        public bool ToRemove { get { return Timeout == 0; } }
        protected virtual void Remove() {}
        public void Bind() { ResetTimeout(); T.Bind(); }
        public void Tick()
        {
            if (Timeout > 0)
            {
                Timeout--;
                if (Timeout == 0) { T.Release(); Remove(); T = null; }
            }
        }
    }
}
