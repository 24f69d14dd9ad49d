/*
 * Declares the event handler signature for power events carrying PowerEventArgs.
 */
using System;

namespace LaserMeter.Link
{
    public delegate void PowerEventHandler(Object sender, PowerEventArgs e);
}
