// Stand-in for the Windows device management API (setupapi.dll, RegisterDeviceNotification) that
// HidDevice finds the meter through. One meter is attached, under MeterPath. No device-change
// message reaches a window here, so no message ever names it.
using System;
using System.Windows.Forms;

namespace GenericHid
{
    internal class DeviceManagement
    {
        internal const int WM_DEVICECHANGE = 0x0219;
        internal const int DBT_DEVICEARRIVAL = 0x8000;
        internal const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        internal const string MeterPath = @"\\?\hid#vid_16c0&pid_05df#meter";

        internal bool FindDeviceFromGuid(Guid myGuid, ref string[] devicePathName)
        {
            devicePathName = new string[] { MeterPath };
            return true;
        }

        internal bool RegisterForDeviceNotifications(string devicePathName, IntPtr formHandle, Guid classGuid, ref IntPtr deviceNotificationHandle)
        {
            return true;
        }

        internal bool DeviceNameMatch(Message m, string mydevicePathName)
        {
            return false;
        }
    }
}
