/*
 * Lays out and paints a power panel onto a MyGraphics.Graph. GetPartRectangle turns a part name
 * and the client rectangle into that part's area, and DrawParts paints the parts in turn from the
 * public fields the owner sets. Setting Font or ScaleFactor rebuilds the bold readout font, and
 * fill colours are looked up by part name under a lock. DrawImage and Dispose share mDrawLocker,
 * so once Dispose has run DrawImage draws nothing. DrawGraph is the hook a subclass overrides to
 * paint the lowest part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LaserMeter.Controls.PartedObject
{
    /// <summary>
    /// Power display split into named parts of the client rectangle: the readout and the
    /// wavelength at the top, the progress bar under them and the graph below. The top right
    /// corner stays free for the form's buttons.
    /// </summary>
    class PartedCustomPower
    {
        /// <summary>
        /// Part names that GetPartRectangle accepts and that key the colour table; only the
        /// wavelength part reads its fill from that table.
        /// </summary>
        protected const string mPower = "power";
        protected const string mWavelength = "wavelength";
        protected const string mInfo = "info";
        protected const string mProgressBar = "progressbar";
        protected const string mGraph = "graph";

        /// <summary>
        /// Pixel sizes from which GetPartRectangle derives every part, so a change here moves the
        /// whole layout.
        /// </summary>
        const int HeaderHeight = 100;
        const int BarHeight = 28;
        const int ButtonsWidth = 95;
        const int WavelengthWidth = 130;
        const int Margin = 8;

        protected LaserMeter.Graph.Graphic mGraphicData = null;

        /// <summary>
        /// Fill colour per part name; a name never set yields White.
        /// </summary>
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Font mFont = Control.DefaultFont;
        private Font mPowerFont = null;
        private double mScaleFactor = 1;
        private double mProgressValue = 0;
        private Pen mFramePen = new Pen(Color.Gray);
        private Pen mBarPen = new Pen(Color.Black);
        private object mDrawLocker = new object();
        private bool mDisposed = false;

        /// <summary>
        /// Shown at the bar's right end with at most three decimals.
        /// </summary>
        public double MaxPower = 1;
        /// <summary>
        /// Given in W and passed through SampleFormat.Convert, which shows it in mW or W.
        /// </summary>
        public double Power = 0;
        public int Time = 0;
        public string Wavelength = "";
        public string Photodiode = "";
        public string Language = "";
        public string NanometerText = "nm";
        public string SecondText = "s";
        public string WattText = "W";
        public string MilliwattText = "mW";
        public string MicrowattText = "uW";

        public PartedCustomPower()
        {
            // The readout font must exist before the first draw, so it is built here from the
            // default font at scale 1.
            UpdateFonts();
        }

        /// <summary>
        /// Held to 0..1.
        /// </summary>
        public double ProgressValue
        {
            get { return mProgressValue; }
            // Out-of-range values are clamped: 1.5 gives 1, -0.2 gives 0, and NaN also gives 0
            // because both comparisons fail.
            set { mProgressValue = value > 1 ? 1 : (value > 0 ? value : 0); }
        }

        /// <summary>
        /// Size of the readout's font against the control's.
        /// </summary>
        public double ScaleFactor
        {
            get { return mScaleFactor; }
            set { mScaleFactor = value; UpdateFonts(); }
        }

        public Font Font
        {
            get { return mFont; }
            set { mFont = value; UpdateFonts(); }
        }

        private void UpdateFonts()
        {
            // Size is Font.Size × ScaleFactor: an 8.25 pt font with factor 3 gives a 24.75 pt
            // readout.
            mPowerFont = new Font(mFont.FontFamily, (float)(mFont.Size * mScaleFactor), FontStyle.Bold);
        }

        /// <summary>
        /// Returns Rectangle.Empty for an unknown name; the header parts end ButtonsWidth short of
        /// the right edge. For a 600×400 client at 0,0, Right is 505: power spans 8,8 to 359,92,
        /// wavelength is 367,8 sized 130×40, info spans 367,52 to 497,92, the bar is 8,100 sized
        /// 584×28, and the graph spans 0,128 to 600,400.
        /// </summary>
        public Rectangle GetPartRectangle(string Name, Rectangle Client)
        {
            int Right = Client.Right - ButtonsWidth;
            switch (Name)
            {
                case mPower: return Rectangle.FromLTRB(Client.Left + Margin, Client.Top + Margin, Right - WavelengthWidth - 2 * Margin, Client.Top + HeaderHeight - Margin);
                case mWavelength: return new Rectangle(Right - WavelengthWidth - Margin, Client.Top + Margin, WavelengthWidth, 40);
                case mInfo: return Rectangle.FromLTRB(Right - WavelengthWidth - Margin, Client.Top + 52, Right - Margin, Client.Top + HeaderHeight - Margin);
                case mProgressBar: return new Rectangle(Client.Left + Margin, Client.Top + HeaderHeight, Client.Width - 2 * Margin, BarHeight);
                case mGraph: return Rectangle.FromLTRB(Client.Left, Client.Top + HeaderHeight + BarHeight, Client.Right, Client.Bottom);
            }
            return Rectangle.Empty;
        }

        public void SetColor(string Name, Color C)
        {
            // Shares the lock with GetColor, so a write never overlaps a lookup.
            lock (mColors) mColors[Name] = C;
        }

        private Color GetColor(string Name)
        {
            Color C;
            lock (mColors) return mColors.TryGetValue(Name, out C) ? C : Color.White;
        }

        /// <summary>
        /// The control's drawing thread may be inside a frame when the UI thread disposes this, so
        /// the two take turns and nothing is drawn once disposed.
        /// </summary>
        public void DrawImage(MyGraphics.Graph G, Rectangle Clip)
        {
            lock (mDrawLocker)
            {
                if (!mDisposed) DrawParts(G);
            }
        }

        private void DrawParts(MyGraphics.Graph G)
        {
            // The layout is recomputed from the surface size on every frame, so a resize needs no
            // extra call.
            Rectangle Client = new Rectangle(0, 0, G.Width, G.Height);
            G.Clear(Color.White);

            Rectangle P = GetPartRectangle(mPower, Client);
            // Uses the same test SampleFormat.Convert uses to pick its scale, so number and unit
            // agree.
            string Unit = SampleFormat.IsMilliWatt() ? MilliwattText : WattText;
            string Readout = SampleFormat.Convert(Power) + " " + Unit;
            SizeF RS = G.MeasureString(Readout, mPowerFont);
            // The height difference is cut to an integer before halving: an 84 px part with 30.5
            // px text gives 53 / 2 = 26.
            G.DrawString(Readout, mPowerFont, Color.Black, new PointF(P.Left, P.Top + (int)(P.Height - RS.Height) / 2));

            Rectangle W = GetPartRectangle(mWavelength, Client);
            G.FillRectangle(GetColor(mWavelength), W);
            G.DrawRectangle(mFramePen, W);
            SizeF WS = G.MeasureString(Wavelength, mFont);
            G.DrawString(Wavelength, mFont, Color.Black, new PointF(W.Left + (int)(W.Width - WS.Width) / 2, W.Top + (int)(W.Height - WS.Height) / 2));

            Rectangle I = GetPartRectangle(mInfo, Client);
            // Photodiode and language text sit on two lines, one font height plus 2 px apart.
            G.DrawString(Photodiode, mFont, Color.DimGray, new PointF(I.Left, I.Top));
            G.DrawString(Language, mFont, Color.DimGray, new PointF(I.Left, I.Top + mFont.Height + 2));

            Rectangle B = GetPartRectangle(mProgressBar, Client);
            G.FillRectangle(Color.Gainsboro, B);
            // The green fill covers ProgressValue of the bar's width: 0.5 on a 584 px bar fills
            // 292 px.
            G.FillRectangle(Color.LimeGreen, new RectangleF(B.Left, B.Top, (float)(B.Width * mProgressValue), B.Height));
            G.DrawRectangle(mBarPen, B);
            string Max = String.Format("{0:0.###} {1}", MaxPower, WattText);
            SizeF MS = G.MeasureString(Max, mFont);
            G.DrawString(Max, mFont, Color.Black, new PointF(B.Right - (int)MS.Width - 4, B.Top + (int)(B.Height - MS.Height) / 2));

            DrawGraph(G, GetPartRectangle(mGraph, Client));
        }

        /// <summary>
        /// Draws the plot's frame, 8 px inside the graph part.
        /// </summary>
        protected virtual void DrawGraph(MyGraphics.Graph G, Rectangle R)
        {
            R.Inflate(-8, -8);
            G.DrawRectangle(mFramePen, R);
        }

        public virtual void Dispose()
        {
            // Holding the draw lock keeps a frame in progress from losing its pens and font, and
            // the flag makes later DrawImage calls return without drawing.
            lock (mDrawLocker)
            {
                mDisposed = true;
                mPowerFont.Dispose();
                mFramePen.Dispose();
                mBarPen.Dispose();
            }
        }
    }
}
