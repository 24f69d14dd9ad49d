/*
 * Converts each report body to and from its fields with BinaryReader and BinaryWriter over a
 * MemoryStream. One constructor takes the values, another parses a received byte array, and
 * getPacket serialises back. Each parser reads fields in the same order and width that getPacket
 * writes them, so changing one side alone breaks the round trip. A buffer shorter than the layout
 * makes the reader throw EndOfStreamException.
 */
using System;
using System.IO;
using System.Text;

namespace LaserMeter.Protocol.Packet
{
    /// <summary>
    /// Report bodies after the report ID, little-endian. Each byte[] constructor reads exactly the
    /// layout that getPacket writes; a longer buffer is read from its start.
    /// </summary>
    public class Command
    {
        public int Wavelength;

        public Command(int Wavelength) { this.Wavelength = Wavelength; }

        public Command(byte[] Data)
        {
            // Two bytes; getPacket keeps only the low 16 bits of a wavelength outside the signed
            // 16-bit range.
            Wavelength = new BinaryReader(new MemoryStream(Data)).ReadInt16();
        }

        public byte[] getPacket()
        {
            MemoryStream M = new MemoryStream();
            new BinaryWriter(M).Write((short)Wavelength);
            return M.ToArray();
        }
    }

    public class ADCCalibration
    {
        public int K;
        public int B;
        public int MaxPower;
        public int Precision;
        public int Period;

        public ADCCalibration(int K, int B, int MaxPower, int Precision, int Period)
        {
            this.K = K;
            this.B = B;
            this.MaxPower = MaxPower;
            this.Precision = Precision;
            this.Period = Period;
        }

        public ADCCalibration(byte[] Data)
        {
            // Ten bytes in all: K and B as 16-bit values, MaxPower as 32-bit, Precision as a
            // signed byte so negative exponents survive, and Period as an unsigned byte of 0..255.
            BinaryReader R = new BinaryReader(new MemoryStream(Data));
            K = R.ReadInt16();
            B = R.ReadInt16();
            MaxPower = R.ReadInt32();
            Precision = R.ReadSByte();
            Period = R.ReadByte();
        }

        public byte[] getPacket()
        {
            MemoryStream M = new MemoryStream();
            BinaryWriter W = new BinaryWriter(M);
            W.Write((short)K);
            W.Write((short)B);
            W.Write(MaxPower);
            W.Write((sbyte)Precision);
            W.Write((byte)Period);
            return M.ToArray();
        }
    }

    /// <summary>
    /// Thirty 16-bit values: wavelengths (report 3) or their coefficients (report 4).
    /// </summary>
    public class WLCalibration
    {
        public int[] Data = new int[30];

        /// <summary>
        /// Keeps the caller's array itself, and getPacket writes its first 30 entries.
        /// </summary>
        public WLCalibration(int[] Data) { this.Data = Data; }

        public WLCalibration(byte[] Packet)
        {
            BinaryReader R = new BinaryReader(new MemoryStream(Packet));
            // Fills the 30-element initial array, reading 60 bytes.
            for (int i = 0; i < Data.Length; i++) Data[i] = R.ReadInt16();
        }

        public byte[] getPacket()
        {
            MemoryStream M = new MemoryStream();
            BinaryWriter W = new BinaryWriter(M);
            for (int i = 0; i < 30; i++) W.Write((short)Data[i]);
            return M.ToArray();
        }
    }

    /// <summary>
    /// Serial of 8 ASCII characters, manufacture date and firmware version.
    /// </summary>
    public class ManufacuringInfo
    {
        public string Serial;
        public int Day;
        public int Month;
        public int Year;
        public int FwMajor;
        public int FwMinor;

        /// <summary>
        /// Assigning a serial stamps today's date as the manufacture date.
        /// </summary>
        public ManufacuringInfo(string Serial)
        {
            // FwMajor and FwMinor stay 0 here.
            this.Serial = Serial;
            DateTime T = DateTime.Now;
            Day = T.Day;
            Month = T.Month;
            Year = T.Year;
        }

        public ManufacuringInfo(byte[] Data)
        {
            BinaryReader R = new BinaryReader(new MemoryStream(Data));
            // Fourteen bytes: 8 serial bytes with trailing zero bytes trimmed, day, month, a
            // 16-bit year, then the two firmware bytes.
            Serial = Encoding.ASCII.GetString(R.ReadBytes(8)).TrimEnd('\0');
            Day = R.ReadByte();
            Month = R.ReadByte();
            Year = R.ReadUInt16();
            FwMajor = R.ReadByte();
            FwMinor = R.ReadByte();
        }

        public byte[] getPacket()
        {
            MemoryStream M = new MemoryStream();
            BinaryWriter W = new BinaryWriter(M);
            byte[] S = new byte[8];
            // A serial over 8 characters is cut to 8, a shorter one leaves zero bytes that the
            // parser trims, and characters outside ASCII become '?'.
            Encoding.ASCII.GetBytes(Serial, 0, Math.Min(Serial.Length, 8), S, 0);
            W.Write(S);
            W.Write((byte)Day);
            W.Write((byte)Month);
            W.Write((ushort)Year);
            W.Write((byte)FwMajor);
            W.Write((byte)FwMinor);
            return M.ToArray();
        }
    }

    /// <summary>
    /// Date of the last ADC calibration.
    /// </summary>
    public class CalibratingInfo
    {
        public int Day;
        public int Month;
        public int Year;

        /// <summary>
        /// Stamps today's date.
        /// </summary>
        public CalibratingInfo()
        {
            DateTime T = DateTime.Now;
            Day = T.Day;
            Month = T.Month;
            Year = T.Year;
        }

        public CalibratingInfo(byte[] Data)
        {
            BinaryReader R = new BinaryReader(new MemoryStream(Data));
            // Four bytes: day, month, then a 16-bit year, the same layout as the date inside
            // ManufacuringInfo.
            Day = R.ReadByte();
            Month = R.ReadByte();
            Year = R.ReadUInt16();
        }

        public byte[] getPacket()
        {
            MemoryStream M = new MemoryStream();
            BinaryWriter W = new BinaryWriter(M);
            W.Write((byte)Day);
            W.Write((byte)Month);
            W.Write((ushort)Year);
            return M.ToArray();
        }
    }

    /// <summary>
    /// Input report of one reading: the raw power in µW as a 32-bit unsigned value.
    /// </summary>
    public class Sample
    {
        public uint Data;

        public Sample(byte[] Packet)
        {
            // Only the first four bytes of the body are read.
            Data = new BinaryReader(new MemoryStream(Packet)).ReadUInt32();
        }
    }
}
