namespace LaserMeter
{
    /// <summary>
    /// One stored result: Time in ms, Wavelength in nm, Power as the zero-corrected raw value in
    /// µW. Files give the time from the first sample and the power in W.
    /// </summary>
    class PowerSample
    {
        public long Time;
        public int Wavelength;
        public long Power;

        public PowerSample(long Time, int Wavelength, long Power)
        {
            this.Time = Time;
            this.Wavelength = Wavelength;
            this.Power = Power;
        }

        public static string GetTxtHeaderString() => "Time, s\tWavelength, nm\tPower, W";

        /// <summary>
        /// The header line that File -> Load skips.
        /// </summary>
        public static string GetCsvHeaderString() => "Time, ms;Wavelength, nm;Power, W";

        public string GetTxtString(long FirstTime) => string.Format("{0}\t{1}\t{2}", (Time - FirstTime) / 1000d, Wavelength, Power / 1e6);

        /// <summary>
        /// "time;wavelength;power" as File -> Load reads it back.
        /// </summary>
        public string GetCsvString(long FirstTime) => string.Format("{0};{1};{2}", Time - FirstTime, Wavelength, Power / 1e6);
    }
}
