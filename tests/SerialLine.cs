using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A serial line for the tests: a pty pair (socat) whose one end is named COM7 in the current
    /// directory, where Mono's SerialPort("COM7") looks, and the serial module stand-in on the
    /// other end, with modules at unit ids 1 and 2.
    /// </summary>
    public sealed class SerialLine : IDisposable
    {
        public const int Com = 7;
        public const int Unit = 1;
        public const int OtherUnit = 2;

        private readonly Process m_socat;
        private readonly Process m_standIn;
        private readonly string[] m_links;

        public SerialLine()
        {
            string dir = Environment.CurrentDirectory;
            string com = Path.Combine(dir, "COM" + Com), dev = Path.Combine(dir, "DEV" + Com);
            m_links = new[] { com, dev };
            Array.ForEach(m_links, File.Delete);
            m_socat = Start("socat", "pty,raw,echo=0,link=" + com + " pty,raw,echo=0,link=" + dev);
            for (int i = 0; i < 50 && !(File.Exists(com) && File.Exists(dev)); i++)
                Thread.Sleep(100);

            // bin/<Configuration>/net48 -> the stand-in of the same configuration
            string config = Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')));
            string standIn = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../stubs/SerialStandIn/bin", config, "net10.0/SerialStandIn.dll"));
            m_standIn = Start("dotnet", "\"" + standIn + "\" " + dev + " " + Unit + " " + OtherUnit);
            Task<string> ready = m_standIn.StandardOutput.ReadLineAsync();
            if (!ready.Wait(30000) || ready.Result != "ready")
                throw new InvalidOperationException("serial stand-in did not start: " + m_standIn.StandardError.ReadToEnd());
        }

        private static Process Start(string file, string arguments)
        {
            var psi = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables.Remove("LD_PRELOAD"); // the shim is for the test host only
            return Process.Start(psi);
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_standIn, m_socat })
            {
                try
                {
                    if (!p.HasExited)
                        p.Kill();
                    p.WaitForExit(5000);
                }
                catch (InvalidOperationException)
                {
                }
            }
            Array.ForEach(m_links, File.Delete);
        }
    }

    [CollectionDefinition("Serial line")]
    public class SerialLineCollection : ICollectionFixture<SerialLine>
    {
    }
}
