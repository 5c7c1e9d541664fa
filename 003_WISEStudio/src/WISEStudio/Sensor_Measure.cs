/*
 * Holds two settable integer options, En and Avg, with no logic.
 */
namespace WISEStudio
{
    public class Sensor_Measure
    {
        public int En
        {
            set;
            get;
        }
        public int Avg
        {
            set;
            get;
        }
    }
}
