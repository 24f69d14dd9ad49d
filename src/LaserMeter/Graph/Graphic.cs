/*
 * Keeps a power-versus-time series in three forms. The raw samples are kept as they arrive. A
 * reduced list holds one point per block of ReductionFactor raw samples, averaging that block. A
 * third list holds a running mean over the last ten raw powers. Add feeds all three, raises
 * ListUpdated on every call and raises GraphUpdated only when a block completes. Readers get array
 * copies, and the time-window queries binary-search a start index before scanning, so they rely on
 * ascending sample times.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LaserMeter.Graph
{
	internal class Graphic
	{
		public Graphic() { }

		private List<Sample> mSamples = new List<Sample>();
		private List<Sample> mFiltered = new List<Sample>();
		private List<Sample> mAveraged = new List<Sample>();

		public event EventHandler ListUpdated;
		public event SampleEventHandler GraphUpdated;

		public int TotalTime()
		{
			// Largest raw TimeMs in milliseconds, or 0 when there are no samples.
			return mSamples.Count > 0 ? (from S in mSamples select S.TimeMs).Max() : 0;
		}

		private int mCountdown = 1;
		private int mReductionFactor = 1;
		private Averager averager = new Averager();

		/// <summary>
		/// Mean of the last up to ten reduced points, not the Averager value: with 4 points it
		/// averages those 4, and with none it returns 0.
		/// </summary>
		public double GetLastAveragedResult()
		{
			int windowSize = Averager.WindowSize;
			int cnt = 0;
			double sum = 0;

			for (int i = mFiltered.Count - 1; i >= 0 && windowSize > 0; i--, windowSize--)
			{
				cnt++;
				sum += mFiltered[i].Power;

			}
			return cnt > 0 ? sum / cnt : 0;
		}
		public void Clear()
		{
			mSamples.Clear();
			mFiltered.Clear();
			mAveraged.Clear();
			averager = new Averager();
			// Resetting the countdown makes the next Add start a fresh block; GraphUpdated is not
			// raised here.
			mCountdown = mReductionFactor;

			ListUpdated?.Invoke(this, new EventArgs());
		}
		private object Locker = new object();
		private void RebuildFilteredSamples()
		{
			mFiltered.Clear();
			// Blocks end at indexes factor-1, 2*factor-1 and so on. With factor 3 and 7 samples,
			// points cover 0..2 and 3..5, and sample 6 waits.
			// The countdown is left as Add expects it: the samples still missing from the next block.
			mCountdown = mReductionFactor;

			for (int i = 0; i < mSamples.Count; i++)
			{
				if (--mCountdown == 0)
				{
					mCountdown = mReductionFactor;
					mFiltered.Add(CalcAveragePoint(mSamples, i - mReductionFactor + 1, i));
				}
			}
		}
		public void Add(int Time, double Power)
		{
			mSamples.Add(new Sample(Time, Power));

			averager.Add(Power);

			mAveraged.Add(new Sample(Time, averager.Value));

			mCountdown--;
			if (mCountdown == 0)
			{
				int c = mSamples.Count;
				mCountdown = mReductionFactor;
				// The last ReductionFactor raw samples form the block: with factor 3, the sixth
				// Add averages indexes 3..5.
				mFiltered.Add(CalcAveragePoint(mSamples, c - mReductionFactor, c - 1));
				GraphUpdated?.Invoke(this, new SampleEventArgs(mFiltered.Last().Power));
			}

			ListUpdated?.Invoke(this, new EventArgs());
		}
		public Sample[] getRawSamples()
		{
			return mSamples.ToArray();
		}
		public Sample[] getSamples()
		{
			return mFiltered.ToArray();
		}

		public Sample[] getSamples(int From, int To)
		{
			List<Sample> Res = new List<Sample>();

			// The integer bounds are compared with Time in seconds, inclusive at both ends.
			foreach (Sample S in mFiltered)
				if (S.Time >= From && S.Time <= To)
					Res.Add(S);
			return Res.ToArray();
		}
		public Sample[] getSamples(int Count)
		{
			int mFilteredCount = mFiltered.Count();

			// Returns the last Count reduced points: with 5 points and Count 2 the result holds
			// indexes 3 and 4; a Count at or above the total returns all of them.
			if (Count < mFilteredCount)
			{
				List<Sample> Res = new List<Sample>();
				for (int i = mFilteredCount - Count; i < mFilteredCount; i++)
					Res.Add(mFiltered[i]);
				return Res.ToArray();
			}
			else
				return getSamples();
		}
		private Sample CalcAveragePoint(IList<Sample> Data, int From, int To)
		{
			if (To >= Data.Count)
				return null;
			int Cnt = To - From + 1;
			if (Cnt > 0)
			{
				int SumTime = 0;
				double Sum = 0;
				for (int i = From; i <= To; i++)
				{
					SumTime += Data[i].TimeMs;
					Sum += Data[i].Power;
				}

				// Time is the integer mean of TimeMs, truncated: 10, 20 and 25 ms give 18 ms.
				return new Sample(SumTime / Cnt, Sum / Cnt);
			}
			return null;
		}
		public double getData(double Time)
		{
			if (mFiltered.Count == 0)
				return 0;

			Sample[] Samples = mFiltered.ToArray();
			for (int i = 0; i < Samples.Length; i++)
			{
				Sample S = Samples[i];
				if (S.Time >= Time)
				{
					if (i == 0 || S.Time == Time)
						return S.Power;

					Sample Prev = Samples[i - 1];

					// Linear interpolation: between (1.0 s, 2) and (2.0 s, 4), a Time of 1.25
					// gives K 0.25 and a result of 2.5. Times before the first point return its
					// power, and times past the last point return the last power.
					double K = (Time - Prev.Time) / (S.Time - Prev.Time);
					return S.Power * K + Prev.Power * (1 - K);
				}
			}
			return Samples[Samples.Length - 1].Power;
		}
		/// <summary>
		/// Binary search that stops once L and R are less than three apart and returns L as the
		/// start for the callers' forward scan; arrays under three long return 0. With times 0..9
		/// and a Time of 6.5 it returns 6.
		/// </summary>
		private int getIndexByTime(Sample[] Samples, double Time)
		{
			int L = 0;
			int R = Samples.Length - 1;
			if (Samples.Length < 3)
				return 0;

			while (true)
			{
				int m = (R + L) / 2;

				if (Samples[m].Time > Time)
					R = m;
				else
					L = m;
				if (R - L < 3)
					return L;
			}
		}
		public Sample[] getMarkers(double From, double To)
		{
			List<Sample> Res = new List<Sample>();
			Sample[] Samples = mFiltered.ToArray();
			for (int i = getIndexByTime(Samples, From); i < Samples.Length; i++)
			{
				Sample S = Samples[i];
				if (S.Time >= From && S.Time <= To)
					Res.Add(S);
				else
					if (S.Time > To)
					break;
			}
			return Res.ToArray();
		}
		public Sample[] getAveragedMarkers(double From, double To)
		{
			List<Sample> Res = new List<Sample>();
			Sample[] Samples = mAveraged.ToArray();
			for (int i = getIndexByTime(Samples, From); i < Samples.Length; i++)
			{
				Sample S = Samples[i];
				if (S.Time >= From && S.Time <= To)
					Res.Add(S);
				else
					if (S.Time > To)
					break;
			}
			return Res.ToArray();
		}

		public int ReductionFactor
		{
			set
			{
				if (value != mReductionFactor)
				{
					mReductionFactor = value;
					RebuildFilteredSamples();
				}
			}
			get
			{
				return mReductionFactor;
			}
		}
		#region class Averager
		class Averager
		{
			public const int WindowSize = 10;

			public Averager()
			{
				for (int i = 0; i < WindowSize; i++)
					Items[i] = 0;
			}
			int Counter = 0;
			double Sum = 0;
			double[] Items = new double[WindowSize];
			int Index = 0;
			public void Add(double Value)
			{
				Counter++;

				// Subtracting the value about to be overwritten keeps Sum equal to the total of
				// the ten slots.
				Sum -= Items[Index];

				Items[Index] = Value;

				Sum += Value;

				if (Index < WindowSize - 1)
					Index++;
				else
					Index = 0;
			}

			public int Count { get => Counter; }
			/// <summary>
			/// Always divides by ten, so before ten adds the unfilled slots count as zero: two adds
			/// of 5 give 1.0.
			/// </summary>
			public double Value { get => Sum / WindowSize; }
		};
		#endregion
	}
}
