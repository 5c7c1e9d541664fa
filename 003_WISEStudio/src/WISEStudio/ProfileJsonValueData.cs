/*
 * Holds a device profile deserialized from JSON, works out the sensor chip from the Id text, and
 * decodes feature flags from the FCS integer. The sensor type is worked out again on every read of
 * mSensorType. Each read of FCSobject builds a new decoder from the current FCS value.
 */
namespace WISEStudio
{

    /* JSON Format
     
     
    {
    "Id": "WISE-2410-A",
    "DIn": 0,
    "DOn": 0,
    "RLAn": 0,
    "AIn": 2,
    "UIn": 0,
    "AOn": 0,
    "Cntn": 0,
    "Sn": 0,
    "RT": 3,
    "FwVer": "1.0.0.10",
    "BVer": "",
    "ADVer": "",
    "IBVer": "",
    "FCS": 12514
    }
     
     */
    public class ProfileJsonValueData
    {
        string sz_ID;

        /// <summary>
        /// Overwritten on every getter read, so a value stored through the setter is lost at the
        /// next read.
        /// </summary>
        SensorType m_SensorType;

        /// <summary>
        /// WISE-2410-xx
        /// determine device is 2410A/2410B/2410PW with Id
        /// </summary>
        public string Id 
        {
            get
            {
                return sz_ID;
            }
            set
            {
                try
                {
                    sz_ID = value;
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// ADXL346/ISM330DLC/null
        /// </summary>
        public SensorType mSensorType
        {
            get 
            {
                // Id must be non-null. Only a 12-character Id has its last letter checked; for
                // example, "wise-2410-xa" gives ADXL346, because the letter is upper-cased first.
                // Any other length gives ISM330DLC.
                if (Id.Length == ("WISE-2410-xx".Length))
                {
                    string lastChar = Id.Substring(Id.Length - 1, 1).ToUpper();
                    if (lastChar == "A")
                    {
                        m_SensorType = SensorType.ADXL346;
                    }
                    else if(lastChar == "B")
                    {
                        m_SensorType = SensorType.ISM330DLC;
                    }
                    else if (Id.ToUpper() == "WISE-2410-PW")
                    {
                        //2410PW
                        m_SensorType = SensorType.ISM330DLC;
                    }
                    else
                    {
                        m_SensorType = SensorType.ISM330DLC;
                    }
                }
                else
                {
                    m_SensorType = SensorType.ISM330DLC;
                }       
                return m_SensorType; 
            }
            set{ m_SensorType = value; } 
        }

        public enum SensorType : int
        {
            Null = -1,
            ADXL346 = 0,
            ISM330DLC = 1
        }

        public int DIn { get; set; }
        public int DOn { get; set; }
        public int RLAn { get; set; }
        public int AIn { get; set; }
        public int UIn { get; set; }
        public int AOn { get; set; }
        public int Cntn { get; set; }
        public int Sn { get; set; }
        public int RT { get; set; }
        public string FwVer { get; set; }
        public string BVer { get; set; }
        public string ADVer { get; set; }
        public string IBVer { get; set; }
        public int FCS { get; set; }
        /// <summary>
        /// FCS object
        /// FCS: DEC FirmwareConfigState:  A 16-bit integer value that reports if the device has been configured for firmware options. Example: FCS=9530
        /// </summary>
        public FCSObject FCSobject
        {
            get 
            {
                // Built fresh on each read, so it always reflects the current FCS.
                return new FCSObject(this.FCS);
            }
        }
        public class FCSObject
        {
            bool bRealTimeMeasurement = false;
            bool bOnlySupportFFTdata = false;
            bool bSupportAverageMode = false;
            int FCS = -1; //DEC FirmwareConfigState: 

            public FCSObject(int FCS)
            {
                this.FCS = FCS;
            }

            /// <summary>
            /// Bit 3 : Enable RT support
            /// </summary>
            public bool RealTimeMeasurement
            {
                get
                {
                    // The binary text is padded to at least 16 digits, so bit indices 3, 5 and 6
                    // always fall inside it. For example, FCS 72 is 1001000, which sets bits 3 and
                    // 6: RealTimeMeasurement and SupportAverageMode are true, OnlySupportFFTdata
                    // is false.
                    string sz_32BinaryData = System.Convert.ToString(FCS, 2).PadLeft(16, '0');
                    bRealTimeMeasurement = System.Convert.ToBoolean(BinaryGetBit(sz_32BinaryData, 3, 1));
                    return bRealTimeMeasurement;
                }
            }

            /// <summary>
            /// Bit 5 : Support FFT data only
            /// </summary>
            public bool OnlySupportFFTdata
            {
                get
                {
                    string sz_32BinaryData = System.Convert.ToString(FCS, 2).PadLeft(16, '0');
                    bOnlySupportFFTdata = System.Convert.ToBoolean(BinaryGetBit(sz_32BinaryData, 5, 1));
                    return bOnlySupportFFTdata;
                }
            }

            /// <summary>
            /// Bit 6 : Support average data calculation
            /// </summary>
            public bool SupportAverageMode
            {
                get
                {
                    string sz_32BinaryData = System.Convert.ToString(FCS, 2).PadLeft(16, '0');
                    bSupportAverageMode = System.Convert.ToBoolean(BinaryGetBit(sz_32BinaryData, 6, 1));
                    return bSupportAverageMode;
                }
            }

            /// <summary>
            /// Reverses the digits so that index 0 is the least significant bit. It then parses
            /// `length` digits; with length 1 the result is 0 or 1, which Convert.ToBoolean maps to
            /// false or true.
            /// </summary>
            private int BinaryGetBit(string sz_Binary, int index, int length)
            {
                char[] charArray = sz_Binary.ToCharArray();
                System.Array.Reverse(charArray);
                sz_Binary = new string(charArray);
                return int.Parse(sz_Binary.Substring(index, length));
            }
        }

    }

    

    
}
