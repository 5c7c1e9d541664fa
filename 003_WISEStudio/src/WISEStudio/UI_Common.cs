using Advantech.Adam;
using Advantech.AdamForm;
using Advantech.Common;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CefSharp;

namespace WISEStudio
{
    /// <summary>
    /// WISE's Column Name Array order enum.
    /// </summary>
    internal enum WiseCol
    {
        /// <summary>
        /// Values are indexes into the WISE column name array, so the member order must match that
        /// array.
        /// </summary>
        DeviceName = 0,
        DeviceIP,
        DeviceGateway,
        DeviceMask,
        DeviceMAC,
        DeviceFW
    }

    /// <summary>
    /// Provides the menu items to be shown for an element.
    /// </summary>
    internal interface IMenuItemProvider
    {
        IList<ToolStripMenuItem> GetMenuItems();
    }

    /// <summary>
    /// Same names and values as the enum in Advantech.AdamForm but a separate type; converting
    /// between them needs an explicit cast.
    /// </summary>
    public enum SearchType
    {
        UDPSearch = 1,
        RemoteSearch = 2,
        DiagAnywhereSearch = 3
    }

    /// <summary>
    /// Must keep the same numbers as the wire command codes in Advantech.AdamForm, since both
    /// describe the same request.
    /// </summary>
    public enum UdpSearchCommandType
    {
        ClientDeviceInfoQuery = 0,      //0x00 For WISE-4000, MI-2502
        GetNetworkConfiguration = 0x10, //0x10 For WISE-4000, WISE-4000/M, ADAM-5510    
        GetPortConfiguration = 0x20,    //0x20 For WISE-4000, WISE-4000/M, ADAM-5510, ADAM-6000
        ClientDeviceConfigQuery = 0x30, //0x30 For WISE-4000, WISE-4000/M, ADAM-5510, ADAM-6000
        GetAdamWirelessConfiguration = 0x40,    //0x40 For ADAM-2550
        GetWiseWirelessConfiguration = 0x41,    //0x41 For WISE-4000/W
    }

    /// <summary>
    /// Separate type from the Advantech.AdamForm enum; keep values 0 and 2 matching it.
    /// </summary>
    public enum WifiOperationModeType
    {
        Infrastructure_Mode = 0, //station mode
        Ap_Mode = 2               //AP mode
    }
}
