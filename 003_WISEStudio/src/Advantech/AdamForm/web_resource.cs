using System;
using System.Xml;
using System.Xml.Serialization;

namespace Advantech.AdamForm
{
    /// <summary>
    /// The module's REST resources as the web page hands them back (FormAdamRESTfulEmbedHtml.
    /// UtSyncCallBackFun): the JSON body turned into elements, wrapped in an element named after
    /// the resource ("control" for sys_control). Each class holds the fields the page reads.
    /// </summary>
    public class web_resource
    {
        public class wlan_config
        {
            public string MAC;
        }

        public class sys_control
        {
            public string MAC;
            public int RFD;
            public int Rst;
            public string Pw;
        }

        public class profile
        {
            public class device
            {
                public string FwVer;
            }
            public string MAC;
            public device Dev;
        }

        public class sys_info
        {
            public string MAC;
            public string Nm;
            public string Des;
        }

        public class net_config
        {
            public string MAC;
            public int Idl;
            public int PWeb;
        }

        public class net_basic
        {
            public string MAC;
            public string IP;
            public string Msk;
            public string GW;
            public int DHCP;
        }

        /// <summary>
        /// Reads the resource text into T, whatever the wrapping element is called; false, with
        /// the default T, when the text is not such a resource.
        /// </summary>
        public static bool GetHttpUrlProfile<T>(string strResourceXml, out T parameters)
        {
            parameters = default(T);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strResourceXml);
                XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(doc.DocumentElement.Name));
                using (XmlNodeReader reader = new XmlNodeReader(doc))
                    parameters = (T)serializer.Deserialize(reader);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
