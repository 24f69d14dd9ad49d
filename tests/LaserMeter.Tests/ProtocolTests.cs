/*
 * Checks the meter protocol at two levels. The first is the packet classes, which encode and
 * decode their fields. The second is Laser working over an emulated and a HID connection. Packets
 * are checked round trip: each is encoded and wrapped in a padded 64-byte report, the report ID is
 * stripped, and the body is decoded again, with values at the edges of their ranges. The Laser
 * tests check start/stop events and sample timestamps over the emulator. They also read
 * calibrations and the serial back through a HID connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LaserMeter.Protocol;
using LaserMeter.Protocol.Packet;
using LaserMeter.Protocol.Types;
using Xunit;

namespace LaserMeter.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// A report as the meter gives it: report ID, the body, then zero padding.
        /// </summary>
        static byte[] Report(byte[] Body) => new byte[] { 9 }.Concat(Body).Concat(new byte[64 - 1 - Body.Length]).ToArray();

        /// <summary>
        /// Drops the ID byte, so each decoder sees its body followed by trailing zero padding, just
        /// as it arrives from the meter.
        /// </summary>
        static byte[] Body(byte[] Packet) => Extension.Array.ArrayEdit.ReadArrayFrom(Report(Packet), 1);

        [Fact]
        public void PacketsReadBackTheirExtremesFromPaddedReports()
        {
            // Wavelength must survive both a negative value and a value in the thousands.
            Assert.Equal(-1, new Command(Body(new Command(-1).getPacket())).Wavelength);
            Assert.Equal(3000, new Command(Body(new Command(3000).getPacket())).Wavelength);

            var A = new ADCCalibration(Body(new ADCCalibration(-32768, 32767, 1000000000, -3, 255).getPacket()));
            // K and B are tested at the 16-bit signed limits, and MaxPower at one billion.
            Assert.Equal((-32768, 32767, 1000000000, -3, 255), (A.K, A.B, A.MaxPower, A.Precision, A.Period));

            // Thirty values from -1 to 2899, so both negative and large entries appear.
            int[] Values = Enumerable.Range(0, 30).Select(I => I * 100 - 1).ToArray();
            Assert.Equal(Values, new WLCalibration(Body(new WLCalibration(Values).getPacket())).Data);
            Assert.Equal(new[] { -32768, 32767 }, new WLCalibration(Body(new WLCalibration(new[] { -32768, 32767 }.Concat(new int[28]).ToArray()).getPacket())).Data.Take(2));

            var M = new ManufacuringInfo(Body(new ManufacuringInfo("00000042").getPacket()));
            // The manufacturing date is stamped from the current date when the packet is built.
            Assert.Equal(("00000042", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year), (M.Serial, M.Day, M.Month, M.Year));

            var C = new CalibratingInfo(Body(new CalibratingInfo().getPacket()));
            Assert.Equal((DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year), (C.Day, C.Month, C.Year));

            // 4000000000 is above int.MaxValue, so Sample must read its four bytes as unsigned.
            Assert.Equal(4000000000u, new Sample(BitConverter.GetBytes(4000000000u)).Data);
        }

        [Fact]
        public void LaserOverTheEmulatorStartsDeliversStampedSamplesAndStops()
        {
            var C = new Link.EmuConnection(IntPtr.Zero);
            var L = new Laser(C);
            var Events = new List<string>();
            var Got = new List<PowerTimeEventArgs>();
            L.onStarted += (s, e) => Events.Add("started");
            L.onStopped += (s, e) => Events.Add("stopped");
            // Samples arrive on another thread, so the list is locked while adding.
            L.onPowerReceived += (s, e) => { lock (Got) Got.Add(e); };
            L.Wavelength = 1064;
            // Before any calibration is read, SelectedPower starts at 100000 over the emulator.
            Assert.Equal(100000, L.SelectedPower);

            L.Start();
            Assert.True(L.Running);
            // Waits at most 100 × 50 ms = 5 s for three samples.
            for (int i = 0; i < 100 && Got.Count < 3; i++) Thread.Sleep(50);
            L.Stop();

            Assert.Equal(new[] { "started", "stopped" }, Events);
            Assert.False(L.Running);
            Assert.False(C.IsRunning());
            // The emulator stamps its samples 60 ms apart, starting at 0. It reports the set
            // wavelength and zero power.
            Assert.Equal(new long[] { 0, 60, 120 }, Got.Take(3).Select(E => E.Time));
            Assert.All(Got, E => Assert.Equal((1064, 0ul), (E.Wavelength, E.Power)));
            L.SelectedPower = 500;
            Assert.Equal(500, L.SelectedPower);
        }

        [Fact]
        public void LaserOverHidReadsBackCalibrationsAndSerial()
        {
            // IntPtr.Zero is passed as the handle; the meter is found by the connection itself.
            var L = new Laser(new Link.HidConnection(IntPtr.Zero));
            Assert.True(L.Connected);
            Assert.Equal("Laser power meter", L.Name);

            L.setADCCalibration(new ADCCal(900, -5, 2, 3, 100));
            var A = L.getADCCalibration();
            Assert.Equal((900, -5, 2, 3, 100), (A.K, A.B, A.MaxPower, A.Precision, A.Period));
            Assert.Equal((DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year), (A.day, A.month, A.year));
            // After the calibration is written, SelectedPower reads 2000 instead of the emulator's
            // 100000.
            Assert.Equal(2000, L.SelectedPower);

            // Two real wavelengths, with -1 filling the other 28 of the 30 slots.
            int[] Wavelengths = new[] { 532, 1064 }.Concat(Enumerable.Repeat(-1, 28)).ToArray();
            int[] Data = Enumerable.Range(1, 30).ToArray();
            L.setWavelengthCalibration(Wavelengths, Data);
            var W = L.getWavelengthCalibration();
            Assert.Equal(Wavelengths, W.Wavelength);
            Assert.Equal(Data, W.Data);

            L.SetSerial("00000042");
            var D = L.GetDeviceInfo();
            Assert.Equal(("00000042", DateTime.Now.Year), (D.Serial, D.Year));
        }
    }
}
