/*
 * Helpers that deserialize JSON text into a typed object, and cut the JSON body out of a raw HTTP
 * response text.
 */
using System.Web.Script.Serialization;
using System;

namespace WISEStudio
{
    public class AdvantechUtility
    {
        public static T ParserJsonToObj<T>(string jsonifyString)
        {
            var jsonSerialiser = new JavaScriptSerializer();
            return jsonSerialiser.Deserialize<T>(jsonifyString);
        }

        public static string HttpResponseGetJsonString(string response)
        {
            string jsonString = string.Empty;
            try
            {
                // Keeps the text from the first '{' to the end; if there is no '{' or response is
                // null, the exception is caught and an empty string is returned.
                jsonString = response.Substring(response.IndexOf("{"), response.Length - response.IndexOf("{"));
            }
            catch (Exception)
            {
			
            }
            return jsonString;
        }
    }
}
