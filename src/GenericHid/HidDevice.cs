using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GenericHid
{
    internal class HidDevice
    {
        public event EventHandler onConnected;
        public event EventHandler onDisconnected;
        private const int readTimeout = 2000;
        private DeviceManagement MyDeviceManagement = new DeviceManagement();
        private string myDevicePathName = "";
        private string myDeviceName = "";
        private Hid MyHid = new Hid();
        private VidPid[] VP;
        private Microsoft.Win32.SafeHandles.SafeFileHandle hidHandle;
        private System.IO.FileStream _deviceData;
        private IntPtr deviceNotificationHandle;

        private IntPtr FormHandle;

        private string hidUsage;
        private System.Timers.Timer CheckConnection;
        private byte[] inputReportBuffer = null;

        private bool Searching = true;


        public HidDevice(IntPtr H, VidPid[] VP)
        {
            this.VP = VP;
            FormHandle = H;
            FindDevice();

            if (Searching)
            {
                CheckConnection = new System.Timers.Timer();
                CheckConnection.Interval = 100;
                CheckConnection.Elapsed += CheckConnection_Elapsed;
                CheckConnection.Start();
            }
        }

        public HidDevice(IntPtr H, int Vid, int Pid)
        {
            VP = new VidPid[] { new VidPid(Vid, Pid) };
            FormHandle = H;
            FindDevice();

            if (Searching)
            {
                CheckConnection = new System.Timers.Timer();
                CheckConnection.Interval = 100;
                CheckConnection.Elapsed += CheckConnection_Elapsed;
                CheckConnection.Start();
            }
        }

        public string DeviceName
        {
            get { return myDeviceName; }
        }

        private void CheckConnection_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if ((Searching) && (!IsAvail))
            {
                FindDevice();
            }
            else
            {
                CheckConnection.Stop();
            }
        }

        public bool IsAvail = false;

        private void ChangeAvailable(bool Value)
        {
            if (IsAvail != Value)
            {
                IsAvail = Value;

                System.Diagnostics.Debug.WriteLine("HID: " + (Value ? "avail" : "no"));

                if (IsAvail)
                {
                    if (onConnected != null) onConnected(this, new EventArgs());
                }
                else
                {
                    myDeviceName = "";
                    if (onDisconnected != null) onDisconnected(this, new EventArgs());
                }
            }
        }

        private bool IsMyVidPid(int vid, int pid)
        {
            foreach (VidPid vp in VP)
            {
                if (vid == vp.Vid && pid == vp.Pid)
                    return true;
            }
            return false;
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void FindDevice()
        {
            string[] deviceFound = new string[128];
            Guid myGuid = System.Guid.Empty;

            Hid.HidD_GetHidGuid(ref myGuid);

            try
            {
                // Close any previous connection

                Close();

                // Create the list of all connected HID-class devices

                bool ret = MyDeviceManagement.FindDeviceFromGuid(myGuid, ref deviceFound);
                if (ret == true)
                {
                    bool Found = false;

                    for (int i = 0; i < deviceFound.Length; i++)
                    {
                        // Try to open the device.

                        hidHandle = FileIO.CreateFile(deviceFound[i], 0, FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, 0);
                        if (!hidHandle.IsInvalid)
                        {
                            // The device has been opened; get the device's VID and PID

                            MyHid.DeviceAttributes.Size = Marshal.SizeOf(MyHid.DeviceAttributes);
                            bool Result = Hid.HidD_GetAttributes(hidHandle, ref MyHid.DeviceAttributes);

                            if (Result)
                            {
                                if (IsMyVidPid(MyHid.DeviceAttributes.VendorID, MyHid.DeviceAttributes.ProductID))
                                {
                                    // The device matched the VID and PID of the one we want

                                    myDevicePathName = deviceFound[i];
                                    myDeviceName = MyHid.GetDeviceName(hidHandle);

                                    Found = true;
                                    break;
                                }
                            }
                        }

                        hidHandle.Close();
                    }

                    if (Found)
                    {
                        // Register to receive notifications

                        bool Result = MyDeviceManagement.RegisterForDeviceNotifications(myDevicePathName, FormHandle, myGuid, ref deviceNotificationHandle);
                        MyHid.Capabilities = MyHid.GetDeviceCapabilities(hidHandle);

                        if (Result)
                        {
                            // Open the device

                            if (OpenDevice())
                            {
                                ChangeAvailable(true);
                            }
                        }
                    }
                    else ChangeAvailable(false);
                }
            }
            catch (Exception ex)
            {
                DisplayException("FindDevice", ex);
            }
        }

        public void Cancel()
        {
            if (Connected)
            {
                Close();
                System.Threading.Thread.Sleep(10);
                OpenDevice();
            }
        }

        protected bool OpenDevice()
        {
            hidUsage = MyHid.GetHidUsage(MyHid.Capabilities);

            bool Closed = false;

            for (int i = 0; i < 4; i++)
            {
                System.Diagnostics.Debug.WriteLine("171: hidHandle.Close()");

                if ((!hidHandle.IsInvalid) && (!Closed))
                {
                    Closed = true;
                    hidHandle.Close();
                }

                hidHandle = FileIO.CreateFile(myDevicePathName, FileIO.GENERIC_WRITE | FileIO.GENERIC_READ, 0, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, 0);
                if (!hidHandle.IsInvalid)
                {
                    break;
                }

                System.Threading.Thread.Sleep(10);
            }

            if (hidHandle.IsInvalid)
            {
                System.Diagnostics.Debug.WriteLine("Open failed");
                return false;
            }
            else
            {
                MyHid.SetNumberOfInputBuffers(hidHandle, 300);

                Array.Resize(ref inputReportBuffer, (int)MyHid.Capabilities.InputReportByteLength);
                inputReportBuffer[0] = 2;

                _deviceData = new System.IO.FileStream(hidHandle, System.IO.FileAccess.Read, (int)MyHid.Capabilities.InputReportByteLength, false);

                MyHid.FlushQueue(hidHandle);
                _deviceData.Flush();

                return true;
            }
        }

        public void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == DeviceManagement.WM_DEVICECHANGE)
                {
                    OnDeviceChange(m);
                }
            }
            catch (Exception ex)
            {
                DisplayException("WndProc", ex);
            }
        }

        public bool Connected
        {
            get { return (hidHandle != null) && (!hidHandle.IsInvalid) && (!hidHandle.IsClosed); }
        }

        public bool Available
        {
            get { return IsAvail; }
        }

        public void Close()
        {
            if (Connected)
            {
                hidHandle.Close();

                if (_deviceData != null)
                {
                    _deviceData.Close();
                    _deviceData = null;
                }
            }
        }


        internal void OnDeviceChange(Message m)
        {
            try
            {
                int DeviceEvent = m.WParam.ToInt32();

                switch (DeviceEvent)
                {
                    case DeviceManagement.DBT_DEVICEARRIVAL:
                        if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                        {
                            FindDevice();
                        }
                        break;

                    case DeviceManagement.DBT_DEVICEREMOVECOMPLETE:
                        if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                        {
                            ChangeAvailable(false);
                            if (Connected) Close();
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                DisplayException("OnDeviceChange", ex);
            }
        }

        internal static void DisplayException(string moduleName, Exception e)
        {
            string Mess = "Exception: " + e.Message + "\r\n"
                          + "Module: " + moduleName + "\r\n"
                          + "Method: " + e.TargetSite.Name + "\r\n";

            System.Diagnostics.Debug.Write(Mess);
        }

        public void Write(int RequestID, byte[] Data)
        {
            if (!Connected) return;

            byte[] Buf = new byte[MyHid.Capabilities.OutputReportByteLength];
            Extension.Array.ArrayEdit.Fill<byte>(Buf, 0);
            Buf[0] = Convert.ToByte(RequestID);
            Extension.Array.ArrayEdit.WriteArray(Buf, 1, Data, Convert.ToUInt32(Buf.Length - 1));
            try
            {
                bool ok = MyHid.SendOutputReportViaControlTransfer(hidHandle, Buf);
            }
            catch
            {
                Close();
            }
        }

        public byte[] Read(int RequestID)
        {
            if (!Connected) return null;

            byte[] Buf = new byte[MyHid.Capabilities.InputReportByteLength];
            Extension.Array.ArrayEdit.Fill<byte>(Buf, 0);
            Buf[0] = Convert.ToByte(RequestID);
            try
            {
                return (MyHid.GetInputReportViaControlTransfer(hidHandle, ref Buf)) ? Buf : null;
            }
            catch
            {
                Close();
                return null;
            }
        }

        public void WriteFeature(int RequestID, byte[] Data)
        {
            if (!Connected) return;

            byte[] Buf = new byte[Data.Length + 1];
            Extension.Array.ArrayEdit.Fill<byte>(Buf, 0);
            Buf[0] = Convert.ToByte(RequestID);
            Extension.Array.ArrayEdit.WriteArray(Buf, 1, Data, Convert.ToUInt32(Data.Length));
            try
            {
                bool ok = MyHid.SendFeatureReport(hidHandle, Buf);
#if DEBUG
                if (!ok)
                {
                    int E = Marshal.GetLastWin32Error();
                }
#endif
            }
            catch
            {
                Close();
            }
        }

        public byte[] ReadFeature(int RequestID)
        {
            if (!Connected) return null;

            byte[] Buf = new byte[MyHid.Capabilities.FeatureReportByteLength];
            Extension.Array.ArrayEdit.Fill<byte>(Buf, 0);
            Buf[0] = Convert.ToByte(RequestID);
            try
            {
                return (MyHid.GetFeatureReport(hidHandle, ref Buf)) ? Buf : null;
            }
            catch
            {
                Close();
                return null;
            }
        }

        private void OnReadTimeout()
        {
            if (_deviceData != null)
                _deviceData.Close();

            System.Diagnostics.Debug.WriteLine("Timeout");
            Close();
            ChangeAvailable(false);
            FindDevice();
        }

        private byte[] ReadInterruptInternalA()
        {
            if (_deviceData != null)
            {
                if (MyHid.GetInputReportViaInterruptTransfer(_deviceData, ref inputReportBuffer))
                    return inputReportBuffer;
            }

            return null;
        }

        private byte[] ReadInterruptInternal()
        {
            int Len = 0;
            if (_deviceData != null && _deviceData.CanRead)
            {
                Len = MyHid.GetInputReportViaInterruptTransfer(_deviceData, inputReportBuffer);
            }

            return (Len > 0) ? inputReportBuffer : null;
        }

        public void FlushInputBuffer()
        {
            if (!Connected) return;
            if (_deviceData != null && _deviceData.CanRead)
                _deviceData.Flush();
        }

        public byte[] ReadInterrupt()
        {
            if (!Connected) return null;

            try
            {
                if (!MyHid.GetInputReportViaInterruptTransfer(_deviceData, ref inputReportBuffer))
                {
                    System.Diagnostics.Debug.WriteLine("Error: " + Marshal.GetLastWin32Error().ToString());
                    return null;
                }

                return inputReportBuffer;
            }
            catch
            {
                Close();
                return null;
            }
        }

        public byte[] ReadInterruptAsync()
        {
            if (!Connected) return null;
            try
            {
                return ReadInterruptInternal();
            }
            catch
            {
                Close();
                throw;
            }
        }
    }
}
