/*
 * Declares plain data classes that carry module information, channel settings and readings in two
 * shapes, SerialProtocol classes and RestfulApi classes. Nothing here converts between the shapes
 * or checks ranges. Every member holds the language default (0, false or null) unless it has an
 * initializer. Five SerialProtocol classes inherit BaseConfiguation, so callers can ask any of
 * them for its runtime type name. Under Newtonsoft.Json's default settings, public fields and
 * public properties are serialized and private fields are skipped.
 */
using WebServer;
using Newtonsoft.Json;



namespace WebServer
{
    public class BaseConfiguation
    {
        /// <summary>
        /// Uses GetType, so it returns the most-derived type, not the base. On a
        /// SerialProtocolDiConfig instance it returns "SerialProtocolDiConfig", and on a
        /// SerialProtocolRS485Config it returns "SerialProtocolRS485Config".
        /// </summary>
        public string getClassName()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// This class does not inherit BaseConfiguation, so getClassName is not available on it. Every
    /// integer field starts at 0 until it is assigned.
    /// </summary>
    public class SerialProtocolModuleInform
    {
        public string Id = string.Empty;

        public int DIn = 0;
        public int DOn = 0;
        public int RLAn = 0;
        public int AIn = 0;
        public int UIn = 0;
        public int AOn = 0;
        public int Cntn = 0;
        public int Sn = 0;
        public int RT = 0;
        public int RTD = 0;
        public int TCn = 0;
        public int RL = 0;
        public int MCh = 0;
        public int PE = 0;
        public int LT = 0;

        /// <summary>
        /// FwVer and BVer have no initializer and stay null, while HwVer, Id and IoRandomCode start
        /// as empty strings. Code that reads these strings must allow for both cases.
        /// </summary>
        public string FwVer;
        public string HwVer = string.Empty;
        public string BVer ;

        public string IoRandomCode = string.Empty;
    }

    public class SerialProtocolDiConfig : BaseConfiguation
    {
        public int Ch;
        public int En;
        public int FqP;
        public int CntKp;
        public int Fltr;
        public int Inv;
        public int FqT;
        /// <summary>
        /// FtLo, FtHi and CntIV are uint while the other numeric fields are int. They hold 0 to
        /// 4294967295 and cannot carry a negative value.
        /// </summary>
        public uint FtLo;
        public uint FtHi;
        public uint CntIV;
        public string Tag;
    }
    public class SerialProtocolLightSensorConfig : BaseConfiguation
    {
        public int Ch;
        public int En;
        public int Md;
        public int CntKp;
        public int DurKp;
        public int Fltr;
        public int IllumOption;
        public int NormalOnOff;
        public int Tm;
        public int FTh;
        public int HiTh;
        public int LoTh;
        public string Tag;
    }

    public class SerialProtocolIoGeneralConfig : BaseConfiguation
    {
        public int isBurnOutEnable;
        public int BurnOutValue;
        public int AiSamplingSpeed;
        public int AiResolution;
        public int AiFilterMode;
        public int isAllowTwoPowerOutput;
        public int S235Mode;
        public int AiAvgChannelMask;
        public int LightFreqDeviation;
        public int AiConversionInterval;
    }

    /// <summary>
    /// The fields come in three runs, and each run follows one of the bHas flags. Nothing in this
    /// class links a flag to the fields after it, so the code that fills or reads an instance must
    /// keep them consistent.
    /// </summary>
    public class SerialProtocolRS485Config : BaseConfiguation
    {
        public int ComIndex;
        public bool bHasComConfig;
        public int DataBit;
        public int Parity;
        public int StopBit;
        public int BaudRate;
        public int Protocol;
        public int ModbusSlaveId;
        public bool bHasGeneralConfig;
        public int CRCEnable;
        public int TransparentMode;
        public int SlaveResponseTimeout;
        public int DelayBeforePolling;
        public int SilentTime;
        /// <summary>
        /// This is the only string in the class. It is null unless assigned.
        /// </summary>
        public string EndChar;
        public int MinResponseLength;
        public bool bHasModbusRtuConfig;
        public int CmdIndex;
        public int SlaveDeviceId;
        public int FunctionCode;
        public int Quantity;
        public int RwProperty;
        public int MappingChannel;
        public int PowerOutputSelect;
        public int StartAddress;
        public int ScanInterval;
        public int RawDeviation;
        public int PowerDelayTime;
    }

    public class SerialProtocolLightSensorValue : BaseConfiguation
    {
        public int Ch;
        public int Status;
        public int LatchStatus;
        public int BlinkFreq;
        public int Illum;
        public int HighCounter;
        public int LowCounter;
        public int SLowCounter;
        public int FastCounter;
        public int HightDuration;
        public int LowDuration;
        public int SLowDuration;
        public int FastDuration;
    }

    public class RestfulApiLightSensorConfig
    {
        public int Ch;
        public int En;
        public int Stat;
        public int Md;
        public int LoA;
        public int HiA;
        public int LEgF;
        public int CntKp;
        public int Durl;
        public int Tm;
        public int Fltr;
        public int Nm;
        public int SEn;
        public string Tag;
    }

    public class RestfulApiLightSensorSlotConfig
    {
        /// <summary>
        /// The array is null until it is set, so code that enumerates SLCfg on a new instance must
        /// check for null first.
        /// </summary>
        public RestfulApiLightSensorConfig[] SLCfg { get; set; }
    }

    public class RestfulApiLightSensorValue
    {
        public int Ch;
        public int En;
        public int Stat;
        public int Val;
        public int Fq;
        public int HVal;
        public int LVal;
        public int FBVal;
        public int SBVal;
        public int HEgF;
        public int LEgF;
        public int FBEgF;
        public int SBEgF;
        /// <summary>
        /// These private fields are reached only through the public properties below. When
        /// serialized with Newtonsoft.Json defaults, they appear under the property names, such as
        /// ClrH, and not under the field names.
        /// </summary>
        private bool clrH;
        private bool clrL;
        private bool clrFB;
        private bool clrSB;
        private bool hisH;
        private bool hisL;
        private bool hisHF;
        private bool hisLF;

        public bool ClrH
        {
            get => clrH;
            set => clrH = value;
        }

        public bool ClrL
        {
            get => clrL;
            set => clrL = value;
        }

        public bool ClrFB
        {
            get => clrFB;
            set => clrFB = value;
        }

        public bool ClrSB
        {
            get => clrSB;
            set => clrSB = value;
        }

        public bool HisH
        {
            get => hisH;
            set => hisH = value;
        }

        public bool HisL
        {
            get => hisL;
            set => hisL = value;
        }

        public bool HisHF
        {
            get => hisHF;
            set => hisHF = value;
        }

        public bool HisLF
        {
            get => hisLF;
            set => hisLF = value;
        }

        public int LoA;
        public int HiA;
        public int FB;
        public int SB;
    }

    public class RestfulApiLightSensorSlotValue
    {
        /// <summary>
        /// As with SLCfg, this array is null on a new instance until it is assigned.
        /// </summary>
        public RestfulApiLightSensorValue[] SLVal { get; set; }
    }

    public class RestfulApiGeneralConfig
    {
        /// <summary>
        /// This class holds a single auto-property, which starts at 0.
        /// </summary>
        public int SLMd { get; set; }
    }

    /// <summary>
    /// This class has only public int fields, all starting at 0. It does not inherit
    /// BaseConfiguation.
    /// </summary>
    public class RestfulApiSerialConfig
    {
        public int BR;
        public int DB;
        public int P;
        public int SB;
        public int Id;
    }
}
