using System.Drawing;
using G3D.Texture;
using OpenTK.Graphics.OpenGL;

namespace LaserMeter.Controls.MyGraphics
{    
    /// <summary>
    /// Cache entry for rendered text, keyed by the text, font and colour, and for text laid into a
    /// rectangle also by its size and format; point-placed text keeps an empty Size.
    /// </summary>
    class StringTexture : TextureBuffer
    {
        public string Text;
        public Font F;
        public Color C;
        public SizeF Size;
        public StringFormat SF;
        public StringTexture(string Text, Font F, Texture T) : base(T) { this.F = F; this.Text = Text; }
        /// <summary>
        /// Also disposes the texture, beyond the Release that every expiring entry gets.
        /// </summary>
        protected override void Remove() { T.Dispose(); }
    }
}
