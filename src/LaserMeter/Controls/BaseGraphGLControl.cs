/*
 * Draws the power graph through OpenGL while forwarding properties and input to a
 * PartedPowerGraph, as the GDI control does. InitScript creates and initialises the GraphScript S,
 * and OnHandleDestroyed releases it. OnPaint only takes the base paint path once S exists and
 * clears to white before then. Each frame in PaintThread sets the viewport, processes textures and
 * draws PowerGraph through a GraphGL between S.StartPaint and S.EndPaint. A 50 ms timer drives
 * PowerGraph.DragGraphic, and power-bar clicks from PowerGraph are re-raised as OnPowerBarClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using System.Windows.Forms;
using Extension.Graphics;
using LaserMeter.Controls.GLRenderer;
using LaserMeter.Controls.MyGraphics;
using LaserMeter.Controls.PartedObject;

namespace LaserMeter.Controls
{
	internal class BaseGraphGLControl : G3D.Controls.GlControlS
	{
		private bool DrawAll = false;
		/// <summary>
		/// Null until InitScript runs.
		/// </summary>
		public GraphScript S = null;
		private bool mRunning = false;
		private bool mDragGraph = false;
		private double mFromTimeDrag = 0;
		private double mVisibleDrag = 0;
		private int mXDrag = 0;
		private int mXDragLast = 0;
		private bool mAutoScale = true;
		System.Timers.Timer mT;

		/// <summary>
		/// Raised when PowerGraph reports a click on its power bar; the sender is this control, not
		/// PowerGraph.
		/// </summary>
		public event EventHandler OnPowerBarClick;
		/// <summary>
		/// Small 24-bit bitmap whose only role here is to back BaseGraph, the GDI Graphics passed
		/// to every GraphGL.
		/// </summary>
		private Bitmap BaseBmp = new Bitmap(40, 40, PixelFormat.Format24bppRgb);

		private System.Drawing.Graphics BaseGraph;

		private PartedPowerGraph PowerGraph = new PartedPowerGraph();
		/// <summary>
		/// Unlike the GDI control, this hook delegates to PowerGraph, so GL frames and SaveImage
		/// are drawn by the same graph code.
		/// </summary>
		protected virtual void DrawImage(MyGraphics.Graph G, Rectangle Clip)
		{
			PowerGraph.DrawImage(G, Clip);

		}
		/// <summary>
		/// Exports through GDI rather than OpenGL: a GraphGDI over a new bitmap is passed to
		/// DrawImage, and the Graphics is disposed before the bitmap is saved.
		/// </summary>
		public void SaveImage(string FileName, int Width, int Height)
		{
			Image I = new Bitmap(Width, Height);
			using (System.Drawing.Graphics GDI = System.Drawing.Graphics.FromImage(I))
			{
				GraphGDI G = new GraphGDI(GDI, Width, Height);

				DrawImage(G, new Rectangle(0, 0, Width, Height));
			}
			I.Save(FileName);
			I.Dispose();
		}

		#region Public
		public double MaxPower
		{
			set
			{
				PowerGraph.MaxPower = value;
			}
			get
			{
				return PowerGraph.MaxPower;
			}
		}

		public double Power
		{
			get
			{
				return PowerGraph.Power;
			}
			set
			{
				PowerGraph.Power = value;
			}
		}

		public int Time
		{
			get
			{
				return PowerGraph.Time;
			}
			set
			{
				PowerGraph.Time = value;
			}
		}

		public string Wavelength
		{
			get
			{
				return PowerGraph.Wavelength;
			}
			set
			{
				PowerGraph.Wavelength = value;
			}
		}

		public string Photodiode
		{
			get
			{
				return PowerGraph.Photodiode;
			}
			set
			{
				PowerGraph.Photodiode = value;
			}
		}

		public string Language
		{
			get
			{
				return PowerGraph.Language;
			}
			set
			{
				PowerGraph.Language = value;
			}
		}

		public string NanometerText
		{
			get
			{
				return PowerGraph.NanometerText;
			}
			set
			{
				PowerGraph.NanometerText = value;
			}
		}

		public string SecondText
		{
			get
			{
				return PowerGraph.SecondText;
			}
			set
			{
				PowerGraph.SecondText = value;
			}
		}

		public string WattText
		{
			get
			{
				return PowerGraph.WattText;
			}
			set
			{
				PowerGraph.WattText = value;
			}
		}

		public string MilliwattText
		{
			get
			{
				return PowerGraph.MilliwattText;
			}
			set
			{
				PowerGraph.MilliwattText = value;
			}
		}

		public string MicrowattText
		{
			get
			{
				return PowerGraph.MicrowattText;
			}
			set
			{
				PowerGraph.MicrowattText = value;
			}
		}

		public Graph.Graphic Graphic
		{
			get
			{
				return PowerGraph.Graphic;
			}
			set
			{
				PowerGraph.Graphic = value;
			}
		}

		public bool MarkerMode
		{
			get => PowerGraph.MarkerMode;
			set => PowerGraph.MarkerMode = value;
		}
		public BaseGraphGLControl()
		{
			DrawAll = true;

			mT = new System.Timers.Timer(50.0);
			mT.Elapsed += new ElapsedEventHandler(mT_Elapsed);
			mT.Start();

			PowerGraph.OnPowerbarClick += new EventHandler(PowerGraph_OnPowerbarClick);

			// BaseGraph lives as long as the control and is disposed along with BaseBmp in
			// Dispose.
			BaseGraph = System.Drawing.Graphics.FromImage(BaseBmp);
		}

		private void PowerGraph_OnPowerbarClick(object sender, EventArgs e)
		{
			OnPowerBarClick?.Invoke(this, new EventArgs());
		}
		private bool Inited = false;
		/// <summary>
		/// Creating and initialising S and then setting Inited is what lets OnPaint take the GL
		/// path.
		/// </summary>
		protected override void InitScript()
		{
			S = new GraphScript();
			S.Init();

			Inited = true;
		}
		public void SetupViewport()
		{
			if (!Inited)
				return;
		}
		private void mT_Elapsed(object sender, ElapsedEventArgs e)
		{
			PowerGraph.DragGraphic();
		}


		public void InvalidateData()
		{
			PowerGraph.InvalidateData();
		}

		public override Font Font
		{
			set
			{
				base.Font = value;
				PowerGraph.Font = value;
			}
			get
			{
				return base.Font;
			}
		}


		[Category("Time"), Description("Specifies the end of visible zone (seconds).")]
		public double ToTime
		{
			set
			{
				PowerGraph.ToTime = value;
			}
			get
			{
				return PowerGraph.ToTime;
			}
		}

		[Category("Time"), Description("Specifies the start of visible zone (milliseconds).")]
		public double FromTime
		{
			set
			{
				PowerGraph.FromTime = value;
			}
			get
			{
				return PowerGraph.FromTime;
			}
		}

		[Category("Graph"), Description("Autoscale graph"), DefaultValue(false)]
		public bool Autoscale
		{
			set
			{
				PowerGraph.Autoscale = value;
			}
			get
			{
				return PowerGraph.Autoscale;
			}
		}

		[Category("Data"), Description("Measure is running"), DefaultValue(false)]
		public bool Running
		{
			set
			{
				PowerGraph.Running = value;
			}
			get
			{
				return PowerGraph.Running;
			}
		}

		[Category("Data"), Description("Visible window"), DefaultValue(19.8)]
		public double Window
		{
			set
			{
				if (value > 0)
				{
					PowerGraph.Window = value;
					InvalidateChecked();
				}
			}
			get
			{
				return PowerGraph.Window;
			}
		}

		[Category("Data"), Description("Progress bar value (0..1)"), DefaultValue(0)]
		public double ProgressValue
		{
			set
			{
				PowerGraph.ProgressValue = value;
			}
			get
			{
				return PowerGraph.ProgressValue;
			}
		}


		public double ScaleFactor
		{
			set
			{
				PowerGraph.ScaleFactor = value;
			}
			get
			{
				return PowerGraph.ScaleFactor;
			}
		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetupViewport();
			PowerGraph.OnResize(ClientRectangle);
			GraphGL.Invalidate();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			// S is released after the base class has handled handle destruction, pairing with the
			// InitScript that created it.
			S.Release();
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			PowerGraph.OnMouseMove(e);
			InvalidateChecked();
		}

		/// <summary>
		/// Gives the methods of this class one shared entry point for repaint requests, which
		/// currently goes to base.Invalidate.
		/// </summary>
		protected void InvalidateChecked()
		{
			base.Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// Double clicks are forwarded to PowerGraph with no repaint request.
			PowerGraph.OnMouseDoubleClick(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			PowerGraph.OnMouseUp(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			PowerGraph.OnMouseDown(e);
			Focus();
		}

		protected override void Dispose(bool disposing)
		{
			mT.Dispose();
			PowerGraph.Dispose();
			// BaseGraph is disposed before BaseBmp because that Graphics draws into the bitmap.
			BaseGraph.Dispose();
			BaseBmp.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Draws nothing while either size is zero. Otherwise the frame order is: set S's viewport
		/// to the current size, process pending textures, and build a GraphGL over S and BaseGraph.
		/// PowerGraph's drawing then goes between StartPaint/Paint and EndPaint so it lands in the
		/// same frame.
		/// </summary>
		protected override void PaintThread()
		{
			if (Width > 0 && Height > 0)
			{
				S.InitViewPort(Width, Height);
				GraphGL.ProcessTextures();
				GraphGL G = new GraphGL(S, BaseGraph, ClientSize.Width, ClientSize.Height);
				S?.StartPaint();
				S?.Paint();
				DrawImage(G, ClientRectangle);

				S?.EndPaint();
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (DrawAll && S != null)
			{
				base.OnPaint(e);
			}
			else
				e.Graphics.Clear(Color.White);
		}
		#region Public
		public void setNewTimes(double From, double To) => PowerGraph.setNewTimes(From, To);
		#endregion
		#region Public
		public void OnMouseWheel(Point Pos, int Delta)
		{
			PowerGraph.OnMouseWheel(Pos, Delta, Control.ModifierKeys);

			// A repaint is requested only while not running; while running, the wheel change shows
			// up at the next invalidation from elsewhere.
			if (!PowerGraph.Running)
				base.Invalidate();
		}
		#endregion
		/// <summary>
		/// Hit-tests client coordinates X,Y against the layout part named "wavelength", laid out
		/// over the full control size.
		/// </summary>
		public bool IsWavelengthPart(int X, int Y) => PowerGraph.GetPartRectangle("wavelength", new Rectangle(0, 0, Width, Height)).IsInside(new Point(X, Y));
	}
}
