using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace WebServer
{
    /// <summary>
    /// Packets of the serial bus protocol between this machine and the module on the serial line.
    /// Nothing in the tree gives the wire format; this one is plain and fits WiseRestfulApi, which
    /// reads the response command from byte 2.
    ///
    /// Frame:   0xFF | address | command | length (2 bytes) | payload (length bytes) | CRC (2 bytes)
    ///   - 0xFF marks the frame. Modbus/RTU frames on the same line start with a unit id (1..247),
    ///     never 0xFF, so a module tells the two apart by the first byte.
    ///   - address: the module's address on the line; 0 is the module connected directly. The
    ///     generators below build frames for address 0; the transport sets the address
    ///     (SetAddress) before sending. A reply carries the address of its request.
    ///   - command: a request command, or in a reply the response command (the request command
    ///     with bit 7 set), or RSP_NAK when the module refuses the request (payload: the request
    ///     command and a reason byte).
    ///   - CRC: CRC-16 as Modbus/RTU uses it (polynomial 0xA001, start 0xFFFF), low byte first,
    ///     over every byte before it.
    /// Multi-byte numbers are big-endian. Payload fields: int = 4 bytes, bool = 1 byte (0/1),
    /// string = 1 length byte and ASCII text.
    /// Config and value payloads are a list of blocks: type (1 byte) | body length (2 bytes) | body.
    /// </summary>
    public static class WiseSerialBusProtocol
    {
        public const byte FRAME_MARK = 0xFF;
        public const int FRAME_HEADER_LENGTH = 5;
        public const int FRAME_CRC_LENGTH = 2;

        // Request commands
        public const byte CMD_DISABLE_HAND_SHAKE_PIN = 0x01;
        public const byte CMD_MODULE_INFO = 0x02;
        public const byte CMD_FW_DATA_ON = 0x03;
        public const byte CMD_READ_IO_CONFIG = 0x10;
        public const byte CMD_WRITE_IO_CONFIG = 0x11;
        public const byte CMD_READ_UPDATED_IO_VALUE = 0x20;
        public const byte CMD_READ_PREVIOUS_IO_VALUE = 0x21;
        public const byte CMD_WRITE_IO_VALUE = 0x22;

        // Response commands
        public const byte RSP_ACK_DISABLE_HAND_SHAKE_PIN = CMD_DISABLE_HAND_SHAKE_PIN | 0x80;
        public const byte RSP_CMD_MODULE_INFO = CMD_MODULE_INFO | 0x80;
        public const byte RSP_CMD_FW_DATA_ON = CMD_FW_DATA_ON | 0x80;
        public const byte RSP_CMD_READ_IO_CONFIG = CMD_READ_IO_CONFIG | 0x80;
        public const byte RSP_CMD_WRITE_IO_CONFIG = CMD_WRITE_IO_CONFIG | 0x80;
        public const byte RSP_CMD_READ_UPDATED_IO_VALUE = CMD_READ_UPDATED_IO_VALUE | 0x80;
        public const byte RSP_CMD_READ_PREVIOUS_IO_VALUE = CMD_READ_PREVIOUS_IO_VALUE | 0x80;
        public const byte RSP_CMD_WRITE_IO_VALUE = CMD_WRITE_IO_VALUE | 0x80;
        public const byte RSP_NAK = 0x7F;

        // Block types
        public const byte BLOCK_LIGHT_SENSOR_CONFIG = 0x01;
        public const byte BLOCK_IO_GENERAL_CONFIG = 0x02;
        public const byte BLOCK_RS485_CONFIG = 0x03;
        public const byte BLOCK_LIGHT_SENSOR_VALUE = 0x04;
        /// <summary>Body: channel (int), then one flag byte: bit 0 ClrH, 1 ClrL, 2 ClrFB, 3 ClrSB,
        /// 4 HisH, 5 HisL, 6 HisHF, 7 HisLF.</summary>
        public const byte BLOCK_LIGHT_VALUE_RESET = 0x05;
        public const byte BLOCK_RESET_TO_DEFAULT = 0x06;
        public const byte BLOCK_MODULE_RESTART = 0x07;

        #region Generators

        public static byte[] GenerateDisableHandShakePinCmdPacket()
        {
            return BuildFrame(CMD_DISABLE_HAND_SHAKE_PIN, new byte[0]);
        }

        public static byte[] GenerateModuleInfoCmdPacket()
        {
            return BuildFrame(CMD_MODULE_INFO, new byte[0]);
        }

        /// <summary>The module answers I/O commands only after data-on with the random code it
        /// reported in its module info.</summary>
        public static byte[] GenerateDataOnCmdPacket(string ioRandomCode)
        {
            List<byte> payload = new List<byte>();
            PutString(payload, ioRandomCode);
            return BuildFrame(CMD_FW_DATA_ON, payload.ToArray());
        }

        public static byte[] GenerateGetIoConfigCmdPacket()
        {
            return BuildFrame(CMD_READ_IO_CONFIG, new byte[0]);
        }

        /// <summary>The module takes a new reading of its values and returns it.</summary>
        public static byte[] GenerateGetUpdatedLightSensorValuePacket()
        {
            return BuildFrame(CMD_READ_UPDATED_IO_VALUE, new byte[0]);
        }

        /// <summary>The module returns the values of its last reading.</summary>
        public static byte[] GenerateGetPreviousLightSensorValuePacket()
        {
            return BuildFrame(CMD_READ_PREVIOUS_IO_VALUE, new byte[0]);
        }

        /// <summary>One light-sensor config block per list entry; a null entry throws.</summary>
        public static byte[] GenerateLightConfigPacket(ArrayList lightConfigList, out int totalLength)
        {
            List<byte> payload = new List<byte>();
            foreach (SerialProtocolLightSensorConfig config in lightConfigList)
            {
                if (config == null)
                {
                    throw new ArgumentNullException("lightConfigList", "light sensor config missing");
                }
                List<byte> body = new List<byte>();
                PutInts(body, config.Ch, config.En, config.Md, config.CntKp, config.DurKp, config.Fltr, config.IllumOption,
                    config.NormalOnOff, config.Tm, config.FTh, config.HiTh, config.LoTh);
                PutString(body, config.Tag);
                PutBlock(payload, BLOCK_LIGHT_SENSOR_CONFIG, body);
            }
            return Finish(CMD_WRITE_IO_CONFIG, payload, out totalLength);
        }

        public static byte[] GenerateIoGeneralConfigPacket(SerialProtocolIoGeneralConfig config, out int totalLength)
        {
            List<byte> payload = new List<byte>();
            List<byte> body = new List<byte>();
            PutInts(body, config.isBurnOutEnable, config.BurnOutValue, config.AiSamplingSpeed, config.AiResolution, config.AiFilterMode,
                config.isAllowTwoPowerOutput, config.S235Mode, config.AiAvgChannelMask, config.LightFreqDeviation, config.AiConversionInterval);
            PutBlock(payload, BLOCK_IO_GENERAL_CONFIG, body);
            return Finish(CMD_WRITE_IO_CONFIG, payload, out totalLength);
        }

        /// <summary>All three groups travel; each bHas... flag tells the module whether to take its
        /// group.</summary>
        public static byte[] GenerateRS485ConfigPacket(SerialProtocolRS485Config config, out int totalLength)
        {
            List<byte> payload = new List<byte>();
            List<byte> body = new List<byte>();
            PutInts(body, config.ComIndex);
            body.Add((byte)(config.bHasComConfig ? 1 : 0));
            PutInts(body, config.DataBit, config.Parity, config.StopBit, config.BaudRate, config.Protocol, config.ModbusSlaveId);
            body.Add((byte)(config.bHasGeneralConfig ? 1 : 0));
            PutInts(body, config.CRCEnable, config.TransparentMode, config.SlaveResponseTimeout, config.DelayBeforePolling, config.SilentTime);
            PutString(body, config.EndChar);
            PutInts(body, config.MinResponseLength);
            body.Add((byte)(config.bHasModbusRtuConfig ? 1 : 0));
            PutInts(body, config.CmdIndex, config.SlaveDeviceId, config.FunctionCode, config.Quantity, config.RwProperty, config.MappingChannel,
                config.PowerOutputSelect, config.StartAddress, config.ScanInterval, config.RawDeviation, config.PowerDelayTime);
            PutBlock(payload, BLOCK_RS485_CONFIG, body);
            return Finish(CMD_WRITE_IO_CONFIG, payload, out totalLength);
        }

        public static byte[] GenerateLightValueResetPacket(RestfulApiLightSensorValue value, out int totalLength)
        {
            List<byte> payload = new List<byte>();
            List<byte> body = new List<byte>();
            PutInts(body, value.Ch);
            bool[] flags = { value.ClrH, value.ClrL, value.ClrFB, value.ClrSB, value.HisH, value.HisL, value.HisHF, value.HisLF };
            byte flagByte = 0;
            for (int ii = 0; ii < flags.Length; ii++)
            {
                if (flags[ii]) flagByte |= (byte)(1 << ii);
            }
            body.Add(flagByte);
            PutBlock(payload, BLOCK_LIGHT_VALUE_RESET, body);
            return Finish(CMD_WRITE_IO_VALUE, payload, out totalLength);
        }

        public static byte[] GenerateResetToDefaultPacket(out int totalLength)
        {
            List<byte> payload = new List<byte>();
            PutBlock(payload, BLOCK_RESET_TO_DEFAULT, new List<byte>());
            return Finish(CMD_WRITE_IO_VALUE, payload, out totalLength);
        }

        public static byte[] GenerateModuleRestartPacket(out int totalLength)
        {
            List<byte> payload = new List<byte>();
            PutBlock(payload, BLOCK_MODULE_RESTART, new List<byte>());
            return Finish(CMD_WRITE_IO_VALUE, payload, out totalLength);
        }

        #endregion

        #region Parsers

        /// <summary>Null unless the reply is a whole module-info response.</summary>
        public static SerialProtocolModuleInform ParseModuleInfoCommandResponse(byte[] reply)
        {
            byte[] payload = GetPayload(reply, RSP_CMD_MODULE_INFO);
            if (payload == null)
            {
                return null;
            }
            try
            {
                int pos = 0;
                SerialProtocolModuleInform info = new SerialProtocolModuleInform();
                info.Id = GetString(payload, ref pos);
                info.FwVer = GetString(payload, ref pos);
                info.HwVer = GetString(payload, ref pos);
                info.BVer = GetString(payload, ref pos);
                info.IoRandomCode = GetString(payload, ref pos);
                int[] n = GetInts(payload, ref pos, 15);
                info.DIn = n[0]; info.DOn = n[1]; info.RLAn = n[2]; info.AIn = n[3]; info.UIn = n[4];
                info.AOn = n[5]; info.Cntn = n[6]; info.Sn = n[7]; info.RT = n[8]; info.RTD = n[9];
                info.TCn = n[10]; info.RL = n[11]; info.MCh = n[12]; info.PE = n[13]; info.LT = n[14];
                return info;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The config blocks in reply order: SerialProtocolLightSensorConfig,
        /// SerialProtocolIoGeneralConfig and SerialProtocolRS485Config; blocks of other types are
        /// skipped. Null unless the reply is a whole I/O config response.
        /// </summary>
        public static ArrayList ParseIoConfigurationResponse(byte[] reply)
        {
            return ParseBlocks(GetPayload(reply, RSP_CMD_READ_IO_CONFIG), (type, payload, body) =>
            {
                if (type == BLOCK_LIGHT_SENSOR_CONFIG)
                {
                    int[] n = GetInts(payload, ref body, 12);
                    SerialProtocolLightSensorConfig light = new SerialProtocolLightSensorConfig();
                    light.Ch = n[0]; light.En = n[1]; light.Md = n[2]; light.CntKp = n[3]; light.DurKp = n[4]; light.Fltr = n[5];
                    light.IllumOption = n[6]; light.NormalOnOff = n[7]; light.Tm = n[8]; light.FTh = n[9]; light.HiTh = n[10]; light.LoTh = n[11];
                    light.Tag = GetString(payload, ref body);
                    return light;
                }
                if (type == BLOCK_IO_GENERAL_CONFIG)
                {
                    int[] n = GetInts(payload, ref body, 10);
                    SerialProtocolIoGeneralConfig general = new SerialProtocolIoGeneralConfig();
                    general.isBurnOutEnable = n[0]; general.BurnOutValue = n[1]; general.AiSamplingSpeed = n[2]; general.AiResolution = n[3];
                    general.AiFilterMode = n[4]; general.isAllowTwoPowerOutput = n[5]; general.S235Mode = n[6]; general.AiAvgChannelMask = n[7];
                    general.LightFreqDeviation = n[8]; general.AiConversionInterval = n[9];
                    return general;
                }
                if (type == BLOCK_RS485_CONFIG)
                {
                    SerialProtocolRS485Config rs485 = new SerialProtocolRS485Config();
                    rs485.ComIndex = GetInts(payload, ref body, 1)[0];
                    rs485.bHasComConfig = payload[body++] != 0;
                    int[] n = GetInts(payload, ref body, 6);
                    rs485.DataBit = n[0]; rs485.Parity = n[1]; rs485.StopBit = n[2]; rs485.BaudRate = n[3]; rs485.Protocol = n[4]; rs485.ModbusSlaveId = n[5];
                    rs485.bHasGeneralConfig = payload[body++] != 0;
                    n = GetInts(payload, ref body, 5);
                    rs485.CRCEnable = n[0]; rs485.TransparentMode = n[1]; rs485.SlaveResponseTimeout = n[2]; rs485.DelayBeforePolling = n[3]; rs485.SilentTime = n[4];
                    rs485.EndChar = GetString(payload, ref body);
                    rs485.MinResponseLength = GetInts(payload, ref body, 1)[0];
                    rs485.bHasModbusRtuConfig = payload[body++] != 0;
                    n = GetInts(payload, ref body, 11);
                    rs485.CmdIndex = n[0]; rs485.SlaveDeviceId = n[1]; rs485.FunctionCode = n[2]; rs485.Quantity = n[3]; rs485.RwProperty = n[4];
                    rs485.MappingChannel = n[5]; rs485.PowerOutputSelect = n[6]; rs485.StartAddress = n[7]; rs485.ScanInterval = n[8];
                    rs485.RawDeviation = n[9]; rs485.PowerDelayTime = n[10];
                    return rs485;
                }
                return null;
            });
        }

        /// <summary>
        /// The light-sensor values of an updated or previous value response, one per block. Null
        /// unless the reply is a whole value response.
        /// </summary>
        public static ArrayList ParseIoValueResponse(byte[] reply)
        {
            byte[] payload = GetPayload(reply, RSP_CMD_READ_PREVIOUS_IO_VALUE) ?? GetPayload(reply, RSP_CMD_READ_UPDATED_IO_VALUE);
            return ParseBlocks(payload, (type, data, body) =>
            {
                if (type != BLOCK_LIGHT_SENSOR_VALUE)
                {
                    return null;
                }
                int[] n = GetInts(data, ref body, 13);
                SerialProtocolLightSensorValue value = new SerialProtocolLightSensorValue();
                value.Ch = n[0]; value.Status = n[1]; value.LatchStatus = n[2]; value.BlinkFreq = n[3]; value.Illum = n[4];
                value.HighCounter = n[5]; value.LowCounter = n[6]; value.SLowCounter = n[7]; value.FastCounter = n[8];
                value.HightDuration = n[9]; value.LowDuration = n[10]; value.SLowDuration = n[11]; value.FastDuration = n[12];
                return value;
            });
        }

        /// <summary>
        /// Walks a payload's blocks (type, 2-byte length, body) and lists what parse makes of each
        /// (it gets the type, the payload and the body's offset; null skips the block). Null when
        /// there is no payload, or a block runs past it or is shorter than its fields.
        /// </summary>
        private static ArrayList ParseBlocks(byte[] payload, Func<byte, byte[], int, object> parse)
        {
            if (payload == null)
            {
                return null;
            }
            try
            {
                ArrayList list = new ArrayList();
                int pos = 0;
                while (pos < payload.Length)
                {
                    byte type = payload[pos];
                    int body = pos + 3;
                    pos = body + GetUShort(payload, pos + 1);
                    if (pos > payload.Length)
                    {
                        return null;
                    }
                    object block = parse(type, payload, body);
                    if (block != null)
                    {
                        list.Add(block);
                    }
                }
                return list;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException)
            {
                return null;
            }
        }

        #endregion

        #region Framing

        /// <summary>Whole frame length from its first FRAME_HEADER_LENGTH bytes; -1 when they do
        /// not start a frame.</summary>
        public static int GetFrameLength(byte[] header)
        {
            if (header == null || header.Length < FRAME_HEADER_LENGTH || header[0] != FRAME_MARK)
            {
                return -1;
            }
            return FRAME_HEADER_LENGTH + GetUShort(header, 3) + FRAME_CRC_LENGTH;
        }

        /// <summary>True when the first len bytes are a whole frame with a matching CRC.</summary>
        public static bool IsValidFrame(byte[] frame, int len)
        {
            if (frame == null || len > frame.Length || len < FRAME_HEADER_LENGTH + FRAME_CRC_LENGTH || GetFrameLength(frame) != len)
            {
                return false;
            }
            ushort crc = Crc16(frame, len - FRAME_CRC_LENGTH);
            return frame[len - 2] == (byte)crc && frame[len - 1] == (byte)(crc >> 8);
        }

        /// <summary>Puts the module address in byte 1 of the first len bytes and renews the CRC.</summary>
        public static void SetAddress(byte[] frame, int len, int address)
        {
            frame[1] = (byte)address;
            ushort crc = Crc16(frame, len - FRAME_CRC_LENGTH);
            frame[len - 2] = (byte)crc;
            frame[len - 1] = (byte)(crc >> 8);
        }

        /// <summary>CRC-16 of Modbus/RTU: polynomial 0xA001 (reflected 0x8005), start 0xFFFF.</summary>
        public static ushort Crc16(byte[] data, int len)
        {
            ushort crc = 0xFFFF;
            for (int ii = 0; ii < len; ii++)
            {
                crc ^= data[ii];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        private static byte[] BuildFrame(byte command, byte[] payload)
        {
            if (payload.Length > 0xFFFF)
            {
                throw new ArgumentException("payload too long");
            }
            int len = FRAME_HEADER_LENGTH + payload.Length + FRAME_CRC_LENGTH;
            byte[] frame = new byte[len];
            frame[0] = FRAME_MARK;
            frame[1] = 0;
            frame[2] = command;
            frame[3] = (byte)(payload.Length >> 8);
            frame[4] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, FRAME_HEADER_LENGTH, payload.Length);
            SetAddress(frame, len, 0);
            return frame;
        }

        private static byte[] Finish(byte command, List<byte> payload, out int totalLength)
        {
            byte[] frame = BuildFrame(command, payload.ToArray());
            totalLength = frame.Length;
            return frame;
        }

        /// <summary>The payload of a whole, CRC-checked frame with the given response command, or
        /// null.</summary>
        private static byte[] GetPayload(byte[] reply, byte responseCmd)
        {
            if (reply == null || !IsValidFrame(reply, reply.Length) || reply[2] != responseCmd)
            {
                return null;
            }
            byte[] payload = new byte[reply.Length - FRAME_HEADER_LENGTH - FRAME_CRC_LENGTH];
            Array.Copy(reply, FRAME_HEADER_LENGTH, payload, 0, payload.Length);
            return payload;
        }

        private static void PutBlock(List<byte> payload, byte type, List<byte> body)
        {
            payload.Add(type);
            payload.Add((byte)(body.Count >> 8));
            payload.Add((byte)body.Count);
            payload.AddRange(body);
        }

        private static void PutInts(List<byte> data, params int[] values)
        {
            foreach (int value in values)
            {
                data.Add((byte)(value >> 24));
                data.Add((byte)(value >> 16));
                data.Add((byte)(value >> 8));
                data.Add((byte)value);
            }
        }

        private static void PutString(List<byte> data, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            if (bytes.Length > 255)
            {
                throw new ArgumentException("text too long");
            }
            data.Add((byte)bytes.Length);
            data.AddRange(bytes);
        }

        private static int GetUShort(byte[] data, int pos)
        {
            if (pos + 2 > data.Length)
            {
                throw new ArgumentException("data too short");
            }
            return data[pos] << 8 | data[pos + 1];
        }

        private static int[] GetInts(byte[] data, ref int pos, int count)
        {
            if (pos + count * 4 > data.Length)
            {
                throw new ArgumentException("data too short");
            }
            int[] values = new int[count];
            for (int ii = 0; ii < count; ii++, pos += 4)
            {
                values[ii] = data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3];
            }
            return values;
        }

        private static string GetString(byte[] data, ref int pos)
        {
            if (pos + 1 > data.Length || pos + 1 + data[pos] > data.Length)
            {
                throw new ArgumentException("data too short");
            }
            string text = Encoding.ASCII.GetString(data, pos + 1, data[pos]);
            pos += 1 + data[pos];
            return text;
        }

        #endregion
    }
}
