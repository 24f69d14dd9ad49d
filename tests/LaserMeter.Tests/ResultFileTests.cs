/*
 * Checks what leaves the app as files after a measurement: a CSV that loads back, a tab-separated
 * text export in seconds and watts, a PNG of the graph control, and an autolog text file written
 * on Stop. Each test runs a short measurement through Measure. For each test, it sets the file
 * name on the form's file dialog by name and clicks the menu handler, confirming the dialog
 * through App.Modal. Then it reads the file back. Output files get unique names, so tests never
 * overwrite each other's output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LaserMeter.Tests
{
    public class ResultFileTests
    {
        /// <summary>
        /// Runs the emulator when no raw values are given. Otherwise it measures from a sample file
        /// of those values, with the same calibration as the main window tests. The form is
        /// returned still open, and the caller must close it.
        /// </summary>
        static fMain Measure(int Count, params int[] Samples)
        {
            var F = App.Open(Emulator: Samples.Length == 0, Samples: Samples.Length > 0 ? App.SampleFile(Samples) : null);
            if (Samples.Length > 0) App.Get<Protocol.Laser>(F, "mL").setADCCalibration(new Protocol.Types.ADCCal(900, 5, 2, 3, 100));
            App.Get<Button>(F, "bStart").PerformClick();
            // Waits on mSamples, the list that gets saved, until it holds at least Count entries.
            App.Pump(() => App.Get<System.Collections.IList>(F, "mSamples").Count >= Count);
            App.Get<Button>(F, "bStop").PerformClick();
            return F;
        }

        static string NewFile(string Ext) => Path.Combine(App.Dir, Guid.NewGuid().ToString("N") + Ext);

        [Fact]
        public void SavedCsvLoadsBackToTheSamePoints()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var F = Measure(6, 100000, 250000, 400000);
            try
            {
                string Csv = NewFile(".csv");
                App.Get<SaveFileDialog>(F, "dlgSave").FileName = Csv;
                // The save dialog is confirmed with "Save".
                Assert.Empty(App.Modal(() => App.Click(F, "mFileSave_Click"), App.Press("Save")));
                var Lines = File.ReadAllLines(Csv);
                // One header line plus one line per sample.
                Assert.Equal(App.Get<System.Collections.IList>(F, "mSamples").Count + 1, Lines.Length);
                // Saved times start at 0. Powers follow the raw values scaled by 1e-6, such as
                // 400000 becoming 0.4. Rows have the form "time ms;wavelength;power".
                Assert.Equal(new[] { "0;500;0.4", "100;500;0.1", "200;500;0.25" }, Lines.Skip(1).Take(3));

                var Saved = App.Get<Graph.Graphic>(F, "mG").getRawSamples();
                App.Get<OpenFileDialog>(F, "dlgLoad").FileName = Csv;
                Assert.Empty(App.Modal(() => App.Click(F, "mFileLoad_Click"), App.Press("Open")));
                var Loaded = App.Get<Graph.Graphic>(F, "mG").getRawSamples();
                // Loading starts times at 0, so the saved samples are shifted by their first
                // timestamp before comparing.
                Assert.Equal(Saved.Select(S => (S.TimeMs - Saved[0].TimeMs, S.Power)), Loaded.Select(S => (S.TimeMs, S.Power)));
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void ExportedTextIsATableInSecondsAndWatts()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var F = Measure(3);
            try
            {
                string Txt = NewFile(".txt");
                App.Get<SaveFileDialog>(F, "dlgExportTXT").FileName = Txt;
                Assert.Empty(App.Modal(() => App.Click(F, "mFileExportTXT_Click"), App.Press("Save")));
                var Lines = File.ReadAllLines(Txt);
                Assert.Equal("Time, s\tWavelength, nm\tPower, W", Lines[0]);
                // Emulator samples are 60 ms apart with zero power, so the second row's time is 60
                // ms = 0.06 s.
                Assert.Equal(new[] { "0\t500\t0", "0.06\t500\t0" }, Lines.Skip(1).Take(2));
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void GraphExportsAsPngOfTheControl()
        {
            var F = Measure(3);
            try
            {
                string Png = NewFile(".png");
                App.Get<SaveFileDialog>(F, "dlgExportPNG").FileName = Png;
                Assert.Empty(App.Modal(() => App.Click(F, "mFileExportPNG_Click"), App.Press("Save")));
                var G = App.Get<Controls.BaseGraphGLControl>(F, "baseGraphControl1");
                // The file must start with the PNG signature bytes.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Png).Take(4));
                using (var B = new System.Drawing.Bitmap(Png))
                {
                    Assert.Equal(G.Size, B.Size);
                    // At least one dark pixel (brightness below 0.2) shows that something was
                    // drawn, not just a blank background.
                    Assert.Contains(Enumerable.Range(0, B.Width * B.Height), I => B.GetPixel(I % B.Width, I / B.Width).GetBrightness() < 0.2);
                }
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void AutologWritesATextFileOnStop()
        {
            string Dir = Path.Combine(App.Dir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            var F = App.Open();
            try
            {
                // The log folder is taken from the "path" config setting, which here points to a
                // fresh empty folder.
                App.Get<Config>(F, "Cfg").SetParam("path", Dir);
                App.Click(F, "mFileAutolog_Click");
                Assert.Contains("autolog=1", File.ReadAllLines(App.ConfigFile));
                App.Get<Button>(F, "bStart").PerformClick();
                App.Pump(() => App.Get<System.Collections.IList>(F, "mSamples").Count >= 2);
                App.Get<Button>(F, "bStop").PerformClick();
                // Exactly one file must appear there, and only after Stop.
                var Log = Directory.GetFiles(Dir).Single();
                // The name is eight digits, an underscore, six digits, then ".txt".
                Assert.Matches(new Regex(@"^\d{8}_\d{6}\.txt$"), Path.GetFileName(Log));
                Assert.Equal(App.Get<System.Collections.IList>(F, "mSamples").Count + 1, File.ReadAllLines(Log).Length);
            }
            finally { App.Close(F); }
        }
    }
}
