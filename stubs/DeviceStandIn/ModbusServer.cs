// Stand-in for the devices' Modbus/TCP server on port 502: coils, holding registers, input
// registers (0xFFE1 = sensor type) and file records (functions 20, 21), kept per device. Addresses
// are taken as they come on the wire. Every unit id reads and writes the same store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace DeviceStandIn
{
    static class ModbusServer
    {
        private const byte IllegalFunction = 1, IllegalDataAddress = 2, IllegalDataValue = 3;

        public static void Start(Device device)
        {
            var listener = new TcpListener(device.Address, 502);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                    _ = Serve(await listener.AcceptTcpClientAsync(), device);
            });
        }

        private static async Task Serve(TcpClient client, Device device)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[7];
                try
                {
                    while (true)
                    {
                        await stream.ReadExactlyAsync(header);
                        int length = header[4] << 8 | header[5];
                        if (length < 2 || length > 254)
                            return;
                        byte[] request = new byte[length - 1];
                        await stream.ReadExactlyAsync(request);
                        string note;
                        byte[] reply;
                        lock (device.Lock)
                            reply = Handle(device, request, out note);
                        Console.WriteLine($"{device.Address}:502 unit {header[6]} fc {request[0]} {note}");
                        byte[] frame = new byte[7 + reply.Length];
                        Array.Copy(header, frame, 7);
                        frame[4] = (byte)((reply.Length + 1) >> 8);
                        frame[5] = (byte)(reply.Length + 1);
                        reply.CopyTo(frame, 7);
                        await stream.WriteAsync(frame);
                    }
                }
                catch (Exception ex) when (ex is EndOfStreamException || ex is IOException)
                {
                }
            }
        }

        private static byte[] Handle(Device device, byte[] pdu, out string note)
        {
            byte fc = pdu[0];
            note = "refused";
            int address = pdu.Length >= 5 ? U16(pdu, 1) : 0, count = pdu.Length >= 5 ? U16(pdu, 3) : 0;
            switch (fc)
            {
                case 1:
                    if (pdu.Length != 5 || count < 1 || count > 2000)
                        return Error(fc, IllegalDataValue);
                    var coils = new byte[2 + (count + 7) / 8];
                    coils[0] = fc;
                    coils[1] = (byte)(coils.Length - 2);
                    for (int i = 0; i < count; i++)
                        if (device.Coils.TryGetValue(address + i, out bool on) && on)
                            coils[2 + i / 8] |= (byte)(1 << (i % 8));
                    note = $"read coils {address} count {count}";
                    return coils;
                case 3:
                case 4:
                    if (pdu.Length != 5 || count < 1 || count > 125)
                        return Error(fc, IllegalDataValue);
                    Dictionary<int, ushort> store = fc == 3 ? device.HoldingRegs : device.InputRegs;
                    var regs = new List<byte> { fc, (byte)(count * 2) };
                    for (int i = 0; i < count; i++)
                        AddU16(regs, store.TryGetValue(address + i, out ushort value) ? value : 0);
                    note = $"read {(fc == 3 ? "holding" : "input")} registers {address:X4}h count {count}";
                    return regs.ToArray();
                case 5:
                    if (pdu.Length != 5 || (count != 0xFF00 && count != 0))
                        return Error(fc, IllegalDataValue);
                    device.Coils[address] = count != 0;
                    note = $"write coil {address} = {(count != 0 ? 1 : 0)}";
                    return pdu;
                case 6:
                    if (pdu.Length != 5)
                        return Error(fc, IllegalDataValue);
                    device.HoldingRegs[address] = (ushort)count;
                    note = $"write holding register {address} = {count}";
                    return pdu;
                case 20:
                    if (pdu.Length < 2 || pdu[1] % 7 != 0 || pdu.Length != 2 + pdu[1])
                        return Error(fc, IllegalDataValue);
                    var read = new List<byte> { fc, 0 };
                    note = "read";
                    for (int i = 2; i < pdu.Length; i += 7)
                    {
                        int file = U16(pdu, i + 1), record = U16(pdu, i + 3), length = U16(pdu, i + 5);
                        if (pdu[i] != 6)
                            return Error(fc, IllegalDataAddress);
                        read.Add((byte)(length * 2 + 1));
                        read.Add(6);
                        for (int r = 0; r < length; r++)
                            AddU16(read, device.ReadFileRegister(file, record + r));
                        note += $" file {file} record {record} length {length};";
                    }
                    if (read.Count > 253)
                        return Error(fc, IllegalDataValue);
                    read[1] = (byte)(read.Count - 2);
                    return read.ToArray();
                case 21:
                    if (pdu.Length < 2 || pdu.Length != 2 + pdu[1])
                        return Error(fc, IllegalDataValue);
                    // Checked whole before anything is kept.
                    for (int i = 2; i < pdu.Length; i += 7 + U16(pdu, i + 5) * 2)
                    {
                        if (i + 7 > pdu.Length || i + 7 + U16(pdu, i + 5) * 2 > pdu.Length)
                            return Error(fc, IllegalDataValue);
                        if (pdu[i] != 6)
                            return Error(fc, IllegalDataAddress);
                    }
                    note = "write";
                    for (int i = 2; i < pdu.Length; i += 7 + U16(pdu, i + 5) * 2)
                    {
                        int file = U16(pdu, i + 1), record = U16(pdu, i + 3), length = U16(pdu, i + 5);
                        for (int r = 0; r < length; r++)
                            device.WriteFileRegister(file, record + r, (ushort)U16(pdu, i + 7 + r * 2));
                        note += $" file {file} record {record} length {length} (file {file} holds {device.Files[file].Count} registers);";
                    }
                    return pdu;
                default:
                    return Error(fc, IllegalFunction);
            }
        }

        private static int U16(byte[] data, int at)
        {
            return data[at] << 8 | data[at + 1];
        }

        private static void AddU16(List<byte> to, int value)
        {
            to.Add((byte)(value >> 8));
            to.Add((byte)value);
        }

        private static byte[] Error(byte fc, byte code)
        {
            return new byte[] { (byte)(fc | 0x80), code };
        }
    }
}
