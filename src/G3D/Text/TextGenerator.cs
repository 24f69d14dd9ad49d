using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace G3D.Text
{
    /// <summary>
    /// Renders strings into bitmaps with transparent backgrounds, sized by GDI+ measurement with
    /// the given font.
    /// </summary>
    public class TextGenerator
    {
        private Font mFont;

        public TextGenerator(Font F)
        {
            mFont = F;
        }

        public Size getTextSize(String Text)
        {
            // The 1x1 bitmap only supplies a Graphics to measure with. The float size is rounded,
            // so a width of 52.6 becomes 53.
            using (Bitmap mBitmap = new Bitmap(1, 1))
            {
                using (Graphics G = Graphics.FromImage(mBitmap))
                {
                    SizeF Size = G.MeasureString(Text, mFont);
                    return new Size(Convert.ToInt32(Size.Width), Convert.ToInt32(Size.Height));
                }
            }
        }

        public Bitmap getTextBitmap(string Text, Color C)
        {
            Size Size = getTextSize(Text);

            Bitmap mBitmap = new Bitmap(Size.Width, Size.Height);

            using (Graphics G = Graphics.FromImage(mBitmap))
            {
                G.TextRenderingHint = TextRenderingHint.AntiAlias;
                G.FillRectangle(new SolidBrush(Color.FromArgb(0, C)), new Rectangle(0, 0, Size.Width, Size.Height));
                G.DrawString(Text, mFont, new SolidBrush(C), 0, 0);
            }

            return mBitmap;
        }

        public Bitmap getTextBitmap(string Text, Color C, Color O, Single OutlineWidth)
        {
            Size Size = getTextSize(Text);

            // The width grows by twice the outline width, so 100 px of text with a 3 px outline
            // gives 106 px. The height is not enlarged.
            Bitmap mBitmap = new Bitmap(Convert.ToInt32(Size.Width + OutlineWidth * 2f), Size.Height);

            using (Graphics G = Graphics.FromImage(mBitmap))
            {
                G.SmoothingMode = SmoothingMode.AntiAlias;
                G.TextRenderingHint = TextRenderingHint.AntiAlias;
                G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                // SourceCopy makes the alpha-0 fill really write the outline colour into every
                // pixel, so antialiased edges blend toward that colour. SourceOver is restored
                // before the path is drawn.
                G.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

                G.FillRectangle(new SolidBrush(Color.FromArgb(0, O)), 0, 0, mBitmap.Width, mBitmap.Height);

                GraphicsPath Path = new GraphicsPath();
                Path.AddString(Text, mFont.FontFamily, (int)(0), mFont.Height * 0.91f, new Point(0, 0), new StringFormat());

                G.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

                // The outline is stroked before the fill, so the fill covers the inner half of the
                // stroke.
                if (OutlineWidth > 0)
                    G.DrawPath(new Pen(O, OutlineWidth), Path);

                G.FillPath(new SolidBrush(C), Path);

                Path.Dispose();
            }

            return mBitmap;
        }

    }
}
