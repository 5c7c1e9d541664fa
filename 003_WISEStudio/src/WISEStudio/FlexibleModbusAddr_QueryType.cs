/*
 * Two query kinds, with Length as 1 and Base as 2.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using Advantech.Adam;
using Advantech.Common;

namespace WISEStudio
{
    public enum FlexibleModbusAddr_QueryType
    {
        Length = 1,
        Base = 2
    }
}
