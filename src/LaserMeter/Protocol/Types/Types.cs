namespace LaserMeter.Protocol.Types
{
    /// <summary>
    /// ADC calibration. The range is MaxPower × 10^Precision mW; day, month and year stay 0 until
    /// a calibration date is known.
    /// </summary>
    public class ADCCal
    {
        public int K;
        public int B;
        public int MaxPower;
        public int Precision;
        public int Period;
        public int day = 0;
        public int month = 0;
        public int year = 0;

        public ADCCal(int K, int B, int MaxPower, int Precision, int Period)
        {
            this.K = K;
            this.B = B;
            this.MaxPower = MaxPower;
            this.Precision = Precision;
            this.Period = Period;
        }
    }

    /// <summary>
    /// Thirty slots: Wavelength[i] in nm (-1 when unused) with its coefficient Data[i].
    /// </summary>
    public class WLCal
    {
        public int[] Wavelength;
        public int[] Data;

        public WLCal(int[] Wavelength, int[] Data)
        {
            this.Wavelength = Wavelength;
            this.Data = Data;
        }
    }

    public class DeviceInfo
    {
        public string Serial;
        public int Day;
        public int Month;
        public int Year;
        public int FwMajor;
        public int FwMinor;

        public DeviceInfo(string Serial, int Day, int Month, int Year, int FwMajor, int FwMinor)
        {
            this.Serial = Serial;
            this.Day = Day;
            this.Month = Month;
            this.Year = Year;
            this.FwMajor = FwMajor;
            this.FwMinor = FwMinor;
        }
    }
}
