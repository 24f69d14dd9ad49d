using System;

namespace Extension.Number
{
    static class Numbers
    {
        /// <summary>
        /// Returns Real Significan Number for give Power.
        /// </summary>
        /// <returns>Significan Number</returns>
        public static int getSignificantNumber(this Double Value,int Power)
        {
            // For 123 with Power 1, floor(12.3) is 12, so the digit is 2. Negative values give a
            // negative digit.
            Int64 Temp = Convert.ToInt64(Math.Floor(Value / Math.Pow(10, Power)));
            return Convert.ToInt32(Temp % 10);
        }
        /// <summary>
        /// Returns Power of Value i.e. 123->2, 0.0123=>-2, 0->0, 100->2.
        /// </summary>
        /// <param name="Temp">Input Value</param>
        /// <returns>Double Value Power</returns>
        public static int getPower(this Double Temp)
        {
            if (Temp < 0) Temp = -Temp;
            // Convert.ToInt32 rounds rather than truncates, so 399 gives 3 and 40 gives 2.
            return Temp == 0 ? 0 : Convert.ToInt32(Math.Log10(Temp));
        }
        /// <summary>
        /// Returns Step i.e. 123->10, 0.0123->0.001, 0->0.1, 100->10, 399->100, 200->10
        /// </summary>
        /// <returns>Step</returns>
        public static double getStep(this Double Temp)
        {
            if (Temp < 0) Temp = -Temp;
            int Power2 = getPower(Temp);
            Temp /= Math.Pow(10, Power2);
            // A mantissa up to 2 drops one power: 399 becomes 0.399 and gives 100, and 123 becomes
            // 1.23 and gives 10.
            if (Temp <= 2) Power2--;
            return Math.Pow(10,Power2);
        }
        /// <summary>
        /// Returns Step adjusted by the ratio of the value to its power step, not lower than the minimal sample step.
        /// </summary>
        /// <returns>Step</returns>
        public static double getPowerStep(this Double Temp)
        {
            Double Input = Temp;
            if (Temp < 0) Temp = -Temp;
            int Power2 = getPower(Temp);
            Temp /= Math.Pow(10, Power2);
            if (Temp <= 2) Power2--;
            Double Step = Math.Pow(10, Power2);
            // This uses the signed Input, so negative values are always halved. For 123 the step
            // is 10 and the ratio 12.3, giving 20. For 399 the step is 100 and the ratio 3.99,
            // giving 50.
            if (Input / Step < 5) Step /= 2;
            else if (Input / Step > 20) Step *= 2.5;
            else if (Input / Step > 10) Step *= 2;
            if (Step < LaserMeter.SampleFormat.getMinimalStep()) Step = LaserMeter.SampleFormat.getMinimalStep();
            return Step;
        }
    }
}
