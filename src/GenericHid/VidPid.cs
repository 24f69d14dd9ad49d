namespace GenericHid
{
    /// <summary>
    /// A vendor and product ID pair that HidDevice accepts.
    /// </summary>
    internal class VidPid
    {
        public int Vid;
        public int Pid;

        public VidPid(int Vid, int Pid)
        {
            this.Vid = Vid;
            this.Pid = Pid;
        }
    }
}
