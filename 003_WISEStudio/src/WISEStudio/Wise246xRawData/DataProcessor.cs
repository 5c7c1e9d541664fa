/*
 * Reads raw vibration samples from WISE-246x modules over Modbus, on either a serial port or a TCP
 * link, and copies a configuration file to and from the device. DataInfo holds per-model sampling
 * settings, which DataProcessor refreshes from the device before each acquisition. DataProcessor
 * then sets an update coil and polls a ready coil on a timer thread. After that it reads file
 * records block by block into a RawDataContainer, one list per axis. The container decodes
 * word-swapped registers into float, int or short values and turns them into ChartData series with
 * millisecond x values. Config export and import move file 3 in register blocks, with file 4
 * holding its byte length.
 */
using Advantech.Adam;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WISEStudio.Wise246xRawData
{
    public class DataInfo
    {
        /// <summary>
        /// Matching is by substring, so "WISE-2460P" must be tested before "WISE-2460", which it
        /// contains. A name matching none of the three leaves SampleNumber 0, Unit null and
        /// RegistersPerSample 2.
        /// </summary>
        public DataInfo(String module)
        {
            Module = module;
            if (module.IndexOf("WISE-2460P") >= 0)
            {
                SampleRate = 16384;
                SampleNumber = 16384;
                Unit = "g";
                Timeout = 60000;
            }
            else if (module.IndexOf("WISE-2460") >= 0)
            {
                SampleRate = 32768;
                SampleNumber = 32768;
                Unit = "0.001g";
                Timeout = 60000;
            }
            else if (module.IndexOf("WISE-2461") >= 0)
            {
                SampleRate = 26667;
                SampleNumber = 16384;
                RegistersPerSample = 1;
                Unit = "0.001g";
                Timeout = 10000;
            }
        }

        public String Module
        {
            get;
        }

        /// <summary>
        /// Capture length in seconds. For WISE-2460 and WISE-2461, CheckSamplingRate overwrites it
        /// with SampleNumber / rate, e.g. 32768 samples at 16384 Hz gives 2.0 s.
        /// </summary>
        public double SampleTime { get; set; } = 1.0f;

        public int SampleRate { get; set; }

        public int SampleNumber {
            get;
        }

        /// <summary>
        /// Number of 16-bit Modbus registers per sample. The default of 2 carries a 32-bit value;
        /// WISE-2461 uses 1 because its samples are 16-bit.
        /// </summary>
        public int RegistersPerSample {
            get;
        } = 2;

        /// <summary>
        /// Bit mask of enabled axes, where bit i selects list index i in RawDataContainer. The
        /// default 4 enables index 2 only.
        /// </summary>
        public byte Axis {
            get; set;
        } = 4;

        public String Unit {
            get;
        }

        public int Timeout { get; set; } = 60000;

        /// <summary>
        /// Counts only the low three bits of Axis. For example, Axis 5 (binary 101) gives 2, and
        /// any higher bits are ignored.
        /// </summary>
        public int EnabledAxisAmount
        {
            get
            {
                int amount = 0;
                for (int i = 0; i < 3; i++)
                {
                    amount += ((Axis >> i) & 0x01);
                }
                return amount;
            }
        }
    }

    /// <summary>
    /// Keeps the given lists by reference. Each read of XAxisValues or YAxisValues builds a new
    /// array from them.
    /// </summary>
    public class ChartData<T>
    {
        private IList<float> m_x_vals;
        private IList<T> m_y_vals;
        private Axis m_axis;
        public float[] XAxisValues { get { return m_x_vals.ToArray(); } }
        public T[] YAxisValues { get { return m_y_vals.ToArray(); } }
        public Axis DataAxis { get { return m_axis; } }
        public ChartData(IList<T> y_values, IList<float> x_values, Axis axis = Axis.X)
        {
            m_x_vals = x_values;
            m_y_vals = y_values;
            m_axis = axis;
        }
    }

    /// <summary>
    /// Holds three sample lists, one per axis index 0–2, filled by AppendRawData. Samples are
    /// stored boxed, with the type chosen by ModbusRawToValue, so readers must unbox to that same
    /// type.
    /// </summary>
    public class RawDataContainer
    {
        private DataInfo m_data_info;

        /// <summary>
        /// Total sample count across all three axes. QueryRawData uses it as its progress value.
        /// </summary>
        public int DataCount
        {
            get
            {
                int count = 0;
                foreach(IList<object> axis in m_raw_data)
                {
                    count += axis == null ? 0 : axis.Count;
                }
                return count;
            }
        }

        public DataInfo RawDataInfo
        {
            get { return m_data_info; }
        }

        /// <summary>
        /// Each register arrives high byte first, so the bytes are swapped within each register
        /// while register order is kept: [a,b,c,d] becomes [b,a,d,c]. On a little-endian machine
        /// this reads the first register as the low word. The result is a float for WISE-2460P, an
        /// int for WISE-2460 and a short for WISE-2461. Any other length or module combination
        /// yields a boxed int 0.
        /// </summary>
        private object ModbusRawToValue(byte[] byte_array)
        {
            if (byte_array.Length == 4)
            {
                byte[] tmp = new byte[4] { byte_array[1], byte_array[0], byte_array[3], byte_array[2] };
                if (m_data_info.Module.IndexOf("WISE-2460P") >= 0)
                {
                    return BitConverter.ToSingle(tmp, 0);
                }
                else if (m_data_info.Module.IndexOf("WISE-2460") >= 0)
                {
                    return BitConverter.ToInt32(tmp, 0);
                }
            }
            else if (byte_array.Length == 2)
            {
                byte[] tmp = new byte[2] { byte_array[1], byte_array[0] };
                if (m_data_info.Module.IndexOf("WISE-2461") >= 0)
                {
                    return BitConverter.ToInt16(tmp, 0);
                }
            }
            return 0;
        }
        /// <summary>
        /// Index is the axis bit position: 0, 1 or 2.
        /// </summary>
        private IList<object>[] m_raw_data = new List<object>[3];
        public RawDataContainer(DataInfo data_info)
        {
            m_data_info = data_info;
            m_raw_data[0] = new List<object>();
            m_raw_data[1] = new List<object>();
            m_raw_data[2] = new List<object>();
        }

        /// <summary>
        /// data is one file-record response. Its first two bytes are a header (data[0] is a count
        /// byte), so samples start at offset 2. For example, a 120-register reply is 242 bytes,
        /// which gives 60 four-byte samples. The part after the header must be a whole number of
        /// samples, or the last slice reads past the array.
        /// </summary>
        public void AppendRawData(byte[] data, int axis_idx = 0)
        {
            byte rec_cnt = data[0];
            int bytes_per_sample = RawDataInfo.RegistersPerSample * 2;
            for (int start_idx = 2; start_idx < data.Length; start_idx += bytes_per_sample)
            {
                if (bytes_per_sample == 4)
                {
                    m_raw_data[axis_idx].Add(ModbusRawToValue(new byte[4] { data[start_idx], data[start_idx + 1], data[start_idx + 2], data[start_idx + 3] }));
                }
                else if (bytes_per_sample == 2)
                {
                    m_raw_data[axis_idx].Add(ModbusRawToValue(new byte[2] { data[start_idx], data[start_idx + 1] }));
                }
            }
        }

        public bool IsEmpty(int axis_idx = 0)
        {
            return m_raw_data[axis_idx].Count == 0;
        }

        /// <summary>
        /// Every axis enabled in the mask must hold exactly SampleNumber values. Lists of disabled
        /// axes are not checked.
        /// </summary>
        public bool IsValid()
        {
            for (int i = 0; i < 3; i++)
            {
                if (((m_data_info.Axis & 1 << i) > 0) && m_raw_data[i].Count != m_data_info.SampleNumber)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Emits one series per axis list, including empty lists of disabled axes, tagged with Axis
        /// values 1, 2 and 4 via the shift. The x step is SampleTime*1000/SampleNumber ms, e.g. 1.0
        /// s over 32768 samples gives about 0.0305 ms. The (T) cast unboxes, so T must match the
        /// stored type or it throws InvalidCastException.
        /// </summary>
        public IList<ChartData<T>> ToChartData<T>()
        {
            IList<ChartData<T>> chart_datas = new List<ChartData<T>>();

            int axis_idx = 1;
            foreach (IList<object> data in m_raw_data)
            {
                if (data != null)
                {
                    float offset = (float)(RawDataInfo.SampleTime * 1000 / RawDataInfo.SampleNumber);
                    IList<float> x_vals = new List<float>();
                    IList<T> y_vals = new List<T>();
                    for (int i = 0; i < data.Count; i++)
                    {
                        x_vals.Add(offset * i);
                        y_vals.Add((T)data[i]);
                    }
                    chart_datas.Add(new ChartData<T>(y_vals, x_vals, (Axis)axis_idx));
                }
                axis_idx <<= 1;
            }

            return chart_datas;
        }

        /// <summary>
        /// Joins every full, enabled axis into one series tagged Axis.X, with x restarting at 0 for
        /// each axis. The unboxing cast to int only succeeds for int-stored samples, which are
        /// WISE-2460's.
        /// </summary>
        public ChartData<int> ToInt32ChartData()
        {
            float offset = (float)(RawDataInfo.SampleTime * 1000 / RawDataInfo.SampleNumber);
            IList<float> x_vals = new List<float>();
            IList<int> y_vals = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                if ((((m_data_info.Axis & (1 << i)) > 0) && m_raw_data[i].Count == m_data_info.SampleNumber))
                {
                    for (int j = 0; j < m_raw_data[i].Count; j++)
                    {
                        x_vals.Add(offset * j);
                        y_vals.Add((int)m_raw_data[i][j]);
                    }
                }
            }
            return new ChartData<int>(y_vals, x_vals);
        }

        /// <summary>
        /// Only WISE-2460P stores floats, so every other module gets an empty series. Like
        /// ToInt32ChartData, full enabled axes are joined one after another.
        /// </summary>
        public ChartData<float> ToFloatChartData()
        {
            if (m_data_info.Module.IndexOf("WISE-2460P") >= 0)
            {
                float offset = (float)(RawDataInfo.SampleTime * 1000 / RawDataInfo.SampleNumber);
                IList<float> x_vals = new List<float>();
                IList<float> y_vals = new List<float>();
                for (int i = 0; i < 3; i++)
                {
                    if ((((m_data_info.Axis & (1 << i)) > 0) && m_raw_data[i].Count == m_data_info.SampleNumber))
                    {
                        for (int j = 0; j < m_raw_data[i].Count; j++)
                        {
                            x_vals.Add(offset * j);
                            y_vals.Add((float)m_raw_data[i][j]);
                        }
                    }
                }
                return new ChartData<float>(y_vals, x_vals);
            }
            return new ChartData<float>(new List<float>(), new List<float>());
        }
    }

    /// <summary>
    /// Each instance owns one connection, serial or TCP depending on the constructor, and the
    /// Modbus object built on it. Release closes that connection.
    /// </summary>
    public class DataProcessor
    {
        private DataInfo m_data_info;
        /// <summary>
        /// Added to the ready and update coil addresses: 0 on serial and 9900 on TCP. So the ready
        /// coil is 1 or 9901 and the update coil is 2 or 9902.
        /// </summary>
        private int m_wise4051_addr_offset;
        private AdamCom m_comport;
        private AdamSocket m_socket;
        private Modbus m_modbus;
        /// <summary>
        /// Created anew in each QueryRawData call and disposed once the wait ends.
        /// </summary>
        private Timer m_timer;
        public delegate void DelegateQueryProgressUpdate(int value);
        public delegate void DelegateShowMessage(String msg);
        /// <summary>
        /// Shared between the timer callback and QueryRawData. A value of 0 after the wait means a
        /// poll failed; after that it tracks the number of samples read.
        /// </summary>
        private int m_data_ready_progress;
        public DelegateShowMessage EvtShowMessage;
        public DelegateQueryProgressUpdate EvtQueryProgressUpdatd;

        public DataInfo DataInfomation
        {
            get
            {
                return m_data_info;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so handlers of both events must marshal to the UI
        /// themselves. A failed read still sets the event so QueryRawData stops waiting, with the
        /// progress back at 0 so that it reads no data.
        /// </summary>
        private void TimerCheckDataStatud(object status)
        {
            byte[] ready_coil = null;
            AutoResetEvent timer_event = (AutoResetEvent)status;
            if (!m_modbus.ReadCoilStatus(ModbusRawDataReadyAddr + m_wise4051_addr_offset, 1, out ready_coil))
            {
                EvtShowMessage?.Invoke("Modbus Error : " + m_modbus.LastError.ToString());
                m_data_ready_progress = 0;
                timer_event.Set();
                return;
            }
            // Grows by 60 on each successful poll; a failed poll sets it back to 0.
            m_data_ready_progress = m_data_ready_progress + 60;
            EvtQueryProgressUpdatd?.Invoke(m_data_ready_progress);
            if (Convert.ToBoolean(ready_coil[0]))
            {
                timer_event.Set();
            }
        }

        /// <summary>
        /// Uses the same word swap as the float path of ModbusRawToValue.
        /// </summary>
        private float ModbusRawToFloat(byte[] byte_array)
        {
            byte[] tmp = new byte[4] { byte_array[1], byte_array[0], byte_array[3], byte_array[2] };
            return BitConverter.ToSingle(tmp, 0);
        }

        /// <summary>
        /// Decodes 4-byte groups from offset 2 as floats. The loop stops when the index reaches the
        /// count byte data[0], not the array end.
        /// </summary>
        private IList<float> RecordToList(byte[] data)
        {
            byte rec_cnt = data[0];
            IList<float> ret = new List<float>();
            for (int start_idx = 2; start_idx < rec_cnt; start_idx += 4)
            {
                ret.Add(ModbusRawToFloat(new byte[4] { data[start_idx], data[start_idx + 1], data[start_idx + 2], data[start_idx + 3] }));
            }
            return ret;
        }

        /// <summary>
        /// Uses an exact Equals match, so WISE-2460P and unknown names keep their constructor
        /// values. For the other two models it reads one register of file 5, where bytes 2–3 of the
        /// reply form the big-endian rate. Any failure is caught and resets the values to 1.0 s and
        /// 32768 Hz, with only a console message; nothing is thrown.
        /// </summary>
        private void CheckSamplingRate()
        {
            try
            {
                if (m_data_info.Module.Equals("WISE-2460"))
                {
                    int sampleRate;
                    byte[] dataArray;
                    Modbus.ReadFileSubRequest[] readFileSubRequestList = new Modbus.ReadFileSubRequest[1];
                    readFileSubRequestList[0] = new Modbus.ReadFileSubRequest();
                    readFileSubRequestList[0].FileNumber = 5;
                    readFileSubRequestList[0].RecordLength = 1;
                    if (m_modbus.ReadFileRecord(readFileSubRequestList, out dataArray))
                    {
                        sampleRate = (dataArray[2] << 8) | dataArray[3];
                    }
                    else
                    {
                        throw new Exception("Get Sampling Rate Failed. Modbus : " + m_modbus.LastError.ToString());
                    }

                    m_data_info.SampleTime = (double)m_data_info.SampleNumber / sampleRate;
                    m_data_info.SampleRate = sampleRate;
                }
                else if (m_data_info.Module.Equals("WISE-2461"))
                {
                    int sampleRate;
                    byte[] dataArray;
                    Modbus.ReadFileSubRequest[] readFileSubRequestList = new Modbus.ReadFileSubRequest[1];
                    readFileSubRequestList[0] = new Modbus.ReadFileSubRequest();
                    readFileSubRequestList[0].FileNumber = 5;
                    readFileSubRequestList[0].RecordLength = 1;
                    if (m_modbus.ReadFileRecord(readFileSubRequestList, out dataArray))
                    {
                        sampleRate = (dataArray[2] << 8) | dataArray[3];
                    }
                    else
                    {
                        throw new Exception("Get Sampling Rate Failed. Modbus : " + m_modbus.LastError.ToString());
                    }

                    m_data_info.SampleTime = (double)m_data_info.SampleNumber / sampleRate;
                    m_data_info.SampleRate = sampleRate;
                }
            }
            catch (Exception ex)
            {
                // Set to default value
                m_data_info.SampleTime = 1.0f;
                m_data_info.SampleRate = 32768;
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Coil address polled until the device reports data ready; the link offset is added before
        /// use.
        /// </summary>
        int ModbusRawDataReadyAddr = 1;
        /// <summary>
        /// Coil address forced to 1 to start an acquisition; the link offset is added before use.
        /// </summary>
        int ModbusRawDataUpdateAddr = 2;
        /// <summary>
        /// Holding-register address of the WISE-2461 channel mask, set to 0xDD on serial and 9901
        /// on TCP. No offset is added to it.
        /// </summary>
        int ModbusChannelEnableMask = 0xDD;
        /// <summary>
        /// Closes the port first if it is already open, then reopens it and throws if that fails.
        /// modbus_idx is handed to the port's Modbus object.
        /// </summary>
        public DataProcessor(String module_name, int com_num, WebServer.ComSetting com_setting, int modbus_idx = 1)
        {
            m_data_info = new DataInfo(module_name);
            m_comport = new AdamCom(com_num);
            if (m_comport.IsOpen)
            {
                m_comport.CloseComPort();
            }
            if (!m_comport.OpenComPort())
            {
                throw new Exception("ComPort open failed.");
            }
            m_comport.SetComPortState(com_setting.Baudrate, com_setting.Databits, com_setting.Parity, com_setting.Stopbits);
            m_comport.SetComPortTimeout(150, 3000, 0, 3000, 0);
            m_modbus = m_comport.Modbus(modbus_idx);
            m_wise4051_addr_offset = 0;
            ModbusChannelEnableMask = 0xDD;
        }

        /// <summary>
        /// Connects with Modbus/TCP on port 502 and throws if the connection fails.
        /// </summary>
        public DataProcessor(String module_name, String dev_ip, int modbus_idx)
        {
            m_data_info = new DataInfo(module_name);
            m_socket = new AdamSocket(AdamType.Adam5000TCP);
            if (!m_socket.Connect(dev_ip, ProtocolType.Tcp, 502))
            {
                throw new Exception("Can not connect to device.");
            }
            m_modbus = m_socket.Modbus(modbus_idx);
            m_wise4051_addr_offset = 9900;
            ModbusChannelEnableMask = 9901;
        }

        /// <summary>
        /// Order matters: the rate and axis mask are read first, then the update coil starts
        /// acquisition, then the ready coil is polled before the records are read. Throws on Modbus
        /// errors and on timeout; returns an empty container if a poll failed.
        /// </summary>
        public RawDataContainer QueryRawData()
        {
            int transation_idx;
            ushort rec_len = 112;
            byte[] rec;
            Modbus.ReadFileSubRequest[] readFileRequestList;
            RawDataContainer raw_data;
            int axis_query_idx;
            ushort record_offset;
            int rec_sum;
            AutoResetEvent data_ready_event;
            int[] channel_mask;

            m_data_ready_progress = 0;

            CheckSamplingRate();

            // WISE-2461 takes its axis mask from the low three bits of the register, e.g. 0x0005
            // enables indexes 0 and 2. Both WISE-2460 models are fixed to index 2, and other names
            // keep their current Axis.
            if (m_data_info.Module.Equals("WISE-2461"))
            {
                if (!m_modbus.ReadHoldingRegs(ModbusChannelEnableMask, 1, out channel_mask))
                {
                    throw new Exception("Modbus Error : " + m_modbus.LastError.ToString());
                }
                m_data_info.Axis = (byte)(channel_mask[0] & 0x7);
            }
            else if (m_data_info.Module.Equals("WISE-2460") || m_data_info.Module.Equals("WISE-2460P"))
            {
                m_data_info.Axis = 4;
            }

            if (!m_modbus.ForceSingleCoil(ModbusRawDataUpdateAddr + m_wise4051_addr_offset, 1))
            {
                throw new Exception("Modbus Error : " + m_modbus.LastError.ToString());
            }
            
            data_ready_event = new AutoResetEvent(false);
            // The first poll runs after 100 ms and then every 1500 ms. The whole wait is capped by
            // Timeout: 60 s for WISE-2460 models and 10 s for WISE-2461.
            m_timer = new Timer(TimerCheckDataStatud, data_ready_event, 100, 1500);
            //////// Wait unit data ready to read.
            if (!data_ready_event.WaitOne(m_data_info.Timeout))
            {
                m_timer.Dispose();
                throw new Exception("Timeout while waiting for data acquisition.");
            }
            m_timer.Dispose();
            // A successful poll raises progress to at least 60, so 0 here can only come from the
            // failure path in TimerCheckDataStatud.
            if (m_data_ready_progress == 0)
            {
                // Can not get data.
                return new RawDataContainer(m_data_info);
            }

            transation_idx = 0;
            // Each data request asks for up to 120 registers.
            rec_len = 120;
            readFileRequestList = new Modbus.ReadFileSubRequest[1];
            raw_data = new RawDataContainer(m_data_info);

            ////////// Get data length
            if (!m_modbus.ReadFileRecord(new Modbus.ReadFileSubRequest[1] {new Modbus.ReadFileSubRequest() { FileNumber = 2, RecordLength = 2 } }, out rec))
            {
                throw new Exception("Get Raw Data Length Failed. Modbus : " + m_modbus.LastError.ToString());
            }
            int raw_data_length = (rec[4] << 24) | (rec[5] << 16) |
                                  (rec[2] << 8) | rec[3];
            // The byte count must match exactly. For WISE-2460 that is 32768 samples × 2 registers
            // × 2 bytes × 1 axis = 131072.
            if (raw_data_length != (m_data_info.SampleNumber * m_data_info.RegistersPerSample * 2 * m_data_info.EnabledAxisAmount))
            {
                throw new Exception("The Amonut Of Raw Data Is Error.");
            }
            // Get Raw Data
            axis_query_idx = 0; // is xyz_axis_queue index
            record_offset = 0;
            // Registers per axis, e.g. 65536 for WISE-2460 or 16384 for WISE-2461.
            rec_sum = m_data_info.SampleNumber * m_data_info.RegistersPerSample;
            // Axes are read in index order. Each pass moves axis_query_idx to the next set bit,
            // reads that axis, then steps past it. record_offset is not reset, so the axes lie
            // back to back in file 1.
            for (int axis_cnt = m_data_info.EnabledAxisAmount; axis_cnt > 0; axis_cnt--)
            {
                while (axis_query_idx < 3)
                {
                    if (((m_data_info.Axis >> axis_query_idx) & 0x1) == 1)
                    {
                        break;
                    }
                    axis_query_idx++;
                }
                // Reads full 120-register blocks, then the remainder. For 16384 registers that is
                // 136 blocks covering 16320, then one of 64. After that rec_remain goes negative
                // and the loop ends.
                for (int rec_remain = rec_sum; rec_remain >= 0; rec_remain -= rec_len)
                {
                    readFileRequestList[0] = new Modbus.ReadFileSubRequest()
                    {
                        FileNumber = 1,
                        RecordNumber = record_offset,
                        RecordLength = rec_len
                    };
                    if (rec_remain < rec_len)
                    {
                        readFileRequestList[0].RecordLength = (ushort)rec_remain;
                    }
                    if (!m_modbus.ReadFileRecord(readFileRequestList, out rec))
                    {
                        throw new Exception("Modbus Error : " + m_modbus.LastError.ToString() + " Requset Index : " + transation_idx.ToString());
                    }

                    // A reply of unexpected length is dropped without an error. Its samples are
                    // then missing, which IsValid would report.
                    if (rec.Count() == 2 + (readFileRequestList[0].RecordLength * 2))
                    {
                        raw_data.AppendRawData(rec, axis_query_idx);
                    }

                    transation_idx++;

                    // Advances by the length actually requested, so a shortened last block places
                    // the next axis right after it.
                    record_offset = (ushort)(record_offset + readFileRequestList[0].RecordLength);

                    // Progress never decreases: it takes the larger of the timer's value and the
                    // count read so far.
                    if (raw_data.DataCount > m_data_ready_progress)
                    {
                        m_data_ready_progress = raw_data.DataCount;
                    }
                    EvtQueryProgressUpdatd?.Invoke(m_data_ready_progress);
                }
                axis_query_idx++;
            }
            return raw_data;
        }

        /// <summary>
        /// File 4 gives the byte length, with the same low-word-first layout as file 2. File 3 is
        /// read in 124-register blocks at record numbers 0, 124, 248 and so on. Each reply loses
        /// its 2-byte header before its bytes are collected. Any exception returns false. The
        /// output file is only created after every block has been read, and it is closed in
        /// finally.
        /// </summary>
        public Boolean ExportConfigFile(String file_name)
        {
            FileStream file_stream = null;
            BinaryWriter writer = null;
            Boolean ret;
            try
            {
                int file_length;
                int rec_consume_cnt;
                Modbus.ReadFileSubRequest[] requestList = new Modbus.ReadFileSubRequest[1];
                ushort record_number, record_len;
                byte[] rec;
                List<byte> final_byte_array;

                byte[] FileLength;
                if (m_modbus.ReadFileRecord(new Modbus.ReadFileSubRequest[1] { new Modbus.ReadFileSubRequest() { FileNumber = 4, RecordLength = 2 } }, out FileLength))
                {
                    file_length = (FileLength[4] << 24) | (FileLength[5] << 16) |
                                  (FileLength[2] << 8) | FileLength[3];
                    // Converts the byte length to registers, rounding up. For example, 249 bytes
                    // needs 125 registers.
                    rec_consume_cnt = (file_length + 1) >> 1;
                }
                else
                {
                    throw new Exception("Get File Length Failed. Modbus : " + m_modbus.LastError.ToString());
                }

                record_number = 0;
                record_len = 124;
                final_byte_array = new List<byte>();

                for (int rec_remain = rec_consume_cnt; rec_remain >= 0; rec_remain -= record_len)
                {
                    requestList[0] = new Modbus.ReadFileSubRequest()
                    {
                        FileNumber = 3,
                        RecordNumber = (ushort)(record_number * record_len),
                        RecordLength = record_len
                    };
                    if (rec_remain < record_len)
                    {
                        requestList[0].RecordLength = (ushort)rec_remain;
                    }
                    if (!m_modbus.ReadFileRecord(requestList, out rec))
                    {
                        throw new Exception("Modbus Error : " + m_modbus.LastError.ToString());
                    }
                    if (rec.Count() == 2 + (requestList[0].RecordLength * 2))
                    {
                        List<byte> list = rec.ToList<byte>();
                        list.RemoveRange(0, 2);
                        final_byte_array.AddRange(list);
                    }

                    record_number++;
                }

                if ((file_length & 0x1) == 1) // if File-Length is odd number then delete final char.
                {
                    final_byte_array.RemoveAt(final_byte_array.Count - 1);
                }

                file_stream = new FileStream(file_name, FileMode.Create);
                writer = new BinaryWriter(file_stream);
                writer.Write(final_byte_array.ToArray(), 0, final_byte_array.Count);
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (file_stream != null)
                {
                    file_stream.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the byte length to file 4 with each 16-bit word high byte first and the low word
        /// first, the layout ExportConfigFile decodes. The data then goes to file 3 in 112-register
        /// blocks. An empty file writes only the length, since the block loop does not run. Any
        /// exception returns false.
        /// </summary>
        public Boolean ImportConfigFile(String file_name)
        {
            Boolean ret;
            byte[] FileData = null;
            ushort record_number = 0;
            ushort record_len = 112;
            try
            {
                FileData = System.IO.File.ReadAllBytes(file_name);
                Modbus.WriteFileSubRequest[] requests = new Modbus.WriteFileSubRequest[1];

                byte[] file_length_byte = BitConverter.GetBytes(FileData.Length);

                requests[0] = new Modbus.WriteFileSubRequest()
                {
                    FileNumber = 4,
                    RecordNumber = 0,
                    RecordLength = 2,
                    RecordData = new byte[2 * 2]
                            { file_length_byte[1], file_length_byte[0],
                              file_length_byte[3], file_length_byte[2]}
                };

                if (!m_modbus.WriteFileRecord(requests))
                {
                    throw new Exception("Modbus Error : " + m_modbus.LastError.ToString());
                }

                // Register count, rounded up. For example, 225 bytes needs 113 registers: one full
                // block of 112, then one register at record 112.
                int rec_consume_cnt = (FileData.Length + 1) >> 1;
                int copy_bytes_more = 0;
                for (int rec_remain = rec_consume_cnt; rec_remain > 0; rec_remain -= record_len)
                {
                    requests[0] = new Modbus.WriteFileSubRequest()
                    {
                        FileNumber = 3,
                        RecordNumber = (ushort)(record_number * record_len),
                        RecordLength = record_len
                    };
                    if (rec_remain <= record_len) // last packet
                    {
                        requests[0].RecordLength = (ushort)rec_remain;
                        // With an odd length, the last register gets one real byte and one pad
                        // byte. The pad stays 0 because RecordData is a freshly allocated array.
                        copy_bytes_more = ((FileData.Length & 0x1) == 1) ? 1 : 0;
                    }

                    requests[0].RecordData = new byte[requests[0].RecordLength * 2];
                    // Source offset is record number × 2 bytes. In the 225-byte example, the last
                    // block copies 1 byte from offset 224.
                    Array.Copy(FileData, requests[0].RecordNumber * 2, requests[0].RecordData, 0, (requests[0].RecordLength * 2) - copy_bytes_more);
                    if (!m_modbus.WriteFileRecord(requests))
                    {
                        throw new Exception("Modbus Error : " + m_modbus.LastError.ToString());
                    }

                    record_number++;
                }
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Only one of the two links exists, depending on the constructor, so both are checked for
        /// null before closing.
        /// </summary>
        public void Release()
        {
            if (m_comport != null && m_comport.IsOpen)
            {
                m_comport.CloseComPort();
            }
            if (m_socket != null && m_socket.Connected)
            {
                m_socket.Disconnect();
            }
        }
    }
}
