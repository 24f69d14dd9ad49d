/*
 * Provides a drawing surface that rendering code can target without depending on
 * System.Drawing.Graphics directly. Graph stores a width and height and offers drawing calls whose
 * base versions do nothing, with MeasureString returning a zero size. Its non-virtual overloads
 * unpack Rectangle, RectangleF, Point and PointF arguments into float coordinates and pass them to
 * a single virtual per operation, so a subclass overrides only the float forms. GraphGDI forwards
 * each of those virtuals to a wrapped Graphics object.
 */
using System.Drawing;

namespace LaserMeter.Controls.MyGraphics
{
	class Graph
	{
		/// <summary>
		/// Width and Height are set by the constructor and not read by any method in this class.
		/// </summary>
		public int Width;
		public int Height;

		public Graph(int W, int H)
		{
			Width = W;
			Height = H;
		}

		/// <summary>
		/// The base drawing methods are empty, so drawing on a plain Graph produces no output.
		/// </summary>
		public virtual void Clear(Color C)
		{
		}

		/// <summary>
		/// Integer coordinates widen to float here; for example, Rectangle(1, 2, 3, 4) becomes
		/// DrawRectangle(P, 1f, 2f, 3f, 4f).
		/// </summary>
		public void DrawRectangle(Pen P, Rectangle R) { DrawRectangle(P, R.X, R.Y, R.Width, R.Height); }
		public void DrawRectangle(Pen P, RectangleF R) { DrawRectangle(P, R.X, R.Y, R.Width, R.Height); }
		public virtual void DrawRectangle(Pen P, float X, float Y, float W, float H)
		{
		}

		public void FillRectangle(Color C, RectangleF R) { FillRectangle(C, R.X, R.Y, R.Width, R.Height); }
		public virtual void FillRectangle(Color C, float X, float Y, float W, float H)
		{
		}

		public void DrawLine(Pen P, Point From, Point To) { DrawLine(P, From.X, From.Y, To.X, To.Y); }
		public void DrawLine(Pen P, PointF From, PointF To) { DrawLine(P, From.X, From.Y, To.X, To.Y); }
		public virtual void DrawLine(Pen P, float XF, float YF, float XT, float YT)
		{
		}

		public virtual SizeF MeasureString(string Text, Font F)
		{
			return new SizeF(0, 0);
		}

		public virtual void DrawString(string Text, Font F, Color C, RectangleF layoutRectangle, StringFormat SF)
		{
		}

		public virtual void DrawString(string Text, Font F, Color C, PointF org)
		{
		}

		public virtual void DrawImage(Bitmap I, Point R)
		{
		}
	}

	class GraphGDI : Graph
	{
		/// <summary>
		/// The Graphics object comes from the caller and is not disposed by this class, so its
		/// lifetime stays with the code that created it.
		/// </summary>
		protected Graphics G;

		public GraphGDI(Graphics G, int W, int H) :
			base(W, H)
		{
			this.G = G;
		}

		public override void Clear(Color C) { G.Clear(C); }
		public override void DrawRectangle(Pen P, float X, float Y, float W, float H) { G.DrawRectangle(P, X, Y, W, H); }
		/// <summary>
		/// A new SolidBrush is made for every fill and text call and disposed after it.
		/// </summary>
		public override void FillRectangle(Color C, float X, float Y, float W, float H) { using (var B = new SolidBrush(C)) G.FillRectangle(B, X, Y, W, H); }
		public override void DrawLine(Pen P, float XF, float YF, float XT, float YT) { G.DrawLine(P, XF, YF, XT, YT); }
		public override SizeF MeasureString(string Text, Font F) { return G.MeasureString(Text, F); }
		public override void DrawString(string Text, Font F, Color C, RectangleF layoutRectangle, StringFormat SF) { using (var B = new SolidBrush(C)) G.DrawString(Text, F, B, layoutRectangle, SF); }
		public override void DrawString(string Text, Font F, Color C, PointF org) { using (var B = new SolidBrush(C)) G.DrawString(Text, F, B, org); }
		public override void DrawImage(Bitmap I, Point P) { G.DrawImage(I, P); }
	}
}
