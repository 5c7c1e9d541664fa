/*
 * Defines wireless operating mode, country code and security type values; the numbering has gaps.
 */
using Advantech.Adam;
using Advantech.Common;
using System.Windows.Forms;

namespace Advantech.AdamForm
{
    #region Enums
    public enum WifiOperationModeType
    {
        Infrastructure_Mode = 0, //station mode
        Ap_Mode = 2               //AP mode
    }

    public enum WirelessCountryCode
    {
        US = 0,
        JP = 1,
        EU = 2
    }

    public enum WirelessSecurityType
    {
        Security_Open = 0,
        Security_WPA_WPA2 = 2,
        /// <summary>
        /// Hexadecimal 0x5 equals 5, so the security codes run 0, 2 and 5.
        /// </summary>
        Security_WPA2_Enterprise = 0x5
    }
    #endregion
   
}
