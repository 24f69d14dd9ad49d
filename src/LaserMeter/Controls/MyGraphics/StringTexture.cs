using System.Drawing;
using G3D.Texture;
using OpenTK.Graphics.OpenGL;

namespace LaserMeter.Controls.MyGraphics
{    
    /// <summary>
    /// Cache entry for rendered text, keyed by the text and font.
    /// </summary>
    class StringTexture : TextureBuffer
    {
        public string Text;
        public Font F;
        public StringTexture(string Text, Font F, Texture T) : base(T) { this.F = F; this.Text = Text; }
        /// <summary>
        /// Also disposes the texture, beyond the Release that every expiring entry gets.
        /// </summary>
        protected override void Remove() { T.Dispose(); }
    }
}
