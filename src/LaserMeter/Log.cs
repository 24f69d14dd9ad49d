using System.Diagnostics;

namespace LaserMeter
{
    /// <summary>
    /// Trace log. Levels run from 1 (errors) to 5 (detail); lines above Verbosity are dropped.
    /// </summary>
    static class Log
    {
        public static int Verbosity = 3;

        public static void WriteLine(int Level, string Text)
        {
            if (Level <= Verbosity) Trace.WriteLine(Text);
        }
    }
}
