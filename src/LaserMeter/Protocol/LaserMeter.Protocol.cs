/*
 * Declares the event handler signature for events carrying PowerTimeEventArgs.
 */
using System;

namespace LaserMeter.Protocol
{
    public delegate void PowerTimeEventHandler(Object sender, PowerTimeEventArgs e);
}
