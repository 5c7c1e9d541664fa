namespace WISEStudio
{
    /// <summary>
    /// One object of a monitor map: a device, the PC ("Root") or an access point ("Router").
    /// Public fields and a parameterless constructor, so the monitor pages save and open maps as a
    /// GObject[] with XmlSerializer. A field left null is not written, and opening gives it the
    /// default below again.
    /// </summary>
    public class GObject
    {
        /// <summary>The box on the map: (x1, y1) top left, (x2, y2) bottom right; the two ends of a "Line".</summary>
        public int x1;
        public int y1;
        public int x2;
        public int y2;
        /// <summary>Unique on a map: links (root, Lnk1, Lnk2) name their object by it.</summary>
        public string Name = string.Empty;
        /// <summary>
        /// Module name, e.g. WISE-4012, or "Line". The PC and the access points have none (null),
        /// and the view page draws every object whose Model is not empty.
        /// </summary>
        public string Model;
        /// <summary>Picture: WISE-4000, WISE-4200, WISE-4400, WISE-4600, Root or Router.</summary>
        public string Series = string.Empty;
        public string IPAddress = string.Empty;
        public string MAC = string.Empty;
        /// <summary>Name of the object this one hangs on (its access point), drawn as a line.</summary>
        public string root = string.Empty;
        public string FWVer = string.Empty;
        public string UserName = string.Empty;
        public string Password = string.Empty;
        /// <summary>Names of the objects a "Line" joins at (x1, y1) and at (x2, y2).</summary>
        public string Lnk1 = string.Empty;
        public string Lnk2 = string.Empty;
        public string SubnetMask = string.Empty;
        public string GateWay = string.Empty;
        /// <summary>Scan time at which the view page lost the device.</summary>
        public string LostTime = string.Empty;
        /// <summary>CommonControl.SignalLevel as a number: 5 for a lost device, -1 until the view page has polled it.</summary>
        public int Signal = -1;
        /// <summary>Read/write timeout in milliseconds of the view page's requests to the device.</summary>
        public int RcvTimeout = 1000;
    }
}
