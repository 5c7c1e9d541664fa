/*
 * Collects static helpers for a Windows Forms utility that works with devices reached through
 * AdamSocket and AdamCom. It builds the window and help titles from the executable's assembly
 * version, compares a device firmware version against a required one, decodes AI status bits and
 * flexible Modbus XML entries, and validates IPv4 text. It also sends a raw UDP control packet and
 * moves files to and from a device over HTTP or HTTPS. The upload methods build their multipart
 * body through the nested HttpMultipartStreamContent and report results through ShowMessage, which
 * opens a modal MsgBox. VerifyFirmwareSignature parses a firmware container and checks its ECDSA
 * signature against a certificate file beside the executable.
 */
using System;
using System.Net;
using System.Net.Http;
using Advantech.Adam;
using System.IO;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Security;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace WISEStudio
{
    public class UtClass
    {
        #region Attribute
        public static string EngineeringModeKey = "<ENGINEERING_MODE_KEY>";
        public string Company;
        public string UtName;
        public string Product;
        /// <summary>
        /// Template whose %Major%, %Minor% and %Patch% placeholders the constructor replaces from
        /// the executable's assembly version; the resolved text is what GetUtilityTitle and
        /// GetHelpTitle print.
        /// </summary>
        public string Version = "Version %Major%.%Minor%.%Patch%";
        /// <summary>
        /// Template whose %Build% placeholder the constructor replaces with the last two digits of
        /// the assembly Build number, so the finished value always starts with "B".
        /// </summary>
        public string Build = "B%Build%";
        public string UpdateTime;
        public string Hyperlink;
        public string Plantform;
        public double dVer_P2P = 3.01;
        public double dVer_GCL = 4.01;
        #endregion

        #region Function
        ///----------------------------------------------------------------------------

        ///	<summary>	Constructor. </summary>
        ///----------------------------------------------------------------------------

        public UtClass()
        {
            //get assembly version
            System.Version sysVer = System.Reflection.AssemblyName.GetAssemblyName(Application.ExecutablePath).Version;

            //get build and update time
            UpdateTime = System.DateTime.Now.ToString("yyyy/MM/dd");
            // The Major number is inserted as is, and the Minor number is zero-padded to two
            // digits. For example, assembly version 1.2.305 turns the template into "Version
            // 1.02.%Patch%".
            Version = Version.Replace("%Major%", sysVer.Major.ToString());
            Version = Version.Replace("%Minor%", sysVer.Minor.ToString("D2"));
            // The assembly Build number carries two values: it is padded to four digits, and the
            // first two become the patch. Build 305 gives "0305", so the patch is "03" and the
            // version reads "Version 1.02.03". A Build above 9999 pads to more digits, and only
            // the first two are taken.
            Version = Version.Replace("%Patch%", sysVer.Build.ToString("D4").Substring(0, 2));
            // The last two of the four padded digits become the build tag, so Build 305 gives
            // "B05" and Build 1200 gives "B00". Digits beyond the fourth are ignored.
            Build = Build.Replace("%Build%", sysVer.Build.ToString("D4").Substring(2, 2));

            // Company, UtName and Plantform are concatenated by the title methods below, in that
            // order and separated by spaces.
            Company = "Contoso";
            Product = "WISE";
            UtName = "WISE Studio";
            Hyperlink = "http://www.contoso.example/";
            Plantform = "(Win32)";
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Get the MainForm's text, like title of frame. </summary>
        ///
        ///	<returns>	. </returns>
        ///----------------------------------------------------------------------------

        public string GetUtilityTitle()
        {
            // Joins the identity fields and the resolved version. With the example above, the
            // result is "<Company> <UtName> (Win32) Version 1.02.03", followed by the build
            // suffix.
            string szTitle = Company + " " + UtName + " " + Plantform + " " + Version;
            // A build tag of "B00" means the last two Build digits were zero, and the suffix is
            // then left off. Otherwise " (B05)" or similar is appended.
            if (Build != "B00") { szTitle += " (" + Build + ")"; }
            return szTitle;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Get the Help's text. </summary>
        ///
        ///	<returns>	. </returns>
        ///----------------------------------------------------------------------------

        public string GetHelpTitle()
        {
            // Same format as the main window title but without the Company prefix, and the same
            // B00 rule decides whether the build suffix appears.
            string szTitle = UtName + " " + Plantform + " " + Version;
            if (Build != "B00") { szTitle += " (" + Build + ")"; }
            return szTitle;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Check firmware. </summary>
        ///
        ///	<param name="adamUDP">	[in,out] If non-null, the adam udp. </param>
        ///	<param name="fVer">   	The versuin. </param>
        ///
        ///	<returns>	1.0 = Support
        ///          	2.0 = Not Support
        ///          	3.0 = Invalid Firmware Version
        ///          	-1 = Get Firmware Version Fail. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(ref AdamSocket adamUDP, double fVer) { return ChkFwSup(ref adamUDP, (float)fVer); }

        ///----------------------------------------------------------------------------

        ///	<summary>	Gets the AI status information string. </summary>
        ///
        ///	<param name="i_iAiStatus">	status. </param>
        ///
        ///	<returns>	The AI status information string. </returns>
        ///----------------------------------------------------------------------------

        public static string GetAiStatusInfoString(int i_iAiStatus)
        {
            // Each of the four low status bits adds one fixed phrase, and the phrases are joined
            // with " , ". Status 0x06 gives "Over Range , Under Range", and 0x0F lists all four
            // phrases. Zero, or a value with only bits above 0x08 set, returns an empty string.
            string sRet = string.Empty;
            string sSplit = " , ";
            if (i_iAiStatus == 0)                   { sRet = string.Empty; }
            if ((i_iAiStatus & 0x01) == 0x01)       { sRet = (sRet == string.Empty) ? "AI Value Fail" : sRet + sSplit + "AI Value Fail"; }
            if ((i_iAiStatus & 0x02) == 0x02)       { sRet = (sRet == string.Empty) ? "Over Range" : sRet + sSplit + "Over Range"; }
            if ((i_iAiStatus & 0x04) == 0x04)       { sRet = (sRet == string.Empty) ? "Under Range" : sRet + sSplit + "Under Range"; }
            if ((i_iAiStatus & 0x08) == 0x08)       { sRet = (sRet == string.Empty) ? "Open Circuit (Burnout)" : sRet + sSplit + "Open Circuit (Burnout)"; }

            return sRet;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Gets a flexible modbus address information. </summary>
        ///
        ///	<param name="i_szXml">		 	The szXml. </param>
        ///	<param name="i_szTableName">	Name of the i sz table. </param>
        ///	<param name="i_szItemName ">	Name of the i sz item. </param>
        ///	<param name="i_emQueryType">	Type of the i em query. </param>
        ///	<param name="o_intReturnInfo">	[out] Information describing the integer return. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool GetFlexibleModbusAddressInfo(string i_szXml, string i_szTableName, string i_szItemName, FlexibleModbusAddr_QueryType i_emQueryType, out int o_intReturnInfo)
        {
            // Looks up one item in a flexible Modbus XML table. Every node at /Modbus/<table> is
            // scanned, and the first node whose first child's text equals i_szItemName supplies
            // the answer. When nothing matches, the method returns false and the out value stays
            // 0.
            bool bRet = false;
            o_intReturnInfo = 0;
            string szXmlTable = "/Modbus/";
            szXmlTable += i_szTableName;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // LoadXml and SelectNodes run outside the try, so malformed XML or a table name that
            // is not valid XPath throws to the caller instead of returning false.
            xmlDoc.LoadXml(i_szXml);
            foreach (System.Xml.XmlNode node in xmlDoc.SelectNodes(szXmlTable))
            {
                try
                {
                    // The item name must be the first child element of the node. A node with no
                    // children throws a null reference here, which the catch turns into a false
                    // result.
                    if (node.FirstChild.InnerText == i_szItemName)
                    {
                        // A Length query reads the integer in the second child (index 1), and any
                        // other query type reads the third child (index 2). Text that is not a
                        // plain integer makes int.Parse throw, which is caught below.
                        if (i_emQueryType == FlexibleModbusAddr_QueryType.Length)
                        { o_intReturnInfo = int.Parse(node.ChildNodes[1].InnerText); }
                        else
                        { o_intReturnInfo = int.Parse(node.ChildNodes[2].InnerText); }
                        bRet = true;
                        break;

                    }
                }
                catch (Exception)
                {
                    // Any failure while examining a node ends the whole search with false and out
                    // value 0. This includes nodes before the match, so a malformed earlier row
                    // hides a valid later one.
                    bRet = false;
                    return bRet;
                }

            }

            return bRet;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	. </summary>
        ///
        ///	<param name="devFVer">	The dev f version. </param>
        ///	<param name="supFVer">	The support version . </param>
        ///
        ///	<returns>	1.0 = Support
        ///          	2.0 = Not Support
        ///          	3 = Invalid Firmware Version. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(string devFVer, string supFVer)
        {
            // Compares two version strings as numbers. Uppercase letters A–Z and spaces are
            // removed, and what remains is parsed with en-US rules so "." is always the decimal
            // separator. For example, "V 1.05" against "1.03" compares 1.05 with 1.03 and returns
            // 1, meaning supported.
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            // Only uppercase ASCII letters are removed, so lowercase letters or a second dot
            // survive and make the parse below fail with result 3. A null argument makes
            // Regex.Replace throw here, outside the try.
            devFVer = System.Text.RegularExpressions.Regex.Replace(devFVer, @"[A-Z]", "").Replace(" ", "");
            supFVer = System.Text.RegularExpressions.Regex.Replace(supFVer, @"[A-Z]", "").Replace(" ", "");

            try
            {
                // A device version equal to the required one counts as supported, so 1.03 against
                // 1.03 returns 1 and 1.02 returns 2. Any parse failure returns 3.
                if (Convert.ToSingle(devFVer, provider) >= Convert.ToSingle(supFVer, provider)) { return 1; }
                else { return 2; }
            } catch { return 3; }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Check supply firmware version. </summary>
        ///
        ///	<param name="adamUDP">	[in,out] If non-null, the adam udp. </param>
        ///	<param name="fVer">   	The version. </param>
        ///
        ///	<returns>	1.0 = Support
        ///           	2.0 = Not Support
        ///           	3.0 = Invalid Firmware Version
        ///           	-1 = Get Firmware Version Fail. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(ref AdamSocket adamUDP, float fVer)
        {
            // Reads the firmware string from a socket-connected device and compares it numerically
            // with fVer. The double overload casts to float before calling here, so 3.01 and a
            // parsed "3.01" become the same float and compare as equal. A failed read returns -1.
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            string str;
            if (adamUDP.Configuration().GetFirmwareVer(out str))
            {
                try
                {
                    // Skips the first character and parses the next four with en-US rules. For
                    // example, "A1.05" yields 1.05. A string shorter than five characters, or four
                    // characters that are not a number, returns 3.
                    if (Convert.ToSingle(str.Substring(1, 4), provider) >= fVer) { return 1; }
                    else { return 2; }
                }
                catch { return 3; }
            }
            else { return -1; }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	The function is user for check the device support what firmware version. </summary>
        ///
        ///	<param name="adamUDP"> 	[in,out] If non-null, the adam udp. </param>
        ///	<param name="i_szVer"> 	The szVer. </param>
        ///
        ///	<returns>	1.0 = Support
        ///          	2.0 = Not Support
        ///          	999 = Invalid Firmware Version
        ///          	-1 = Get Firmware Version Fail. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(ref AdamSocket adamUDP, string i_szVer)
        {
            string str;
            // Matches text instead of numbers: the firmware string minus its first character must
            // start with i_szVer exactly. "A2.10.03" with "2.10" returns 1, and "A2.11.03" returns
            // 2.
            if (adamUDP.Configuration().GetFirmwareVer(out str))
            {
                try
                {
                    // If i_szVer is longer than the firmware text after its first character,
                    // Substring throws and the result is 999, not the 3 used by the numeric
                    // overloads. A failed read still returns -1.
                    if (str.Substring(1, i_szVer.Length) == i_szVer) { return 1; }
                    else { return 2; }
                }
                catch { return 999; }
            }
            return -1;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Chk fw support. </summary>
        ///
        ///	<param name="adamCom"> 	[in,out] If non-null, the adam com. </param>
        ///	<param name="iAddr">   	The address. </param>
        ///	<param name="fVer">   	The version. </param>
        ///
        ///	<returns>	1.0 = Support
        ///           	2.0 = Not Support
        ///           	-1 = GetFirmwareVerF ail.
        ///           	3 = Firmware Format Error. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(ref AdamCom adamCom, int iAddr, float fVer)
        {
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            string str;
            // Same four-character numeric check as the socket overload, but the firmware version
            // is read from the serial module at address iAddr.
            if (adamCom.Configuration(iAddr).GetFirmwareVer(out str))
            {
                try
                {
                    if (Convert.ToSingle(str.Substring(1, 4), provider) >= fVer) { return 1; }
                    else { return 2; }
                }
                catch { return 3; }
            }
            else { return -1; }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Chk fw support. </summary>
        ///
        ///	<param name="adamCom"> 	[in,out] If non-null, the adam com. </param>
        ///	<param name="iAddr">   	The address. </param>
        ///	<param name="i_szVer">  	The szVer. </param>
        ///
        ///	<returns>	1.0 = Support
        ///           	2.0 = Not Support
        ///           	-1 = GetFirmwareVerF ail.
        ///           	999 = Firmware Format Error. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup(ref AdamCom adamCom, int iAddr, string i_szVer)
        {
            string str;
            // Same prefix match as the socket string overload, read from the serial module at
            // iAddr. The codes are 1 for a match, 2 for a mismatch, 999 for a too-short string and
            // -1 for a failed read.
            if (adamCom.Configuration(iAddr).GetFirmwareVer(out str))
            {
                try
                {
                    if (str.Substring(1, i_szVer.Length) == i_szVer) { return 1; }
                    else { return 2; }
                }
                catch { return 999; }
            }
            return -1;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Check supply firmware version. </summary>
        ///
        ///	<param name="adamUDP">	[in,out] If non-null, the adam udp. </param>
        ///	<param name="fVer">   	The version. </param>
        ///
        ///	<returns>	1.0 = Support
        ///           	2.0 = Not Support
        ///           	3.0 = Invalid Firmware Version
        ///           	-1 = Get Firmware Version Fail. </returns>
        ///----------------------------------------------------------------------------

        public static int ChkFwSup_5kTCP(ref AdamSocket adamUDP, float fVer)
        {
            string str;
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            if (adamUDP.Configuration().GetFirmwareVer(out str))
            {
                try
                {
                    // Parses five characters after the first one instead of four, for firmware
                    // strings with a longer number. "A10.05" yields 10.05, while a string of five
                    // or fewer characters returns 3.
                    if (Convert.ToSingle(str.Substring(1, 5), provider) >= fVer) { return 1; }
                    else { return 2; }
                }
                catch { return 3; }
            }
            else { return -1; }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Check IP Format is valid or not. </summary>
        ///
        ///	<param name="i_szIP">	The szIP. </param>
        ///
        ///	<returns>	True = valid, False = invalid. </returns>
        ///----------------------------------------------------------------------------

        public static bool IsValidIP(string i_szIP)
        {
            string[] aryIpValue = i_szIP.Split('.');
            int iVal;
            if (aryIpValue.Length == 4)
            {
                for (int idx = 0; idx < 4; idx++)
                {
                    if (aryIpValue[idx].Length > 0 && aryIpValue[idx].Length <= 3)
                    {
                        if (!int.TryParse(aryIpValue[idx], out iVal))
                        {
                            return false;
                        }
                        if (iVal < 0 || iVal > 255)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Convert US single. </summary>
        ///
        ///	<param name="i_szSingle">	The szSingle. </param>
        ///
        ///	<returns>	. </returns>
        ///----------------------------------------------------------------------------

        public static float ConvertUSSingle(string i_szSingle)
        {
            // Parses with en-US rules, so "1.5" means one and a half whatever the user's regional
            // settings are.
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            float fResult = 0;
            // Null or empty input silently returns 0, and an unparsable value shows a message box
            // and also returns 0. Callers therefore receive 0 for all three cases and cannot tell
            // them apart from a real zero.
            if (i_szSingle != null && i_szSingle.Length > 0)
            {
                try
                {
                    fResult = Convert.ToSingle(i_szSingle, provider);
                }
                catch
                {
                    MessageBox.Show("Invalid value: " + i_szSingle);
                }
            }
            return fResult;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Query all network adapters for Get adam information. </summary>
        ///
        ///	<param name="i_infoType"> 	The information type. </param>
        ///	<param name="timeout">    	The timeout. </param>
        ///	<param name="adamObject"> 	The adam object. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool SetAdamInformationEx(AdamInfoType i_infoType, int i_iTimeout, AdamInformation i_adamObject)
        {
            string[] aryLocalNetwork;
            bool bRet = false;
            // Tries each local adapter address in turn and stops at the first one on which
            // AdamSocket.SetAdamInformation succeeds. The result is false if the adapter list
            // cannot be read or if no adapter succeeds.
            if (AdamSocket.GetLocalNetwork(out aryLocalNetwork))
            {
                foreach (string szLocalIP in aryLocalNetwork)
                {
                    if (AdamSocket.SetAdamInformation(i_infoType, i_iTimeout, i_adamObject, szLocalIP))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Query all network adapters for SEND control comand to adam module. </summary>
        ///
        ///	<param name="i_cmdType">		Type of the cmd. </param>
        ///	<param name="i_iTimeout">   	The timeout. </param>
        ///	<param name="i_adamObject"> 	The adam object. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool SendModuleControlCmdEx(ModuleControlCmdType i_cmdType, int i_iTimeout, AdamInformation i_adamObject)
        {
            string[] aryLocalNetwork;
            bool bRet = false;
            // Same adapter-by-adapter search as SetAdamInformationEx, but sends the control
            // command. Only the first adapter that succeeds is used, and later adapters are not
            // tried.
            if (AdamSocket.GetLocalNetwork(out aryLocalNetwork))
            {
                foreach (string szLocalIP in aryLocalNetwork)
                {
                    if (AdamSocket.SendModuleControlCmd(i_cmdType, i_iTimeout, i_adamObject, szLocalIP))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Send module control command to adam module in unicast mode. </summary>
        ///
        ///	<param name="i_cmdType">   	Type of the cmd. </param>
        ///	<param name="i_iTimeout">  	The timeout. </param>
        ///	<param name="i_adamObject">	The adam object. </param>
        ///	<param name="i_szLocalIP"> 	Local IP to bind the socket to. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static Boolean UnicastSendModuleControlCmd(ModuleControlCmdType i_cmdType, Int32 i_iTimeout, AdamInformation i_adamObject, String i_szLocalIP)
        {
            const Int32 RECV_BUFF_SIZE = 1200;
            Int32 iCnt;
            Byte byTxSeq = 0;
            Socket sk;
            Byte[] byTxBuf;
            Byte[] byRxBuf = new Byte[RECV_BUFF_SIZE];
            IPEndPoint sndEP;
            EndPoint rcvEP;

            // The request is a 58-byte header followed by the command payload, so a 6-byte payload
            // gives a 64-byte datagram. A new byte array is zero-filled, so every header byte not
            // written below, including bytes 20 to 51, is sent as 0.
            Int32 iTxLen = 58 + i_adamObject.ModuleControlCmdLength;
            byTxBuf = new Byte[iTxLen];

            if (byTxSeq == 0xFF)
            {
                byTxSeq = 0x00;
            }
            else
            {
                byTxSeq = (Byte)(byTxSeq + 1);
            }

            // Fixed preamble of the request. The reply check below requires the device to echo
            // bytes 12 to 15 and 17 to 19 of this preamble.
            byTxBuf[0] = (Byte)'M';
            byTxBuf[1] = (Byte)'A';
            byTxBuf[2] = (Byte)'D';
            byTxBuf[3] = (Byte)'A';
            byTxBuf[4] = 0x00;
            byTxBuf[5] = 0x00;
            byTxBuf[6] = 0x00;
            byTxBuf[7] = byTxSeq;
            byTxBuf[8] = 1;
            byTxBuf[9] = 0;
            byTxBuf[10] = 0x50;
            byTxBuf[11] = 0x00;
            byTxBuf[12] = 0;
            byTxBuf[13] = 0;
            byTxBuf[14] = 0;
            byTxBuf[15] = 0;
            byTxBuf[16] = 0;
            byTxBuf[17] = 0;
            byTxBuf[18] = 0;
            byTxBuf[19] = 0;

            // The command section starts at byte 52. The big-endian length counts the payload plus
            // the two command-type bytes, so a 6-byte payload writes 0x00, 0x08 into bytes 54 and
            // 55. Command type 0x0103 then fills bytes 56 and 57 with 0x01 and 0x03.
            byTxBuf[52] = (Byte)'@';
            byTxBuf[53] = 0xF2;
            byTxBuf[54] = (Byte)((((i_adamObject.ModuleControlCmdLength + 2) >> 8) & 0xFF));
            byTxBuf[55] = (Byte)(((i_adamObject.ModuleControlCmdLength + 2) & 0xFF));
            byTxBuf[56] = (Byte)((((int)i_cmdType) >> 8) & 0xFF);
            byTxBuf[57] = (Byte)(((int)i_cmdType) & 0xFF);
            // Runs before the try, so ModuleControlCmdData shorter than ModuleControlCmdLength
            // makes Array.Copy throw to the caller.
            Array.Copy(i_adamObject.ModuleControlCmdData, 0, byTxBuf, 58, i_adamObject.ModuleControlCmdLength);

            bool bRet;
            sk = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Replies are not bound to this endpoint: the receive endpoint below accepts a
            // datagram from any address and port.
            sndEP = new IPEndPoint(new IPAddress(i_adamObject.IP), 5048);
            // Binding to the chosen local address makes the datagram leave through that adapter,
            // and port 0 lets the system pick a free source port. Parse and Bind are outside the
            // try, so a bad address string throws to the caller.
            IPEndPoint endLocal = new IPEndPoint(IPAddress.Parse(i_szLocalIP), 0);
            sk.Bind(endLocal);
            rcvEP = new IPEndPoint(IPAddress.Any, 0);

            bRet = false;
            try
            {
                // Each pass counts as 50 ms of the timeout, so i_iTimeout 500 allows 10 send
                // attempts. Poll waits only 10 microseconds, and a non-writable socket sleeps 10
                // ms before the next pass. The send succeeds only if the whole datagram is
                // accepted.
                for (iCnt = 0; (iCnt * 50) < i_iTimeout; iCnt++)
                {
                    if (sk.Poll(10, SelectMode.SelectWrite))      //Test Socket Send
                    {
                        if (sk.SendTo(byTxBuf, SocketFlags.None, sndEP) == iTxLen)
                        {
                            bRet = true;
                            break;
                        }
                    }
                    else { Thread.Sleep(10); }
                }
                if (bRet == true)
                {
                    bRet = false;
                    // The receive phase has its own budget of the same size. With a 500 ms timeout
                    // there are 10 passes, and each idle pass sleeps 45 ms, so the wait is roughly
                    // half a second before the method gives up with false.
                    for (iCnt = 0; iCnt * 50 < i_iTimeout; iCnt++)
                    {
                        if (sk.Poll(10, SelectMode.SelectRead))   //Test Socket Received
                        {
                            Thread.Sleep(10);
                            // A valid acknowledgement is exactly 60 bytes long and echoes the
                            // preamble bytes checked here. Any other datagram is already consumed
                            // by ReceiveFrom, so the loop sleeps 20 ms and keeps waiting.
                            if (sk.ReceiveFrom(byRxBuf, SocketFlags.None, ref rcvEP) == 60 &&
                                byRxBuf[12] == byTxBuf[12] &&
                                byRxBuf[13] == byTxBuf[13] &&
                                byRxBuf[14] == byTxBuf[14] &&
                                byRxBuf[15] == byTxBuf[15] &&
                                byRxBuf[17] == byTxBuf[17] &&
                                byRxBuf[18] == byTxBuf[18] &&
                                byRxBuf[19] == byTxBuf[19])
                            {
                                // The last four bytes of the acknowledgement carry the result. All
                                // zero means the device accepted the command, and anything else
                                // stops at once with false without waiting for another reply.
                                if (byRxBuf[56] == 0x00 && byRxBuf[57] == 0x00 && byRxBuf[58] == 0x00 && byRxBuf[59] == 0x00)
                                {
                                    bRet = true;
                                    break;
                                }
                                else
                                {
                                    bRet = false;
                                    break;
                                }
                            }
                            else
                            {
                                Thread.Sleep(20);
                            }
                        }
                        else { Thread.Sleep(45); }
                    }
                }
            }
            catch { }

            // Also reached after any socket exception inside the try. That path returns false
            // because bRet is set to true only immediately before breaking out of a loop.
            sk.Close();
            sndEP = null;
            sk = null;
            byTxBuf = null;
            return bRet;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Downloads the file. </summary>
        ///
        ///	<param name="ip">						The IP. </param>
        ///	<param name="port">						The port. </param>
        ///	<param name="save_file_name">				Filename of the file. </param>
        ///	<param name="authorization">			account and password. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool DownloadFile(string ip, int port, string save_file_name, string authorization)
        {
            // The certificate callback is process-wide state shared by every request in the
            // application, so the old value is saved here and put back in the finally block
            // whether the download succeeds or throws.
            RemoteCertificateValidationCallback currentCallback = ServicePointManager.ServerCertificateValidationCallback;

            try
            {
                // Ignore Certificate Validation
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };

                // Fetches the fixed resource /config_file.cfg from the device over HTTPS at the
                // given address and port.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://" + ip + ":" + port.ToString() + "/config_file.cfg");
                // The authorization text is Base64-encoded as given, so the caller must pass it in
                // the account:password form that Basic authentication expects. Non-ASCII
                // characters become '?' under ASCII encoding.
                webRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(authorization)));
                webRequest.Method = "GET";

                using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        // File.Create overwrites any existing file at save_file_name with the
                        // response body.
                        using (var fileStream = File.Create(save_file_name))
                        {
                            stream.CopyTo(fileStream);
                        }
                    }

                }
            }
            catch (WebException ex)
            {
                string message = string.Empty;
                // Only a WebException is translated. An error response body is read as JSON, and
                // its integer "Err" field selects one of three known messages.
                if (ex.Response != null)
                {
                    using (HttpWebResponse errorResponse = (HttpWebResponse)ex.Response)
                    {
                        using (StreamReader reader = new StreamReader(errorResponse.GetResponseStream()))
                        {
                            string strStream = reader.ReadToEnd();
                            try
                            {
                                int iErr = JObject.Parse(strStream)["Err"].Value<int>();

                                // An Err value other than 1000, 1001 or 1101, or a WebException
                                // with no response, leaves the message empty. A body that is not
                                // JSON or lacks "Err" uses the parser's exception text instead.
                                if (iErr == 1000)
                                    message = "Invalid Password.";
                                else if (iErr == 1001)
                                    message = "The account is locked 5 minutes due to three failed atttempts.";
                                else if (iErr == 1101)
                                    message = "User permission error.";
                            }
                            catch (Exception inner_ex)
                            {
                                message = inner_ex.Message;
                            }
                        }
                    }
                }

                // Failures surface only as an exception with the chosen text. The method either
                // returns true or throws, and other exception types such as file I/O errors pass
                // through unchanged.
                throw new Exception(message);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = currentCallback;
            }

            return true;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Upload Files to remote url - https. </summary>
        ///
        ///	<param name="ip">			The IP. </param>
        ///	<param name="port">			The port. </param>
        ///	<param name="file_path">	Full pathname of the file. </param>
        ///	<param name="file_type">	Type of the file. </param>
        ///	<param name="authorization">account and password. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool HttpsUploadFilesToRemoteUrl(string ip, int port, string file_path, int file_type, string authorization)
        {
            // Returns false without a dialog when the file is missing. Every later outcome,
            // success or failure, shows a ShowMessage dialog before returning. The TLS 1.2 setting
            // below is process-wide and is not restored.
            if (!File.Exists(file_path)) return false;

            // Use Ssl
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string url = "https://" + ip + ":" + port.ToString() + "/file_xfer";
            string file_name = Path.GetFileName(file_path);
            long file_length = new FileInfo(file_path).Length;

            var boundary = "----WebKitFormBoundaryIcafShJTMskmwleL";
            var crlf = "\r\n";

            try
            {
                using (HttpClientHandler handler = new HttpClientHandler())
                {
                    handler.ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator;

                    using (HttpClient httpClient = new HttpClient(handler))
                    {
                        // Same Basic credential encoding as DownloadFile, but set on the client's
                        // default headers so it goes with the single POST.
                        string base64_result = Convert.ToBase64String(Encoding.ASCII.GetBytes(authorization));
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64_result);

                        // Two text form fields precede the file part: "length" holds the file size
                        // in bytes and "type" holds file_type. A 1024-byte file of type 3 sends
                        // length=1024 and then type=3, followed by the file part that
                        // HttpMultipartStreamContent adds.
                        var extraField = "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "length" + "\"" + crlf + crlf + file_length + crlf +
                                    "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "type" + "\"" + crlf + crlf + file_type + crlf;

                        using (FileStream fileStream = File.OpenRead(file_path))
                        {
                            using (var multiPartContent = new HttpMultipartStreamContent(boundary, "file", file_name, fileStream, extraField))
                            {
                                // The custom content does not set its own Content-Type, so the
                                // multipart type and the same boundary string used inside the body
                                // must be added here for the device to split the parts.
                                multiPartContent.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
                                multiPartContent.Headers.ContentType.Parameters.Add(new NameValueHeaderValue("boundary", boundary));

                                // Blocks the calling thread until the upload and response finish.
                                // On the UI thread, the window stays unresponsive for the whole
                                // transfer.
                                var httpResponse = httpClient.PostAsync(url, multiPartContent).GetAwaiter().GetResult();

                                if (httpResponse.IsSuccessStatusCode)
                                {
                                    ShowMessage("FISISHED.", "Device will take some time to upgrade and reboot.", BtnType.BtnOk, null);
                                    return true;
                                }

                                string strStream = httpResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                                // A failure body that is not JSON or has no "Err" field throws
                                // here. The catch below then reports it as an upload exception
                                // instead of one of the known error codes.
                                int iErr = JObject.Parse(strStream)["Err"].Value<int>();

                                if (iErr == 1000)
                                    ShowMessage("FAILED.", "Invalid Password.", BtnType.BtnOk, null);
                                else if (iErr == 1001)
                                    ShowMessage("FAILED.", "The account is locked 5 minutes due to three failed atttempts.", BtnType.BtnOk, null);
                                else if (iErr == 1101)
                                    ShowMessage("FAILED.", "User permission error.", BtnType.BtnOk, null);
                                else
                                    ShowMessage("FAILED", string.Format("ERROR {0} {1}", iErr, strStream), BtnType.BtnOk, null);

                                return false;
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Network errors, file read errors and response parse errors all end here with a
                // dialog and false.
                ShowMessage("FAILED.", "Exception during upload: " + ex.Message, BtnType.BtnOk, null);
                return false;
            }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Upload Files to remote url - http. </summary>
        ///
        ///	<param name="ip">			The IP. </param>
        ///	<param name="port">			The port. </param>
        ///	<param name="file_path">	Full pathname of the file. </param>
        ///	<param name="file_type">	Type of the file. </param>
        ///	<param name="xfer_api">	File upload API(ex:file_xfer). </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool HttpUploadFilesToRemoteUrl(string ip, int port, string file_path, int file_type, string xfer_api)
        {
            if (!File.Exists(file_path)) return false;
            string url = "http://" + ip + ":" + port.ToString() + "/" + xfer_api;
            string file_name = Path.GetFileName(file_path);
            long file_length = new FileInfo(file_path).Length;

            var boundary = "----WebKitFormBoundaryIcafShJTMskmwleL";
            var crlf = "\r\n";
            var extraField = "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "length" + "\"" + crlf + crlf + file_length + crlf +
                                "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "type" + "\"" + crlf + crlf + file_type + crlf;

            try
            {
                using (HttpClientHandler handler = new HttpClientHandler())
                {
                    using (HttpClient httpClient = new HttpClient(handler))
                    {
                        using (FileStream fileStream = File.OpenRead(file_path))
                        {
                            using (var multiPartContent = new HttpMultipartStreamContent(boundary, "file", file_name, fileStream, extraField))
                            {
                                multiPartContent.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
                                multiPartContent.Headers.ContentType.Parameters.Add(new NameValueHeaderValue("boundary", boundary));

                                var httpResponse = httpClient.PostAsync(url, multiPartContent).GetAwaiter().GetResult();

                                if (httpResponse.IsSuccessStatusCode)
                                {
                                    ShowMessage("FISISHED.", "Device will take some time to upgrade and reboot.", BtnType.BtnOk, null);
                                    return true;
                                }
                                else
                                {
                                    string strStream = httpResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                                    // An empty failure body cannot be parsed as JSON, so the HTTP
                                    // reason phrase is shown instead, or an empty message if there
                                    // is none.
                                    if (string.IsNullOrEmpty(strStream))
                                    {
                                        ShowMessage("FAILED.", httpResponse.ReasonPhrase ?? "", BtnType.BtnOk, null);
                                        return false;
                                    }

                                    int iErr = JObject.Parse(strStream)["Err"].Value<int>();

                                    switch (iErr)
                                    {
                                        case 1000:
                                            ShowMessage("FAILED.", "Invalid Password.", BtnType.BtnOk, null);
                                            break;
                                        case 1001:
                                            ShowMessage("FAILED.", "The account is locked 5 minutes due to three failed atttempts.", BtnType.BtnOk, null);
                                            break;
                                        case 1101:
                                            ShowMessage("FAILED.", "User permission error.", BtnType.BtnOk, null);
                                            break;
                                        default:
                                            ShowMessage("FAILED", string.Format("ERROR {0} {1}", iErr, strStream), BtnType.BtnOk, null);
                                            break;
                                    }

                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage("FAILED.", "Exception during upload: " + ex.Message, BtnType.BtnOk, null);
                return false;
            }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Upload Files to remote url - http. </summary>
        ///
        ///	<param name="ip">			The IP. </param>
        ///	<param name="port">			The port. </param>
        ///	<param name="file">			[in,out] The file. </param>
        ///	<param name="file_name">	Name of the file. </param>
        ///	<param name="file_type">	Type of the file. </param>
        ///	<param name="xfer_api">	File upload API(ex:file_xfer). </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool HttpUploadFilesToRemoteUrl(string ip, int port, byte[] file, string file_name, int file_type, string xfer_api)
        {
            string url = "http://" + ip + ":" + port.ToString() + "/" + xfer_api;
            // In-memory variant of the HTTP upload: the bytes are sent under file_name without
            // touching the disk. A null array throws here, before the try, instead of showing a
            // dialog.
            int file_length = file.Length;

            var boundary = "----WebKitFormBoundaryIcafShJTMskmwleL";
            var crlf = "\r\n";
            var extraField = "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "length" + "\"" + crlf + crlf + file_length + crlf +
                                "--" + boundary + crlf + "Content-Disposition: form-data; name=\"" + "type" + "\"" + crlf + crlf + file_type + crlf;

            try
            {
                using (HttpClientHandler handler = new HttpClientHandler())
                {
                    using (HttpClient httpClient = new HttpClient(handler))
                    {
                        // A MemoryStream is seekable, so HttpMultipartStreamContent can report an
                        // exact Content-Length for this upload.
                        using (MemoryStream fileStream = new MemoryStream(file))
                        {
                            using (var multiPartContent = new HttpMultipartStreamContent(boundary, "file", file_name, fileStream, extraField))
                            {
                                multiPartContent.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
                                multiPartContent.Headers.ContentType.Parameters.Add(new NameValueHeaderValue("boundary", boundary));

                                var httpResponse = httpClient.PostAsync(url, multiPartContent).GetAwaiter().GetResult();

                                if (httpResponse.IsSuccessStatusCode)
                                {
                                    ShowMessage("FISISHED.", "Device will take some time to upgrade and reboot.", BtnType.BtnOk, null);
                                    return true;
                                }
                                else
                                {
                                    string strStream = httpResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                                    if (string.IsNullOrEmpty(strStream))
                                    {
                                        ShowMessage("FAILED.", httpResponse.ReasonPhrase ?? "", BtnType.BtnOk, null);
                                        return false;
                                    }

                                    int iErr = JObject.Parse(strStream)["Err"].Value<int>();

                                    switch (iErr)
                                    {
                                        case 1000:
                                            ShowMessage("FAILED.", "Invalid Password.", BtnType.BtnOk, null);
                                            break;
                                        case 1001:
                                            ShowMessage("FAILED.", "The account is locked 5 minutes due to three failed atttempts.", BtnType.BtnOk, null);
                                            break;
                                        case 1101:
                                            ShowMessage("FAILED.", "User permission error.", BtnType.BtnOk, null);
                                            break;
                                        default:
                                            ShowMessage("FAILED", string.Format("ERROR {0} {1}", iErr, strStream), BtnType.BtnOk, null);
                                            break;
                                    }

                                    return false;
                                }
                            }
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                ShowMessage("FAILED.", "Exception during upload: " + ex.Message, BtnType.BtnOk, null);
                return false;
            }
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Show the message dialog. </summary>
        ///
        ///	<param name="title">  	The title. </param>
        ///	<param name="context">	The context. </param>
        ///	<param name="type">   	The type. </param>
        ///	<param name="BPage">  	[in,out] If non-null, the b page. </param>
        ///
        ///	<returns>	A DialogResult. </returns>
        ///----------------------------------------------------------------------------

        public static DialogResult ShowMessage(string title, string context, BtnType type, object BPage = null)
        {
            // Forms shown with ShowDialog are not disposed when closed, so the dialog is disposed
            // explicitly after its result is read.
            MsgBox msg = new MsgBox(title, context, type, null);
            msg.TopLevel = true;
            DialogResult result = msg.ShowDialog();
            msg.Dispose();
            return result;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Show the message dialog. </summary>
        ///
        ///	<param name="title">  	The title. </param>
        ///	<param name="context">	The context. </param>
        ///	<param name="type">   	The type. </param>
        ///	<param name="owner">  	If non-null, the b page. </param>
        ///
        ///	<returns>	A DialogResult. </returns>
        ///----------------------------------------------------------------------------

        public static DialogResult ShowModalDialog(string title, string context, BtnType type, IWin32Window owner)
        {
            MsgBox msg = new MsgBox(title, context, type, null);
            msg.TopLevel = true;
            // Same as ShowMessage, except the dialog is modal to the given owner window, and it is
            // disposed for the same reason.
            DialogResult result = msg.ShowDialog(owner);
            msg.Dispose();
            return result;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Check port is use by other application. </summary>
        ///
        ///	<param name="port">	The port. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool CheckPortIsUse(int port)
        {
            // Checks only active TCP listeners on any local address. A UDP port, or an outgoing
            // TCP connection using the port, does not count as in use.
            var ipProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            var tcpConnInfoArray = ipProperties.GetActiveTcpListeners();

            foreach (var endPoint in tcpConnInfoArray)
            {
                if (endPoint.Port == port)
                    return true;
            }

            return false;
        }

        ///----------------------------------------------------------------------------

        ///	<summary>	Verify firmware signature. </summary>
        ///
        ///	<param name="fw_path">   	Full pathname of the firmware file. </param>
        ///	<param name="fw_payload">	[out] The firmware payload . </param>
        ///	<param name="signature"> 	[out] The signature. </param>
        ///
        ///	<returns>	True if it succeeds, false if it fails. </returns>
        ///----------------------------------------------------------------------------

        public static bool VerifyFirmwareSignature(string fw_path, out byte[] fw_payload, out byte[] signature)
        {
            // Reads a firmware container in three stages. A fixed header must have the signature
            // flag 0x04 set, otherwise an exception is thrown. A table of 20-byte entries follows,
            // each a 16-byte ASCII name and a 4-byte little-endian size. The data comes last, and
            // it is split into the payload and the signature.
            int fw_payload_len = 0;
            int dignal_signature_len = 0;
            fw_payload = null;
            signature = null;
            using (FileStream fs = new FileStream(fw_path, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    // magiic = 4 byte
                    reader.ReadBytes(4);
                    // FV header length = 2 byte
                    reader.ReadInt16();
                    // 1 byte is fileSystem GUID.
                    byte system_guid = reader.ReadByte();
                    // has signature
                    if ((system_guid & 0x04) != 0x04)
                    {
                        throw new Exception("Signature Data Not Found.");
                    }
                    // The skipped 3 bytes and the 2-byte entry count complete a 12-byte header.
                    // For two entries of 1000 and 64 bytes, the file must be 12 + 2×20 + 8 + 1000
                    // + 64 = 1124 bytes long.
                    reader.BaseStream.Seek(3, SeekOrigin.Current);
                    short file_count = reader.ReadInt16();

                    for (int index = 1; index <= file_count; ++index)
                    {
                        // file name =16 byte
                        string fileName = Encoding.ASCII.GetString(reader.ReadBytes(16));
                        // file size = 4 byte
                        var file_size = reader.ReadInt32();

                        // Names are fixed 16-byte fields padded to length, so a prefix test is
                        // used instead of equality. Every other entry's size is added to the
                        // payload length. If several entries look like signatures, the last one's
                        // size is used.
                        if (fileName.StartsWith("DS.bin") || fileName.StartsWith("SIGNATURE"))
                        {
                            dignal_signature_len = file_size;
                        }
                        else
                        {
                            fw_payload_len += file_size;
                        }
                    }

                    //file checksum + stats = 8 byte
                    reader.BaseStream.Seek(8, SeekOrigin.Current);

                    // The payload is read first and the signature immediately after it, so the
                    // data section must hold all non-signature files before the signature bytes.
                    fw_payload = reader.ReadBytes(fw_payload_len);
                    signature = reader.ReadBytes(dignal_signature_len);

                    // Leftover bytes after the signature mean the table's sizes do not describe
                    // the file, and this is reported as an EndOfStreamException.
                    if (reader.BaseStream.Position != reader.BaseStream.Length)
                    {
                        throw new EndOfStreamException("");
                    }
                }
            }

            // The verification key comes from a certificate file named DigitSigning.cer in the
            // application's base directory, not from the firmware file.
            string publicKeyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DigitSigning.cer");
            X509Certificate2 x509 = new X509Certificate2(publicKeyPath);
            ECDsa publicKey = x509.GetECDsaPublicKey();
            // The signature is checked as ECDSA over the SHA-256 hash of the payload. The out
            // parameters hold the payload and signature even when the result is false.
            bool result = publicKey.VerifyData(fw_payload, signature, HashAlgorithmName.SHA256);

            return result;
        }
        #endregion

        ///----------------------------------------------------------------------------

        ///	<summary>	Http multipart stream content. </summary>
        ///
        ///	<seealso cref="T:System.Net.Http.HttpContent"/>
        ///----------------------------------------------------------------------------

        public class HttpMultipartStreamContent : HttpContent
        {
            /// <summary>
            /// The header and footer are encoded once in the constructor. The file stream is read
            /// only when the content is sent, and it is disposed together with this content.
            /// </summary>
            private readonly byte[] _header;
            private readonly Stream _fileStream;
            private readonly byte[] _footer;

            public HttpMultipartStreamContent(string boundary, string fileFieldName, string fileName, Stream fileStream, string extraFields)
            {
                var crlf = "\r\n";

                // The header holds the caller's ready-made form fields followed by the opening of
                // the file part. The file name is written unescaped, and encoding it as ASCII
                // turns non-ASCII characters into '?'.
                var sb = new StringBuilder();
                sb.Append(extraFields);

                sb.Append("--" + boundary + crlf);
                sb.Append("Content-Disposition: form-data; name=\"" + fileFieldName + "\"; filename=\"" + fileName + "\"" + crlf);
                sb.Append("Content-Type: application/octet-stream" + crlf + crlf);
                _header = Encoding.ASCII.GetBytes(sb.ToString());
                _fileStream = fileStream;
                // The footer ends the file part's data and then closes the multipart body with the
                // boundary followed by "--".
                _footer = Encoding.ASCII.GetBytes(crlf + "--" + boundary + "--" + crlf);
            }

            protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                // Writes header, file bytes and footer in that order. The copy starts from the
                // stream's current position, so the stream should be at its start.
                await stream.WriteAsync(_header, 0, _header.Length);
                await _fileStream.CopyToAsync(stream);
                await stream.WriteAsync(_footer, 0, _footer.Length);
            }

            protected override bool TryComputeLength(out long length)
            {
                // A non-seekable stream has no known length, so no Content-Length can be declared
                // in advance.
                if (!_fileStream.CanSeek)
                {
                    length = -1;
                    return false;
                }

                // Uses the stream's full Length, not the bytes remaining after its position, so
                // the stream must be at position 0 for the declared length to match what is sent.
                length = _header.Length + _fileStream.Length + _footer.Length;
                return true;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The content owns the stream passed in. Disposing the content closes the
                    // stream even when the caller also wraps it in a using block.
                    _fileStream.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
