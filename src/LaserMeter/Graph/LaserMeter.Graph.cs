/*
 * Declares the event handler signature for sample events carrying SampleEventArgs.
 */
using System;

namespace LaserMeter.Graph
{
    public delegate void SampleEventHandler(Object sender, SampleEventArgs e);
}
