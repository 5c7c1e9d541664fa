using Advantech.Adam;
using System.Windows.Forms;
using Advantech.Common;
using System.Net.NetworkInformation;

namespace WISEStudio
{
    /// <summary>
    /// Unknown starts as the default, so a result still at 999 means no check has finished yet.
    /// </summary>
    public enum ChkFwSup_ReturnType
    {
        Fail = -1,              // No Fw support query, has connection fail
        Support = 1,            // Fw support query and is Support
        NotSupport = 2,         // Fw support query but not Support
        Catch_ODM = 3,          // Catch ODM device
        Unknown = 999           // This is default value or need check
    }
}
