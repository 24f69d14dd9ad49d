using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LaserMeter.Protocol.Types;
using Xunit;

namespace LaserMeter.Tests
{
    public class DialogTests
    {
        static Controls.BaseGraphGLControl GraphOf(fMain F) => App.Get<Controls.BaseGraphGLControl>(F, "baseGraphControl1");

        /// <summary>
        /// Asks the graph's private PowerGraph for the rectangle of a named part, laid out in the
        /// control's current client area, so points taken from it land on that part in the mouse
        /// handlers.
        /// </summary>
        static Rectangle PartOf(fMain F, string Name)
        {
            var G = GraphOf(F);
            return App.Get<Controls.PartedObject.PartedPowerGraph>(G, "PowerGraph").GetPartRectangle(Name, G.ClientRectangle);
        }

        [Fact]
        public void WavelengthIsChosenInRangeStoredAndOfferedByTheGraphMenu()
        {
            // App.Open deletes config.txt first, so the wavelength found there below is the one
            // this test saved.
            var F = App.Open();
            try
            {
                // The single step answers the wavelength dialog. No further form may appear, so a
                // rejected value must not raise a message box.
                Assert.Empty(App.Modal(() => App.Click(F, "bWL_Click"), W =>
                {
                    var Box = App.All(W).OfType<TextBox>().Single();
                    // Empty text, a value above 3000 and 249, one below 250: after each OK,
                    // DialogResult stays None, meaning the dialog is still open.
                    foreach (string Rejected in new[] { "", "5000", "249" })
                    {
                        Box.Text = Rejected;
                        App.Find<Button>(W, "OK").PerformClick();
                        Assert.Equal(DialogResult.None, W.DialogResult);
                    }
                    Box.Text = "1064";
                    App.Find<Button>(W, "OK").PerformClick();
                }));
                // One valid OK reaches the title, the toolbar button and config.txt alike.
                Assert.Equal("Laser power measuring tool [1064 nm] [Emulator]", F.Text);
                Assert.Equal("1064 nm", App.Get<Button>(F, "bWL").Text);
                Assert.Contains("wavelength=1064", File.ReadAllLines(App.ConfigFile));

                var G = GraphOf(F);
                var Menu = App.Get<ContextMenuStrip>(F, "mWavelength");
                Assert.Same(Menu, G.ContextMenuStrip);
                // Each pair is a part and whether Opening must cancel the menu. Only the right
                // press differs between the two passes, so the handler decides from where the last
                // press landed: over the wavelength text the menu opens, over the plot it is
                // cancelled.
                foreach (var At in new[] { (PartOf(F, "wavelength"), false), (PartOf(F, "graph"), true) })
                {
                    // Centre of the part: a rectangle at (10, 20) sized 100 by 40 gives (60, 40).
                    var P = At.Item1.Location + new Size(At.Item1.Width / 2, At.Item1.Height / 2);
                    App.Call(G, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, P.X, P.Y, 0));
                    var E = new CancelEventArgs();
                    App.Call(F, "mWavelength_Opening", Menu, E);
                    Assert.Equal(At.Item2, E.Cancel);
                }
                App.Get<ToolStripMenuItem>(F, "mWavelength1000").PerformClick();
                Assert.Equal("1000 nm", G.Wavelength);
            }
            finally { App.Close(F); }

            // Reopening with the kept config shows 1064 again, so the menu pick of 1000 is
            // expected not to replace the stored wavelength.
            F = App.Open(KeepConfig: true);
            try { Assert.Equal("Laser power measuring tool [1064 nm] [Emulator]", F.Text); }
            finally { App.Close(F); }
        }

