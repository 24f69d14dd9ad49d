/*
 * Divides a stream of calls: Check returns true on every (Max+1)th call and then restarts the
 * count. For example, Max 2 gives false, false, true, and Max 0 gives true every time.
 */
namespace LaserMeter.Link
{
    internal class Prescaler
    {
        int Counter = 0;
        int Reload = 0;
        public Prescaler(int Max)
        {
            Counter = 0;
            Reload = Max;
        }

        public bool Check()
        {
            if(Counter == Reload)
            {
                Counter = 0;
                return true;
            }else
            {
                Counter++;
                return false;
            }
        }
    }
}
