/*
 * Renders an OpenGL control on its own thread instead of the UI thread. Once the control is
 * created outside the designer, that thread builds its own graphics context on the control's
 * window and runs InitScript once. It then loops, calling PaintThread, flushing and swapping while
 * DrawingEnabled is set. Subclasses supply the drawing by overriding InitScript and PaintThread.
 * GetScreenshot and the loop share ReadBitmap and ReadedBitmap: the caller publishes a bitmap and
 * raises the flag, and the render thread fills it after a swap and clears the flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;

namespace G3D.Controls
{
    public class GlControlS : OpenTK.GLControl
    {
        /// <summary>
        /// Hands a bitmap to the render thread and spins until that thread clears ReadBitmap after
        /// its next swap. Returns null when drawing is off, the control is gone or the render
        /// thread has ended, before or while waiting.
        /// </summary>
        public Bitmap GetScreenshot()
        {
            int Width = ClientSize.Width;
            int Height = ClientSize.Height;
            if (DrawingEnabled && ControlExists)
            {
                ReadedBitmap = new Bitmap(Width, Height);
                ReadBitmap = true;
                while (ReadBitmap && DrawingEnabled && ControlExists && DrawingThread.IsAlive) System.Threading.Thread.Sleep(0);
                // A flag still set means the wait ended without a capture, so the unfilled bitmap
                // is discarded.
                Bitmap Out = ReadBitmap ? null : ReadedBitmap;
                ReadBitmap = false;
                ReadedBitmap = null;
                return Out;
            }
            return null;
        }

        protected bool designMode = false;
        protected bool DrawingEnabled = true;
        bool ControlExists = false;

        volatile bool ReadBitmap = false;
        Bitmap ReadedBitmap = null;
        /// <summary>
        /// The arguments ask for 32-bit color, 24-bit depth, 8-bit stencil and 4 samples. The
        /// render thread's context requests the same mode.
        /// </summary>
        public GlControlS() : base(new OpenTK.Graphics.GraphicsMode(32, 24, 8, 4))
        {
            // In the designer no render thread is started.
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!designMode)
            {
                ControlExists = true;
                // setup render thread
                DrawingThread = new System.Threading.Thread(DrawingThreadMain);
                DrawingThread.Start();
            }
            Extension.GLDebug.setupDebugOutput();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ControlExists = false;
        }

        protected virtual void InitScript()
        {
        }
        protected void DrawingThreadMain()
        {
            // The context is created and made current here, so GL calls made from InitScript and
            // PaintThread run on this thread.
            context = new OpenTK.Graphics.GraphicsContext(new OpenTK.Graphics.GraphicsMode(32, 24, 8, 4), WindowInfo);
            context.MakeCurrent(WindowInfo);
            InitScript();

            while (ControlExists)
            {
                if (DrawingEnabled)
                {
                    PaintThread();
                    OpenTK.Graphics.OpenGL.GL.Flush();
                    try { context.SwapBuffers(); }
                    catch (Exception) { break; } // pro pripad vypnuti je lepsi vynechat chybu
                    if (ReadBitmap)
                    {
                        BitmapData BitLock = ReadedBitmap.LockBits(ClientRectangle, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        GL.ReadPixels(0, 0, ReadedBitmap.Width, ReadedBitmap.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, BitLock.Scan0);
                        ReadedBitmap.UnlockBits(BitLock);
                        // GL returns rows bottom-up, and rotating 180 then flipping X is a
                        // vertical flip that restores top-down order.
                        ReadedBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                        ReadBitmap = false;
                    }
                }
                // Throttles the loop to roughly 100 passes per second, including while drawing is
                // disabled.
                System.Threading.Thread.Sleep(10);
            }
            context.Dispose();
        }
        protected virtual void PaintThread()
        {
        }

        static protected object PaintLock = new object();

        OpenTK.Graphics.IGraphicsContext context;
        System.Threading.Thread DrawingThread;
    }
}
