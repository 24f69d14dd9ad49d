/*
 * Drives the meter over USB HID through GenericHid.HidDevice, accepting either of two
 * vendor/product ID pairs. Settings travel as feature reports chosen by ID: 1 ADC calibration, 3
 * wavelength table, 4 wavelength calibration data, 5 run command holding the wavelength, 6
 * manufacturing info, 7 calibration date. Start sends the run command and launches a background
 * thread that parses interrupt packets into a locked queue, and Read, called by the consumer,
 * empties the queue through FireReceived. Window messages reach the device object through
 * onMessage, and connection changes come back as its events.
 */
using Extension.Array;
using GenericHid;
using LaserMeter.Protocol.Packet;
using LaserMeter.Protocol.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LaserMeter.Link
{
    internal class HidConnection:Connection
    {
        Thread mBackThread;
        GenericHid.HidDevice Dev;
        VidPid[] Ids = new VidPid[] { new VidPid(5824, 1503), new VidPid(1240,60132) };

        bool mRunning = false;
        Queue<DataSample> mPower = new Queue<DataSample>();
        object mPowerLocker = new object();

        public HidConnection(IntPtr H)
        {
            Dev = new GenericHid.HidDevice(H, Ids);
            Dev.onConnected += new EventHandler(Dev_onConnected);
            Dev.onDisconnected += new EventHandler(Dev_onDisconnected);
        }

        public override bool IsRunning() => mRunning;

        /// <summary>
        /// Clearing mRunning ends the background loop; a later Stop still joins it, and Stop's
        /// write is dropped while Available is false.
        /// </summary>
        private void Dev_onDisconnected(object sender, EventArgs e)
        {
            mRunning = false;
            FireDisconnected();
        }

        private void Dev_onConnected(object sender, EventArgs e)
        {
            FireConnected();
        }

        public override void onMessage(ref Message m)
        {
            Dev.WndProc(ref m);
        }

        public bool Available { get => Dev.Available; }
        public override bool Connected { get => Dev.Available; }
        public override string Name { get => Dev.DeviceName; }

        public override void Start(int Wavelength)
        {
            // Ignored while running; otherwise it empties the queue and flushes the device input
            // before sending the wavelength on report 5 and starting the thread.
            if (mRunning) return;
            mPower.Clear();
            Dev.FlushInputBuffer();
            WriteFeature(5, new Command(Wavelength).getPacket());
            mRunning = true;
            mBackThread = new Thread(ThreadProc);
            mBackThread.IsBackground = true;
            mBackThread.Priority = ThreadPriority.Lowest;
            mBackThread.Start();
        }

        /// <summary>
        /// Joins the reader before writing command 0, which getState treats as stopped; like the
        /// emulator, it needs mBackThread to have been created by Start.
        /// </summary>
        public override void Stop()
        {
            mRunning = false;
            mBackThread.Join();
            WriteFeature(5, new Command(0).getPacket());
        }

        public override void setWavelength(int Wavelength)
        {
            // Outside a run the change is dropped, and the wavelength reaches the device only with
            // the argument of the next Start.
            if(mRunning)
            {
                WriteFeature(5, new Command(Wavelength).getPacket());
            }
        }

        /// <summary>
        /// Asks the device itself through report 5: a nonzero wavelength in the command means
        /// running, and a failed read counts as stopped.
        /// </summary>
        public override bool getState()
        {
            byte[] res = ReadFeature(5);
            if (res == null) return false;
            return new Command(res.ReadArrayFrom(1)).Wavelength != 0;
        }

        /// <summary>
        /// Returns null unless both report 4 (data) and report 3 (wavelengths) can be read.
        /// </summary>
        public override WLCal getWavelengthCalibration()
        {
            byte[] calibration = ReadFeature(4);
            byte[] wl = ReadFeature(3);
            if (calibration != null && wl != null)
            {
                WLCalibration C = new WLCalibration(wl.ReadArrayFrom(1));
                WLCalibration D = new WLCalibration(calibration.ReadArrayFrom(1));
                return new WLCal(C.Data, D.Data);
            }
            return null;
        }

        public override void setWavelengthCalibration(int[] Wavelength, int[] Data)
        {
            WriteFeature(4, new WLCalibration(Data).getPacket());
            WriteFeature(3, new WLCalibration(Wavelength).getPacket());
        }

        public override DeviceInfo getDeviceInfo()
        {
            byte[] res = ReadFeature(6);
            if (res != null)
            {
                ManufacuringInfo P = new ManufacuringInfo(res.ReadArrayFrom(1));
                return new DeviceInfo(P.Serial, P.Day, P.Month, P.Year, P.FwMajor, P.FwMinor);
            }
            return null;
        }

        public override void setSerialNumber(string Serial)
        {
            WriteFeature(6, new ManufacuringInfo(Serial).getPacket());
        }

        /// <summary>
        /// The date report comes from CalibratingInfo's parameterless constructor, so C's day,
        /// month and year are not sent.
        /// </summary>
        public override void setADCCalibration(ADCCal C)
        {
            WriteFeature(1, new ADCCalibration(C.K, C.B, C.MaxPower, C.Precision, C.Period).getPacket());
            WriteFeature(7, new CalibratingInfo().getPacket());
        }

        /// <summary>
        /// Report 1 is required; report 7 only adds the date, and if it cannot be read the date
        /// fields stay as the ADCCal constructor left them.
        /// </summary>
        public override ADCCal getADCCalibration()
        {
            if (Available)
            {
                byte[] res = Dev.ReadFeature(1);
                if (res != null)
                {
                    ADCCalibration P = new ADCCalibration(res.ReadArrayFrom(1));
                    ADCCal result = new ADCCal(P.K, P.B, P.MaxPower, P.Precision, P.Period);
                    byte[] res2 = Dev.ReadFeature(7);
                    if (res2 != null)
                    {
                        CalibratingInfo Q = new CalibratingInfo(res2.ReadArrayFrom(1));
                        result.day = Q.Day;
                        result.month = Q.Month;
                        result.year = Q.Year;
                    }
                    return result;
                }
            }
            return null;
        }

        public override void Read()
        {
            if(Available && mRunning)
            {
                while (mPower.Count > 0)
                {
                    // An exception for one sample is logged, and the loop goes on with the next
                    // one.
                    try
                    {
                        DataSample S;
                        lock (mPowerLocker)
                        {
                            S = mPower.Dequeue();
                        }
                        FireReceived(S);
                    }catch (Exception E)
                    {
                        System.Diagnostics.Debug.WriteLine("Error: " + E.Message);
                    }
                }
            }
        }

        /// <summary>
        /// With no device present, writes are dropped without notice and reads return null, which
        /// the callers above check.
        /// </summary>
        public void WriteFeature(int ReportID, byte[] Data) { if (Available) Dev.WriteFeature(ReportID, Data); }
        public byte[] ReadFeature(int ReportID) => Available ?  Dev.ReadFeature(ReportID) : null;
        public byte[] ReadReport(int ReportID) => Available ? Dev.Read(ReportID) : null;

        void ThreadProc()
        {
            int time = 0;
            System.Diagnostics.Debug.WriteLine("ThreadProc started");
            Thread.Sleep(100);
            // The first five packets received are thrown away before any sample is queued.
            int Skip = 5;

            ADCCal C = getADCCalibration();
            // ms is the device's measurement period; 0 means unknown, and in that case the loop
            // tries to read the calibration again on every pass until it gets one.
            int ms = C==null?0:C.Period;

            DateTime BeginTime = DateTime.Now;
            
            while (mRunning)
            {
                try
                {
                    if (ms == 0)
                    {
                        C = getADCCalibration();
                        if (C != null) ms = C.Period;
                        else {Thread.Sleep(0);continue;}
                    }

                    DateTime CurTime = DateTime.Now;
                    TimeSpan delta = CurTime - BeginTime;

                    int newTime = 0;

                    byte[] Packet = Dev.ReadInterruptAsync();
                    // With a nonzero period the timestamps are nominal: time grows by ms for every
                    // packet, skipped ones included, so with Period 100 the first queued sample
                    // carries 500, then 600, 700. Only a zero period uses the wall-clock
                    // milliseconds elapsed since BeginTime.
                    if (ms == 0) newTime = Convert.ToInt32(delta.TotalMilliseconds);
                    else
                        newTime = time;
                    // A null packet neither queues a sample nor moves the time forward.
                    if (Packet != null)
                    {
                        Sample S = new Sample(Packet.ReadArrayFrom(1));
                        DataSample R = new DataSample(newTime, Convert.ToUInt32(S.Data));
                        if(Skip == 0)
                        {
                            lock (mPowerLocker)
                            {
                                mPower.Enqueue(R);
                            }
                        }
                        else
                        {
                            if (Skip > 0) Skip--;
                            else Skip = 0;
                        }

                        if (ms != 0) time += ms;
                    }
                }
                catch (Exception Exc)
                {
                    // Any exception ends the loop by clearing mRunning, and Read then stops
                    // delivering because it checks the same flag.
                    System.Diagnostics.Debug.WriteLine("ThreadProc exception: " + Exc.Message);
                    mRunning = false;
                }
                // Yields the processor instead of sleeping, so the loop keeps polling without
                // pause.
                Thread.Sleep(0);
            }
            System.Diagnostics.Debug.WriteLine("ThreadProc stopped");
        }
    }
}
