/*
 * Renders strings with the stored font into GDI+ bitmaps. getTextSize measures on a throwaway 1×1
 * bitmap; one getTextBitmap draws antialiased text in C on a transparent background, the other
 * turns the glyphs into a path, strokes it with O and fills it with C in a bitmap padded by the
 * outline width. The caller owns each returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace G3D.Text
{
    public class TextGenerator
    {
        private Font mFont;

        public TextGenerator(Font F)
        {
            mFont = F;
        }

        public Size getTextSize(String Text)
        {
            using (Bitmap mBitmap = new Bitmap(1, 1))
            {
                using (Graphics G = Graphics.FromImage(mBitmap))
                {
                    SizeF Size = G.MeasureString(Text, mFont);
                    // Convert.ToInt32 rounds to nearest with ties to even, so a measured 12.5
                    // becomes 12 and can trim half a pixel.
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
                using (SolidBrush Back = new SolidBrush(Color.FromArgb(0, C)))
                    G.FillRectangle(Back, new Rectangle(0, 0, Size.Width, Size.Height));
                using (SolidBrush Fore = new SolidBrush(C))
                    G.DrawString(Text, mFont, Fore, 0, 0);
            }

            return mBitmap;
        }

        public Bitmap getTextBitmap(string Text, Color C, Color O, Single OutlineWidth)
        {
            Size Size = getTextSize(Text);

            // The width and height grow by twice the outline width, so 100 px of text with a 3 px
            // outline gives 106 px, and the path is drawn that far in, so no side of the stroke is
            // clipped.
            Bitmap mBitmap = new Bitmap(Convert.ToInt32(Size.Width + OutlineWidth * 2f), Convert.ToInt32(Size.Height + OutlineWidth * 2f));

            using (Graphics G = Graphics.FromImage(mBitmap))
            {
                G.SmoothingMode = SmoothingMode.AntiAlias;
                G.TextRenderingHint = TextRenderingHint.AntiAlias;
                G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                // SourceCopy makes the clear below replace pixels outright, leaving the outline
                // color's RGB at zero alpha; SourceOver is restored before drawing so stroke and
                // fill blend their antialiased edges.
                G.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

                using (SolidBrush Back = new SolidBrush(Color.FromArgb(0, O)))
                    G.FillRectangle(Back, 0, 0, mBitmap.Width, mBitmap.Height);

                GraphicsPath Path = new GraphicsPath();
                using (StringFormat Format = new StringFormat())
                    Path.AddString(Text, mFont.FontFamily, (int)FontStyle.Regular, mFont.Height * 0.91f, new Point(Convert.ToInt32(OutlineWidth), Convert.ToInt32(OutlineWidth)), Format);

                G.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

                if (OutlineWidth > 0)
                    using (Pen Outline = new Pen(O, OutlineWidth))
                        G.DrawPath(Outline, Path);

                // The fill comes after the stroke, so it covers the half of the pen inside the
                // glyphs and the outline shows only around them.
                using (SolidBrush Fore = new SolidBrush(C))
                    G.FillPath(Fore, Path);

                Path.Dispose();
            }

            return mBitmap;
        }

    }
}
