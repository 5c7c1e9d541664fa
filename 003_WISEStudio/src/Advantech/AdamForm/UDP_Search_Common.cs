/*
 * Declares value sets for search kind, hidden-SSID switch and Ethernet addressing mode; SearchType
 * starts at 1, not 0.
 */
namespace Advantech.AdamForm
{
    #region Enums
    public enum SearchType
    {
        UDPSearch = 1,
        RemoteSearch = 2,
        DiagAnywhereSearch = 3
    }

    public enum ApSSIDHidden : byte
    {
        Disable = 0,
        Enable = 1
    }

    public enum EthernetMode
    {
        Static = 0,
        DHCP = 1,
        AutoIP = 2
    }
    #endregion
   
  
}
