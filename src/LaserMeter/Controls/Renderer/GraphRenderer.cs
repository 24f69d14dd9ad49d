using System;
using System.Drawing;

namespace LaserMeter.Controls.Renderer
{
    /// <summary>
    /// The "Markers" view: each filtered sample as a small mark, joined by lines.
    /// </summary>
    class GraphRenderer : BasicRenderer
    {
        public Graph.Graphic Data = null;

        protected Pen mLinePen = new Pen(Color.RoyalBlue);
        protected Pen mMarkPen = new Pen(Color.Red);

        /// <summary>
        /// The visible samples.
        /// </summary>
        protected virtual Graph.Sample[] GetPoints() => Data.getMarkers(FromTime, ToTime);

        protected virtual void DrawMark(MyGraphics.Graph G, PointF P)
        {
            G.DrawRectangle(mMarkPen, P.X - 2, P.Y - 2, 4, 4);
        }

        /// <summary>
        /// The recorded length in seconds, no less than the base's.
        /// </summary>
        protected override double getLength()
        {
            return Data == null ? base.getLength() : Math.Max(base.getLength(), Data.TotalTime() / 1000d);
        }

        /// <summary>
        /// With autoscale the power range follows the visible samples with a 10 % margin, and is
        /// at least ten steps of the meter's resolution; otherwise it is 0..MaxAllowedPower.
        /// </summary>
        public override void InvalidateData()
        {
            if (isLocked()) return;
            double Min = 0, Max = MaxAllowedPower;
            Graph.Sample[] Points = Data == null ? new Graph.Sample[0] : GetPoints();
            if (mAutoScale && Points.Length > 0)
            {
                Min = Max = Points[0].Power;
                foreach (var S in Points)
                {
                    Min = Math.Min(Min, S.Power);
                    Max = Math.Max(Max, S.Power);
                }
                double Margin = (Max - Min) * 0.1;
                Min -= Margin;
                Max += Margin;
            }
            double MinSpan = SampleFormat.getMinimalStep() * 10;
            if (Max - Min < MinSpan) Max = Min + MinSpan;
            mMinPower = Min;
            mMaxPower = Max;
            base.InvalidateData();
        }

        protected override void OnUserDraw(MyGraphics.Graph G)
        {
            if (Data == null) return;
            PointF? Prev = null;
            foreach (var S in GetPoints())
            {
                double? X = getXCoordinate(S.Time);
                double? Y = getYCoordinate(S.Power);
                if (!X.HasValue || !Y.HasValue) continue;
                PointF P = new PointF((float)X.Value, (float)Y.Value);
                if (Prev.HasValue) G.DrawLine(mLinePen, Prev.Value, P);
                DrawMark(G, P);
                Prev = P;
            }
        }

        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                mLinePen.Dispose();
                mMarkPen.Dispose();
            }
        }
    }

    /// <summary>
    /// The "Average" view: the moving average of the samples as a line.
    /// </summary>
    class GraphAvgRenderer : GraphRenderer
    {
        public GraphAvgRenderer()
        {
            mLinePen.Width = 2;
        }

        protected override Graph.Sample[] GetPoints() => Data.getAveragedMarkers(FromTime, ToTime);

        protected override void DrawMark(MyGraphics.Graph G, PointF P)
        {
        }
    }
}
