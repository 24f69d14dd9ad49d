/*
 * Holds one power reading with its time in whole milliseconds, exposes that time in seconds, and
 * maps the reading to screen coordinates.
 */
using System;
using System.Drawing;

namespace LaserMeter.Graph
{

	internal class Sample
	{
		public double Time { get => TimeMs / 1000.0; }
		public double Power = 0;
		public int TimeMs = 0;

		public Sample(int T, double P)
		{
			Power = P;
			TimeMs = T;
		}

		/// <summary>
		/// Power is clamped to YMin..YMax; TimeMs from From..To maps to X..X+W, and power maps from
		/// the bottom at Y+H up to the top at Y.
		/// </summary>
		public PointF getPoint(float X, float Y, float W, float H, int From, int To, double YMin, double YMax)
		{

			double iPow = Power > YMax ? YMax : Power;
			iPow = Power < YMin ? YMin : iPow;

			double PosX = X + W * 1.0F * ((double)(TimeMs - From)) / (To - From);
			double PosY = Y + H - H * ((iPow - YMin) / (YMax - YMin));


			return new PointF(Convert.ToSingle(PosX), Convert.ToSingle(PosY));
		}
		public int getPos(double Min, double Max)
		{
			if (Power < Min)
				return -1;
			if (Power > Max)
				return +1;

			return 0;
		}
		public bool IsVisible(double Min, double Max)
		{
			return Power >= Min && Power <= Max;
		}
	}

}
