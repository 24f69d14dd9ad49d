using System;
using LaserMeter.Link;
using LaserMeter.Protocol.Types;

namespace LaserMeter.Protocol
{
    /// <summary>
    /// The meter as the forms see it. While running, a timer drains the connection's queue every
    /// 50 ms and raises onPowerReceived off the UI thread, stamped with the current Wavelength.
    /// </summary>
    public class Laser
    {
        public event EventHandler onConnected;
        public event EventHandler onDisconnected;
        public event EventHandler onStarted;
        public event EventHandler onStopped;
        public event PowerTimeEventHandler onPowerReceived;

        private Connection mC;
        private System.Timers.Timer mPoll = new System.Timers.Timer(50);
        private object mPollLocker = new object();
        private bool mRunning = false;
        private int mWavelength = 500;
        private long mSelectedPower = 0;
        private ADCCal mCal = null;

        public Laser(Connection C)
        {
            mC = C;
            mC.onConnected += (s, e) => onConnected?.Invoke(this, e);
            mC.onDisconnected += (s, e) => onDisconnected?.Invoke(this, e);
            mC.onReceived += (s, e) => onPowerReceived?.Invoke(this, new PowerTimeEventArgs(e.Sample.Time, mWavelength, e.Sample.Power));
            mPoll.Elapsed += (s, e) => { lock (mPollLocker) { mC.Read(); } };
        }

        public bool Connected => mC.Connected;
        public string Name => mC.Name;
        public bool Running => mRunning;
        public bool SpecifiedWavelength { get; set; }

        public int Wavelength
        {
            get { return mWavelength; }
            set { mWavelength = value; mC.setWavelength(value); }
        }

        /// <summary>
        /// The meter's full range in mW, MaxPower × 10^Precision from its ADC calibration, or 0
        /// when the calibration can't be read. The calibration last read is reused, so the
        /// progress bar does not query the meter on every sample.
        /// </summary>
        public long FullPower
        {
            get
            {
                ADCCal C = mCal ?? getADCCalibration();
                return C != null ? Convert.ToInt64(C.MaxPower * Math.Pow(10d, C.Precision)) : 0;
            }
        }

        /// <summary>
        /// Upper end of the progress bar in mW; the full range until one is chosen.
        /// </summary>
        public long SelectedPower
        {
            get { return mSelectedPower > 0 ? mSelectedPower : FullPower; }
            set { mSelectedPower = value; }
        }

        public void Start()
        {
            mC.Start(mWavelength);
            mRunning = true;
            mPoll.Start();
            onStarted?.Invoke(this, new EventArgs());
        }

        public void Stop()
        {
            mPoll.Stop();
            lock (mPollLocker) { mC.Stop(); }
            mRunning = false;
            onStopped?.Invoke(this, new EventArgs());
        }

        public ADCCal getADCCalibration() => mCal = mC.getADCCalibration();

        public void setADCCalibration(ADCCal C)
        {
            mC.setADCCalibration(C);
            mCal = null;
        }

        public WLCal getWavelengthCalibration() => mC.getWavelengthCalibration();
        public void setWavelengthCalibration(int[] Wavelength, int[] Data) => mC.setWavelengthCalibration(Wavelength, Data);
        public DeviceInfo GetDeviceInfo() => mC.getDeviceInfo();
        public void SetSerial(string Serial) => mC.setSerialNumber(Serial);
    }
}
