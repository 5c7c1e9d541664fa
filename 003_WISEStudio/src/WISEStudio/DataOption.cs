namespace WISEStudio
{
    /// <summary>
    /// Alert data options. SChM uses the same X/Y/Z bit layout as Ch.
    /// </summary>
    public class DataOption
    {
        /// <summary>
        /// Cache timer
        /// </summary>
        public uint TIM { get; set; }
        /// <summary>
        /// SensorChannelMap
        /// each bit represents a channel
        /// Ex, 1 is 0b1, send alert by x-axis
        /// Ex, 7 is 0b111, send alert by all axes
        /// </summary>
        public int SChM { get; set; }
        /// <summary>
        /// SensorLogDuration
        /// </summary>
        public int SLgD { get; set; }
    }
}
