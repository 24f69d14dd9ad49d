/*
 * Maps a visible time window and a power range onto a pixel rectangle and paints the chart's
 * gridlines and unit labels through a Graph. The FromTime and ToTime setters clamp the window,
 * refresh the time-per-pixel factor and call InvalidateData, which rebuilds the time and power
 * tick lists unless BeginUpdate has locked redraws. Draw paints the axis labels, power gridlines
 * and time gridlines from those cached lists, then hands the Graph to the OnUserDraw hook for
 * subclasses. Coordinate helpers convert between pixels and time or power in both directions, and
 * ControlMouseWheel zooms the window around the time under the cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Extension.Graphics;
using Extension.Number;
using LaserMeter.Controls.MyGraphics;

namespace LaserMeter.Controls.Renderer
{
    using Graph = LaserMeter.Controls.MyGraphics.Graph;

    /// <summary>
    /// Subclasses supply the recording length through getLength and draw their data in OnUserDraw,
    /// using the shared window, padding and coordinate helpers below.
    /// </summary>
    class BasicRenderer
    {
        public Color ForeColor = Color.Black;
        public Font mFont = SystemFonts.DefaultFont;
        public bool mAutoScale = true;
        /// <summary>
        /// When false, ToTime is capped at getLength(); when true the window may extend past it.
        /// </summary>
        public bool mRunning = false;

        /// <summary>
        /// Cached tick lists rebuilt by CalcTicks and CalcPowerTicks; each rebuild assigns a new
        /// list instead of editing the old one.
        /// </summary>
        List<TickHolder> mTicks = new List<TickHolder>();
        List<TickHolder> mPowerTicks = new List<TickHolder>();

        double mFromTime = 0;
        double mToTime = 10;
        /// <summary>
        /// Time units per pixel of graph width; getTime depends on it and only UpdateTimeParams
        /// changes it.
        /// </summary>
        double mDiffTimeByWidth = 10;

        Rectangle mGraphRect = new Rectangle(0, 0, 100, 100);
        bool mLockRedraw = false;
        bool mShowLabels = true;

        /// <summary>
        /// Pixels reserved above and below the plotted data; getValue, getYCoordinate and
        /// CalcPowerTicks all measure from these padded edges.
        /// </summary>
        protected int DataPaddingTop = 4;
        protected int DataPaddingBottom = 7;
        const int mPaddingLeft = 0;

        #region Virtual methods

        /// <summary>
        /// Upper bound for ToTime while not running; the base class returns a fixed 20.
        /// </summary>
        protected virtual double getLength()
        {
            return 20;
        }

        #endregion

        #region Events

        public event EventHandler onNeedInvalidate;

        #endregion

        #region Time and Power

        Color mBackColor = Color.Black;

        public Rectangle GraphRect
        {
            get { return mGraphRect; }
            set
            {
                // Ticks are rebuilt for the new size, but mDiffTimeByWidth is not refreshed here,
                // so getTime keeps the old width's scale until UpdateTimeParams runs.
                mGraphRect = value;
                InvalidateData(); 
            }
        }

        [Category("Time")]
        [Description("Specifies the start of visible zone (milliseconds).")]
        public double FromTime
        {
            get { return mFromTime; }
            set
            {
                var nv = value;
                // Clamped first to stay at least MinTimeDiff below ToTime, then to zero, so zero
                // wins if ToTime is under MinTimeDiff. E.g. with ToTime 10, setting 9.5 stores 9.
                if (nv > mToTime - MinTimeDiff) nv = mToTime - MinTimeDiff;
                if (nv < 0) nv = 0;
                // An unchanged value returns early, so no tick rebuild happens.
                if (nv == mFromTime) return;
                mFromTime = nv;
                UpdateTimeParams();
                InvalidateData();
            }
        }

        [Category("Time")]
        [Description("Specifies the end of visible zone (seconds).")]
        public double ToTime
        {
            get { return mToTime; }
            set
            {
                var nv = value;
                // E.g. with FromTime 2, setting 2.4 becomes 3; while not running, setting 25
                // becomes getLength(), 20 by default. The length cap is applied last, so it
                // overrides the minimum gap.
                if (nv < mFromTime + MinTimeDiff) nv = mFromTime + MinTimeDiff;

                if (!mRunning)
                {
                    if (nv >= getLength()) nv = getLength();
                }

                if (nv == mToTime) return;
                mToTime = nv;
                UpdateTimeParams();
                InvalidateData();
            }
        }

        public string TimeText
        {
            get { return mTimeText; }
            set
            {
                if (value != mTimeText)
                {
                    mTimeText = value;
                }
            }
        }

        public string WattText
        {
            get { return mWattText; }
            set
            {
                if (value != mWattText)
                {
                    // Marks power ticks stale so the next Draw rebuilds them.
                    NeedRecalcPowerTicks = true;
                    mWattText = value;
                }
            }
        }

        public string MilliWattText
        {
            get { return mMilliWattText; }
            set
            {
                if (value != mMilliWattText)
                {
                    NeedRecalcPowerTicks = true;
                    mMilliWattText = value;
                }
            }
        }

        public string MicroWattText
        {
            get { return mMicroWattText; }
            set
            {
                if (value != mMicroWattText)
                {
                    NeedRecalcPowerTicks = true;
                    mMicroWattText = value;
                }
            }
        }

        private double getStepSize()
        {
            var d = mToTime - mFromTime;
            return Numbers.getStep(d);
        }

        private double getPowerStepSize()
        {
            var d = mMaxPower - mMinPower;
            return Numbers.getStep(d);
        }

        public void UpdateTimeParams()
        {
            var gw = getGraphWidth();
            // Zero width gives 0 instead of dividing by zero. E.g. window 0..10 over 200 pixels
            // gives 0.05 per pixel.
            mDiffTimeByWidth = gw == 0 ? 0 : (mToTime - mFromTime) / gw;
        }

        protected double TimeByPixel { get { return mDiffTimeByWidth; } }

        protected int Width => GraphRect.Width;
        protected int Height => GraphRect.Height;

        protected double getGraphWidth() { return Width; }
        protected double getGraphHeight() { return Height; }

        protected double getTime(int X)
        {
            var gw = getGraphWidth();
            if (gw > 0)
            {
                // Offset from the rect's left edge times the cached factor, then truncated toward
                // zero to a multiple of 1/44; e.g. 1.5 stays 1.5 (66/44) while 0.03 becomes 1/44.
                var rv = mFromTime + (X - GraphRect.Left) * mDiffTimeByWidth;
                return Math.Truncate(rv * 44) / 44d;
            }
            else return mFromTime;
        }

        protected double getRawTime(int X)
        {
            var gw = getGraphWidth();
            // Same mapping without truncation, computed from the window and width directly rather
            // than from mDiffTimeByWidth; zero width falls back to FromTime.
            var rt = mFromTime + ((gw > 0 ? (mToTime - mFromTime) * (X - GraphRect.Left) / gw : 0));
            return rt;
        }

        /// <summary>
        /// Returns a 0..1 fraction of the padded height: rows above the top padding give 1, rows
        /// below the bottom padding give 0, and a rect too short for the paddings gives 0 before
        /// any division. E.g. Height 111 with paddings 4 and 7 leaves a 100-pixel span, so relative
        /// Y 54 gives (111-7-54)/100 = 0.5.
        /// </summary>
        protected double getValue(int Y)
        {
            Y -= GraphRect.Top;
            if (Y < DataPaddingTop) return 1;
            else if (Y > Height - DataPaddingBottom) return 0;
            else if (Height < DataPaddingTop + DataPaddingBottom + 1)
                return 0;
            else return 1.0 * (Height - DataPaddingBottom - Y) / (Height - DataPaddingBottom - DataPaddingTop);
        }

        protected double? getXCoordinate(double Time)
        {
            var gw = getGraphWidth();
            // Null outside the window or at zero width, so callers skip off-screen points. E.g.
            // window 0..10, width 200, Left 0: time 2.5 maps to x 50.
            if (Time < mFromTime) return null;
            else if (Time > mToTime) return null;
            else if (gw == 0) return null;
            else
                return GraphRect.Left + (gw * (Time - mFromTime) / (mToTime - mFromTime));
        }

        protected double? getYCoordinate(double Value)
        {
            // Normalizes against the power range and clamps to 0..1, so out-of-range values pin to
            // the padded edges. E.g. range 0..3, Top 0, Height 111: 1.5 becomes 0.5, giving
            // 111-7-50 = 54, the row getValue turns back into 0.5.
            Value = (Value - mMinPower) / (mMaxPower - mMinPower);
            if (Value < 0) Value = 0;
            if (Value > 1) Value = 1;
            if (Height < DataPaddingBottom + DataPaddingTop) return null;
            else
                return GraphRect.Top + Height - DataPaddingBottom - Value * (Height - DataPaddingBottom - DataPaddingTop);
        }




        public string getTimeStamp(double Step, double Time)
        {
            // Steps under 1 show one decimal; otherwise Convert.ToInt32 rounds to the nearest
            // integer, ties to even.
            if (Step < 1)
                return ($"{Time:0.0}");
            else return Convert.ToInt32(Time).ToString();
        }

        public string getPowerText(double Step, double Power)
        {
            return GetPowerTickText(Power);
        }

        /// <summary>
        /// The unit label drawn by DrawAxis follows SampleFormat's milliwatt mode.
        /// </summary>
        private string GetPowerUnit() => SampleFormat.IsMilliWatt() ? MilliWattText : WattText;

        string GetPowerTickText(double Value) => SampleFormat.Convert(Value);

        #endregion

        #region Public properties

        /// <summary>
        /// Power range mapped onto the padded height by getYCoordinate and scanned by
        /// CalcPowerTicks.
        /// </summary>
        protected double mMaxPower = 3;
        public double MaxAllowedPower = 2;

        protected double mMinPower = 0;

        public double mMaximalDevicePower = 1;
        public string mTimeText = "s";
        public string mWattText = "W";
        public string mMilliWattText = "mW";
        public string mMicroWattText = "uW";

        #endregion

        #region Ticks

        protected bool NeedRecalcPowerTicks = false;

        /// <summary>
        /// One gridline: X is the pixel position along its axis, which for power ticks is a y
        /// coordinate, plus the value and its label.
        /// </summary>
        protected class TickHolder
        {
            public float X;
            public double Time;
            public string Name;

            public TickHolder() { }

            public TickHolder(float X, double T)
            {
                this.X = X;
                Time = T;
                // The two-argument form labels the value with no decimals.
                Name = string.Format("{0:0}", Time);
            }

            public TickHolder(float X, double T, string N)
            {
                this.X = X;
                Time = T;
                Name = N;
            }

            public override string ToString()
            {
                return $"{X} - {Name}";
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the cached list.
        /// </summary>
        protected TickHolder[] Ticks => mTicks.ToArray();

        #endregion

        #region Drawing stuff

        protected void CalcPowerTicks()
        {
            var d = mMaxPower - mMinPower;
            var h = getGraphHeight();
            var result = new List<TickHolder>();
            if (h > 0)
            {
                var step = Numbers.getPowerStep(d);
                // Every pixel row is mapped to a power value and a tick is emitted whenever the
                // value enters a new step bucket; idx starts one bucket below the minimum so the
                // first row always emits.
                var idx = Convert.ToInt32(Math.Floor(mMinPower / step)) - 1;
                for (int i = 0; i < h; i++)
                {
                    var val = d * i / h;
                    var newIdx = Convert.ToInt32(Math.Floor((mMinPower + val) / step));
                    if (newIdx != idx)
                    {
                        // Rounds to the nearest step. E.g. range 0..3 over 100 rows with a step of
                        // 0.5: row 17 gives 0.51, bucket 1, tick at 0.5.
                        var dt = Math.Round((mMinPower + val) / step) * step;
                        var yc = getYCoordinate(dt);
                        var txt = getPowerText(step, dt);

                        // The maximum and minimum power map exactly onto the padded top and bottom
                        // edges, so ticks there are dropped and no gridline sits on the range
                        // limits.
                        if (yc.HasValue && yc != GraphRect.Top + DataPaddingTop &&
                            yc != GraphRect.Bottom - DataPaddingBottom)
                            result.Add(new TickHolder((float)yc.Value, dt, txt));

                        idx = newIdx;
                    }
                }
            }
            mPowerTicks = result;
        }

        protected void CalcTicks()
        {
            var d = mToTime - mFromTime;
            var w = getGraphWidth();
            var result = new List<TickHolder>();
            if (w > 0)
            {
                var step = Numbers.getStep(d);
                // Same bucket scan as CalcPowerTicks, over pixel columns and the time window.
                var idx = Convert.ToInt32(Math.Floor(mFromTime / step)) - 1;
                for (int i = 0; i < w; i++)
                {
                    var val = d * i / w;
                    var newIdx = Convert.ToInt32(Math.Floor((mFromTime + val) / step));
                    if (newIdx != idx)
                    {
                        // Truncates to the step, so the first bucket's tick can fall before
                        // FromTime; getXCoordinate then returns null and it is skipped. E.g.
                        // FromTime 1.3 with step 1 gives 1 (dropped), then 2, 3 and so on. Column
                        // w is never scanned, so a tick exactly at ToTime is not emitted.
                        var dt = Math.Truncate((mFromTime + val) / step) * step;
                        var xc = getXCoordinate(dt);
                        var txt = getTimeStamp(step, dt);
                        if (xc.HasValue)
                            result.Add(new TickHolder((float)xc.Value, dt, txt));

                        idx = newIdx;
                    }
                }
            }
            mTicks = result;
        }

        public void Draw(Graph G)
        {
            // Time ticks are built here only when none exist; otherwise the lists from the last
            // InvalidateData are reused.
            if (mTicks.Count == 0) CalcTicks();
            if (NeedRecalcPowerTicks)
            {
                NeedRecalcPowerTicks = false;
                CalcPowerTicks();
            }
            // Order sets layering: labels, horizontal power lines, vertical time lines, then
            // subclass content on top. Any exception is written to debug output and swallowed, so
            // a failing paint does not reach the caller.
            try
            {
                DrawAxis(G);
                DrawPowerTicks(G);
                DrawTicks(G);
                OnUserDraw(G);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Hook for subclasses to draw after the grid; the base does nothing.
        /// </summary>
        protected virtual void OnUserDraw(Graph G)
        {
        }

        protected void DrawAxis(Graph G)
        {
            if (mShowLabels)
            {
                // The power unit goes at the top-left corner and the time unit at the bottom-right
                // spot from GetSecPosition.
                var pow = GetPowerUnit();
                var p = GetSecPosition(G);
                G.DrawString(pow, mFont, Color.Black, new PointF(GraphRect.Left + 5, GraphRect.Top + 5));
                G.DrawString(TimeText, mFont, Color.Black, p);
            }
        }

        protected PointF GetSecPosition(Graph G)
        {
            var p = G.MeasureString(TimeText, mFont);
            // Right-aligns the text 5 pixels inside the right edge with its bottom 5 pixels below
            // GraphRect.Bottom; time tick labels use the same baseline.
            return new PointF(GraphRect.Right - p.Width - 5, GraphRect.Bottom - p.Height + 5);
        }

        protected void DrawTicks(Graph G)
        {
            var p = new Pen(Extension.Graphics.Graph.Interpolate(Color.White, ForeColor, 0.15));
            var p1 = GetSecPosition(G);
            foreach (var i in mTicks)
            {
                G.DrawLine(p, i.X, GraphRect.Top, i.X, GraphRect.Bottom);
                if (mShowLabels)
                {
                    var px = i.X + 3f;
                    var sz = G.MeasureString(i.Name, mFont);
                    // A tick label is drawn only if it ends at least 3 pixels left of the time
                    // unit label, so labels near the right edge are dropped rather than
                    // overlapping it.
                    if (px + sz.Width < p1.X - 3)
                        G.DrawString(i.Name, mFont, Color.Black, new PointF(px, GraphRect.Bottom - sz.Height + 5));
                }
            }
            p.Dispose();
        }

        protected void DrawPowerTicks(Graph G)
        {
            var p = new Pen(Extension.Graphics.Graph.Interpolate(Color.White, ForeColor, 0.15));
            foreach (var i in mPowerTicks)
            {
                // TickHolder.X holds the y coordinate here, so each power tick is a full-width
                // horizontal line with its label just below it.
                G.DrawLine(p, GraphRect.Left, i.X, GraphRect.Right, i.X);
                if (mShowLabels) G.DrawString(i.Name, mFont, Color.Black, new PointF(GraphRect.Left + 5, i.X + 3));
            }
            p.Dispose();
        }

        protected bool isLocked() => mLockRedraw;

        /// <summary>
        /// Locks redraw so a batch of window or size changes skips the per-change tick rebuild;
        /// EndUpdate unlocks and rebuilds once.
        /// </summary>
        public void BeginUpdate() { mLockRedraw = true; }

        public void EndUpdate() { mLockRedraw = false; InvalidateData(); }

        void Invalidate()
        {
        }

        public virtual void InvalidateData()
        {
            // While locked this returns at once, leaving the previous ticks until EndUpdate.
            if (isLocked()) return;
            CalcTicks();
            CalcPowerTicks();
            Invalidate();
        }

        #region Navigation methods
        public void StepForward()
        {
            var wd = mToTime - mFromTime;
            var dt = wd / 10;
        }

        public void StepBackward()
        {
        }
        #endregion

        #endregion

        #region Control notifications

        public void ControlMouseWheel(Point Pos, int Delta, Keys ModifierKeys)
        {
            // The previous lock state is saved and restored around the zoom, so a caller's
            // BeginUpdate is still in force afterwards; the EndUpdate inside still rebuilds ticks
            // once for the new window.
            var b = mLockRedraw;
            mLockRedraw = true;
            // A standard wheel notch is 120 units; only the sign of d is used.
            var d = Delta / 120.0;
            // Zoom anchor: the time under the cursor, from the cached time-per-pixel.
            var x = getTime(Pos.X);
            BeginUpdate();
            // Zooming in moves each edge a fifth of the way toward the anchor; zooming out moves
            // it a fifth of that distance away. E.g. window 0..10, anchor 5: in gives 1..9; out
            // gives -1..11, where FromTime clamps to 0 and ToTime is capped by getLength() when
            // not running.
            if (d > 0)
            {
                FromTime += (x - mFromTime) / 5;
                ToTime -= (mToTime - x) / 5;
            }
            else
            {
                FromTime -= (x - mFromTime) * 0.2;
                ToTime += (mToTime - x) * 0.2;
            }
            EndUpdate();
            mLockRedraw = b;
            InvalidateData();
        }

        #endregion

        /// <summary>
        /// Smallest allowed window width, enforced by both the FromTime and ToTime setters.
        /// </summary>
        const double MinTimeDiff = 1;

    }
}
