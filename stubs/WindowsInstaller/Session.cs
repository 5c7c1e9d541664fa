// Stand-in for the Windows Installer API (Microsoft.Deployment.WindowsInstaller): only what the
// custom action calls. The real Session can only be made by Windows Installer, which does not run
// here; this one holds the installer properties in memory and writes its log to a TextWriter.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CustomActionAttribute : Attribute
    {
    }

    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private readonly TextWriter log;

        public Session(TextWriter log)
        {
            this.log = log;
        }

        /// <summary>An unset property reads as an empty string, as the installer gives it.</summary>
        public string this[string property]
        {
            get { return properties.TryGetValue(property, out string value) ? value : ""; }
            set { properties[property] = value; }
        }

        public void Log(string msg)
        {
            log.WriteLine(msg);
        }
    }
}
