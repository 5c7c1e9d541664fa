/*
 * Device types run 0 to 2; Axis values 1, 2, 4 use separate bits.
 */
namespace WISEStudio.Wise246xRawData
{
    public enum WISE246xType:int
    {
        WISE2460 = 0,
        WISE2460P = 1,
        WISE2461 = 2
    }

    public enum Axis
    {
        X = 1,
        Y = 2,
        Z = 4
    }
}
