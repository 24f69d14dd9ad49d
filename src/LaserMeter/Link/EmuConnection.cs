/*
 * Stands in for the meter without hardware: Start launches a background thread that adds a
 * DataSample to a locked queue about every 100 ms, and Read, called from the consuming thread,
 * empties that queue and raises FireReceived for each sample. Calibration, serial number and
 * manufacture date are kept in plain fields, so each getter returns what the last setter stored.
 * Because the source is LineGenerator(0), every emulated power value is zero.
 */
using LaserMeter.Protocol.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LaserMeter.Link
{
    internal class EmuConnection:Connection
    {
        Thread mBackThread;
        bool mRunning = false;
        Queue<DataSample> mPower = new Queue<DataSample>();
        object mPowerLocker = new object();

        int[] Wavelengths = new int[30];
        int[] CalibrationData = new int[30];

        int MaxPower = 10000;
        int Period = 60;
        int ADCK = 1000;
        int ADCB = 0;
        int Precision = 4;
        int ManDay = 0;
        int ManMonth = 0;
        int ManYear = 0;
        int CalDay = 0;
        int CalMonth = 0;
        int CalYear = 0;
        string Serial = "00000000";

        /// <summary>
        /// The window handle is not used.
        /// </summary>
        public EmuConnection(IntPtr H) { }

        public bool Available => true;
        public override bool Connected => true;
        public override string Name => "Emulator";

        public override void Start(int Wavelength)
        {
            // A second Start while running is ignored, so only one producer thread exists.
            if (mRunning) return;
            mPower.Clear();
            mRunning = true;
            mBackThread = new Thread(ThreadProc);
            mBackThread.IsBackground = true;
            mBackThread.Priority = ThreadPriority.Lowest;
            mBackThread.Start();
        }

        /// <summary>
        /// Needs an earlier Start, because mBackThread is only assigned there; Join waits until the
        /// loop sees mRunning cleared, which takes at most about one 100 ms sleep.
        /// </summary>
        public override void Stop()
        {
            mRunning = false;
            mBackThread.Join();
        }

        public override bool getState() => mRunning;

        public override void Read()
        {
            if(Available && mRunning)
            {
                while(mPower.Count > 0)
                {
                    DataSample S;
                    lock (mPowerLocker)
                    {
                        S = mPower.Dequeue();
                    }
                    FireReceived(S);
                }
            }
        }

        public override bool IsRunning() => mRunning;

        public override WLCal getWavelengthCalibration() => new WLCal(Wavelengths, CalibrationData);

        /// <summary>
        /// Copies Wavelength.Length entries into the fixed 30-slot arrays; more than 30 entries, or
        /// a Data array shorter than Wavelength, throws IndexOutOfRangeException, and slots beyond
        /// the input keep their old values.
        /// </summary>
        public override void setWavelengthCalibration(int[] Wavelength, int[] Data)
        {
            for(int i = 0; i< Wavelength.Length;i++)
            {
                Wavelengths[i] = Wavelength[i];
                CalibrationData[i] = Data[i];
            }
        }

        /// <summary>
        /// MaxPower is stored ×1000 here: setting 7 stores 7000 and reads back 7, while the initial
        /// 10000 reads back as 10.
        /// </summary>
        public override ADCCal getADCCalibration() => new ADCCal(ADCK, ADCB, MaxPower / 1000, Precision, Period);

        public override void setADCCalibration(ADCCal C)
        {
            MaxPower = C.MaxPower * 1000;
            Period = C.Period;
            Precision = C.Precision;
            ADCB = C.B;
            ADCK = C.K;
            // The calibration date is stored, but the ADCCal built by getADCCalibration does not
            // include it.
            CalDay = C.day;
            CalMonth = C.month;
            CalYear = C.year;
        }

        public override void setWavelength(int Wavelength) { }

        public override DeviceInfo getDeviceInfo()
        {
            return new DeviceInfo(Serial, ManDay, ManMonth, ManYear, 3, 2);
        }

        /// <summary>
        /// Also records today's date as the manufacture date that getDeviceInfo reports.
        /// </summary>
        public override void setSerialNumber(string Serial)
        {
            this.Serial = Serial;
            DateTime T = DateTime.Now;
            ManDay = T.Day;
            ManMonth = T.Month;
            ManYear = T.Year;
        }

        void ThreadProc()
        {
            int time = 0;
            System.Diagnostics.Debug.WriteLine("ThreadProc started");

            // Calibration and period are read once, so a setADCCalibration call during a run does
            // not change the samples of that run.
            ADCCal C = getADCCalibration();
            int ms = Period;
            Generator G = new LineGenerator(0);
            while (mRunning)
            {
                try
                {
                    // The value is 10^Precision × generator output; for example, Precision 4 and
                    // output 3 give 30000. A negative output makes Convert.ToUInt64 throw, and the
                    // catch below then stops the loop.
                    DataSample S = new DataSample(time, Convert.ToUInt64(Math.Pow(10, C.Precision) * Convert.ToUInt64(G.GetNext())));
                    lock (mPowerLocker)
                    {
                        mPower.Enqueue(S);
                    }

                    // Each sample's timestamp grows by Period (60 by default) while the real
                    // spacing is the 100 ms sleep, so sample n carries time n×60.
                    time += ms;
                    Thread.Sleep(100);
                }
                catch (Exception Exc)
                {
                    System.Diagnostics.Debug.WriteLine("ThreadProc exception: " + Exc.Message);
                    mRunning = false;
                }
            }
            System.Diagnostics.Debug.WriteLine("ThreadProc stopped");
        }
    }
}
