namespace WISEStudio
{

    /* JSON Format
    
    {
    "Fltr": 800,
    "TSt": -819,
    "TEnd": 753.28,
    "TmF": 0,
    "TLst": 765.77,
    "TFst": -835.51,
    "Amt": 1600,
    "Total": 8029858,
    "MIs": 0,
    "MIe": 0
    }
     
     */

    public class JsonValueData
    {
        /// <summary>
        /// 1 : Display the 800 data points after applying the Hamming window and FFT window.
        /// </summary>
        public int Fltr { get; set; }
        /// <summary>
        /// Time Start: Indicates the time (milliseconds) of the first data of the captured data. Example: TSt=10.5; TEnd=8029848.17; 
        /// </summary>
        public double TSt { get; set; }
        /// <summary>
        /// Time End: Indicates the time (milliseconds) of the last data of the captured data.
        /// </summary>
        public double TEnd { get; set; }
        /// <summary>
        ///  Data mode filter: 0: Raw data, 1: FFT data
        /// </summary>
        public int TmF { get; set; }
        /// <summary>
        /// The number of collection per channel in seconds
        /// </summary>
        public double TLst { get; set; }
        /// <summary>
        /// Paired with TLst. Its meaning is not given by the device comments.
        /// </summary>
        public double TFst { get; set; }
        /// <summary>
        /// The number of bytes per channel in the captured data between start time “TSt” and end time “TEnd”
        /// </summary>
        public int Amt { get; set; }
        /// <summary>
        /// The number of bytes of all channels in the captured data between start time “TSt” and end time “TEnd”.
        /// </summary>
        public int Total { get; set; }
        /// <summary>
        /// Memory index start
        /// </summary>
        public int MIs { get; set; }
        /// <summary>
        /// Memory index end
        /// </summary>
        public int MIe { get; set; }

    }

    
}
