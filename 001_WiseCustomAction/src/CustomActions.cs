/*
 * Windows Installer custom action that logs the TIMEZONELISTPROPERTY session property and reports
 * failure when it is null, empty or whitespace.
 */
using Microsoft.Deployment.WindowsInstaller;

namespace WiseCustomAction
{
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult CustomActionTimeZone(Session session)
        {
            session.Log("Begin CustomActionTimeZone");
            var property = session["TIMEZONELISTPROPERTY"];
            session.Log("TIMEZONELISTPROPERTY: " + property);
            // A failure returns before the closing log line.
            if (property == null || property.Trim().Equals(""))
            {
                return ActionResult.Failure;
            }

            session.Log("End CustomActionTimeZone");
            return ActionResult.Success;
        }
    }
}
