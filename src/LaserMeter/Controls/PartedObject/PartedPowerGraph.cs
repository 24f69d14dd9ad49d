/*
 * Shows a power-over-time graph inside a parted power display and turns mouse input into changes
 * of the visible time window. Two renderers, a marker renderer and an averaging renderer, receive
 * the same data, limits, time window, running state and autoscale flag. Only the renderer selected
 * by MarkerMode draws or handles the wheel. A drag begins in OnMouseDown, OnMouseMove records the
 * pointer position, and DragGraphic must be called for the window to move. OnResize must run
 * before DragGraphic, because the pixel-to-time conversion divides by the graph width.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;

namespace LaserMeter.Controls.PartedObject
{
    class PartedPowerGraph : PartedCustomPower
    {
        private Cursor Cursor = Cursors.Default;

        private System.Timers.Timer mT;

        protected Rectangle ClientRectangle;

	private bool mRunning = false;
	private bool mDragGraph = false;
	private double mFromTimeDrag = 0;
	private double mVisibleDrag = 0;
	private int mXDrag = 0;
	private int mXDragLast = 0;
	private bool mAutoScale = true;

        /// <summary>
        /// R is the active renderer, either GR or GAR. The FromTime and ToTime getters read from
        /// it.
        /// </summary>
        private LaserMeter.Controls.Renderer.BasicRenderer R;
	private Controls.Renderer.GraphRenderer GR = new Controls.Renderer.GraphRenderer();
	private Controls.Renderer.GraphAvgRenderer GAR = new Controls.Renderer.GraphAvgRenderer();

	public PartedPowerGraph()
	{
		R = GR;
	}

	/// <summary>
	/// Both renderers get the same data, so switching MarkerMode does not lose the data source.
	/// </summary>
	public LaserMeter.Graph.Graphic Graphic { get { return mGraphicData; } set { mGraphicData = value; GR.Data = value; GAR.Data = value; } } 

	public bool MarkerMode { get { return R == GR; } set { if (value) R = GR; else R = GAR; } }

	#region PartedCustomPower Overrides

        /// <summary>
        /// The R parameter shadows the renderer field, so the field is reached through this.R.
        /// Labels and limits are copied before each draw, then the base draws its parts and the
        /// renderer draws last, on top of them.
        /// </summary>
        protected override void DrawGraph(Controls.MyGraphics.Graph G, Rectangle R)
        {
                this.R.MaxAllowedPower = MaxPower;
                this.R.mMaximalDevicePower = MaxPower;
                this.R.WattText = WattText;
                this.R.MilliWattText = MilliwattText;
                this.R.MicroWattText = MicrowattText;
                this.R.TimeText = SecondText;

                base.DrawGraph(G, R);
                this.R.Draw(G);
        }

        public void OnMouseWheel(Point Pos, int Delta, Keys Keys)
        {
		if (mRunning) return;
		if (mDragGraph) return;
		// The wheel is ignored while running, while dragging, or when there is no data or it has
		// zero total time.
		if (GR.Data == null || GR.Data.TotalTime() == 0) return;

		R.ControlMouseWheel(Pos, Delta, Keys);
        }

        public event EventHandler OnPowerbarClick;

        public void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (GetPartRectangle(mProgressBar, ClientRectangle).Contains(e.Location))
            {
                if (OnPowerbarClick != null)
                    OnPowerbarClick(this, new System.EventArgs());
            }
        }

        public override void Dispose()
        {
            GR.Dispose(true);
            GAR.Dispose(true);

            base.Dispose();
        }

        #endregion


        #region Graph

        /// <summary>
        /// The shift is always measured from the window captured at mouse-down, not added up step
        /// by step. Example: a 50 px move, a 10-unit window and a 500 px graph give a shift of 1,
        /// so a window starting at 5 now starts at 4. If the end would pass TotalTime()/1000, the
        /// window is moved back so it keeps its width.
        /// </summary>
        public void DragGraphic()
        {
            if (mDragGraph)
            {
                int mX = mXDragLast - mXDrag;
                double mShift = mX * mVisibleDrag / GR.GraphRect.Width;
                double mMax = mGraphicData.TotalTime() / 1000.0;
                double mFrom = mFromTimeDrag - mShift;
                if (mFrom < 0) { mFrom = 0; }
                double mTo = mFrom + mVisibleDrag;
                if (mTo > mMax) { mTo = mMax; mFrom = mMax - mVisibleDrag; }

                setNewTimes(mFrom, mTo);
            }
        }

        public void InvalidateData()
        {
                R.InvalidateData();
        }

	public void OnMouseDown(MouseEventArgs e)
	{
		// A drag starts only when the graph is not running and the data has a non-zero total time.
		if (!mRunning && mGraphicData.TotalTime() > 0)
		{
			mDragGraph = true;
			mXDrag = e.X;
			mXDragLast = e.X;
			mFromTimeDrag = FromTime;
			mVisibleDrag = ToTime - FromTime;
			Cursor = Cursors.Hand;
		}
	}

	public void OnMouseUp(MouseEventArgs e)
	{
		mDragGraph = false;
		Cursor = Cursors.Default;
	}

	public void OnMouseMove(MouseEventArgs e)
	{
		if (mDragGraph)
		{
			mXDragLast = e.X;
		}
	}

	public void setNewTimes(double From, double To)
	{
		GR.BeginUpdate();
		GAR.BeginUpdate();
		FromTime = From;
		ToTime = To;
		GR.EndUpdate();
		GAR.EndUpdate();
	}

	/// <summary>
	/// The graph area is inset 8 px on every side. For example, a 200×100 part at (10,20) becomes
	/// (18,28,184,84).
	/// </summary>
	public void OnResize(Rectangle ClientRectangle)
	{
		int mXFrom = 8;
            this.ClientRectangle = ClientRectangle;
            Rectangle mDrawRectangle = GetPartRectangle(mGraph, ClientRectangle);
		GR.GraphRect = new Rectangle(mDrawRectangle.Left + mXFrom, mDrawRectangle.Top + mXFrom, mDrawRectangle.Width - mXFrom * 2, mDrawRectangle.Height - mXFrom * 2);
		GAR.GraphRect = GR.GraphRect;
		GR.UpdateTimeParams();
		GAR.UpdateTimeParams();
                R.InvalidateData();
	}

	#endregion

	#region Properties

	public double Window // Time!
	{
		get { return (ToTime - FromTime); }
		// Values of zero or less are ignored. FromTime stays fixed and only ToTime moves.
		set { if (value > 0) { ToTime = FromTime + value; } }
	}

	public bool Running
	{
		get { return mRunning; }
		set
		{
			mRunning = value;
			GR.mRunning = value;
			GAR.mRunning = value;
			// Starting a run cancels any drag that is in progress.
			if (mRunning) { mDragGraph = false; Cursor = Cursors.Default; }
			SetColor("wavelength", value ? Color.LightGreen : Color.White);
		}
	}

	public bool Autoscale
	{
		get { return mAutoScale; }
		set
		{
			mAutoScale = value;
			GR.mAutoScale = value;
			GAR.mAutoScale = value;
                        if (mAutoScale) R.InvalidateData();
		}
	}

	public double FromTime
	{
		get { return R.FromTime; }
		// Writing to both renderers keeps their windows equal, so a MarkerMode switch shows the
		// same span.
		set { GR.FromTime = value; GAR.FromTime = value; }
	}

	public double ToTime
	{
		get { return R.ToTime; }
		set { GR.ToTime = value; GAR.ToTime = value; }
	}

	#endregion
    }
}
