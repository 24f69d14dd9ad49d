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
                // The bitmap must be assigned before ReadBitmap is set, because the render thread
                // reads it as soon as it sees the flag.
                ReadedBitmap = new Bitmap(Width, Height);
                ReadBitmap = true;
                while (ReadBitmap && DrawingEnabled && ControlExists && DrawingThread.IsAlive) System.Threading.Thread.Sleep(0);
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
        /// The mode is 32-bit color, 24-bit depth, 8-bit stencil and 4 samples, and the render
        /// thread's context uses the same mode.
        /// </summary>
        public GlControlS() : base(new OpenTK.Graphics.GraphicsMode(32, 24, 8, 4))
        {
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
            // The context is created and made current on this thread, so all GL calls, including
            // those in InitScript, must run here.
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
                        // ReadPixels fills rows bottom-up, and Rotate180FlipX equals a vertical
                        // flip, so the result is a top-down image.
                        ReadedBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                        ReadBitmap = false;
                    }
                }
                // Limits the loop to about 100 passes per second at most.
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


namespace Extension.Number
{
    static class Numbers
    {
        /// <summary>
        /// Returns Real Significan Number for give Power.
        /// </summary>
        /// <returns>Significan Number</returns>
        public static int getSignificantNumber(this Double Value,int Power)
        {
            // For 123 with Power 1, floor(12.3) is 12, so the digit is 2. Negative values give a
            // negative digit.
            Int64 Temp = Convert.ToInt64(Math.Floor(Value / Math.Pow(10, Power)));
            return Convert.ToInt32(Temp % 10);
        }
        /// <summary>
        /// Returns Power of Value i.e. 123->2, 0.0123=>-2, 0->0, 100->2.
        /// </summary>
        /// <param name="Temp">Input Value</param>
        /// <returns>Double Value Power</returns>
        public static int getPower(this Double Temp)
        {
            if (Temp < 0) Temp = -Temp;
            // Convert.ToInt32 rounds rather than truncates, so 399 gives 3 and 40 gives 2.
            return Temp == 0 ? 0 : Convert.ToInt32(Math.Log10(Temp));
        }
        /// <summary>
        /// Returns Step i.e. 123->10, 0.0123->0.001, 0->0.1, 100->10, 399->100, 200->10
        /// </summary>
        /// <returns>Step</returns>
        public static double getStep(this Double Temp)
        {
            if (Temp < 0) Temp = -Temp;
            int Power2 = getPower(Temp);
            Temp /= Math.Pow(10, Power2);
            // A mantissa up to 2 drops one power: 399 becomes 0.399 and gives 100, and 123 becomes
            // 1.23 and gives 10.
            if (Temp <= 2) Power2--;
            return Math.Pow(10,Power2);
        }
        /// <summary>
        /// Returns Step adjusted by the ratio of the value to its power step, not lower than the minimal sample step.
        /// </summary>
        /// <returns>Step</returns>
        public static double getPowerStep(this Double Temp)
        {
            Double Input = Temp;
            if (Temp < 0) Temp = -Temp;
            int Power2 = getPower(Temp);
            Temp /= Math.Pow(10, Power2);
            if (Temp <= 2) Power2--;
            Double Step = Math.Pow(10, Power2);
            // This uses the signed Input, so negative values are always halved. For 123 the step
            // is 10 and the ratio 12.3, giving 20. For 399 the step is 100 and the ratio 3.99,
            // giving 50.
            if (Input / Step < 5) Step /= 2;
            else if (Input / Step > 20) Step *= 2.5;
            else if (Input / Step > 10) Step *= 2;
            if (Step < LaserMeter.SampleFormat.getMinimalStep()) Step = LaserMeter.SampleFormat.getMinimalStep();
            return Step;
        }
    }
}
