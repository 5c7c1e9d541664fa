// Stand-in for the Modbus client of the device library (namespace Advantech.Adam): the function
// codes that the tree calls (1, 3, 4, 5, 6, 20, 21), built as protocol data units (function code and
// data). The framing is the transport's: AdamSocket hands each unit to Modbus/TCP, AdamCom to
// Modbus/RTU. Addresses, file and record numbers go on the wire as the caller gives them.
// LastError holds the device's exception code, or one of the plain codes below 0 for a transport
// failure; nothing in the tree fixes those numbers.
using System;
using System.Collections.Generic;

namespace Advantech.Adam
{
    public enum ModbusError
    {
        None = 0,
        IllegalFunction = 1,
        IllegalDataAddress = 2,
        IllegalDataValue = 3,
        SlaveDeviceFailure = 4,
        NotConnected = -1,
        Timeout = -2,
        InvalidResponse = -3
    }

    public class Modbus
    {
        public class ReadFileSubRequest
        {
            public ushort FileNumber;
            public ushort RecordNumber;
            public ushort RecordLength;
        }

        public class WriteFileSubRequest
        {
            public ushort FileNumber;
            public ushort RecordNumber;
            public ushort RecordLength;
            public byte[] RecordData;
        }

        private const byte FileReferenceType = 6;
        private readonly Func<byte[], byte[]> m_exchange;

        public ModbusError LastError { get; private set; }

        /// <summary>exchange sends one request unit and returns the reply unit, or null when none came.</summary>
        internal Modbus(Func<byte[], byte[]> exchange)
        {
            m_exchange = exchange;
        }

        public bool ReadCoilStatus(int startAddress, int count, out byte[] coils)
        {
            coils = null;
            if (!Transact(new byte[] { 0x01, Hi(startAddress), Lo(startAddress), Hi(count), Lo(count) }, out byte[] reply))
                return false;
            // One byte (0 or 1) per coil, unpacked from the reply's bit field.
            coils = new byte[count];
            for (int i = 0; i < count; i++)
                coils[i] = (byte)((reply[2 + i / 8] >> (i % 8)) & 1);
            return true;
        }

        public bool ReadHoldingRegs(int startAddress, int count, out int[] values)
        {
            values = null;
            if (!Transact(new byte[] { 0x03, Hi(startAddress), Lo(startAddress), Hi(count), Lo(count) }, out byte[] reply))
                return false;
            values = new int[count];
            for (int i = 0; i < count; i++)
                values[i] = reply[2 + i * 2] << 8 | reply[3 + i * 2];
            return true;
        }

        /// <summary>The registers come back as they travel: two bytes each, high byte first.</summary>
        public bool ReadInputRegs(int startAddress, int count, out byte[] data)
        {
            data = null;
            if (!Transact(new byte[] { 0x04, Hi(startAddress), Lo(startAddress), Hi(count), Lo(count) }, out byte[] reply))
                return false;
            data = new byte[count * 2];
            Array.Copy(reply, 2, data, 0, data.Length);
            return true;
        }

        public bool ForceSingleCoil(int address, int value)
        {
            return Transact(new byte[] { 0x05, Hi(address), Lo(address), (byte)(value != 0 ? 0xFF : 0x00), 0x00 }, out _);
        }

        public bool PresetSingleReg(int address, int value)
        {
            return Transact(new byte[] { 0x06, Hi(address), Lo(address), Hi(value), Lo(value) }, out _);
        }

        /// <summary>
        /// data is the reply after its function code and byte count: per sub-request, its length
        /// byte and reference type, then two bytes per record register.
        /// </summary>
        public bool ReadFileRecord(ReadFileSubRequest[] requests, out byte[] data)
        {
            data = null;
            var pdu = new List<byte> { 0x14, (byte)(requests.Length * 7) };
            foreach (ReadFileSubRequest r in requests)
                pdu.AddRange(new byte[] { FileReferenceType, Hi(r.FileNumber), Lo(r.FileNumber), Hi(r.RecordNumber), Lo(r.RecordNumber), Hi(r.RecordLength), Lo(r.RecordLength) });
            if (!Transact(pdu.ToArray(), out byte[] reply))
                return false;
            data = new byte[reply.Length - 2];
            Array.Copy(reply, 2, data, 0, data.Length);
            return true;
        }

        public bool WriteFileRecord(WriteFileSubRequest[] requests)
        {
            var body = new List<byte>();
            foreach (WriteFileSubRequest r in requests)
            {
                body.AddRange(new byte[] { FileReferenceType, Hi(r.FileNumber), Lo(r.FileNumber), Hi(r.RecordNumber), Lo(r.RecordNumber), Hi(r.RecordLength), Lo(r.RecordLength) });
                body.AddRange(r.RecordData);
            }
            body.InsertRange(0, new byte[] { 0x15, (byte)body.Count });
            return Transact(body.ToArray(), out _);
        }

        private bool Transact(byte[] request, out byte[] reply)
        {
            try
            {
                reply = m_exchange(request);
            }
            catch (TimeoutException)
            {
                reply = null;
                LastError = ModbusError.Timeout;
                return false;
            }
            catch (Exception)
            {
                reply = null;
                LastError = ModbusError.NotConnected;
                return false;
            }
            if (reply == null)
            {
                LastError = ModbusError.Timeout;
                return false;
            }
            if (reply.Length >= 2 && reply[0] == (request[0] | 0x80))
            {
                LastError = (ModbusError)reply[1];
                return false;
            }
            if (reply[0] != request[0])
            {
                LastError = ModbusError.InvalidResponse;
                return false;
            }
            LastError = ModbusError.None;
            return true;
        }

        private static byte Hi(int value) { return (byte)(value >> 8); }

        private static byte Lo(int value) { return (byte)value; }
    }

    /// <summary>The Modbus client that AdamSocket and AdamCom hand out.</summary>
    public class AdamModbus : Modbus
    {
        internal AdamModbus(Func<byte[], byte[]> exchange) : base(exchange)
        {
        }
    }
}
