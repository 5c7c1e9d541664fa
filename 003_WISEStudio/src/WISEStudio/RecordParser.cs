/*
 * Wraps a jagged array of doubles in a settable Record property.
 */
namespace WISEStudio
{
    public class RecordParser
    {
        public double[][] Record { get; set; }
    }
}
