// Stand-in for the Wi-Fi modules' site-survey responder (FormWiseSiteSurvey.cs:602-638,765-839). The
// control command "site survey start" on port 5048 (UdpConfig.cs) names the PC's UDP port (data bytes
// 2-3) and the packet length (8-9); the PC is at the address the command came from (bytes 4-7 are
// zero). The module then sends one echo packet at a time to the PC and waits up to a second for the
// PC to send it back to the module's port 5050: a packet that comes back unchanged counts as
// received, a changed one as failed, none as lost. "@01AGAIN\r" on port 5050 starts the counts
// again and "@01RESTART\r" ends the survey; both are answered with "!01\r". The packet's fields,
// little-endian as the form reads them (EchoPacketData gives where each ends): 0-3 format version 1,
// 4-5 length, 6-9 sequence number, 10-13 the last round trip in ms, 14-17 the test time in ms, 18-21
// rounds done, 22-25 received, 26-29 failed, 30-35 the access point's BSSID (here the module's MAC
// with 0x0A in its second byte), 48-49 the average RSSI in dBm (-90 + 10 x the rssi option), 52-91
// twenty counters of frames by data rate since the last packet (one, at the rate the signal level
// gives: 1M, 11M, 24M, 54M, MCS 7 for levels 0-4).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DeviceStandIn
{
    static class SiteSurvey
    {
        public const int Port = 5050;
        private const int RoundTimeout = 1000, Pause = 200;
        private static readonly int[] RateOfLevel = { 0, 3, 8, 11, 19 };
        private static readonly Dictionary<Device, Survey> Surveys = new Dictionary<Device, Survey>();

        private class Survey
        {
            public Socket Socket;
            public IPEndPoint Pc;
            /// <summary>Each start has its own number; the sending loop of an earlier one stops.</summary>
            public int Run;
            public bool Active;
            public int Sequence, Rounds, Received, Failed, RoundTrip;
            public long SentAt;
            public byte[] Sent;
            public readonly Stopwatch Clock = new Stopwatch();
            public readonly SemaphoreSlim Echo = new SemaphoreSlim(0);
        }

        public static void Start(Device device, IPAddress pc)
        {
            Survey s;
            int run;
            lock (device.Lock)
            {
                if (!Surveys.TryGetValue(device, out s))
                {
                    s = Surveys[device] = new Survey { Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) };
                    s.Socket.Bind(new IPEndPoint(device.Address, Port));
                    Listen(device, s);
                }
                s.Pc = new IPEndPoint(pc, device.SurveyPort);
                s.Active = true;
                run = ++s.Run;
                Reset(s);
            }
            _ = Task.Run(() => Send(device, s, run));
        }

        private static void Reset(Survey s)
        {
            s.Rounds = s.Received = s.Failed = s.RoundTrip = 0;
            s.Clock.Restart();
        }

        private static async Task Send(Device device, Survey s, int run)
        {
            await Task.Delay(500); // the PC starts reading once it has the acknowledgement
            while (true)
            {
                byte[] packet;
                lock (device.Lock)
                {
                    if (!s.Active || s.Run != run)
                        return;
                    s.Sent = packet = Packet(device, s);
                    s.SentAt = s.Clock.ElapsedMilliseconds;
                    while (s.Echo.Wait(0))
                    {
                    }
                }
                try
                {
                    s.Socket.SendTo(packet, s.Pc);
                }
                catch (SocketException)
                {
                    // the PC's port is closed: the round is lost
                }
                await s.Echo.WaitAsync(RoundTimeout);
                lock (device.Lock)
                    s.Rounds++;
                await Task.Delay(Pause);
            }
        }

        private static byte[] Packet(Device d, Survey s)
        {
            byte[] p = new byte[Math.Max(d.SurveyLength, 92)];
            Span<byte> span = p;
            BinaryPrimitives.WriteInt32LittleEndian(span[0..], 1);
            BinaryPrimitives.WriteInt16LittleEndian(span[4..], (short)d.SurveyLength);
            BinaryPrimitives.WriteInt32LittleEndian(span[6..], ++s.Sequence);
            BinaryPrimitives.WriteInt32LittleEndian(span[10..], s.RoundTrip);
            BinaryPrimitives.WriteInt32LittleEndian(span[14..], (int)s.Clock.ElapsedMilliseconds);
            BinaryPrimitives.WriteInt32LittleEndian(span[18..], s.Rounds);
            BinaryPrimitives.WriteInt32LittleEndian(span[22..], s.Received);
            BinaryPrimitives.WriteInt32LittleEndian(span[26..], s.Failed);
            d.Mac.CopyTo(p, 30);
            p[31] = 0x0A;
            int level = Math.Clamp(d.Rssi, 0, 4);
            BinaryPrimitives.WriteInt16LittleEndian(span[48..], (short)(-90 + 10 * level));
            BinaryPrimitives.WriteInt16LittleEndian(span[(52 + 2 * RateOfLevel[level])..], 1);
            Array.Resize(ref p, d.SurveyLength);
            return p;
        }

        private static void Listen(Device device, Survey s)
        {
            _ = Task.Run(async () =>
            {
                byte[] buffer = new byte[1500];
                while (true)
                {
                    SocketReceiveFromResult r;
                    try
                    {
                        r = await s.Socket.ReceiveFromAsync(buffer, SocketFlags.None, new IPEndPoint(IPAddress.Any, 0));
                    }
                    catch (SocketException)
                    {
                        continue; // a PC that went away
                    }
                    byte[] packet = buffer.AsSpan(0, r.ReceivedBytes).ToArray();
                    string text = Encoding.ASCII.GetString(packet), note = null;
                    bool command = text == "@01RESTART\r" || text == "@01AGAIN\r";
                    lock (device.Lock)
                    {
                        if (text == "@01RESTART\r")
                        {
                            s.Active = false;
                            note = "site survey stop";
                        }
                        else if (command)
                        {
                            Reset(s);
                            note = "site survey again";
                        }
                        else if (s.Active && s.Sent != null && packet.Length == s.Sent.Length && packet.AsSpan(6, 4).SequenceEqual(s.Sent.AsSpan(6, 4)))
                        {
                            s.RoundTrip = (int)(s.Clock.ElapsedMilliseconds - s.SentAt);
                            bool same = packet.SequenceEqual(s.Sent);
                            if (same)
                                s.Received++;
                            else
                                s.Failed++;
                            s.Sent = null;
                            s.Echo.Release();
                            note = $"site survey echo {BinaryPrimitives.ReadInt32LittleEndian(packet.AsSpan(6))} {(same ? "received" : "failed")}";
                        }
                    }
                    if (command)
                        s.Socket.SendTo(Encoding.ASCII.GetBytes("!01\r"), r.RemoteEndPoint);
                    if (note != null)
                        Console.WriteLine($"{device.Address}:{Port} {note}");
                }
            });
        }
    }
}
