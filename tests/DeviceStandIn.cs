using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs stubs/DeviceStandIn (built by the solution build) as a process with the given devices
    /// and collects the lines it prints, one per request it handled.
    /// </summary>
    public class DeviceStandIn : IDisposable
    {
        private readonly Process m_process;
        private readonly List<string> m_lines = new List<string>();
        private readonly ManualResetEventSlim m_ready = new ManualResetEventSlim();

        public DeviceStandIn(params string[] devices)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "WISE.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            string dll = Path.Combine(root, "stubs", "DeviceStandIn", "bin", "Debug", "net10.0", "DeviceStandIn.dll");
            m_process = new Process
            {
                StartInfo = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + string.Join(" ", devices))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            m_process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null)
                {
                    m_ready.Set();
                    return;
                }
                lock (m_lines)
                {
                    m_lines.Add(e.Data);
                    Monitor.PulseAll(m_lines);
                }
                if (e.Data.StartsWith("ready:"))
                    m_ready.Set();
            };
            var errors = new System.Text.StringBuilder();
            m_process.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
            m_process.Start();
            m_process.BeginOutputReadLine();
            m_process.BeginErrorReadLine();
            m_ready.Wait(60000);
            if (!Since(0).Any(l => l.StartsWith("ready:")))
            {
                Dispose();
                throw new InvalidOperationException("the device stand-in did not start: " + dll + "\n" + errors);
            }
        }

        /// <summary>The number of lines so far, to pass to Since.</summary>
        public int Mark
        {
            get { lock (m_lines) return m_lines.Count; }
        }

        public string[] Since(int mark)
        {
            lock (m_lines)
                return m_lines.Skip(mark).ToArray();
        }

        /// <summary>
        /// Asserts that a line since mark matches, waiting up to 10 s for it: the stand-in's lines come
        /// through its output pipe in their own time, so one may trail the answer it tells of.
        /// </summary>
        public void Logged(int mark, Func<string, bool> match)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            lock (m_lines)
                for (TimeSpan left; !m_lines.Skip(mark).Any(match) && (left = until - DateTime.Now) > TimeSpan.Zero; )
                    Monitor.Wait(m_lines, left);
            Assert.Contains(Since(mark), l => match(l));
        }

        public void Dispose()
        {
            if (!m_process.HasExited)
                m_process.Kill();
            m_process.WaitForExit(10000);
        }
    }
}
