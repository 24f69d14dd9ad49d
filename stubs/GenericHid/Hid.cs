// Stand-in for the Windows HID API (hid.dll) and for the connected meter behind it. The meter
// keeps the last report written under each report ID and gives it back on a read; a report never
// written reads as zeros, as on a blank meter. An interrupt read waits about 100 ms and gives the
// next value of the text file named by LASERMETER_STUB_SAMPLES (one raw µW value a line, starting
// again at the top after the last), or 0 when it is not set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace GenericHid
{
    internal class Hid
    {
        internal struct HIDD_ATTRIBUTES
        {
            internal int Size;
            internal int VendorID;
            internal int ProductID;
        }

        internal struct HIDP_CAPS
        {
            internal short InputReportByteLength;
            internal short OutputReportByteLength;
            internal short FeatureReportByteLength;
        }

        internal HIDD_ATTRIBUTES DeviceAttributes;
        internal HIDP_CAPS Capabilities;

        private const short ReportLength = 64;
        private Dictionary<byte, byte[]> mReports = new Dictionary<byte, byte[]>();
        private uint[] mSamples;
        private int mNextSample = 0;

        internal Hid()
        {
            string FN = Environment.GetEnvironmentVariable("LASERMETER_STUB_SAMPLES");
            mSamples = FN != null ? File.ReadAllLines(FN).Where(L => L.Trim().Length > 0).Select(L => UInt32.Parse(L.Trim())).ToArray() : new uint[0];
        }

        internal static void HidD_GetHidGuid(ref Guid HidGuid)
        {
            HidGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
        }

        internal static bool HidD_GetAttributes(SafeFileHandle HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
        {
            Attributes.VendorID = 5824;
            Attributes.ProductID = 1503;
            return true;
        }

        internal string GetDeviceName(SafeFileHandle hidHandle) => "Laser power meter";

        internal HIDP_CAPS GetDeviceCapabilities(SafeFileHandle hidHandle)
        {
            return new HIDP_CAPS { InputReportByteLength = ReportLength, OutputReportByteLength = ReportLength, FeatureReportByteLength = ReportLength };
        }

        internal string GetHidUsage(HIDP_CAPS MyCapabilities) => "Meter";

        internal bool SetNumberOfInputBuffers(SafeFileHandle hidDeviceObject, int numberBuffers) => true;

        internal bool FlushQueue(SafeFileHandle hidHandle) => true;

        internal bool SendFeatureReport(SafeFileHandle hidHandle, byte[] outFeatureReportBuffer)
        {
            lock (mReports) mReports[outFeatureReportBuffer[0]] = (byte[])outFeatureReportBuffer.Clone();
            return true;
        }

        internal bool GetFeatureReport(SafeFileHandle hidHandle, ref byte[] inFeatureReportBuffer)
        {
            byte[] Stored;
            lock (mReports) mReports.TryGetValue(inFeatureReportBuffer[0], out Stored);
            if (Stored != null) Array.Copy(Stored, 1, inFeatureReportBuffer, 1, Math.Min(Stored.Length, inFeatureReportBuffer.Length) - 1);
            return true;
        }

        internal bool SendOutputReportViaControlTransfer(SafeFileHandle hidHandle, byte[] outputReportBuffer) => SendFeatureReport(hidHandle, outputReportBuffer);

        internal bool GetInputReportViaControlTransfer(SafeFileHandle hidHandle, ref byte[] inputReportBuffer) => GetFeatureReport(hidHandle, ref inputReportBuffer);

        internal bool GetInputReportViaInterruptTransfer(FileStream fileStreamDeviceData, ref byte[] inputReportBuffer)
        {
            return GetInputReportViaInterruptTransfer(fileStreamDeviceData, inputReportBuffer) > 0;
        }

        internal int GetInputReportViaInterruptTransfer(FileStream fileStreamDeviceData, byte[] inputReportBuffer)
        {
            Thread.Sleep(100);
            uint Value = mSamples.Length > 0 ? mSamples[mNextSample++ % mSamples.Length] : 0;
            BitConverter.GetBytes(Value).CopyTo(inputReportBuffer, 1);
            return inputReportBuffer.Length;
        }
    }
}
