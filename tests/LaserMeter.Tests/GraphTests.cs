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
            for (int i = 0; i <= 100; i++) Data.Add(i * 100, i < 50 ? 0.1 : 0.4);
            var PG = new PartedPowerGraph { Graphic = Data, MarkerMode = true };
            var Client = new Rectangle(0, 0, 600, 400);
            PG.OnResize(Client);
            PG.setNewTimes(0, 10);
            using (var B = new Bitmap(Client.Width, Client.Height))
            {
                using (var G = Graphics.FromImage(B)) PG.DrawImage(new GraphGDI(G, B.Width, B.Height), Client);
                var R = App.Get<Controls.Renderer.GraphRenderer>(PG, "GR");
                foreach (var (Time, Power) in new[] { (2.0, 0.1), (8.0, 0.4) })
                {
                    int X = (int)Math.Round((double)App.Call(R, "getXCoordinate", Time));
                    int Y = (int)Math.Round((double)App.Call(R, "getYCoordinate", Power));
                    Assert.Contains(Enumerable.Range(-2, 5), D => B.GetPixel(X, Y + D).B > 150 && B.GetPixel(X, Y + D).R < 100);
                    Assert.DoesNotContain(Enumerable.Range(R.GraphRect.Top + 10, R.GraphRect.Height - 20).Where(Y2 => Math.Abs(Y2 - Y) > 3), Y2 => B.GetPixel(X, Y2).B > 150 && B.GetPixel(X, Y2).R < 100);
                }
            }
        }

        [Fact]
        public void PowerTextsFollowTheMetersRange()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            int Kept = SampleFormat.Exponent;
            try
            {
                SampleFormat.Exponent = 3;
                Assert.Equal((false, "0.250", 0.001), (SampleFormat.IsMilliWatt(), SampleFormat.Convert(0.25), SampleFormat.getMinimalStep()));
                SampleFormat.Exponent = 2;
                Assert.Equal((true, "12.3"), (SampleFormat.IsMilliWatt(), SampleFormat.Convert(0.0123)));
                SampleFormat.Exponent = -3;
                Assert.Equal("0.000001", SampleFormat.Convert(1e-9));
                SampleFormat.Exponent = 6;
                Assert.Equal("3", SampleFormat.Convert(3));
            }
            finally { SampleFormat.Exponent = Kept; }
        }

        [Fact]
        public void ClearStartsTheAverageAfresh()
        {
            var Data = new Graph.Graphic();
            for (int i = 0; i < 10; i++) Data.Add(i * 100, 5);
            Data.Clear();
            Data.Add(100, 1);
            var Averaged = Data.getAveragedMarkers(0, 10);
            Assert.Equal(0.1, Averaged.Single().Power, 9);
        }
    }
}
