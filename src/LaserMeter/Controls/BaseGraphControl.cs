/*
 * Hosts a PartedPowerGraph inside a WinForms control and forwards nearly every property, mouse
 * event, resize and paint to it, so the graph object holds all data, layout and drawing state. The
 * constructor starts a 50 ms System.Timers.Timer whose ticks call PowerGraph.DragGraphic. Dispose
 * stops that timer before the graph is disposed. Screen painting wraps the paint Graphics in a
 * GraphGDI and passes it to PowerGraph. SaveImage instead wraps a Graphics over a new bitmap and
 * goes through the virtual DrawImage hook.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using System.Windows.Forms;
using LaserMeter.Controls.MyGraphics;
using LaserMeter.Controls.PartedObject;

namespace LaserMeter.Controls
{
	internal class BaseGraphControl : Control
	{
		private bool mRunning = false;
		private bool mDragGraph = false;
		private double mFromTimeDrag = 0;
		private double mVisibleDrag = 0;
		private int mXDrag = 0;
		private int mXDragLast = 0;
		private bool mAutoScale = true;

		/// <summary>
		/// With no SynchronizingObject set, Elapsed is raised on a thread-pool thread, so
		/// DragGraphic runs off the UI thread.
		/// </summary>
		System.Timers.Timer mT;

		private PartedPowerGraph PowerGraph = new PartedPowerGraph();
		/// <summary>
		/// Within this class only SaveImage calls this hook, and here it draws nothing; OnPaint
		/// draws through PowerGraph directly.
		/// </summary>
		protected virtual void DrawImage(MyGraphics.Graph G, Rectangle Clip)
		{

		}
		/// <summary>
		/// The GDI Graphics is disposed before Save so that all drawing has reached the bitmap when
		/// it is written to FileName.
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
		public BaseGraphControl()
		{
			// Double buffering with all painting done in WM_PAINT keeps the frequent repaints from
			// flickering; EnableNotifyMessage routes window messages to OnNotifyMessage.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.EnableNotifyMessage, true);

			mT = new System.Timers.Timer(50.0);
			mT.Elapsed += new ElapsedEventHandler(mT_Elapsed);
			mT.Start();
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
				// Zero or negative widths are ignored without error; only an accepted value
				// triggers a repaint.
				if (value > 0)
				{
					PowerGraph.Window = value;
					Invalidate();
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
			// PowerGraph lays its parts out from the client rectangle, so it gets the new size
			// here before the next paint.
			PowerGraph.OnResize(ClientRectangle);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			PowerGraph.OnMouseMove(e);
			// Unlike button presses and releases, every mouse move requests a repaint so whatever
			// PowerGraph changed on the move is redrawn.
			Invalidate();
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
			// Taking focus on click lets the control receive keyboard and wheel input afterwards.
			Focus();
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is disposed first so it stops scheduling DragGraphic calls before
			// PowerGraph is disposed.
			mT.Dispose();
			PowerGraph.Dispose();
			base.Dispose(disposing);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// base.OnPaint is not called, so Paint event subscribers are not notified; PowerGraph
			// gets the full client size plus the clip rectangle.
			PowerGraph.DrawImage(new GraphGDI(e.Graphics, ClientSize.Width, ClientSize.Height), e.ClipRectangle);
		}
		#region Public
		public void setNewTimes(double From, double To) => PowerGraph.setNewTimes(From, To);
		#endregion
		#region Public
		/// <summary>
		/// A public overload taking a position and delta rather than the MouseWheel override;
		/// ModifierKeys is read at call time so the current Ctrl or Shift state reaches PowerGraph.
		/// </summary>
		public void OnMouseWheel(Point Pos, int Delta) => PowerGraph.OnMouseWheel(Pos, Delta, ModifierKeys);
		#endregion
	}
}
