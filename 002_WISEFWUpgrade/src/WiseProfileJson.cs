using System.Collections.Generic;
using WebServer;

namespace WISE_FW_Upgrade
{
    /// <summary>The profile reply that lists the module's devices: {"Dev":[{"Id","FwVer",...}]}.</summary>
    public class WiseProfileJson
    {
        public List<WiseDeviceProfileJson> Dev { get; set; }
    }

    /// <summary>The flat profile reply {"Id","FwVer",...}: the module profile shape itself.</summary>
    public class WiseProfileV2Json : WiseDeviceProfileJson
    {
    }
}
