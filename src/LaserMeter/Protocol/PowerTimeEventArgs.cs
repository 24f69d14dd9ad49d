using System;

namespace LaserMeter.Protocol
{
    /// <summary>
    /// A sample as fMain receives it: Time in ms, Wavelength in nm at that moment, raw Power in µW.
    /// </summary>
    public class PowerTimeEventArgs : EventArgs
    {
        public long Time;
        public int Wavelength;
        public ulong Power;

        public PowerTimeEventArgs(long Time, int Wavelength, ulong Power)
        {
            this.Time = Time;
            this.Wavelength = Wavelength;
            this.Power = Power;
        }
    }
}
