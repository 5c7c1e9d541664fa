using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using WiseCustomAction;
using Xunit;

namespace Tests
{
    public class CustomActionTests
    {
        [Fact]
        public void SetTimeZoneSucceedsAndLogsBeginAndEnd()
        {
            var log = new StringWriter();
            var session = new Session(log);
            session["TIMEZONELISTPROPERTY"] = "Pacific";

            Assert.Equal(ActionResult.Success, CustomActions.CustomActionTimeZone(session));
            Assert.Contains("Begin CustomActionTimeZone", log.ToString());
            Assert.Contains("TIMEZONELISTPROPERTY: Pacific", log.ToString());
            Assert.Contains("End CustomActionTimeZone", log.ToString());
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("   ")]
        public void BlankTimeZoneFails(string value)
        {
            var log = new StringWriter();
            var session = new Session(log);
            if (value != null)
                session["TIMEZONELISTPROPERTY"] = value;

            Assert.Equal(ActionResult.Failure, CustomActions.CustomActionTimeZone(session));
            Assert.DoesNotContain("End CustomActionTimeZone", log.ToString());
        }
    }
}
