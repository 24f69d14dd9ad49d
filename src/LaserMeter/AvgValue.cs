/*
 * Keeps the last ten samples in a ring buffer and reports their mean rounded to a long. Slots not
 * yet written stay zero and pull the average down until ten samples arrive. Clear zeroes the slots
 * but leaves the write position where it was.
 */
using System;
using System.Linq;

namespace LaserMeter {
    class AvgValue {
        long[] Temp = new long[10];
        int Index = 0;

        public AvgValue() {
           Clear();
        }

        public void Sample(long Value) {
            Temp[Index] = Value;
            if (Index < Temp.Length - 1) Index++;
            else Index = 0;
        }

        public void Clear() {
            for (int Q = 0; Q < Temp.Length; Q++) {
                Temp[Q] = 0;
            }
        }

        public long Average {
            get {
                return Convert.ToInt64( Temp.Average());
            }
        }


    }
}
