namespace WISEStudio
{
    /*
    
    {
    "TIM": 1000,
    "Nm": 2048,
    "Avg": 1
    }
     
      */
    public class ContinueJsonValueData
    {
        /// <summary>
        /// Long integer
        /// The time period of a measurement in millisec(ms).
        /// 100, 200, 500, 1000, 2000, 5000, 10000, 20000
        /// </summary>
        public int TIM { get; set; }
        /// <summary>
        /// 1024, 2048
        /// Notes: 2048(120Hz ODR only)
        /// </summary>
        public int Nm { get; set; }
        /// <summary>
        /// To set Averaging mode.
        /// 0: No averaging.
        /// 1: On each time period, there's no pause between the collecting intervals.
        /// 2:  On each time period, there is a 1-period pause between the collecting intervals.
        /// </summary>
        public int Avg { get; set; }
    }
}
