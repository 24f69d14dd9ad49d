/*
 * Drives the graph code directly, with no main window, to check four things: where a curve lands
 * in a rendered bitmap, how power values are formatted as text, how OpenGL text textures are
 * reused, and how Graph.Graphic reduces and averages its samples. Private members such as the
 * renderer or "GetString" are reached through the App helpers by name. The OpenGL test works
 * differently from the others: it shows a real form and collects its result inside a frame
 * callback that runs on the control's drawing thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using LaserMeter.Controls.MyGraphics;
using LaserMeter.Controls.PartedObject;
using Xunit;

namespace LaserMeter.Tests
{
    public class GraphTests
    {
        [Fact]
        public void CurveIsDrawnWhereTheSamplesAre()
        {
            var Data = new Graph.Graphic();
            // 101 samples, 100 ms apart, give a step: power is 0.1 up to 4900 ms and 0.4 from 5000
            // ms to 10000 ms.
            for (int i = 0; i <= 100; i++) Data.Add(i * 100, i < 50 ? 0.1 : 0.4);
            var PG = new PartedPowerGraph { Graphic = Data, MarkerMode = true };
            var Client = new Rectangle(0, 0, 600, 400);
            // The size is set before the time window, presumably so that the renderer's GraphRect
            // exists before coordinates are asked for.
            PG.OnResize(Client);
            PG.setNewTimes(0, 10);
            using (var B = new Bitmap(Client.Width, Client.Height))
            {
                using (var G = Graphics.FromImage(B)) PG.DrawImage(new GraphGDI(G, B.Width, B.Height), Client);
                var R = App.Get<Controls.Renderer.GraphRenderer>(PG, "GR");
                // Time 2 lies in the 0.1 half of the step and time 8 in the 0.4 half, so each
                // point checks one level of the curve.
                foreach (var (Time, Power) in new[] { (2.0, 0.1), (8.0, 0.4) })
                {
                    int X = (int)Math.Round((double)App.Call(R, "getXCoordinate", Time));
                    int Y = (int)Math.Round((double)App.Call(R, "getYCoordinate", Power));
                    // A pixel counts as curve when blue is above 150 and red is below 100.
                    // Range(-2, 5) scans Y-2 to Y+2 to allow for rounding and line width.
                    Assert.Contains(Enumerable.Range(-2, 5), D => B.GetPixel(X, Y + D).B > 150 && B.GetPixel(X, Y + D).R < 100);
                    // The rest of the same column is scanned to make sure no curve pixel appears
                    // there. Rows closer than 4 px to Y are skipped, and so are the 10 px nearest
                    // the top and bottom edges of GraphRect.
                    Assert.DoesNotContain(Enumerable.Range(R.GraphRect.Top + 10, R.GraphRect.Height - 20).Where(Y2 => Math.Abs(Y2 - Y) > 3), Y2 => B.GetPixel(X, Y2).B > 150 && B.GetPixel(X, Y2).R < 100);
                }
            }
        }

        [Fact]
        public void PowerTextsFollowTheMetersRange()
        {
            // Invariant culture pins '.' as the decimal separator that the expected strings use.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Exponent is static and shared, so its value is saved here and restored in finally to
            // keep other tests unaffected.
            int Kept = SampleFormat.Exponent;
            try
            {
                SampleFormat.Exponent = 3;
                // With Exponent 3, values are shown in watts to three decimals: 0.25 becomes
                // "0.250" and the smallest step is 0.001.
                Assert.Equal((false, "0.250", 0.001), (SampleFormat.IsMilliWatt(), SampleFormat.Convert(0.25), SampleFormat.getMinimalStep()));
                SampleFormat.Exponent = 2;
                // With Exponent 2, the display switches to milliwatts: 0.0123 W is written as
                // "12.3".
                Assert.Equal((true, "12.3"), (SampleFormat.IsMilliWatt(), SampleFormat.Convert(0.0123)));
                SampleFormat.Exponent = -3;
                Assert.Equal("0.000001", SampleFormat.Convert(1e-9));
                SampleFormat.Exponent = 6;
                Assert.Equal("3", SampleFormat.Convert(3));
            }
            finally { SampleFormat.Exponent = Kept; }
        }

        [Fact]
        public void TextTexturesAreKeptApartByColourAndLayout()
        {
            var Probe = new GLProbe { Dock = System.Windows.Forms.DockStyle.Fill };
            var Form = new System.Windows.Forms.Form();
            Form.Controls.Add(Probe);
            object[] Got = null;
            Exception Failure = null;
            // The callback runs on the drawing thread. Any exception is stored in Failure and
            // asserted afterwards, because a throw here would never reach the test thread.
            Probe.OnFrame = G =>
            {
                try
                {
                    var F = SystemFonts.DefaultFont;
                    Got = new[]
                    {
                        App.Call(G, "GetString", "5", F, Color.Black), App.Call(G, "GetString", "5", F, Color.Black), App.Call(G, "GetString", "5", F, Color.Red),
                        App.Call(G, "GetString", "5", F, Color.Black, new RectangleF(0, 0, 40, 20), null), App.Call(G, "GetString", "5", F, Color.Black, new RectangleF(0, 0, 80, 20), null),
                    };
                }
                catch (Exception E) { Failure = E; }
            };
            Form.Show();
            // Pumping messages lets the form paint. The wait ends once the callback has stored
            // either results or a failure.
            try { App.Pump(() => Got != null || Failure != null); }
            finally { Form.Close(); }
            Assert.Null(Failure);
            Assert.Same(Got[0], Got[1]);
            // Identical requests must return the very same object. Entries 1 to 4 must all be
            // distinct, so a change of colour or of layout width alone gives a new texture.
            Assert.Equal(4, Got.Skip(1).Distinct().Count());
        }

        /// <summary>
        /// Hands the next OpenGL frame's drawing surface to OnFrame, on the control's drawing thread.
        /// </summary>
        class GLProbe : Controls.BaseGraphGLControl
        {
            /// <summary>
            /// A one-shot hook. It is read by DrawImage on the drawing thread and written by the
            /// test.
            /// </summary>
            public Action<GraphGL> OnFrame;
            protected override void DrawImage(Controls.MyGraphics.Graph G, Rectangle Clip)
            {
                // The hook is copied to a local and cleared before it is invoked, so it runs for a
                // single frame even though repaints keep coming.
                var A = OnFrame;
                OnFrame = null;
                A?.Invoke((GraphGL)G);
            }
        }

        [Fact]
        public void BlocksFollowOnWhenTheReductionFactorChanges()
        {
            var Data = new Graph.Graphic();
            // Seven samples with powers 0 to 6 are added before any reduction is set.
            for (int i = 0; i < 7; i++) Data.Add(i * 100, i);
            Data.ReductionFactor = 3;
            Data.Add(700, 7);
            Data.Add(800, 8);
            // The blocks are {0,1,2}, {3,4,5} and {6,7,8}, which average to 1, 4 and 7. The
            // reduction therefore covers samples added before the factor was set, and the last
            // block is completed by later samples.
            Assert.Equal(new[] { 1d, 4d, 7d }, Data.getSamples().Select(S => S.Power));
        }

        [Fact]
        public void ClearStartsTheAverageAfresh()
        {
            var Data = new Graph.Graphic();
            for (int i = 0; i < 10; i++) Data.Add(i * 100, 5);
            Data.Clear();
            Data.Add(100, 1);
            var Averaged = Data.getAveragedMarkers(0, 10);
            // The ten earlier samples of power 5 must leave no trace in the marker average; only
            // the sample added after Clear counts.
            Assert.Equal(0.1, Averaged.Single().Power, 9);
        }
    }
}
