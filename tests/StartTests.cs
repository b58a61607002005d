/*
 * Starts the program and the acquisition executable as separate processes under mono and checks
 * the lines the acquisition side prints. Proc starts an executable from the test directory,
 * gathers its standard output line by line and can type commands into it. Each test waits for the
 * acquisition side to be ready before the program connects, then asserts the order of the printed
 * calls and events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The program's two starts, as processes, against the acquisition stand-in.</summary>
    public class StartTests
    {
        /// <summary>
        /// The executables are looked for next to the test assembly.
        /// </summary>
        static readonly string dir = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);

        sealed class Proc : IDisposable
        {
            readonly Process process;
            readonly List<string> lines = new List<string>();

            public Proc(string exe, string args)
            {
                var info = new ProcessStartInfo("mono", Path.Combine(dir, exe) + " " + args)
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true, WorkingDirectory = dir,
                };
                // MONO_IOMAP=all lets mono resolve paths whose case or separators differ from
                // those on disk.
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                process = Process.Start(info);
                // Output arrives on a worker thread, so lines is locked both here and in Lines.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
                process.BeginOutputReadLine();
            }

            /// <summary>
            /// Returns a copy so callers can search it while more lines keep arriving.
            /// </summary>
            public string[] Lines { get { lock (lines) return lines.ToArray(); } }
            public void WaitFor(string text) { App.Until(() => Lines.Any(l => l.Contains(text)), 60); }
            public void Type(string command) { process.StandardInput.WriteLine(command); process.StandardInput.Flush(); }
            /// <summary>
            /// Kills only a process that is still running; Dispose runs at the end of each using
            /// block.
            /// </summary>
            public void Dispose() { if (!process.HasExited) process.Kill(); }
        }

        /// <summary>
        /// Gives -1 when no line contains the text.
        /// </summary>
        static int IndexOf(string[] lines, string text) { return Array.FindIndex(lines, l => l.Contains(text)); }

        [Fact]
        public void StartedAloneOrWithThreeArgumentsItDrivesTheFirstModule()
        {
            using (var acq = new Proc("LVDacEmsAcq.exe", "--no-repeat"))
            {
                // The program is started only after the acquisition side prints "serving", so it
                // has something to connect to.
                acq.WaitFor("serving");
                using (new Proc("LVChopperCTRL.exe", ""))
                {
                    acq.WaitFor("9063[0] OpenChoppers");
                    string[] log = acq.Lines;
                    Assert.Contains("9063[0] GetModuleSerialNumber -> 9063-00001", log);
                    // The function type is written as Unselected before the choppers are opened.
                    Assert.True(IndexOf(log, "9063[0] SetChopperType Unselected") < IndexOf(log, "9063[0] OpenChoppers"));
                }
                // Factory URI, parent handle and client port only: module 0, instance 0.
                using (new Proc("LVChopperCTRL.exe", "tcp://localhost:9165/LVDacEmsAcq.rem 0 19175"))
                    App.Until(() => acq.Lines.Count(l => l == "9063[0] OpenChoppers") == 2, 60);
            }
        }

        [Fact]
        public void LaunchedByAHostItReportsLoadedAndOnCloseStopsSavesAndClosesTheChoppers()
        {
            // The launched host uses its own ports and module 1, so the program must use the
            // module it is told; the serial read shows index [1].
            using (var host = new Proc("LVDacEmsAcq.exe", "--port1 29165 --port2 29185 --no-repeat --module 1 --launch " + Path.Combine(dir, "LVChopperCTRL.exe")))
            {
                host.WaitFor("event Loaded");
                Assert.Contains("9063[1] GetModuleSerialNumber -> 9063-00002", host.Lines);
                host.Type("close");
                host.WaitFor("program exited");
                string[] log = host.Lines;
                // The last power-off line is taken, so an earlier one does not count; the close
                // must stop the chopper, close the choppers, save state and close, in that order,
                // and exit with code 0.
                int stop = Array.FindLastIndex(log, l => l == "9063[1] SetChopperPower False");
                int closeChoppers = IndexOf(log, "9063[1] CloseChoppers");
                int saving = IndexOf(log, "event SavingState");
                int closing = IndexOf(log, "event Closing");
                Assert.True(stop >= 0 && stop < closeChoppers && closeChoppers < saving && saving < closing, string.Join("\n", log));
                Assert.Contains(log, l => l.StartsWith("program exited 0"));
                // Closing is reported exactly once.
                Assert.Single(log, l => l.StartsWith("event Closing"));
            }
        }
    }
}
