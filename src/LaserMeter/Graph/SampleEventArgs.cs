/*
 * Carries one double Value, set by its constructor.
 */
using System;

namespace LaserMeter.Graph
{
	public class SampleEventArgs : EventArgs
	{
		public double Value = 0;

		public SampleEventArgs(double Val)
		{
			Value = Val;
		}
	}
}
