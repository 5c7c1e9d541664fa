// Stand-in for the field devices that the programs of this tree talk to: each device answers on
// its own loopback address, HTTP on port 80 (HttpApi.cs), HTTPS on port 443 (HttpsApi.cs), Modbus/TCP
// on port 502 (ModbusServer.cs), the UDP configuration port 5048 (UdpConfig.cs) and the site survey's
// UDP port 5050 (SiteSurvey.cs). It prints one line per request it handles.
//   dotnet DeviceStandIn.dll ADDRESS[,key=value...] ...
//   keys: model (WISE-4012), fw (A1.00), profile (dev | flat | slot), sensor (input register 0xFFE1,
//   0 = none), account (root), password (00000000), id (search device id, hex: 6A12), status
//   (module status: 0, 1 = init, 2 = security), hw (hardware type: 0, 2 = Wi-Fi), web (http | https
//   | both | none), ssid (the Wi-Fi network it joins), port (the web port it reports; HTTP is
//   served there as well as on 80)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.Extensions.Hosting;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var devices = new Dictionary<IPAddress, Device>();
            try
            {
                foreach (string arg in args)
                {
                    Device device = Device.Parse(arg);
                    devices[device.Address] = device;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is OverflowException)
            {
                Console.Error.WriteLine(ex.Message);
                devices.Clear();
            }
            if (devices.Count == 0)
            {
                Console.Error.WriteLine("usage: DeviceStandIn ADDRESS[,model=M][,fw=V][,profile=dev|flat|slot][,sensor=N][,account=A][,password=P][,id=HEX][,status=N][,hw=N][,web=W][,ssid=S][,rssi=N][,port=N] ...");
                return 2;
            }
            foreach (Device device in devices.Values)
                ModbusServer.Start(device);
            UdpConfig.Start(devices.Values);
            var app = HttpApi.Build(devices);
            app.Start();
            HttpsApi.Build(devices).Start();
            Console.WriteLine("ready: " + string.Join(" ", devices.Values.Select(d => d.Address + " " + d.Model)));
            app.WaitForShutdown();
            return 0;
        }
    }
}
