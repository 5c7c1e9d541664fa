// Stand-in for the serial-link enums of the device library (namespace Advantech.Common). The tree
// uses two name sets (Baud_57600 and Baudrate_9600, None and Parity_None, ...); both stand here with
// the same values. Nothing in the tree fixes the numbers, so they are plain, baud rates in order of
// speed (FormS235Modbus compares them with <=).
namespace Advantech.Common
{
    public enum Baudrate
    {
        Baud_1200, Baud_2400, Baud_4800, Baud_9600, Baud_19200, Baud_38400, Baud_57600, Baud_115200,
        Baudrate_1200 = Baud_1200, Baudrate_2400 = Baud_2400, Baudrate_4800 = Baud_4800, Baudrate_9600 = Baud_9600,
        Baudrate_19200 = Baud_19200, Baudrate_38400 = Baud_38400, Baudrate_57600 = Baud_57600, Baudrate_115200 = Baud_115200
    }

    public enum Parity
    {
        None, Odd, Even,
        Parity_None = None, Parity_Odd = Odd, Parity_Even = Even
    }

    public enum Databits
    {
        Seven = 7, Eight = 8,
        Databits_7 = Seven, Databits_8 = Eight
    }

    public enum Stopbits
    {
        One = 1, Two = 2,
        Stopbits_1 = One, Stopbits_2 = Two
    }
}
