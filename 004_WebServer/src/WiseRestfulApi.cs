/*
 * Handles REST-style GET and PATCH requests by turning each URL into one or more request/reply
 * exchanges over a serial bus, using the server's SerialBusTrans and the WiseSerialBusProtocol
 * packet builders and parsers, and returns JSON encoded as ASCII bytes. All state is static and
 * shared by every call: a flag recording whether the module start-up sequence has run, the full
 * parsed config list, the light-sensor configs taken from it, and the general config. Each request
 * first runs the start-up sequence if the flag is clear, then loads the configs if the caches are
 * empty, and only then dispatches on the URL prefix. A /profile read or a failed write clears the
 * light list, which makes the next request reload config from the module.
 */
using System;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace WebServer
{
    class WiseRestfulApi
    {
        #region Private Member
    
        /// <summary>
        /// Set only when InitialFirmwareCommands succeeds and cleared by ResetFirmwareToInitState;
        /// while it is false, every GET or PATCH runs the start-up sequence again before doing
        /// anything else.
        /// </summary>
        private static bool m_bIsFwinInitialed = false; // State in processing Firmware enter / exit COmmands
        /// <summary>
        /// Replaced as a whole by GetAllIoConfig and set to null after a /profile read; the
        /// serial_config branches read the RS485 entry straight from this list.
        /// </summary>
        private static System.Collections.ArrayList m_IoConfigList = null; // Device basic info
        /// <summary>
        /// Created once and never replaced. GetAllIoConfig appends to it, and a Count of zero is
        /// the signal used throughout this class to reload config from the module.
        /// </summary>
        private static System.Collections.ArrayList m_lightConfigList =  new System.Collections.ArrayList(); // SLsensor config profile
        /// <summary>
        /// Filled by GetAllIoConfig from the config list. A null here makes every non-profile GET
        /// reload config, and /gen_config reads and writes the mode through it.
        /// </summary>
        private static SerialProtocolIoGeneralConfig m_generalConfig = null; //General config
   
        /// <summary>
        /// Compares only the reply's command byte at index 2 with the expected code. Any exception
        /// counts as invalid, so a null reply or one shorter than three bytes gives false instead
        /// of throwing.
        /// </summary>
        private static bool IsValidWiseSerialProtoclResponse(byte[] byReceive, byte ExpectResponseCmd)
        {
            try
            {
                if(byReceive != null && byReceive[2] == ExpectResponseCmd)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one get-config request and replaces m_IoConfigList with the parsed reply. It then
        /// sorts the entries by class-name string: light-sensor configs are appended to the light
        /// list, and a general config becomes m_generalConfig, with the last one winning if there
        /// are several. Returns false if the transfer fails or the parser returns null; unlike the
        /// other exchanges, the reply's command byte is not checked here.
        /// </summary>
        private static bool GetAllIoConfig(WISEWebServer httpServer)
        {
            byte[] sendPacket, receiveData;

            sendPacket = WiseSerialBusProtocol.GenerateGetIoConfigCmdPacket();
            if (httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {                
                m_IoConfigList = WiseSerialBusProtocol.ParseIoConfigurationResponse(receiveData);
                if(m_IoConfigList == null)
                {
                    return false;
                }

                // Update left light profile and other config
                BaseConfiguation baseConfig;
                for (int ii = 0; ii < m_IoConfigList.Count; ii++)
                {
                    baseConfig = (BaseConfiguation)m_IoConfigList[ii];
                
                    // Matching uses the exact class-name string, so entries of other types, such
                    // as the RS485 config, stay only in m_IoConfigList.
                    if(baseConfig.getClassName() == "SerialProtocolLightSensorConfig")
                    {
                        SerialProtocolLightSensorConfig lightConfig = (SerialProtocolLightSensorConfig)m_IoConfigList[ii];
                        m_lightConfigList.Add(lightConfig);
                    } else if(baseConfig.getClassName() == "SerialProtocolIoGeneralConfig")
                    {
                        m_generalConfig = (SerialProtocolIoGeneralConfig)m_IoConfigList[ii];
                    }
                }
                return true;
            }
            else
            {
        
                return false;
            }
        }

        /// <summary>
        /// Runs two exchanges in order. The first requests updated values; its reply is only
        /// checked for the command byte and is then overwritten. The second requests previous
        /// values, and its reply is parsed and returned. Returns null if either transfer fails or
        /// either reply has the wrong command. Callers expect exactly one value per cached light
        /// config and pair them by index.
        /// </summary>
        private static System.Collections.ArrayList GetAllLightSensorValue(WISEWebServer httpServer)
        {
            byte[] sendPacket, receiveData = null;

            sendPacket = WiseSerialBusProtocol.GenerateGetUpdatedLightSensorValuePacket();
            if(httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {
                if(!IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_READ_UPDATED_IO_VALUE))
                {
                    return null;
                }

            }
            else
            {
                return null;
            }

            sendPacket = WiseSerialBusProtocol.GenerateGetPreviousLightSensorValuePacket();
            if(httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {
                if(!IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_READ_PREVIOUS_IO_VALUE))
                {
                    return null;
                }
                return WiseSerialBusProtocol.ParseIoValueResponse(receiveData);
            }
            // Reached only when the second transfer itself fails.
            return null;
        }



        #endregion


        #region Public Method

        /// <summary>
        /// Start-up sequence: disable the handshake pin, read module info, then, if the firmware
        /// version is not empty, send a data-on command keyed with the module's random code and
        /// pause 500 ms. Any failed transfer or wrong reply command returns false and leaves the
        /// flag clear, so the whole sequence runs again on the next request.
        /// </summary>
        public static bool InitialFirmwareCommands(WISEWebServer httpServer)
        {
            byte[] sendPacket, receiveData;
            
            sendPacket = WiseSerialBusProtocol.GenerateDisableHandShakePinCmdPacket();
            if(httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {
                if(!IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_ACK_DISABLE_HAND_SHAKE_PIN))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            sendPacket = WiseSerialBusProtocol.GenerateModuleInfoCmdPacket();
            if(httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {
                if(!IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_MODULE_INFO))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
    
            // Parsed only after the reply's command byte matched. An empty firmware version skips
            // the data-on step but still counts as success.
            SerialProtocolModuleInform moduleInfo = WiseSerialBusProtocol.ParseModuleInfoCommandResponse(receiveData);            
            if (moduleInfo.FwVer != string.Empty)
            {
                sendPacket = WiseSerialBusProtocol.GenerateDataOnCmdPacket(moduleInfo.IoRandomCode);
                if (!httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData) ||
                    !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_FW_DATA_ON))
                {
                    return false;
                }
                Thread.Sleep(500);
            }
            
            m_bIsFwinInitialed = true;

            return true;
        }

        /// <summary>
        /// Clears only the flag and keeps the cached configs; the next GET or PATCH runs
        /// InitialFirmwareCommands again.
        /// </summary>
        public static void ResetFirmwareToInitState()
        {
            m_bIsFwinInitialed = false;
        }

        /// <summary>
        /// Repeats the module-info and data-on exchanges of InitialFirmwareCommands, but without
        /// the handshake step and without checking the command byte of the info reply. moduleInfo
        /// is null only when the first transfer fails; if the data-on exchange fails, moduleInfo
        /// stays filled but false is returned. The initialised flag is not touched.
        /// </summary>
        public static bool GetModuleInform(WISEWebServer httpServer, out SerialProtocolModuleInform moduleInfo)
        {           
            byte[] sendPacket, receiveData;
            bool bRes = false;
    
            moduleInfo = null;
            sendPacket = WiseSerialBusProtocol.GenerateModuleInfoCmdPacket();
            if (httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData))
            {
                moduleInfo = WiseSerialBusProtocol.ParseModuleInfoCommandResponse(receiveData);
                if (moduleInfo.FwVer == string.Empty)
                {
                    bRes = true;
                }
                else
                {
                    sendPacket = WiseSerialBusProtocol.GenerateDataOnCmdPacket(moduleInfo.IoRandomCode);
                    if (!httpServer.SerialBusTrans(false, sendPacket.Length, sendPacket, out receiveData) ||
                        !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_FW_DATA_ON))
                    {
                        bRes = false;
                    }
                    else
                    {
                        Thread.Sleep(500);
                        bRes = true;            
                    }
                }                
            }
            else
            {
                bRes = false;
            }
            return bRes;           
        }

        /// <summary>
        /// Dispatches a GET on the first matching URL prefix and returns a status, with the JSON
        /// body as ASCII bytes in byData. NotFound with null data is the default for an unknown
        /// prefix, and also for a channel or RS485 entry that is not found. A failed start-up or
        /// config load returns InternalServerError before any dispatch.
        /// </summary>
        public static HttpStatusCode ProcessGetRestfulRequest(WISEWebServer httpServer, string url, out byte[] byData)
        {
            HttpStatusCode eRes = HttpStatusCode.NotFound;
            byData = null;

            // The start-up sequence runs lazily on the first request after start or reset. Because
            // a failure leaves the flag false, the next request tries the sequence again.
            if(m_bIsFwinInitialed == false && InitialFirmwareCommands(httpServer) == false)
            {
                return HttpStatusCode.InternalServerError;
            }

            // Update config from device
            if(!url.StartsWith("/profile"))
            {
                // Reloads only when a cache is missing. /profile skips this step because it talks
                // to the module directly and then empties the caches.
                if(m_generalConfig == null || m_lightConfigList.Count == 0)
                {
                    if(GetAllIoConfig(httpServer) == false)
                    {                        
                        return HttpStatusCode.InternalServerError; 
                    }
                }
            }

            
            if(url.StartsWith("/profile"))
            {
                SerialProtocolModuleInform moduleInfo;
                if(GetModuleInform(httpServer, out moduleInfo))
                {
                    eRes = HttpStatusCode.OK;
                    // The parsed module-info object is serialised as is and ASCII-encoded, so any
                    // non-ASCII characters in its strings become '?'.
                    byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(moduleInfo));
                }
                else
                {
                    eRes = HttpStatusCode.InternalServerError;
                }
                
                // Emptied whether or not the read succeeded. The resulting empty light list forces
                // the next request of any other kind to reload config from the module.
                if(m_IoConfigList != null)
                {
                   m_IoConfigList.Clear();
                    m_IoConfigList = null; 
                }

                if(m_lightConfigList != null)
                {
                    m_lightConfigList.Clear();
                }
            }
            else if(url.StartsWith("/gen_config"))
            {
                // Only S235Mode is exposed, renamed to SLMd, and it is read from the cache loaded
                // above without contacting the module.
                RestfulApiGeneralConfig restfulGenConfig = new RestfulApiGeneralConfig();
                restfulGenConfig.SLMd = m_generalConfig.S235Mode;
                byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulGenConfig));
                eRes = HttpStatusCode.OK;
            } 
            else if(url.StartsWith("/slsensor_config/slot_0")) 
            {
                if(m_lightConfigList.Count == 0)            
                {
                    if(GetAllIoConfig(httpServer) == false )
                    {
                        return HttpStatusCode.InternalServerError;
                    }
                }
                // Fresh values are read on every request. The reply must hold exactly one entry
                // per cached config, because the two lists are paired by position; for example,
                // four configs with three values gives InternalServerError.
                System.Collections.ArrayList lightValueList = GetAllLightSensorValue(httpServer);
                if(lightValueList == null || lightValueList.Count != m_lightConfigList.Count)
                {
                    Console.WriteLine("SLsensor_config error...");
                    return HttpStatusCode.InternalServerError; 
                }

                // -1 selects the whole-slot reply. For example, /slsensor_config/slot_0 splits
                // into three parts and gives -1, while /slsensor_config/slot_0/ch_2 gives channel
                // 2.
                int chIdx = GetChannelNumberFromUrl(url);
                if(chIdx == -1)
                {
                    SerialProtocolLightSensorValue lightValue;
                    RestfulApiLightSensorConfig restfulLightConfig;
                    RestfulApiLightSensorSlotConfig restfulLightSlotConfig = new RestfulApiLightSensorSlotConfig();        
                    // One element per cached config, in list order, each built from the config and
                    // the value at the same index.
                    restfulLightSlotConfig.SLCfg = new RestfulApiLightSensorConfig[m_lightConfigList.Count];

                    for(int jj = 0; jj < m_lightConfigList.Count; jj++ )
                    {
                        lightValue = (SerialProtocolLightSensorValue)lightValueList[jj];
                        restfulLightConfig = FillRestfulObjLightConfig((SerialProtocolLightSensorConfig)m_lightConfigList[jj], lightValue);
                        restfulLightSlotConfig.SLCfg[jj] = restfulLightConfig;
                    }
                    
                    byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulLightSlotConfig));
                    eRes = HttpStatusCode.OK;
                }
                else
                {
                    SerialProtocolLightSensorConfig lightConfig;
                    SerialProtocolLightSensorValue lightValue;
                    RestfulApiLightSensorConfig restfulLightConfig;
                    for(int jj = 0; jj < m_lightConfigList.Count; jj++ )
                    {
                        lightConfig = (SerialProtocolLightSensorConfig)m_lightConfigList[jj];
                        lightValue = (SerialProtocolLightSensorValue)lightValueList[jj];
                        // Matched by the config's own Ch, not by list position. With no match,
                        // byData stays null and NotFound is returned.
                        if(chIdx == lightConfig.Ch)
                        {
                            restfulLightConfig = FillRestfulObjLightConfig(lightConfig, lightValue);
                            byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulLightConfig));
                            eRes = HttpStatusCode.OK;
                            break;
                        }
                    }
                }
            }
            else if(url.StartsWith("/slsensor_value/slot_0"))
            {
                if(m_lightConfigList.Count == 0 )            
                {
                    if(GetAllIoConfig(httpServer) == false)
                    {                        
                        return HttpStatusCode.InternalServerError;
                    }
                }
                System.Collections.ArrayList lightValueList = GetAllLightSensorValue(httpServer);
                if(lightValueList == null || lightValueList.Count != m_lightConfigList.Count)
                {
                    Console.WriteLine("SLsensor_value error...");
                    return HttpStatusCode.InternalServerError; 
                }

                int chIdx = GetChannelNumberFromUrl(url);
                if(chIdx == -1)
                {
                    SerialProtocolLightSensorValue lightValue;
                    RestfulApiLightSensorValue restfulLightValue;

                    RestfulApiLightSensorSlotValue restfulLightSlotValue = new RestfulApiLightSensorSlotValue();        
                    restfulLightSlotValue.SLVal = new RestfulApiLightSensorValue[m_lightConfigList.Count];

                    for(int jj = 0; jj < m_lightConfigList.Count; jj++ )
                    {
                        lightValue = (SerialProtocolLightSensorValue)lightValueList[jj];
                        // Each value object takes Ch and En from the config and every other field
                        // from the live reading.
                        restfulLightValue = FillRestfulObjLightSensorValue((SerialProtocolLightSensorConfig)m_lightConfigList[jj], lightValue);
                        restfulLightSlotValue.SLVal[jj] = restfulLightValue;
                    }

                    byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulLightSlotValue));
                    eRes = HttpStatusCode.OK;
                }
                else
                {
                    SerialProtocolLightSensorConfig lightConfig;
                    SerialProtocolLightSensorValue lightValue;
                    RestfulApiLightSensorValue restfulLightValue;
                    for(int jj = 0; jj < m_lightConfigList.Count; jj++ )
                    {
                        lightConfig = (SerialProtocolLightSensorConfig)m_lightConfigList[jj];
                        lightValue = (SerialProtocolLightSensorValue)lightValueList[jj];
                        // As in the config branch, a channel that matches no config leaves
                        // NotFound with no body.
                        if(chIdx == lightConfig.Ch)
                        {
                            restfulLightValue = FillRestfulObjLightSensorValue(lightConfig, lightValue);
                            byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulLightValue));
                            eRes = HttpStatusCode.OK;
                            break;
                        }
                    }
                }
            }
            else if(url.StartsWith("/serial_config/slot_0"))
            {
                // Answers from the cached list without contacting the module. Only the first RS485
                // entry is returned, and NotFound remains if the list has none.
                for (int ii = 0; ii < m_IoConfigList.Count; ii++)
                {
                    var baseConfig = (BaseConfiguation)m_IoConfigList[ii];
                    Console.WriteLine("baseConfig name {0}", baseConfig.getClassName());
                    if(baseConfig.getClassName() == "SerialProtocolRS485Config")
                    {
                        
                        SerialProtocolRS485Config rs485Config = (SerialProtocolRS485Config)m_IoConfigList[ii];
                        RestfulApiSerialConfig restfulSerialCfg = new RestfulApiSerialConfig();
                        restfulSerialCfg.BR = rs485Config.BaudRate;
                        restfulSerialCfg.DB = rs485Config.DataBit;
                        restfulSerialCfg.P = rs485Config.Parity;
                        restfulSerialCfg.SB = rs485Config.StopBit;
                        restfulSerialCfg.Id = rs485Config.ModbusSlaveId;
                        byData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(restfulSerialCfg));
                        eRes = HttpStatusCode.OK;
                        break;
                    }
                }
            }
            else 
            {
                byData = null;
            }
    
            return eRes;
        }

        /// <summary>
        /// Routes a PATCH by URL prefix. Parse errors and invalid channels raised inside the try
        /// become BadRequest; a device that rejects a write also gives BadRequest. Both, for a
        /// config write, clear the light list, so the next request reloads the config from the
        /// module.
        /// </summary>
        public static HttpStatusCode ProcessPatchRestfulRequest(WISEWebServer httpServer, string url, string szInput)
        {
            byte[] sendPacket, receiveData;
            HttpStatusCode httpRes = HttpStatusCode.NotFound;

            // Same lazy start-up as for GET; a failure is InternalServerError and leaves the flag
            // clear.
            if(m_bIsFwinInitialed == false && InitialFirmwareCommands(httpServer) == false)
            {
                return HttpStatusCode.InternalServerError;
            }

            // Unlike GET, only an empty light list triggers a reload; a missing general config on
            // its own does not.
            if(m_lightConfigList.Count == 0 )            
            {
                if(GetAllIoConfig(httpServer) == false)
                {
                    return HttpStatusCode.InternalServerError;
                }
            }

            try
            {
                if (url.StartsWith("/slsensor_config/slot_0"))
                {
                    int chIdx = GetChannelNumberFromUrl(url);
                    bool bGetArray = false;
                    System.Collections.ArrayList lightConfigList = new System.Collections.ArrayList();
                    
                    // Whole-slot write: the body must contain an SCfg array. Each element names
                    // its channel in Ch, and its fields are applied to the cached config for that
                    // channel.
                    if (chIdx == -1)
                    {
                        var jsonObj = (JObject)JsonConvert.DeserializeObject(szInput);
                        JArray jArray = new JArray();
                        foreach (var property in jsonObj.Properties())
                        {                            
                            if(property.Name == "SCfg")
                            {
                                jArray = (JArray)property.Value;
                                bGetArray = true;
                                break;
                            }
                        }

                        if (bGetArray == false)
                        {
                            throw new ArgumentException("SCfg not found in JSON");
                        }

                        for(int ii =0; ii < jArray.Count; ii++)
                        {
                            JObject jObj = (JObject)jArray[ii];
                            chIdx = GetChannelNumberFromJObject(jObj);
                            // The bound compares the channel with the list size, not with the
                            // channels present. A channel that no cached config has makes the
                            // lookup return null, the fill step then throws, and the catch turns
                            // that into BadRequest.
                            if(chIdx == -1 || chIdx > m_lightConfigList.Count) 
                            {
                                throw new ArgumentException("Ch number invalid in JSON");
                            }
                            
                            SerialProtocolLightSensorConfig lightConfig = GetLightSensorConfigByChannel(chIdx);                            
                            // Edits the cached config object in place; a failure below clears
                            // the cache.
                            lightConfig = FillLightSensorConfigObjByRestful(lightConfig, jObj);
                            // All edited configs go out in one packet after the loop. An invalid
                            // element anywhere therefore ends the request before anything is
                            // written to the module.
                            lightConfigList.Add(lightConfig);
                        }
                        
                    }
                    else
                    {
                        var jsonObj = (JObject)JsonConvert.DeserializeObject(szInput);
                        // The body's Ch must name the channel of the URL.
                        chIdx = GetChannelNumberFromJObject(jsonObj) == chIdx ? chIdx : -1;
                        // The same size bound as the array path; a mismatch between body and URL
                        // has already turned chIdx into -1.
                        if(chIdx == -1 || chIdx > m_lightConfigList.Count) 
                        {
                            throw new ArgumentException("Ch number invalid in JSON");
                        }
                        
                        SerialProtocolLightSensorConfig lightConfig = GetLightSensorConfigByChannel(chIdx);
                        lightConfig = FillLightSensorConfigObjByRestful(lightConfig, jsonObj);

                        lightConfigList.Add(lightConfig);
                    }

                    int totalLength;
                    // The builder reports the packet length separately, and the transfer uses that
                    // length rather than the array's.
                    sendPacket = WiseSerialBusProtocol.GenerateLightConfigPacket(lightConfigList, out totalLength);
                    if(!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData) ||
                        !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_CONFIG))
                    {
                        m_lightConfigList.Clear();
                        return HttpStatusCode.BadRequest;
                    }
                    httpRes = HttpStatusCode.OK;
                }
                else if (url.StartsWith("/slsensor_value/slot_0"))
                {
    
                    // Reset request for one channel. The URL must name the channel, and a
                    // recognised property sets its flag just by being present, whatever its value;
                    // for example, {"ClrH": false} still sets ClrH.
                    var jsonObj = (JObject)JsonConvert.DeserializeObject(szInput);
                    RestfulApiLightSensorValue lightValue = new RestfulApiLightSensorValue();
                    int chIdx = GetChannelNumberFromUrl(url);
                    int totalLength;

                    if(chIdx == -1)
                    {
                        return HttpStatusCode.BadRequest;
                    }
                    lightValue.Ch = chIdx;

                    foreach (var property in jsonObj.Properties())
                    {                            
                        if(property.Name == "ClrH")
                        {
                            lightValue.ClrH = true;
                        }
                        if(property.Name == "ClrL")
                        {
                            lightValue.ClrL = true;
                        }
                        if(property.Name == "ClrFB")
                        {
                            lightValue.ClrFB = true;
                        }
                        if(property.Name == "ClrSB")
                        {
                            lightValue.ClrSB = true;
                        }
                        
                        if(property.Name == "HisH")
                        {
                            lightValue.HisH = true;
                        }
                        if(property.Name == "HisL")
                        {
                            lightValue.HisL = true;
                        }
                        // The body keys HisFB and HisSB map to HisHF and HisLF on the outgoing
                        // object.
                        if(property.Name == "HisFB")
                        {
                            lightValue.HisHF = true;
                        }
                        if(property.Name == "HisSB")
                        {
                            lightValue.HisLF = true;
                        }

                    }

                    // A rejected reset leaves the caches alone, unlike a rejected config write.
                    sendPacket = WiseSerialBusProtocol.GenerateLightValueResetPacket(lightValue, out totalLength);
                    if (!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData) ||
                        !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_VALUE))
                    {
                        return HttpStatusCode.BadRequest;
                    }
                    httpRes = HttpStatusCode.OK;
                }
                else if(url.StartsWith("/gen_config"))
                {
                    // JObject.Parse throws if the body is not a JSON object, and the catch turns
                    // that into BadRequest before anything changes.
                    JObject jsonObj = JObject.Parse(szInput);
                    SerialProtocolIoGeneralConfig toUpdatedConf;
                                        
                    // A body without SLMd still writes a mode: whatever value a new
                    // RestfulApiGeneralConfig holds.
                    RestfulApiGeneralConfig restfulGenConfig = JsonConvert.DeserializeObject<RestfulApiGeneralConfig>(szInput);
                    // Same object as the cache, so the mode is already changed locally before the
                    // write is acknowledged; a failed write clears the light list, so the next
                    // request reloads both.
                    toUpdatedConf = m_generalConfig;
                    toUpdatedConf.S235Mode = restfulGenConfig.SLMd;

                    int totalLength;
                    sendPacket = WiseSerialBusProtocol.GenerateIoGeneralConfigPacket(toUpdatedConf, out totalLength);
                    if(!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData) ||
                        !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_CONFIG))
                    {
                        m_lightConfigList.Clear();
                        return HttpStatusCode.BadRequest;
                    }
                    // Update local buffer
                    m_generalConfig = toUpdatedConf;
                    httpRes = HttpStatusCode.OK;
                }
                else if(url.StartsWith("/serial_config/slot_0"))
                {
                    var jsonObj = (JObject)JsonConvert.DeserializeObject(szInput);

                    // Only the first RS485 entry is updated, and the cached object is changed
                    // before the write result is known; a failure clears the light list, so the
                    // next request reloads it.
                    for (int ii = 0; ii < m_IoConfigList.Count; ii++)
                    {
                        var baseConfig = (BaseConfiguation)m_IoConfigList[ii];
                        Console.WriteLine("baseConfig name {0}", baseConfig.getClassName());
                        if(baseConfig.getClassName() == "SerialProtocolRS485Config")
                        {
                            
                            SerialProtocolRS485Config rs485Config = (SerialProtocolRS485Config)m_IoConfigList[ii];
                            // Each listed key is converted with an (int) cast on its JSON token,
                            // so a non-numeric value throws to the catch. Other keys are ignored,
                            // and key names are matched case-sensitively.
                            foreach (var property in jsonObj.Properties())
                            {                                
                                if(property.Name == "BR")
                                {
                                    rs485Config.BaudRate = (int)property.Value;
                                }
                                else if(property.Name == "DB")
                                {
                                    rs485Config.DataBit = (int)property.Value;
                                }
                                else if(property.Name == "P")
                                {
                                    rs485Config.Parity = (int)property.Value;
                                }
                                else if(property.Name == "SB")
                                {
                                    rs485Config.StopBit = (int)property.Value;
                                }
                                else if(property.Name == "Id")
                                {
                                    rs485Config.ModbusSlaveId = (int)property.Value;
                                }
                            }

                            if(WriteRS485Config(httpServer, rs485Config) == true)
                            {
                                Console.WriteLine("Write rs485Config OK. COM: {0}", rs485Config.ComIndex);
                                httpRes = HttpStatusCode.OK;
                                // Stores back the same reference that was read. If the list has no
                                // RS485 entry at all, the loop ends without a write and NotFound
                                // is returned.
                                m_IoConfigList[ii] = rs485Config;
                                break;
                            }
                            else
                            {
                                m_lightConfigList.Clear();
                                httpRes = HttpStatusCode.BadRequest;
                                break;
                            }
                        }
                    }
                }
                else if (url.StartsWith("/control"))
                {
                    // Acts on whichever of RFD or Rst comes first in property order and returns at
                    // once, so a body with both runs only the earlier one. A body with neither
                    // returns NotFound; property values are ignored.
                    var jsonObj = (JObject)JsonConvert.DeserializeObject(szInput);
                    foreach (var property in jsonObj.Properties())
                    {                            
                        
                        Console.WriteLine(property.Name + " - " + property.Value);
                        if(property.Name == "RFD")
                        {
                            
                            int totalLength;
                            sendPacket = WiseSerialBusProtocol.GenerateResetToDefaultPacket(out totalLength);
                            // Both control commands are checked against the write-value reply
                            // code, and a failure leaves the caches untouched.
                            if (!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData) ||
                                !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_VALUE))
                            {
                                return HttpStatusCode.BadRequest;
                            }
                            
                            return HttpStatusCode.OK;
                        }
                        else if(property.Name == "Rst")
                        {
                            
                            int totalLength;
                            sendPacket = WiseSerialBusProtocol.GenerateModuleRestartPacket(out totalLength);
                            if(!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData) ||
                                !IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_VALUE))
                            {
                                return HttpStatusCode.BadRequest;
                            }
                            
                            return HttpStatusCode.OK;
                        }
                    }
                }
            }
            catch(Exception)
            {
                    // Any exception type ends up here, including a failed cast when the body's
                    // root is an array instead of an object.
                    m_lightConfigList.Clear();
                    httpRes = HttpStatusCode.BadRequest;
            }
            
            return httpRes;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Returns the first Ch property, parsed from its text form, or -1 if it is absent or
        /// unparsable. For example, Ch 2 and Ch "2" both give 2, and Ch 2.5 gives -1. A literal -1
        /// is indistinguishable from a missing Ch.
        /// </summary>
        private static int GetChannelNumberFromJObject(JObject jObj)
        {
            try
            {
                foreach (var property in jObj.Properties())
                {                            
                    if(property.Name == "Ch")
                    {
                        return int.Parse(property.Value.ToString());
                    }
                }
            }
            catch(Exception)
            {
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Expects exactly four '/'-separated parts, the last being ch_ followed by an integer; any
        /// other shape gives -1. For example, /slsensor_value/slot_0/ch_3 gives 3,
        /// /slsensor_value/slot_0/ch_3/x gives -1, and a query string after the number makes the
        /// parse fail, which also gives -1.
        /// </summary>
        static int GetChannelNumberFromUrl(string url)
        {
            char[] charSeparators = new char[] { '/' };
            string[] result;

            result = url.Split(charSeparators);
            if(result.Length != 4)
            {
                return -1;
            }

            try
            {
                return int.Parse(result[3].Replace("ch_", ""));
            }
            catch(Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Linear search on each config's Ch. Returns null if no cached config has that channel,
        /// and the first match wins if channels repeat.
        /// </summary>
        static SerialProtocolLightSensorConfig GetLightSensorConfigByChannel(int channelIdx)
        {
            SerialProtocolLightSensorConfig lightConfig;

            for(int ii =0; ii < m_lightConfigList.Count; ii++)
            {
                lightConfig = (SerialProtocolLightSensorConfig)m_lightConfigList[ii];
                if(lightConfig.Ch == channelIdx)
                {
                    return lightConfig;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false on a failed transfer or when the reply's command byte is not the
        /// write-config acknowledgement. The passed config object is left as edited either way.
        /// </summary>
        static bool WriteRS485Config(WISEWebServer httpServer, SerialProtocolRS485Config rs485Config)
        {
            bool bRes = false;
            byte[] sendPacket, receiveData;

            int totalLength;
            sendPacket = WiseSerialBusProtocol.GenerateRS485ConfigPacket(rs485Config, out totalLength);
            if(!httpServer.SerialBusTrans(false, totalLength, sendPacket, out receiveData))
            {
                return bRes;
            }
            
            Console.WriteLine("RS485 config: Finish {0}", 12);
            if(IsValidWiseSerialProtoclResponse(receiveData, WiseSerialBusProtocol.RSP_CMD_WRITE_IO_CONFIG))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Stat comes from the live value: a status of 254 gives 0 and any other status gives 1.
        /// Every other field is copied from the stored config, with renames such as LoTh to LoA and
        /// FTh to LEgF.
        /// </summary>
        private static RestfulApiLightSensorConfig FillRestfulObjLightConfig(SerialProtocolLightSensorConfig config, SerialProtocolLightSensorValue value)
        {
            RestfulApiLightSensorConfig restfulLightConfig = new RestfulApiLightSensorConfig();
            restfulLightConfig.Ch = config.Ch;
            if(value.Status ==  254)
            {
                restfulLightConfig.Stat = 0x0;  // Dis
            } else
            {
                restfulLightConfig.Stat = 0x1;  // En
            }
            restfulLightConfig.En = config.En;
            restfulLightConfig.Md = config.Md;
            restfulLightConfig.LoA = config.LoTh;
            restfulLightConfig.HiA = config.HiTh;
            restfulLightConfig.LEgF = config.FTh;
            restfulLightConfig.CntKp = config.CntKp;
            restfulLightConfig.Durl = config.DurKp;
            restfulLightConfig.Tm = config.Tm;
            restfulLightConfig.Fltr = config.Fltr;
            restfulLightConfig.Nm = config.NormalOnOff;
            restfulLightConfig.SEn = config.IllumOption;
            restfulLightConfig.Tag = config.Tag;

            return restfulLightConfig;
        }

        /// <summary>
        /// LatchStatus bits are masked but not shifted, so each flag reads as its bit value; for
        /// example, LatchStatus 6 gives LoA 0, HiA 2, SB 4 and FB 0.
        /// </summary>
        private static RestfulApiLightSensorValue FillRestfulObjLightSensorValue(SerialProtocolLightSensorConfig lightConfig, 
             SerialProtocolLightSensorValue lightValue)
        {
            RestfulApiLightSensorValue restfulLightValue = new RestfulApiLightSensorValue();
            restfulLightValue.Ch = lightConfig.Ch;
            restfulLightValue.En = lightConfig.En;
            restfulLightValue.Stat = lightValue.Status;
            restfulLightValue.Val = lightValue.Illum;
            restfulLightValue.Fq = lightValue.BlinkFreq;
            restfulLightValue.HVal = lightValue.HighCounter;
            restfulLightValue.LVal = lightValue.LowCounter;
            restfulLightValue.FBVal = lightValue.FastCounter;
            restfulLightValue.SBVal = lightValue.SLowCounter;
            restfulLightValue.HEgF = lightValue.HightDuration;
            restfulLightValue.LEgF = lightValue.LowDuration;
            restfulLightValue.FBEgF = lightValue.FastDuration;
            restfulLightValue.SBEgF = lightValue.SLowDuration;
            restfulLightValue.LoA = lightValue.LatchStatus & 0x1;
            restfulLightValue.HiA = lightValue.LatchStatus & 0x2;
            restfulLightValue.SB = lightValue.LatchStatus & 0x4;
            restfulLightValue.FB = lightValue.LatchStatus & 0x8;

            return restfulLightValue;
        }

        /// <summary>
        /// Fields are applied in property order. A parse error is logged and thrown on, so the
        /// request is refused; fields before the bad one keep their new values in the given config.
        /// A null config throws here too.
        /// </summary>
        private static SerialProtocolLightSensorConfig FillLightSensorConfigObjByRestful(SerialProtocolLightSensorConfig config, JObject jObj)
        {
            try
            {
                // Keys not listed here, including Ch, are ignored. Values go through ToString and
                // then int.Parse, so quoted integers are accepted and decimals throw.
                foreach (var property in jObj.Properties())
                {                            
                    if(property.Name == "En")
                    {
                        config.En = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "Md")
                    {
                        config.Md = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "LoA")
                    {
                        config.LoTh = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "HiA")
                    {
                        config.HiTh = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "CntKp")
                    {
                        config.CntKp = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "Durl")
                    {
                        config.DurKp = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "Tm")
                    {
                        config.Tm = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "Fltr")
                    {
                        config.Fltr = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "Nm")
                    {
                        config.NormalOnOff = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "SEn")
                    {
                        config.IllumOption = int.Parse(property.Value.ToString());
                    }
                    else if(property.Name == "LEgF")
                    {
                        config.FTh = int.Parse(property.Value.ToString());
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
            return config;
        }
        #endregion
    }
}
