using System;

namespace LaserMeter
{
    /// <summary>
    /// Power formatting for the meter's range. The range is MaxPower × 10^Exponent mW, and raw
    /// readings are multiples of 10^Exponent µW.
    /// </summary>
    static class SampleFormat
    {
        public static int Exponent = 0;

        /// <summary>
        /// Ranges below 1 W are shown in milliwatts.
        /// </summary>
        public static bool IsMilliWatt() => Exponent < 3;

        /// <summary>
        /// The meter's resolution in W.
        /// </summary>
        public static double getMinimalStep() => Math.Pow(10d, Exponent - 6);

        /// <summary>
        /// Value in W, given in mW or W as IsMilliWatt says, with the decimals one step needs: with
        /// Exponent 3, 0.25 gives "0.250"; with Exponent 2, 0.0123 gives "12.3".
        /// </summary>
        public static string Convert(double Value)
        {
            double Scale = IsMilliWatt() ? 1000d : 1d;
            int Decimals = Math.Max(0, -(int)Math.Floor(Math.Log10(getMinimalStep() * Scale) + 1e-9));
            return (Value * Scale).ToString("F" + Decimals);
        }
    }
}
