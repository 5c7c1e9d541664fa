/*
 * A plain data holder of string and integer auto-properties with no logic, checks or defaults of
 * its own. Unset strings stay null and unset integers stay zero, so it can be filled by a
 * serializer or by hand.
 */
namespace WebServer
{
    public class WiseDeviceProfileJson
    {
        public string SLs { get; set; }
        public string Id { get; set; }
        public int DIn { get; set; }
        public int DOn { get; set; }
        public int RLAn { get; set; }
        public int AIn { get; set; }
        public int UIn { get; set; }
        public int AOn { get; set; }
        public int Cntn { get; set; }
        public int Sn { get; set; }
        public int RT { get; set; }
        public string FwVer { get; set; }
        public string BVer{ get; set; }
        public string ADVer { get; set; }
        public string IBVer { get; set; }

        public int FCS { get; set; }
    }
}
