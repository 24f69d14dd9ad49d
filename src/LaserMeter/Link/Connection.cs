/*
 * Defines the contract for a meter link: control, calibration and device-info calls are abstract.
 * Subclasses report connection changes and readings back through three events raised by the
 * protected Fire helpers.
 */
using System;
using System.Windows.Forms;
using LaserMeter.Protocol.Types;

namespace LaserMeter.Link
{
    /// <summary>
    /// Link to a meter. Samples are handed out by Read through onReceived, on the caller's thread.
    /// </summary>
    public abstract class Connection
    {
        public event PowerEventHandler onReceived;
        public event EventHandler onConnected;
        public event EventHandler onDisconnected;

        public abstract bool Connected { get; }
        public abstract string Name { get; }

        public abstract void Start(int Wavelength);
        public abstract void Stop();
        public abstract bool getState();
        public abstract void Read();
        public abstract bool IsRunning();

        public abstract WLCal getWavelengthCalibration();
        public abstract void setWavelengthCalibration(int[] Wavelength, int[] Data);
        public abstract ADCCal getADCCalibration();
        public abstract void setADCCalibration(ADCCal C);
        public abstract void setWavelength(int Wavelength);
        public abstract DeviceInfo getDeviceInfo();
        public abstract void setSerialNumber(string Serial);

        /// <summary>
        /// Hook for a subclass to act on a window message; the base does nothing.
        /// </summary>
        public virtual void onMessage(ref Message m) { }

        /// <summary>
        /// Each helper raises its event only when something is subscribed, on whatever thread the
        /// subclass calls it from.
        /// </summary>
        protected void FireReceived(DataSample S) { onReceived?.Invoke(this, new PowerEventArgs(S)); }
        protected void FireConnected() { onConnected?.Invoke(this, new EventArgs()); }
        protected void FireDisconnected() { onDisconnected?.Invoke(this, new EventArgs()); }
    }

    /// <summary>
    /// One reading: Time in ms from the start, Power raw in µW.
    /// </summary>
    public class DataSample
    {
        /// <summary>
        /// Milliseconds from the start of the run.
        /// </summary>
        public int Time;
        public ulong Power;

        public DataSample(int Time, ulong Power)
        {
            this.Time = Time;
            this.Power = Power;
        }
    }

    public class PowerEventArgs : EventArgs
    {
        public DataSample Sample;

        public PowerEventArgs(DataSample S)
        {
            Sample = S;
        }
    }
}
