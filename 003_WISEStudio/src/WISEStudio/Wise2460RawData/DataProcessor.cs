/*
 * Reads a block of raw float samples from a device over Modbus, through either a serial port or
 * TCP. A constructor opens the transport and sets the coil address offset. QueryRawData sets the
 * update coil, then waits while a thread-pool timer polls the ready coil. It then reads the
 * samples back as file records into a shared list. Progress values and error text go out through
 * the two delegate fields, and Release closes whichever transport is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Adam = Advantech.Adam;
using System.Net.Sockets;

namespace WISEStudio.Wise2460RawData
{
    public class DataProcessor
    {
        #region Private Field

        private const int MAX_BUFFER_SIZE = 0x0010000; // In Modbus.ReadHoldingRegisters
        /// <summary>
        /// Sample count per query. Each float takes two 16-bit registers, so QueryRawData reads
        /// twice this many registers.
        /// </summary>
        private const int MAX_RAW_DATA_COUNT = 0x4000;  // In Adam-2460
        /// <summary>
        /// Both coil addresses get m_dev_addr_offset added, so serial uses coils 1 and 2 while TCP
        /// uses 9901 and 9902.
        /// </summary>
        private readonly int ModbusRawDataReadyAddr = 1;
        private readonly int ModbusRawDataUpdateAddr = 2;

        /// <summary>
        /// COM: 0, TCP: 9900
        /// </summary>
        private int m_dev_addr_offset;
        /// <summary>
        /// Shared result list. QueryRawData, GetFloatDataArray and GetChartData hand out this same
        /// instance, so a later query or ResetRawData clears what callers already hold.
        /// </summary>
        private IList<float> m_float_array;
        private Adam.AdamCom m_comport;
        private Adam.AdamSocket m_socket;
        private Adam.Modbus m_modbus;
        private Timer m_timer;
        /// <summary>
        /// Reset to 0 at the start of each query. The timer callback sets it back to 0 when a poll
        /// fails, and QueryRawData reads 0 as that failure.
        /// </summary>
        private int m_data_ready_progress;

        #endregion // Private Field

        #region Delegate / Callback

        public delegate void DelegateShowMessage(string msg);
        public delegate void DelegateQueryProgressUpdate(int value);
        public DelegateShowMessage EvtShowMessage;
        public DelegateQueryProgressUpdate EvtQueryProgressUpdatd;

        #endregion // Delegate / Callback

        #region Private Method

        /// <summary>
        /// Timer callback that polls the ready coil. It signals the AutoResetEvent passed as state
        /// either on a read error or once the coil reads true, which releases QueryRawData's wait.
        /// </summary>
        private void TimerCheckDataStatud(object status)
        {
            byte[] registers = null;
            AutoResetEvent auto_event = (AutoResetEvent)status;

            if (!m_modbus.ReadCoilStatus(ModbusRawDataReadyAddr + m_dev_addr_offset, 1, out registers))
            {
                EvtShowMessage?.Invoke("Modbus Error : " + m_modbus.LastError);
                m_data_ready_progress = 0;
                auto_event.Set();
                return;
            }

            // Each successful poll adds 60; a failed poll sets progress back to 0.
            EvtQueryProgressUpdatd?.Invoke(m_data_ready_progress += 60);

            if (Convert.ToBoolean(registers[0]))
            {
                auto_event.Set();
            }
        }

        /// <summary>
        /// Swaps the bytes within each 16-bit half before conversion, so input {A, B, C, D} reaches
        /// BitConverter.ToSingle as {B, A, D, C}. The input needs at least four bytes.
        /// </summary>
        private static float ModbusRawToFloat(byte[] byte_array)
        {
            return BitConverter.ToSingle(new byte[] { byte_array[1],
                                                      byte_array[0],
                                                      byte_array[3],
                                                      byte_array[2] }, 0);
        }

        /// <summary>
        /// Treats data[0] as a byte count and decodes floats from offset 2 in 4-byte steps while
        /// the index is below that count minus 2. A count of 242 takes offsets 2 to 238, which is
        /// 60 floats.
        /// </summary>
        private void AppendRawData(byte[] data)
        {
            byte byte_count = data[0];

            for (int i = 2; i < byte_count - 2; i += 4)
            {
                float value = ModbusRawToFloat(new byte[] {data[i], data[i+1], data[i+2], data[i+3]});
                m_float_array.Add(value);
            }
        }

        /// <summary>
        /// Decodes the same way as AppendRawData, but bounds the loop by the full byte count and
        /// returns a new list instead of appending.
        /// </summary>
        private IList<float> RecordToList(byte[] data)
        {
            byte byte_count = data[0];
            IList<float> values = new List<float>();

            for (int i = 2; i < byte_count; i += 4)
            {
                float value = ModbusRawToFloat(new byte[] { data[i], data[i + 1], data[i + 2], data[i + 3] });
                values.Add(value);
            }

            return values;
        }

        #endregion // Private Method

        #region Constructor

        /// <summary>
        /// Closes the port if it is already open, then reopens it with the given settings. Throws
        /// when opening fails; m_dev_addr_offset stays 0 here.
        /// </summary>
        public DataProcessor(int com_num, WebServer.ComSetting com_setting)
        {
            m_comport = new Adam.AdamCom(com_num);
            m_comport.SetComPortState(com_setting.Baudrate, com_setting.Databits, com_setting.Parity, com_setting.Stopbits);

            if (m_comport.IsOpen)
            {
                m_comport.CloseComPort();
            }

            if (!m_comport.OpenComPort())
            {
                throw new Exception("ComPort open failed.");
            }
            m_modbus = m_comport.Modbus(1);

            m_float_array = new List<float>();
        }

        /// <summary>
        /// Connects on the standard Modbus TCP port 502 and throws if the connection fails.
        /// </summary>
        public DataProcessor(string dev_ip)
        {
            m_socket = new Adam.AdamSocket(Adam.AdamType.Adam6000);

            if (!m_socket.Connect(dev_ip, ProtocolType.Tcp, 502))
            {
                throw new Exception("Can not connect to device.");
            }
            m_modbus = m_socket.Modbus(1);
            m_dev_addr_offset = 9900; // For Modbus TCP
            m_float_array = new List<float>();
        }

        #endregion // Constructor

        #region Public Method

        public IList<float> QueryRawData()
        {
            m_data_ready_progress = 0;

            if (!m_modbus.ForceSingleCoil(ModbusRawDataUpdateAddr + m_dev_addr_offset, 1))
            {
                throw new Exception("Modbus Error : " + m_modbus.LastError);
            }
            AutoResetEvent auto_event = new AutoResetEvent(false);
            // First poll after 100 ms, then every 1500 ms.
            m_timer = new Timer(this.TimerCheckDataStatud, auto_event, 100, 1500);
            // Blocks the caller until the timer signals. There is no timeout, so it keeps waiting
            // while polls succeed and the coil stays false.
            auto_event.WaitOne();

            // Device will clear data-ready flag even data is not ready, dispose timer immediately
            m_timer.Dispose();

            // No signal received, return immediatedly
            if (m_data_ready_progress == 0)
            {
                return new List<float>();
            }

            ushort index = 0;
            ushort record_len = 120;
            byte[] request_results;
            Adam.Modbus.ReadFileSubRequest[] requests = new Adam.Modbus.ReadFileSubRequest[1];

            m_float_array.Clear();

            // Counts down from 0x8000 registers in steps of 120. After 273 full requests, 8
            // remain, so the 274th request reads 8 registers, for 32768 registers or 16384 floats
            // in total.
            for (int count = MAX_RAW_DATA_COUNT * 2; count >= 0; count -= record_len)
            {
                // Record numbers advance by 120 on each pass: 0, 120, 240 and so on.
                requests[0] = new Adam.Modbus.ReadFileSubRequest
                {
                    FileNumber = 1,
                    RecordNumber = (ushort)(index++ * record_len),
                    RecordLength = record_len
                };

                if (count < record_len)
                {
                    requests[0].RecordLength = (ushort)(count);
                }

                if (!m_modbus.ReadFileRecord(requests, out request_results))
                {
                    throw new Exception("Modbus Error : " + m_modbus.LastError);
                }

                // A reply whose length is not two bytes per register plus two is skipped without
                // error, so the result can hold fewer than 16384 floats.
                if (request_results.Count() == (requests[0].RecordLength * 2 + 2))
                {
                    this.AppendRawData(request_results);
                }

                // Update Progress Value
                if (m_float_array.Count > m_data_ready_progress)
                {
                    m_data_ready_progress = m_float_array.Count;
                }

                EvtQueryProgressUpdatd?.Invoke(m_data_ready_progress);
            }

            // Returns the shared field itself, not a copy.
            return m_float_array;
        } // End of ReadRawData

        public void ResetRawData()
        {
            m_float_array.Clear();
        }

        public IList<float> GetFloatDataArray()
        {
            return m_float_array;
        }

        public ChartData GetChartData(IList<float> data_list = null)
        {
            // A null argument falls back to the shared list.
            if (data_list != null)
            {
                return new ChartData(data_list);
            }

            return new ChartData(m_float_array);
        }

        public void Release()
        {
            // Only one of the two transports is set, depending on which constructor ran, and only
            // an open one is closed.
            if (m_comport != null && m_comport.IsOpen)
            {
                m_comport.CloseComPort();
            }

            if (m_socket != null && m_socket.Connected)
            {
                m_socket.Disconnect();
            }
        }

        #endregion // Public Method
    }
}
