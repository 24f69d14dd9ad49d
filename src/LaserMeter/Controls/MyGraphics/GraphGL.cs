/*
 * Implements the Graph drawing calls with immediate-mode OpenGL, turning text and bitmaps into
 * textures kept in two static caches shared by every instance. Each draw call uses the depth
 * offset dZ and then steps it, so later shapes get a different depth; Clear resets it. Cached
 * entries expire through ProcessTextures, which ticks each one and drops those left unused for the
 * TextureBuffer countdown, while Invalidate empties both caches at once. The Graphics passed in is
 * used only to measure text.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
using G3D.Texture;
using LaserMeter.Controls.GLRenderer;

namespace LaserMeter.Controls.MyGraphics
{
    class GraphGL : Graph
    {
        /// <summary>
        /// Depth offset for the next primitive. It starts at 0 and falls by 0.001 per draw, so it
        /// is -0.003 after three draws until Clear resets it.
        /// </summary>
        private float dZ = 0.0f;
        private Graphics G;
        public GraphGL(GraphScript S, Graphics G, int W, int H) : base(W, H) { this.G = G; }

        /// <summary>
        /// The caches are static and each access locks on the list object itself.
        /// </summary>
        private static List<ImageTexture> Images = new List<ImageTexture>();
        private static List<StringTexture> Strings = new List<StringTexture>();
        public static void Invalidate() { lock (Images) { Images.Clear(); } lock (Strings) { Strings.Clear(); } }

        public static void ProcessTextures() 
        {
            lock (Images)
            {
                // Tick counts an entry down and releases its texture at zero; RemoveAll then drops
                // it inside the same lock, so a lookup never returns a released entry.
                Images.ForEach(T => T.Tick());
                Images.RemoveAll(T => T.ToRemove);
            }

            lock (Strings)
            {
                Strings.ForEach(T => T.Tick());
                Strings.RemoveAll(T => T.ToRemove);
            }            
        }

        private void IncrementZ() { dZ -= 0.001f; }
        
        public override void Clear(Color C)
        {
            // Resetting dZ here restarts the depth sequence for each frame.
            dZ = 0.0f; GL.ClearColor(C);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        public override void DrawRectangle(Pen P, float X, float Y, float W, float H)
        {
            // Unbinding matters because Init sets Replace mode: a still-bound texture would paint
            // over the pen colour.
            Texture.UnbindAll();
            GL.Color3(P.Color); GL.LineWidth(P.Width);
            GL.PushMatrix();
                GL.Translate(X, Y, -dZ);
                GL.Begin(PrimitiveType.LineLoop);
                    GL.Normal3(0, -1, 0);
                    GL.Vertex3(0, 0, 0);
                    GL.Vertex3(0, H, 0);
                    GL.Vertex3(W, H, 0);
                    GL.Vertex3(W, 0, 0);
                GL.End();
            GL.PopMatrix();
            IncrementZ();
        }

        public override void FillRectangle(Color C, float X, float Y, float W, float H)
        {
            Texture.UnbindAll();
            GL.Color3(C); DrawRect(new RectangleF(X, Y, W, H), dZ); 
            IncrementZ();
        }

        public override void DrawLine(Pen P, float XF, float YF, float XT, float YT)
        {
            Texture.UnbindAll();
            GL.PushMatrix();
                GL.Color3(P.Color); GL.LineWidth(P.Width);
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(XF, YF, dZ);
                GL.Vertex3(XT, YT, dZ);
                GL.End();
            GL.PopMatrix();
            IncrementZ();
        }

        /// <summary>
        /// Measures with the GDI+ Graphics given at construction, the same object GetString uses to
        /// size point-placed text bitmaps.
        /// </summary>
        public override SizeF MeasureString(String Text, Font F) { return G.MeasureString(Text, F); }

        public override void DrawString(String Text, Font F, Color C, RectangleF layoutRectangle, StringFormat SF)
        {
            var Tex = GetString(Text, F, C, layoutRectangle, SF);
            DrawRect(layoutRectangle, Tex, dZ); IncrementZ();
        }

        public override void DrawString(String Text, Font F, Color C, PointF org)
        {
            // Empty text draws nothing and leaves dZ unchanged. Otherwise the quad takes the
            // texture bitmap's own pixel size, so the text is not scaled.
            if (Text.Length > 0) { var Tex = GetString(Text, F, C); DrawRect(new RectangleF(org.X, org.Y, (Tex.T as BitmapTexture).Width, (Tex.T as BitmapTexture).Height), Tex, dZ); IncrementZ(); }
        }

        public override void DrawImage(Bitmap B, Point P)
        {
            var Tex = GetImage(B);
            DrawRect(new RectangleF(P.X, P.Y, B.Width, B.Height), Tex, dZ); IncrementZ();
        }

        /// <summary>
        /// Returns the cached entry whose Bmp equals this bitmap; otherwise it wraps the bitmap in
        /// a new texture and caches it.
        /// </summary>
        private TextureBuffer GetImage(Bitmap B)
        {
            lock (Images)
                foreach (var T in Images)
                    if (B.Equals(T.Bmp)) return T;

            var TB = new ImageTexture(B);
            lock (Images) { Images.Add(TB); }
            return TB;
        }

        private TextureBuffer GetString(String S, Font F, Color C)
        {
            lock (Strings)
            {
                var Array = Strings.ToArray();
                // Only point-placed entries match here, as their bitmap is sized to the text.
                foreach (var T in Array) if ((T.Text.CompareTo(S) == 0) && (T.F == F) && (T.C == C) && T.Size.IsEmpty) return T;
            }

            // The bitmap is the measured size rounded up. For example, a width of 40.2 gives
            // Convert.ToInt32(41.19) = 41 pixels.
            var Measured = G.MeasureString(S, F);

            var Img = new Bitmap(System.Convert.ToInt32(Measured.Width + 0.99f), System.Convert.ToInt32(Measured.Height + 0.99f), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(Img))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.FromArgb(0xffffff));
                using (var B = new SolidBrush(C)) g.DrawString(S, F, B, 0, 0);
            }

            // The new entry keeps an empty Size, which is how the point lookup above recognises
            // it.
            var Texture = new BitmapTexture(Img);
            var NT = new StringTexture(S, F, Texture) { C = C };
            lock (Strings) { Strings.Add(NT); }
            return NT;
        }

        /// <summary>
        /// Rectangle-placed variant. The cache key adds the layout size and StringFormat, and the
        /// text is wrapped into a bitmap the size of the layout rectangle on an opaque white
        /// background.
        /// </summary>
        private TextureBuffer GetString(String S, Font F, Color C, RectangleF layoutRectangle, StringFormat SF)
        {
            lock (Strings)
            {
                var Array = Strings.ToArray();
                foreach (var T in Array) if ((T.Text.CompareTo(S) == 0)) { if (T.F.Equals(F) && (T.C == C) && (T.Size == layoutRectangle.Size) && (T.SF == SF)) return T; }
            }
            
            var Img = new Bitmap(Convert.ToInt32(layoutRectangle.Width + 0.99f), Convert.ToInt32(layoutRectangle.Height + 0.99f), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(Img))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                using (var B = new SolidBrush(C)) g.DrawString(S, F, B, new RectangleF(0, 0, layoutRectangle.Width, layoutRectangle.Height), SF);
            }

            var Texture = new BitmapTexture(Img);
            var NT = new StringTexture(S, F, Texture) { C = C, Size = layoutRectangle.Size, SF = SF };
            lock (Strings) { Strings.Add(NT); }
            return NT;
        }

        /// <summary>
        /// Draws an untextured quad with its corner at R.Left, R.Top, moved to depth -Z, using the
        /// current GL colour.
        /// </summary>
        protected void DrawRect(RectangleF R, float Z = 0.0f)
        {
            GL.PushMatrix();
                GL.Translate(R.Left, R.Top, -Z);
                GL.Begin(PrimitiveType.Quads);
                    GL.Normal3(0, -1, 0);
                    GL.Vertex3(0, 0, 0);
                    GL.Vertex3(0, R.Height, 0);
                    GL.Vertex3(R.Width, R.Height, 0);
                    GL.Vertex3(R.Width, 0, 0);
                GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// Draws R as two triangles split along the diagonal from the origin corner to (Width,
        /// Height), stretching the whole texture across it. T.Bind also restarts the entry's expiry
        /// countdown, so textures drawn every frame stay cached.
        /// </summary>
        protected void DrawRect(RectangleF R, TextureBuffer T, float Z = 0.0f)
        {
            Texture.UnbindAll();
            GL.PushMatrix();
                GL.Translate(R.Left, R.Top, -Z);
                T.Bind();
                GL.Begin(PrimitiveType.Triangles);
                    GL.Normal3(0, -1, 0);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(R.Width, R.Height, 0);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(0, 0, 0);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(0, R.Height, 0);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(R.Width, R.Height, 0);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(R.Width, 0, 0);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(0, 0, 0);
                GL.End();
            GL.PopMatrix();
        }
    }
}
