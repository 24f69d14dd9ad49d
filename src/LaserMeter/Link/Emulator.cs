/*
 * Test signal sources for the emulator: each Generator subclass returns the next value of its
 * waveform on every GetNext call and keeps its progress in its own fields.
 */
using System;

namespace LaserMeter.Link
{
    abstract class Generator
    {
        public abstract double GetNext();
    }

    class PipGenerator : Generator
    {
        double RandLimit;
        int Value;
        Random R = new Random();
        public PipGenerator(double RandLimit, int Value)
        {
            this.RandLimit = RandLimit;
            this.Value = Value;
        }

        public override double GetNext()
        {
            // Returns Value with probability RandLimit and 0 otherwise; RandLimit 0.1 gives Value
            // on about one call in ten, and 1 or more gives it on every call.
            return R.NextDouble() < RandLimit ? Value : 0;
        }
    }

    class LineGenerator : Generator
    {
        int Value;
        public LineGenerator(int Value)
        {
            this.Value = Value;
        }

        public override double GetNext()
        {
            return Value;
        }
    }

    class SewGenerator : Generator
    {
        int MaxPower;
        int Period;
        bool Dir = false;
        long Temp = 0;

        public SewGenerator(int Period, int MaxPower)
        {
            this.MaxPower = MaxPower;
            this.Period = Period;
        }

        /// <summary>
        /// Produces a triangle wave in steps of MaxPower/100. The first call moves down from 0,
        /// clamps at 0 and turns upward; with MaxPower 1000 the output runs 0, 10, 20 … 1000, then
        /// 990 and back down. With MaxPower below 100 the step is 0 and the output stays at 0.
        /// </summary>
        public override double GetNext()
        {
            long mp = Convert.ToInt64(MaxPower);
            long part = mp / 100;
            if (Dir)
            {
                Temp += part;
                if(Temp>=mp)
                {
                    Temp = mp;
                    Dir = false;
                }
            }else
            {
                Temp -= part;
                if (Temp<=0)
                {
                    Temp = 0;
                    Dir = true;
                }
            }
            return Temp;
        }
    }

    class SignalGenerator : Generator
    {
        int MaxPower;
        bool Dir = false;
        long Temp = 0;
        int Start = 10;
        int Period = 500;
        int Time = 0;

        public SignalGenerator(int Period, int MaxPower)
        {
            this.MaxPower = MaxPower;
            this.Period = Period;
        }

        /// <summary>
        /// Period must not be zero, because Time % Period throws DivideByZeroException for 0.
        /// </summary>
        public override double GetNext()
        {
            long mp = Convert.ToInt64(MaxPower);
            // T cycles through 0..Period-1. The output is 0 up to T = 10, then MaxPower·k^0.1. For
            // example, with Period 500, T = 260 gives k = 0.5 and about 0.933·MaxPower.
            int T = Time % Period;
            Time++;
            if( T> Start)
            {
                float k = (T-Start) * 1.0f / Period;
                double P = MaxPower * Math.Pow(k, 0.1);
                return P;
            }
            return 0;
        }
    }
}
