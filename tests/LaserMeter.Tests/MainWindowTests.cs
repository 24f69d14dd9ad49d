/*
 * Opens the real main form through App.Open, with the emulator, a HID meter or a recorded sample
 * file as the source. The tests then work its controls, menu handlers and private fields by name,
 * as a user or the meter would. They check the form's visible effects: window title, button
 * visibility, graph properties, texts, and the config file lines that App.ConfigFile points to.
 * Long-running work such as measuring, reconnecting or exiting is awaited with App.Pump and its
 * condition. Each test closes its form in finally so the next one starts without it;
 * ExitStopsARunningMeasurement instead closes it through the Exit handler.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LaserMeter.Controls;
using Xunit;

namespace LaserMeter.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Looks up the form's graph control by its field name; the other tests use this to read
        /// graph state.
        /// </summary>
        static BaseGraphGLControl GraphOf(fMain F) => App.Get<BaseGraphGLControl>(F, "baseGraphControl1");

        [Fact]
        public void OpensInEnglishWithDefaultWavelengthWhenConfigIsReset()
        {
            // Reset starts from a fresh config, so the title must show the default 500 nm and the
            // emulator source.
            var F = App.Open(Reset: true);
            try
            {
                Assert.Equal("Laser power measuring tool [500 nm] [Emulator]", F.Text);
                Assert.Equal("500 nm", GraphOf(F).Wavelength);
                Assert.True(App.Get<Button>(F, "bStart").Visible);
                // Without the Service option, the service menu item is not available.
                Assert.False(App.Get<ToolStripMenuItem>(F, "mInfoService").Available);
                App.Click(F, "mParamsGraphModeMarkers_Click");
                // The graph-mode choice is written to the config file right away, not only when
                // the form closes.
                Assert.Contains("graphmode=markers", File.ReadAllLines(App.ConfigFile));
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void ConnectsToMeterStopsOnDisconnectAndRestartsWhenBack()
        {
            // A HID connection in service mode, so the title names the meter rather than the
            // emulator.
            var F = App.Open(Emulator: false, Service: true);
            try
            {
                Assert.Equal("Laser power measuring tool [500 nm] [Laser power meter]", F.Text);
                var L = App.Get<Protocol.Laser>(F, "mL");
                App.Get<Button>(F, "bStart").PerformClick();
                Assert.True(L.Running);
                var Dev = App.Get<GenericHid.HidDevice>(App.Get<object>(F, "mHid"), "Dev");
                // Simulates unplugging. The laser must stop on its own, which happens
                // asynchronously, so the test pumps until Running turns false.
                App.Call(Dev, "ChangeAvailable", false);
                App.Pump(() => !L.Running);
                Assert.Equal("Laser power measuring tool [500 nm]: device not connected", F.Text);
                // Re-enumerating the device must restart the measurement without anyone pressing
                // Start.
                App.Call(Dev, "FindDevice");
                App.Pump(() => L.Running);
                Assert.EndsWith("[Laser power meter]", F.Text);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void MeasuringBringsTheMetersSamplesToGraphReadoutAndBar()
        {
            var F = App.Open(Emulator: false, Samples: App.SampleFile(100000, 250000, 400000));
            try
            {
                var L = App.Get<Protocol.Laser>(F, "mL");
                // The five values are the ADCCal fields K, B, MaxPower, Precision and Period, in
                // the order ProtocolTests reads them back. ReadLaserParams then makes the form
                // take up MaxPower 2 and Period 100.
                L.setADCCalibration(new Protocol.Types.ADCCal(900, 5, 2, 3, 100));
                App.Call(F, "ReadLaserParams");
                App.Get<Button>(F, "bStart").PerformClick();
                Assert.True(App.Get<Button>(F, "bStop").Visible);
                var G = App.Get<Graph.Graphic>(F, "mG");
                // At least 12 raw samples are gathered, so there are enough left after the skipped
                // reports.
                App.Pump(() => G.getRawSamples().Length >= 12);
                App.Get<Button>(F, "bStop").PerformClick();
                Assert.True(App.Get<Button>(F, "bStart").Visible);

                // The first five reports are skipped; time runs on by the calibrated period.
                var S = G.getRawSamples();
                Assert.Equal(new[] { 0.4, 0.1, 0.25, 0.4 }, S.Take(4).Select(X => X.Power));
                // With Period 100 and five reports skipped, the first kept sample is stamped 5 ×
                // 100 = 500 ms and each later one adds 100 ms.
                Assert.Equal(new[] { 500, 600, 700, 800 }, S.Take(4).Select(X => X.TimeMs));
                Assert.Equal(2d, GraphOf(F).MaxPower);
                Assert.InRange(GraphOf(F).Power, 0.1, 0.4);
                // The progress bar shows power as a fraction of MaxPower 2. For example, a reading
                // of 0.4 gives 0.2.
                Assert.Equal(GraphOf(F).Power / 2, GraphOf(F).ProgressValue, 6);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void SetZeroTakesTheRunningAverageAsOffset()
        {
            var F = App.Open(Emulator: false, Samples: App.SampleFile(300000));
            try
            {
                App.Get<Button>(F, "bStart").PerformClick();
                var Zero = App.Get<Button>(F, "bSetZero");
                // Set Zero becomes enabled only once measuring has produced data, so the test
                // waits for that before clicking.
                App.Pump(() => Zero.Enabled);
                // The click opens a confirmation box, which is answered with "Yes".
                Assert.Empty(App.Modal(() => Zero.PerformClick(), App.Press("Yes")));
                var Samples = App.Get<System.Collections.IList>(F, "mSamples");
                int Count = Samples.Count;
                // Waits for at least one sample that arrives after zeroing, so the last sample was
                // measured with the offset in place.
                App.Pump(() => Samples.Count > Count);
                App.Get<Button>(F, "bStop").PerformClick();
                Assert.Equal(300000L, App.Get<long>(F, "mZeroOffset"));
                // The file's only raw value is 300000. After zeroing, that value is stored as the
                // offset and the next sample reads exactly 0.
                Assert.Equal(0L, App.Get<long>(Samples[Samples.Count - 1], "Power"));
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void LanguageSwitchesTextsAndIsStored()
        {
            var F = App.Open();
            try
            {
                // The language handler gets the chosen menu item as its sender.
                App.Click(F, "mParamsLangLanguage_Click", App.Get<ToolStripMenuItem>(F, "mParamsLangRussian"));
                Assert.StartsWith("Измеритель мощности", F.Text);
                Assert.Equal("Пуск", App.Get<Button>(F, "bStart").Text);
                // The choice is stored at once as "lang=ru".
                Assert.Contains("lang=ru", File.ReadAllLines(App.ConfigFile));
                App.Click(F, "mParamsLangLanguage_Click", App.Get<ToolStripMenuItem>(F, "mParamsLangEnglish"));
                Assert.Equal("Start", App.Get<Button>(F, "bStart").Text);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void GraphModesDrawTheSameDataDifferently()
        {
            var F = App.Open();
            try
            {
                var G = GraphOf(F);
                App.Get<Button>(F, "bStart").PerformClick();
                // At least five samples are needed so both modes have data to draw differently.
                App.Pump(() => App.Get<Graph.Graphic>(F, "mG").getRawSamples().Length >= 5);
                App.Get<Button>(F, "bStop").PerformClick();
                string Markers = Path.Combine(App.Dir, "markers.png"), Average = Path.Combine(App.Dir, "average.png");
                App.Click(F, "mParamsGraphModeMarkers_Click");
                Assert.True(G.MarkerMode);
                G.SaveImage(Markers, G.Width, G.Height);
                App.Click(F, "mParamsGraphModeAverage_Click");
                Assert.False(G.MarkerMode);
                G.SaveImage(Average, G.Width, G.Height);
                Assert.Contains("graphmode=average", File.ReadAllLines(App.ConfigFile));
                using (var A = new Bitmap(Markers))
                using (var B = new Bitmap(Average))
                    Assert.Contains(Enumerable.Range(0, A.Width), X => Enumerable.Range(0, A.Height).Any(Y => A.GetPixel(X, Y) != B.GetPixel(X, Y)));
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void WheelZoomsAndDragMovesTheStoppedGraph()
        {
            string Csv = Path.Combine(App.Dir, "long.csv");
            // 600 rows in the "time;wavelength;power" form, 100 ms apart, with power cycling
            // through 0 to 6. The header line comes first.
            File.WriteAllLines(Csv, new[] { "header" }.Concat(Enumerable.Range(0, 600).Select(I => $"{I * 100};500;{I % 7}")));
            var F = App.Open();
            try
            {
                var G = GraphOf(F);
                App.Get<OpenFileDialog>(F, "dlgLoad").FileName = Csv;
                Assert.Empty(App.Modal(() => App.Click(F, "mFileLoad_Click"), App.Press("Open")));
                // Loading fits the window to the data: the last time is 59900 ms, so the window is
                // 59.9 s.
                Assert.Equal(59.9, G.Window, 6);

                var Centre = new Point(G.Left + G.Width / 2, G.Top + G.Height / 2);
                App.Call(F, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, Centre.X, Centre.Y, 120));
                // A single wheel notch at the centre zooms in, narrowing the 59.9 s window to
                // between 30 and 55 s.
                Assert.InRange(G.Window, 30, 55);
                double From = G.FromTime;

                // The pointer goes along, so that the display's own motion events agree.
                int X = 100, Y = 300;
                Cursor.Position = G.PointToScreen(new Point(X, Y));
                App.Wait(100);
                // Pressing the left button starts a drag at (100, 300).
                App.Call(G, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0));
                Cursor.Position = G.PointToScreen(new Point(X + 100, Y));
                App.Call(G, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, X + 100, Y, 0));
                // The move is handled asynchronously (the graph has a timer, mT), so the test
                // pumps until FromTime has shifted.
                App.Pump(() => G.FromTime < From);
                App.Call(G, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, X + 100, Y, 0));
                var PG = App.Get<object>(G, "PowerGraph");
                // Dragging 100 px to the right moves the view back in time by 100 × mVisibleDrag /
                // GraphRect.Width. For example, with a 10 s drag span over 500 px that is 2 s
                // earlier.
                Assert.Equal(From - 100 * App.Get<double>(PG, "mVisibleDrag") / App.Get<Controls.Renderer.GraphRenderer>(PG, "GR").GraphRect.Width, G.FromTime, 6);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void SettingsAreRestoredOnTheNextStart()
        {
            var F = App.Open();
            App.Click(F, "mParamsLangLanguage_Click", App.Get<ToolStripMenuItem>(F, "mParamsLangRussian"));
            App.Click(F, "mParamsGraphModeMarkers_Click");
            App.Click(F, "mFileAutolog_Click");
            // Closing the form is what writes all settings, wavelength and path included.
            App.Close(F);
            File.AppendAllText(App.ConfigFile, "");
            var Lines = File.ReadAllLines(App.ConfigFile);
            Assert.Contains("lang=ru", Lines);
            Assert.Contains("graphmode=markers", Lines);
            Assert.Contains("autolog=1", Lines);
            Assert.Contains("wavelength=500", Lines);
            Assert.Contains(Lines, L => L.StartsWith("path="));

            // KeepConfig reopens the form with the file written above, so each setting must be
            // read back from disk.
            F = App.Open(KeepConfig: true);
            try
            {
                Assert.StartsWith("Измеритель мощности", F.Text);
                Assert.True(GraphOf(F).MarkerMode);
                Assert.True(F.Autolog);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void ExitStopsARunningMeasurement()
        {
            var F = App.Open();
            var L = App.Get<Protocol.Laser>(F, "mL");
            var C = App.Get<Link.Connection>(F, "mHid");
            // The graph's timer is fetched before exit, because the form is disposed afterwards.
            var Drag = App.Get<System.Timers.Timer>(GraphOf(F), "mT");
            App.Get<Button>(F, "bStart").PerformClick();
            Assert.True(C.IsRunning());
            App.Click(F, "mFileExit_Click");
            // Exiting via the menu must close the form. Laser, connection and graph timer must all
            // have stopped once it is disposed.
            App.Pump(() => F.IsDisposed);
            Assert.False(L.Running);
            Assert.False(C.IsRunning());
            Assert.False(Drag.Enabled);
        }
    }
}
