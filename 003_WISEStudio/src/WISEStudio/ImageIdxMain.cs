/*
 * Assigns consecutive integers from 0 to 59 to tree roots, ports, LAN entries, device families and
 * channel items, with many entries followed by a Sel variant at the next number. Only the first
 * member has an explicit value, so declaration order alone sets every other number.
 */
namespace WISEStudio
{
    public enum ImageIdxMain
    {
        /// <summary>
        /// Inserting, removing or reordering any member shifts every later value, and the trailing
        /// number comments would then need updating by hand.
        /// </summary>
        Root_Serial = 0,        // 0
        Root_Ethernet,          // 1
        Root_Favorite,          // 2 
        Root_ADAM5510,          // 3
        Root_Wireless,          // 4
        COMPort,                // 5
        COMPortSel,             // 6
        LocalLan,               // 7
        LocalLanSel,            // 8
        OtherLan,               // 9
        OtherLanSel,            // 10
        ADAM4000,               // 11
        ADAM4000Sel,            // 12
        ADAM4000Chk,            // 13
        ADAM4000ChkSel,         // 14
        ADAM4000Mod,            // 15
        ADAM4000ModSel,         // 16
        ADAM5000,               // 17
        ADAM5000Sel,            // 18
        ADAM5000Chk,            // 19
        ADAM5000ChkSel,         // 20
        ADAM5000Mod,            // 21
        ADAM5000ModSel,         // 22
        ADAM50XX,               // 23
        ADAM50XXSel,            // 24
        Ch,                     // 25
        ChSel,                  // 26
        AdamDevice,             // 27
        Group,                  // 28
        GroupSel,               // 29
        AdamDeviceGray,         // 30
        AdamDeviceGrayOn,       // 31
        GCL,                    // 32
        Apax5000,               // 33        
        Apax5000Sel,            // 34
        Apax50XX,               // 35
        Apax50XXSel,            // 36
        ADAM6100EI,             // 37
        ADAM6100EISel,          // 38
        ADAM6100PN,             // 39
        ADAM6100PNSel,          // 40
        AdamUartCoordinator,    // 41
        AdamEndDeviceClose,     // 42
        AdamEndDeviceOpen,      // 43
        AdamEndDeviceModule,    // 44
        AdamRouterClose,        // 45
        AdamRouterOpen,         // 46
        AdamRouter,             // 47
        AdamTopology,           // 48
        AdamTopologySel,        // 49
        ADAM6200,               // 50
        ADAM6200Sel,            // 51
        /// <summary>
        /// From ADAM5000TCP at 52 through ADAM3600 at 59, no member has a Sel partner, so each
        /// takes one number.
        /// </summary>
        ADAM5000TCP,            // 52
        ADAM6000,               // 53
        APAX5070,               // 54
        APAX5071,               // 55
        APAX5072,               // 56
        WISE4000L,              // 57
        WISE4000,               // 58
        /// <summary>
        /// The trailing comma after the last member is allowed in C# and adds no value.
        /// </summary>
        ADAM3600,               // 59
    }
}
