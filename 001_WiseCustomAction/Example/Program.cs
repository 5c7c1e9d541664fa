using System;
using Microsoft.Deployment.WindowsInstaller;

namespace WiseCustomAction
{
    /// <summary>
    /// Plays the installer's part: sets TIMEZONELISTPROPERTY from the first argument, runs the
    /// custom action and prints its result and the session log.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            var log = new System.IO.StringWriter();
            var session = new Session(log);
            session["TIMEZONELISTPROPERTY"] = args.Length > 0 ? args[0] : "";
            ActionResult result = CustomActions.CustomActionTimeZone(session);
            Console.WriteLine(result);
            Console.Write(log);
            return result == ActionResult.Success ? 0 : 1;
        }
    }
}
