// Stand-in for the Windows file API (kernel32.dll) that HidDevice opens the meter with. Only the
// meter's one device path opens; its handle is a real one on /dev/null, since HidDevice wraps it
// in a FileStream. Every other path gives an invalid handle.
using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace GenericHid
{
    internal static class FileIO
    {
        internal const int FILE_SHARE_READ = 1;
        internal const int FILE_SHARE_WRITE = 2;
        internal const int OPEN_EXISTING = 3;
        internal const uint GENERIC_READ = 0x80000000;
        internal const uint GENERIC_WRITE = 0x40000000;

        internal static SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile)
        {
            if (lpFileName != DeviceManagement.MeterPath) return new SafeFileHandle(new IntPtr(-1), true);
            FileStream F = new FileStream("/dev/null", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            // The handle outlives this stream and is closed by its owner.
            GC.SuppressFinalize(F);
            return F.SafeFileHandle;
        }
    }
}
