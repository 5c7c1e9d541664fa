/*
 * Record shapes for one sensor reading: time text, axis label and value, plus a channel number in
 * RawChannelData.
 */
namespace WISEStudio
{
    public class RawData
    {
        public string TIME { get; set; }

        public string AXISTYPE { get; set; }

        public double DATA { get; set; }
    }

    public class RawChannelData
    {
        public int CHANNEL { get; set; }

        public string TIME { get; set; }

        public string TYPE { get; set; }

        public double DATA { get; set; }
    }
}
