// Stand-in for the acquisition service (LVDacEmsAcq), its 9063/8960 modules and the host
// program: the host part (--launch). Starts LVChopperCTRL.exe with the five host arguments,
// reaches its IInstrument and IWindowsFormProxy through its LVChopperCTRLFactory.rem, prints
// every event the instrument raises and turns typed commands into calls of the proxy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.LVDacEmsAcq
{
    class Host
    {
        public const string Commands =
@"host commands: table | save FILE | restore [FILE] (no FILE: the state of the last SavingState) |
  lang CODE | packages N N ... [8960[=M]] | stop | reconnect | acnet NAME | 8960 on|off |
  dai open N | dai close | conn SERIAL STATE | getconn | close | quit";

        static readonly string[] commandNames = { "table", "save", "restore", "lang", "packages", "stop",
            "reconnect", "acnet", "8960", "dai", "conn", "getconn", "close" };

        readonly string exe;
        readonly int factoryPort, module;
        readonly EventSink sink = new EventSink();
        IWindowsFormProxy proxy;

        public Host(string exe, int factoryPort, int module)
        {
            this.exe = exe;
            this.factoryPort = factoryPort;
            this.module = module;
        }

        public static bool IsCommand(string cmd) { return Array.IndexOf(commandNames, cmd) >= 0; }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Starts the program and connects to it; false if it could not start.</summary>
        public bool Start()
        {
            if (!File.Exists(exe))
            {
                Program.Print("error: program not found: " + exe + " (build src/, or give --launch PATH)");
                return false;
            }
            int clientPort = FreePort();
            string hostArgs = "tcp://localhost:" + factoryPort + "/LVDacEmsAcq.rem 0 " + clientPort + " " + module + " 0";
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + hostArgs);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = Path.GetDirectoryName(exe);
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The program deserializes the event handlers the host subscribes (delegates to
            // EventSink): it must be able to load this assembly, found through MONO_PATH.
            string monoPath = Environment.GetEnvironmentVariable("MONO_PATH");
            psi.EnvironmentVariables["MONO_PATH"] = Program.ExeDir + (string.IsNullOrEmpty(monoPath) ? "" : Path.PathSeparator + monoPath);
            Process process;
            try
            {
                process = Process.Start(psi);
            }
            catch (Exception e)
            {
                Program.Print("error: cannot start " + psi.FileName + ": " + e.Message);
                return false;
            }
            Program.Print("launched " + (mono ? "mono " : "") + exe + " " + hostArgs + " (pid " + process.Id + ")");
            Thread waiter = new Thread(() =>
            {
                process.WaitForExit();
                Program.Print("program exited " + process.ExitCode);
                Program.Exit(process.ExitCode);
            });
            waiter.IsBackground = true;
            waiter.Start();
            Connect(clientPort);
            return true;
        }

        /// <summary>Gets the instrument (subscribing to its events at once: the program waits
        /// only about a second for a Loaded subscriber) and the form proxy, retrying up to 30 s.</summary>
        void Connect(int clientPort)
        {
            string uri = "tcp://localhost:" + clientPort + "/LVChopperCTRLFactory.rem";
            IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), uri);
            object instrument = null;
            string lastError = "";
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end)
            {
                try
                {
                    if (instrument == null && (instrument = factory.CreateInstance(typeof(IInstrument), null)) != null)
                        Subscribe(instrument);
                    if (instrument != null)
                    {
                        proxy = (IWindowsFormProxy)factory.CreateInstance(typeof(IWindowsFormProxy), null);
                        if (proxy != null)
                        {
                            Program.Print("connected " + uri);
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    lastError = Program.Message(e);
                }
                Thread.Sleep(100);
            }
            Program.Print("error: no answer from " + uri + " in 30 s" + (lastError == "" ? "" : ": " + lastError));
        }

        /// <summary>Subscribes the sink to every event the instrument has, once; a failure is
        /// printed and the others still tried.</summary>
        void Subscribe(object o)
        {
            List<string> done = new List<string>();
            Action<string, Action> add = (name, subscribe) =>
            {
                try { subscribe(); done.Add(name); }
                catch (Exception e) { Program.Print("error: cannot subscribe to " + name + ": " + Program.Message(e)); }
            };
            IInstrument instrument = o as IInstrument;
            ISavingStateInstrument saving = o as ISavingStateInstrument;
            IDataTableEms table = o as IDataTableEms;
            IRangeEI range = o as IRangeEI;
            if (instrument != null)
            {
                add("Loaded", () => instrument.Loaded += sink.OnLoaded);
                add("Closing", () => instrument.Closing += sink.OnClosing);
                add("AskingData", () => instrument.AskingData += sink.OnAskingData);
            }
            if (saving != null) add("SavingState", () => saving.SavingState += sink.OnSavingState);
            if (table != null) add("SettingsForDataTableChanged", () => table.SettingsForDataTableChanged += sink.OnSettingsForDataTableChanged);
            if (range != null) add("RangeUpdateNeeded", () => range.RangeUpdateNeeded += sink.OnRangeUpdateNeeded);
            Program.Print("subscribed " + (done.Count == 0 ? "to nothing" : string.Join(", ", done.ToArray())));
        }

        /// <summary>Runs a host command; true when done (the caller prints ok).</summary>
        public bool Execute(string cmd, string[] t)
        {
            if (!IsCommand(cmd)) return false;
            if (proxy == null) throw new InvalidOperationException("not connected to the program");
            switch (cmd)
            {
                case "table":
                    {
                        string instrument = "", name = "";
                        ArrayList settings = new ArrayList(), data = new ArrayList();
                        proxy.GetTableSetting(ref instrument, ref name, ref settings);
                        proxy.GetTableData(ref data);
                        Program.Print("table " + instrument + " \"" + name + "\": " + settings.Count + " settings, " + data.Count + " values");
                        for (int i = 0; i < Math.Max(settings.Count, data.Count); i++)
                        {
                            LVRecordSetting s = i < settings.Count ? settings[i] as LVRecordSetting : null;
                            LVRecordData d = i < data.Count ? data[i] as LVRecordData : null;
                            string rowName = s != null ? s.Name : d != null ? d.Name : "?";
                            Program.Print("  " + rowName + " [" + (s != null ? s.Unit : "?") + "] = "
                                + (d != null ? Program.Format(d.Value) : "?") + (s != null && d != null && s.Name != d.Name ? "   (value row: " + d.Name + ")" : ""));
                        }
                        return true;
                    }
                case "save":
                    {
                        Need(t, 2, "save FILE");
                        IEmsSerializable state = proxy.GetSettings();
                        using (FileStream f = File.Create(t[1])) new BinaryFormatter().Serialize(f, state);
                        Program.Print("saved " + (state == null ? "null" : state.GetType().Name) + " to " + Path.GetFullPath(t[1]));
                        return true;
                    }
                case "restore":
                    {
                        IEmsSerializable state;
                        if (t.Length >= 2)
                            using (FileStream f = File.OpenRead(t[1])) state = (IEmsSerializable)new BinaryFormatter().Deserialize(f);
                        else if ((state = sink.LastState) == null)
                            throw new InvalidOperationException("restore FILE (no SavingState received yet)");
                        proxy.SetSettings(state, "");
                        return true;
                    }
                case "lang": Need(t, 2, "lang CODE"); proxy.SetLanguage(t[1]); return true;
                case "packages":
                    {
                        ArrayList p9063 = new ArrayList();
                        int p8960 = 0;
                        for (int i = 1; i < t.Length; i++)
                        {
                            if (t[i] == "8960") p8960 = 1;
                            else if (t[i].StartsWith("8960=")) p8960 = int.Parse(t[i].Substring(5), Program.Inv);
                            else p9063.Add(int.Parse(t[i], Program.Inv));
                        }
                        proxy.AvailablePackages((int[])p9063.ToArray(typeof(int)), p8960);
                        return true;
                    }
                case "stop": proxy.StopChopper(); return true;
                case "reconnect": proxy.ReconnectChopper(); return true;
                case "acnet":
                    Need(t, 2, "acnet " + string.Join("|", Enum.GetNames(typeof(LVEmsGlobal.ACNetwork))));
                    proxy.SetACNetwork((LVEmsGlobal.ACNetwork)Enum.Parse(typeof(LVEmsGlobal.ACNetwork), t[1], true));
                    return true;
                case "8960":
                    Need(t, 2, "8960 on|off");
                    if (t[1] == "on") proxy.Set8960Available();
                    else if (t[1] == "off") proxy.Set8960NotAvailable();
                    else throw new ArgumentException("8960 on|off");
                    return true;
                case "dai":
                    if (t.Length == 3 && t[1] == "open") proxy.SetDAIOpened(int.Parse(t[2], Program.Inv));
                    else if (t.Length == 2 && t[1] == "close") proxy.SetDAIClosed();
                    else throw new ArgumentException("dai open N | dai close");
                    return true;
                case "conn":
                    Need(t, 3, "conn SERIAL Connected|Unconnected");
                    proxy.SetConnectionState(t[1], (LVEmsGlobal.ConnectionState)Enum.Parse(typeof(LVEmsGlobal.ConnectionState), t[2], true));
                    return true;
                case "getconn": Program.Print("connection " + proxy.GetConnectionState()); return true;
                case "close": proxy.Close(); return true;
            }
            return false;
        }

        static void Need(string[] t, int count, string usage)
        {
            if (t.Length != count) throw new ArgumentException("usage: " + usage);
        }
    }

    /// <summary>Receives the instrument's events; a MarshalByRefObject so the program calls it
    /// back over remoting.</summary>
    class EventSink : MarshalByRefObject
    {
        public volatile IEmsSerializable LastState;

        public override object InitializeLifetimeService() { return null; }

        static string Describe(LVInstrumentEventArgs e)
        {
            return e == null ? "" : " instance " + e.Instance + " (" + e.InstrumentName + ")";
        }

        public void OnLoaded(LVInstrumentEventArgs e) { Program.Print("event Loaded" + Describe(e)); }
        public void OnClosing(LVInstrumentEventArgs e) { Program.Print("event Closing" + Describe(e)); }
        public void OnAskingData(LVInstrumentEventArgs e) { Program.Print("event AskingData" + Describe(e)); }
        public void OnSettingsForDataTableChanged() { Program.Print("event SettingsForDataTableChanged"); }

        public void OnRangeUpdateNeeded(int range, int moduleIndex)
        {
            Program.Print("event RangeUpdateNeeded range=" + range + " (" + (LVEmsGlobal.RangeSelection)range + ") module=" + moduleIndex);
        }

        public void OnSavingState(LVSavedStateEventArgs e)
        {
            if (e != null) LastState = e.State;
            Program.Print("event SavingState " + (e == null || e.State == null ? "null" : e.State.GetType().Name));
        }
    }
}
