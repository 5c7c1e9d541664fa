namespace Advantech.AdamForm
{
    /// <summary>
    /// One serial port found by FormComPort: its number (3 for COM3), its name as the system gives
    /// it, and whether it is a USB virtual port.
    /// </summary>
    public class SerialPortInfom
    {
        public bool bIsUsb;
        public int comIndex;
        public string comName;
    }
}
