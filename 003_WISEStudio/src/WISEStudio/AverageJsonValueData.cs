namespace WISEStudio
{
    /*
    
    {
        "Ch": 7,
        "En": 1,
        "Rng": 3,
        "EgF": [300.0, 800.0, 1500.0],
        "HiA":2.0,
        "AEgF":[300.0, 800.0, 1500.0]
    }

    */
    public class AverageJsonValueData
    {
        /// <summary>
        /// 0, 1, 2, 3, 4, 5, 6, 7
        /// 7:Three channel
        /// </summary>
        public int Ch { get; set; }
        /// <summary>
        /// 0, 1
        /// 1 : Collect raw data only
        /// </summary>
        public int En { get; set; }
        /// <summary>
        /// 1, 2, 3
        /// Range
        /// </summary>
        public int Rng { get; set; }
        /// <summary>
        /// Float(double), 30mg and Decimal:1.
        /// "EgF": [30.0, 50.0, 100.0],
        /// </summary>
        public double[] EgF { get; set; }
        /// <summary>
        /// 2, Float(double).
        /// </summary>
        public double HiA { get; set; }
        /// <summary>
        /// 30mg and Decimal:8.
        /// "AEgF": [30.123, 50.12, 100.01],
        /// </summary>
        public double[] AEgF { get; set; }
    }
}
