using System.IO;
using System.Net;
using System.Text;
using Advantech.Adam;
using Advantech.Common;
using Newtonsoft.Json.Linq;
using WebServer;
using Xunit;

namespace Tests
{
    /// <summary>The module's REST API served by WISEWebServer, reaching the module stand-in over
    /// the serial line; and Modbus/RTU over AdamCom on the same line.</summary>
    [Collection("Serial line")]
    public class SerialWebServerTests
    {
        private static WISEWebServer StartServer(int address, int timeout = 1000)
        {
            var server = new WISEWebServer(SerialLine.Com, new ComSetting { Baudrate = Baudrate.Baud_115200, Timeout = timeout });
            server.Address = address;
            Assert.True(server.Start());
            return server;
        }

        internal static HttpStatusCode Http(string method, string url, string body, out JObject json)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = 15000;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json";
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string text = reader.ReadToEnd();
                json = text.Length > 0 ? JObject.Parse(text) : null;
                return response.StatusCode;
            }
        }

        private static JObject Get(WISEWebServer server, string path)
        {
            Assert.Equal(HttpStatusCode.OK, Http("GET", server.Url + path, null, out JObject json));
            return json;
        }

        private static void Patch(WISEWebServer server, string path, string body)
        {
            Assert.Equal(HttpStatusCode.OK, Http("PATCH", server.Url + path, body, out _));
        }

        private static AdamCom OpenCom()
        {
            var com = new AdamCom(SerialLine.Com);
            Assert.True(com.OpenComPort());
            com.SetComPortState(Baudrate.Baud_115200, Databits.Eight, Parity.None, Stopbits.One);
            com.SetComPortTimeout(100, 300, 0, 300, 0);
            return com;
        }

        [Fact]
        public void RestGetReturnsWhatTheModuleHolds()
        {
            WISEWebServer server = StartServer(0);
            try
            {
                JObject profile = Get(server, "profile");
                Assert.Equal("SL8-StandIn", (string)profile["Id"]);
                Assert.Equal("A1.00", (string)profile["FwVer"]);
                Assert.Equal(8, (int)profile["LT"]);

                JArray channels = (JArray)Get(server, "slsensor_config/slot_0")["SLCfg"];
                Assert.Equal(8, channels.Count);
                Assert.Equal(1000, (int)channels[5]["HiA"]);
                Assert.Equal(1, (int)channels[5]["Stat"]);
                Assert.Equal(SerialLine.Unit, (int)Get(server, "serial_config/slot_0")["Id"]);
                Assert.Equal(HttpStatusCode.NotFound, Http("GET", server.Url + "no_such_route", null, out _));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void RestPatchIsWrittenToTheModule()
        {
            WISEWebServer server = StartServer(SerialLine.Unit);
            try
            {
                Get(server, "profile");
                Patch(server, "slsensor_config/slot_0/ch_3", "{\"Ch\":3,\"HiA\":900,\"En\":0}");
                // a profile read drops the cached config, so the next read comes from the module
                Get(server, "profile");
                JObject channel = Get(server, "slsensor_config/slot_0/ch_3");
                Assert.Equal(900, (int)channel["HiA"]);
                Assert.Equal(0, (int)channel["Stat"]); // disabled channels report status 254
                // a field left empty refuses the whole change; the next read shows the module's config
                Assert.Equal(HttpStatusCode.BadRequest, Http("PATCH", server.Url + "slsensor_config/slot_0/ch_3", "{\"Ch\":3,\"HiA\":800,\"LoA\":\"\"}", out _));
                Assert.Equal(900, (int)Get(server, "slsensor_config/slot_0/ch_3")["HiA"]);
                Assert.Equal(HttpStatusCode.BadRequest, Http("PATCH", server.Url + "slsensor_config/slot_0/ch_3", "{\"Ch\":9}", out _));
                Patch(server, "slsensor_config/slot_0/ch_3", "{\"Ch\":3,\"HiA\":1000,\"En\":1}");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void LightValuesCountAndClear()
        {
            WISEWebServer server = StartServer(SerialLine.Unit);
            AdamCom com = null;
            try
            {
                Get(server, "profile");
                server.ClosePort(); // the line is shared: AdamCom sets what the sensor of channel 0 sees
                com = OpenCom();
                Assert.True(com.Modbus(SerialLine.Unit).PresetSingleReg(1, 2000));
                com.CloseComPort();
                Assert.True(server.OpenPort());

                Patch(server, "slsensor_value/slot_0/ch_0", "{\"ClrH\":1}");
                Assert.Equal(1, (int)Get(server, "slsensor_value/slot_0/ch_0")["HVal"]);
                JObject value = Get(server, "slsensor_value/slot_0/ch_0");
                Assert.Equal(2, (int)value["HVal"]);
                Assert.Equal(2000, (int)value["Val"]);
                Assert.Equal(2, (int)value["HiA"]);
                Patch(server, "slsensor_value/slot_0/ch_0", "{\"ClrH\":1}");
                Assert.Equal(1, (int)Get(server, "slsensor_value/slot_0/ch_0")["HVal"]);
                Assert.Equal(HttpStatusCode.BadRequest, Http("PATCH", server.Url + "slsensor_value/slot_0", "{\"ClrH\":1}", out _));
            }
            finally
            {
                server.Stop();
                com = OpenCom();
                com.Modbus(SerialLine.Unit).PresetSingleReg(1, 500);
                com.CloseComPort();
            }
        }

        [Fact]
        public void RestPatchOfTheSlaveIdMovesTheModbusAddress()
        {
            WISEWebServer server = StartServer(SerialLine.OtherUnit);
            try
            {
                Get(server, "profile");
                Patch(server, "serial_config/slot_0", "{\"Id\":5}");
                server.ClosePort();
                AdamCom com = OpenCom();
                Assert.True(com.Modbus(5).ReadHoldingRegs(1, 16, out int[] values));
                Assert.False(com.Modbus(SerialLine.OtherUnit).ReadHoldingRegs(1, 16, out _));
                Assert.Equal(ModbusError.Timeout, com.Modbus(SerialLine.OtherUnit).LastError);
                com.CloseComPort();
            }
            finally
            {
                server.Stop();
                server.Address = 5;
                if (server.Start())
                {
                    Http("GET", server.Url + "profile", null, out _);
                    Http("PATCH", server.Url + "serial_config/slot_0", "{\"Id\":" + SerialLine.OtherUnit + "}", out _);
                    server.Stop();
                }
            }
        }

        [Fact]
        public void ModbusRtuReadsTheModulesRegisters()
        {
            AdamCom com = OpenCom();
            try
            {
                Assert.True(com.Modbus(SerialLine.Unit).ReadHoldingRegs(1, 16, out int[] values));
                Assert.Equal(500, values[6]); // channel 3, low word
                Assert.Equal(0, values[7]);
                Assert.True(com.Modbus(SerialLine.Unit).PresetSingleReg(5501, 21930));
                Assert.True(com.Modbus(SerialLine.Unit).ReadInputRegs(5501, 1, out byte[] data));
                Assert.Equal(new byte[] { 0x55, 0xAA }, data);
            }
            finally
            {
                com.CloseComPort();
            }
        }

        [Fact]
        public void RestRequestToAnAbsentModuleFails()
        {
            WISEWebServer server = StartServer(9, 300);
            try
            {
                Assert.Equal(HttpStatusCode.InternalServerError, Http("GET", server.Url + "profile", null, out _));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
