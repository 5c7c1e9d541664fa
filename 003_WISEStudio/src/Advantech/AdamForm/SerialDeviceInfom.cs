namespace Advantech.AdamForm
{
    /// <summary>
    /// One module found on a serial line by FormCOMSearch or FormDeviceListSearch: its name and its
    /// address on the line (Modbus slave id).
    /// </summary>
    public class SerialDeviceInfom
    {
        public string moduleName;
        public int address;
    }
}
