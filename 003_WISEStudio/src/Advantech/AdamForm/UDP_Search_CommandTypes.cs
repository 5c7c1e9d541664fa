namespace Advantech.AdamForm{
    //Don't change by any reason. If there need any new command type then please append the command type only in the end of enum
    public enum UdpSearchCommandType
    {
        /// <summary>
        /// Values are wire codes sent in the UDP search request, so each number must stay as it is;
        /// new commands get new values appended after the last one.
        /// </summary>
        ClientDeviceInfoQuery = 0,      //0x00 For WISE-4000, MI-2502
        GetNetworkConfiguration = 0x10, //0x10 For WISE-4000, WISE-4000/M, ADAM-5510        
        GetPortConfiguration = 0x20,    //0x20 For WISE-4000, WISE-4000/M, ADAM-5510, ADAM-6000
        ClientDeviceConfigQuery = 0x30, //0x30 For WISE-4000, WISE-4000/M, ADAM-5510, ADAM-6000
        GetAdamWirelessConfiguration = 0x40,    //0x40 For ADAM-2550
        GetWiseWirelessConfiguration = 0x41,    //0x41 For WISE-4000/W
    }

    /// <summary>
    /// Byte-sized limits, so every value must fit in 0 to 255.
    /// </summary>
    public enum ParameterLimitations : byte
    {
        SSIDLengthMax = 32,
        SSIDLengthMin = 1,
        /// <summary>
        /// Key length bounds of 8 to 63 characters match the WPA passphrase range.
        /// </summary>
        SecurityKeyLengthMax = 63,
        SecurityKeyLengthMin = 8,
        /// <summary>
        /// Channel bounds are inclusive pairs per country code, for example 1 to 11 for US.
        /// </summary>
        USMinChRange = 1,
        USMaxChRange = 11,
        JPMinChRange = 1,
        JPMaxChRange = 14,
        EUMinChRange = 1,
        EUMaxChRange = 13,
        EAPidSecurityKeyLengthMax = 74
    }
}
