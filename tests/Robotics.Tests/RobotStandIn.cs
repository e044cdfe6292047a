using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Robotics.Tests
{
    /// <summary>
    /// The robot stand-in (stubs/robot.py) on its pseudo terminal, named COM19 in the working
    /// directory and /dev/ttyS19; what it prints is kept, commands go to its standard input.
    /// </summary>
    public sealed class RobotStandIn : IDisposable
    {
        public const int iPorNum = 19;
        private readonly Process _prc;
        private readonly List<string> _lstOut = new List<string>();

        public RobotStandIn()
        {
            var psi = new ProcessStartInfo("python3", "-u \"" + Path.Combine(ProgramFixture.sTopDir, "stubs", "robot.py") + "\" " + iPorNum)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Environment.CurrentDirectory
            };
            _prc = Process.Start(psi);
            _prc.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_lstOut) _lstOut.Add(e.Data); };
            _prc.BeginOutputReadLine();
            vWaitUntil(() => lstOut().Any(l => l.StartsWith("robot stand-in")));
        }

        public List<string> lstOut() { lock (_lstOut) return _lstOut.ToList(); }

        public void vSend(string sCmd) { _prc.StandardInput.WriteLine(sCmd); _prc.StandardInput.Flush(); }

        /// <summary>Waits up to 15 s, keeping the message loop going, until bCnd holds.</summary>
        public static void vWaitUntil(Func<bool> bCnd)
        {
            var sw = Stopwatch.StartNew();
            while (!bCnd())
            {
                if (sw.ElapsedMilliseconds > 15000) throw new TimeoutException("condition not met in time");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            _prc.StandardInput.Close();
            _prc.WaitForExit(5000);
        }
    }
}