        [Fact]
        public void DoubleClickOnTheBarSetsItsMaximumAndResetShowsTheRange()
        {
            var F = App.Open();
            try
            {
                var G = GraphOf(F);
                var Bar = PartOf(F, "progressbar");
                // The double click lands 10 and 5 pixels in from the bar's corner, inside the
                // part.
                Action DoubleClick = () => App.Call(G, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, Bar.X + 10, Bar.Y + 5, 0));
                Assert.Empty(App.Modal(DoubleClick, P =>
                {
                    // The dialog's number is 1000 times MaxPower here: 500 becomes 0.5.
                    App.All(P).OfType<NumericUpDown>().Single().Value = 500;
                    App.Find<Button>(P, "OK").PerformClick();
                }));
                Assert.Equal(0.5, G.MaxPower);

                // Range is read inside the step, while the dialog still exists, and checked after
                // Modal returns.
                decimal Range = 0;
                Assert.Empty(App.Modal(DoubleClick, P =>
                {
                    App.Find<Button>(P, "Reset").PerformClick();
                    Range = App.All(P).OfType<NumericUpDown>().Single().Value;
                    App.Find<Button>(P, "Cancel").PerformClick();
                }));
                // Reset puts 100000 into the box, yet Cancel leaves MaxPower at the 0.5 set
                // before.
                Assert.Equal(100000m, Range);
                Assert.Equal(0.5, G.MaxPower);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void AboutShowsSerialDatesAndFirmware()
        {
            var F = App.Open();
            try
            {
                string[] Shown = null;
                Assert.Empty(App.Modal(() => App.Click(F, "mInfoAbout_Click"), A =>
                {
                    Shown = new[] { "lSerial", "lCalDate", "lManDate", "lFirmware" }.Select(N => App.Get<Label>(A, N).Text).ToArray();
                    App.Get<Button>(A, "bOk").PerformClick();
                }));
                // With the emulator, the About box shows an all-zero serial, dots for both dates
                // and firmware 3.2.
                Assert.Equal(new[] { "#00000000", "...", "...", "3.2" }, Shown);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void AdcCalibrationIsWrittenVerifiedAndLogged()
        {
            // Deleting the log first lets Single below prove that the write added exactly one
            // line.
            File.Delete(Path.Combine(App.Dir, "mfg.txt"));
            var F = App.Open(Emulator: false, Service: true);
            try
            {
                Assert.True(App.Get<ToolStripMenuItem>(F, "mInfoService").Available);
                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceADC_Click"), S =>
                {
                    App.Get<NumericUpDown>(S, "nK1").Value = 900;
                    App.Get<NumericUpDown>(S, "nB1").Value = 5;
                    App.Get<NumericUpDown>(S, "nMaxPower").Value = 2;
                    App.Get<NumericUpDown>(S, "nPrecision").Value = 3;
                    App.Get<NumericUpDown>(S, "nPeriod").Value = 100;
                    App.Get<Button>(S, "bWrite").PerformClick();
                    App.Get<Button>(S, "bClose").PerformClick();
                }));
                // The log line records K and B from the dialog, with nothing after # where the
                // serial goes.
                Assert.Matches(@"^Calibrated: .*, device #, K = 900, B = 5$", File.ReadAllLines(Path.Combine(App.Dir, "mfg.txt")).Single());
                Assert.Equal(2d, GraphOf(F).MaxPower);
                Assert.Equal(3, SampleFormat.Exponent);

                decimal[] Read = null;
                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceADC_Click"), S =>
                {
                    Read = new[] { "nK1", "nB1", "nMaxPower", "nPrecision", "nPeriod" }.Select(N => App.Get<NumericUpDown>(S, N).Value).ToArray();
                    App.Get<Button>(S, "bClose").PerformClick();
                }));
                Assert.Equal(new decimal[] { 900, 5, 2, 3, 100 }, Read);

                var Errors = App.Modal(() => App.Click(F, "mInfoServiceADC_Click"), S =>
                {
                    // CheckParams compares the given values with the last write. Only precision
                    // differs here, 4 against 3, so exactly one message box results and Modal
                    // returns its text.
                    App.Call(S, "CheckParams", new ADCCal(900, 5, 2, 4, 100));
                    App.Get<Button>(S, "bClose").PerformClick();
                });
                Assert.Contains("Parameter Precision readed from device [4] differs with writed [3]", Errors.Single());

                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceADC_Click"), S =>
                {
                    // With precision 3, a maximum of 2 stayed 2; with precision 6, 5000 shows as
                    // 5000000 W, so the shown maximum depends on both fields.
                    App.Get<NumericUpDown>(S, "nMaxPower").Value = 5000;
                    App.Get<NumericUpDown>(S, "nPrecision").Value = 6;
                    Assert.Equal("5000000 W", App.Get<Label>(S, "lPowerUnit").Text);
                    App.Get<Button>(S, "bWrite").PerformClick();
                    App.Get<Button>(S, "bClose").PerformClick();
                }));
                Assert.Equal(5000000d, GraphOf(F).MaxPower);

                // Closing the device handle held under mHid makes the next write report that no
                // device is available.
                App.Get<GenericHid.HidDevice>(App.Get<object>(F, "mHid"), "Dev").Close();
                Errors = App.Modal(() => App.Click(F, "mInfoServiceADC_Click"), S =>
                {
                    App.Get<Button>(S, "bWrite").PerformClick();
                    App.Get<Button>(S, "bClose").PerformClick();
                });
                Assert.Contains("No available device", Errors.Single());
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void WavelengthCalibrationIsImportedWrittenReadAndExported()
        {
            var F = App.Open(Emulator: false, Service: true);
            string Imported = Path.Combine(App.Dir, "wl-in.txt"), Exported = Path.Combine(App.Dir, "wl-out.txt");
            // The last row is separated by spaces, not a tab, and still imports; its export below
            // comes back tab-separated.
            File.WriteAllLines(Imported, new[] { "Wavelength\tCoefficient", "532\t16", "660\t15", "1550    7" });
            try
            {
                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceWavelength_Click"), W =>
                {
                    App.Call(W, "ImportCalibrations", Imported);
                    // Overrides the imported 16 for 532 before writing, so the readback proves the
                    // edit was sent and not just the file's value.
                    App.Get<NumericUpDown[]>(W, "mK")[0].Value = 20;
                    App.Get<Button>(W, "bWrite").PerformClick();
                    App.Get<Button>(W, "bCancel").PerformClick();
                }));
                var C = App.Get<Protocol.Laser>(F, "mL").getWavelengthCalibration();
                // Three rows are used; the slot after them reads wavelength -1 with coefficient 0.
                Assert.Equal(new[] { 532, 660, 1550, -1 }, C.Wavelength.Take(4));
                Assert.Equal(new[] { 20, 15, 7, 0 }, C.Data.Take(4));

                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceWavelength_Click"), W =>
                {
                    Assert.Equal("1550:", App.Get<Label[]>(W, "mW")[2].Text);
                    Assert.Equal(20m, App.Get<NumericUpDown[]>(W, "mK")[0].Value);
                    App.Call(W, "ExportCalibrations", Exported);
                    App.Get<Button>(W, "bCancel").PerformClick();
                }));
                // Export writes the header and only the used rows.
                Assert.Equal(new[] { "Wavelength\tCoefficient", "532\t20", "660\t15", "1550\t7" }, File.ReadAllLines(Exported));

                App.Get<GenericHid.HidDevice>(App.Get<object>(F, "mHid"), "Dev").Close();
                var Errors = App.Modal(() => App.Click(F, "mInfoServiceWavelength_Click"), W =>
                {
                    App.Get<Button>(W, "bWrite").PerformClick();
                    App.Get<Button>(W, "bCancel").PerformClick();
                });
                Assert.Contains("No available device", Errors.Single());
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void ImportRejectsAForeignHeaderAndFallingWavelengths()
        {
            var F = App.Open(Emulator: false, Service: true);
            string Bad = Path.Combine(App.Dir, "bad.txt");
            try
            {
                // Three bad files in turn: a foreign header, 808 before 532, and a coefficient of
                // 40000. Each raises its own message box, in that order.
                var Errors = App.Modal(() => App.Click(F, "mInfoServiceWavelength_Click"), W =>
                {
                    File.WriteAllLines(Bad, new[] { "nm\tk", "532\t1" });
                    App.Call(W, "ImportCalibrations", Bad);
                    File.WriteAllLines(Bad, new[] { "Wavelength\tCoefficient", "808\t1", "532\t2" });
                    App.Call(W, "ImportCalibrations", Bad);
                    File.WriteAllLines(Bad, new[] { "Wavelength\tCoefficient", "532\t1", "808\t40000" });
                    App.Call(W, "ImportCalibrations", Bad);
                    // The first row still shows 0 after all three, so not even the valid leading
                    // row of the last file was taken in.
                    Assert.Equal("0:", App.Get<Label[]>(W, "mW")[0].Text);
                    App.Get<Button>(W, "bCancel").PerformClick();
                });
                Assert.Equal(3, Errors.Count);
                Assert.Contains("Invalid file format", Errors[0]);
                Assert.Contains("Invalid file format: WL[532] < WL[808]", Errors[1]);
                Assert.Contains("Invalid file format: 40000", Errors[2]);
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void SerialIsAutoassignedFromTheLogWrittenAndLogged()
        {
            File.WriteAllText(Path.Combine(App.Dir, "mfg.txt"), "Manufactured: 01.01.2026 10:00:00, device #00000041\r\nCalibrated: 01.01.2026 11:00:00, device #00000041, K = 1, B = 0\r\n");
            var F = App.Open(Emulator: false, Service: true);
            try
            {
                Assert.Empty(App.Modal(() => App.Click(F, "mInfoServiceSerial_Click"), S =>
                {
                    Assert.Equal("Serial number", S.Text);
                    Assert.Equal(new Point(154, 44), App.Get<Button>(S, "bOk").Location);
                    // Auto gives one above the serial found in the log, keeping eight digits.
                    App.Get<Button>(S, "bAuto").PerformClick();
                    Assert.Equal("00000042", App.Get<TextBox>(S, "nSerial").Text);
                    App.Get<Button>(S, "bOk").PerformClick();
                }));
                var D = App.Get<Protocol.Laser>(F, "mL").GetDeviceInfo();
                // After OK, the meter reports the new serial and this year, and the log gains a
                // new Manufactured line.
                Assert.Equal(("00000042", DateTime.Now.Year), (D.Serial, D.Year));
                Assert.Matches(@"^Manufactured: .*, device #00000042$", File.ReadAllLines(Path.Combine(App.Dir, "mfg.txt")).Last());
            }
            finally { App.Close(F); }
        }

        [Fact]
        public void AutoassignKeepsThePrefixAndStartsAtOne()
        {
            // GetAuto runs without showing the dialog; it reads mfg.txt from App.Dir, the current
            // folder.
            var S = new fSerialNumber(new Protocol.Laser(new Link.EmuConnection(IntPtr.Zero)), new Lang.LangSelector());
            File.WriteAllText(Path.Combine(App.Dir, "mfg.txt"), "Manufactured: x, device #AB000123\r\n");
            // The letter prefix and the width survive the increment: AB000123 becomes AB000124.
            Assert.Equal("AB000124", App.Call(S, "GetAuto"));
            File.WriteAllText(Path.Combine(App.Dir, "mfg.txt"), "Manufactured: x, no serial\r\n");
            // A log with no serial in it, or no log at all, starts again at 00000001.
            Assert.Equal("00000001", App.Call(S, "GetAuto"));
            File.Delete(Path.Combine(App.Dir, "mfg.txt"));
            Assert.Equal("00000001", App.Call(S, "GetAuto"));
        }
    }
}
