// Stand-in for the acquisition service (LVDacEmsAcq), its 9063/8960 modules and the host
// program: the start. Parses the options, lets the service load the program's assemblies (the
// record types arrive over remoting), serves one IFactory as LVDacEmsAcq.rem on two TCP ports,
// and reads console commands; with --launch it also plays the host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.LVDacEmsAcq
{
    static class Program
    {
        const string Usage =
@"usage: LVDacEmsAcq.exe [options]
  --port1 N             first service port (default 9165: the program's instrument side)
  --port2 N             second service port (default 9185: the module of a program started by hand)
  --measurements FILE   measurements text file, read again for every record
                        (default: measurements.txt beside LVDacEmsAcq.exe)
  --program DIR         folder to load the program's assemblies from (repeatable; default
                        <repo>/src/bin/Debug/net48, <repo>/src/bin/Release/net48 and the folder
                        of the --launch exe)
  --launch [EXE]        start the program (default <repo>/src/bin/Debug/net48/LVChopperCTRL.exe)
                        with the five host arguments and act as its host
  --module N            9063 module index given to the launched program (default 0)
  --no-repeat           print a getter call only when its answer changed (the program asks
                        GetSampleFrequency 4 times a second)
console commands: range E|I LOW|HIGH, quit, help (and with --launch the host commands)";

        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly object outLock = new object();
        static readonly List<string> probeDirs = new List<string>();
        static readonly Dictionary<string, Assembly> resolved = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> missing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static string ExeDir { get { return Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location)); } }

        /// <summary>Prints one line and flushes it.</summary>
        public static void Print(string line)
        {
            lock (outLock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        public static string Format(object v)
        {
            if (v == null) return "null";
            if (v is string) return (string)v;
            if (v is Enum)
            {
                // An enum value with several names (aliases) prints its first declared name.
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.GetValue(null).Equals(v)) return f.Name;
                return Convert.ToString(Convert.ToInt64(v), Inv);
            }
            if (v is ICollection)
            {
                List<string> items = new List<string>();
                foreach (object o in (ICollection)v) items.Add(Format(o));
                return "[" + string.Join(",", items.ToArray()) + "]";
            }
            return Convert.ToString(v, Inv);
        }

        static int Main(string[] args)
        {
            StreamWriter stdout = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false));
            stdout.AutoFlush = true;
            Console.SetOut(stdout);
            Thread.CurrentThread.CurrentCulture = Inv;

            int port1 = 9165, port2 = 9185, module = 0;
            string measurements = Path.Combine(ExeDir, "measurements.txt");
            string launch = null;
            bool doLaunch = false;
            List<string> programDirs = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string a = args[i];
                    bool hasValue = i + 1 < args.Length && !args[i + 1].StartsWith("--");
                    switch (a)
                    {
                        case "--port1": port1 = int.Parse(args[++i], Inv); break;
                        case "--port2": port2 = int.Parse(args[++i], Inv); break;
                        case "--module": module = int.Parse(args[++i], Inv); break;
                        case "--no-repeat": DaiController.NoRepeat = true; break;
                        case "--measurements": measurements = Path.GetFullPath(args[++i]); break;
                        case "--program": programDirs.Add(Path.GetFullPath(args[++i])); break;
                        case "--launch":
                            doLaunch = true;
                            if (hasValue) launch = Path.GetFullPath(args[++i]);
                            break;
                        case "-h": case "--help": Console.WriteLine(Usage); return 0;
                        default: throw new ArgumentException("unknown option " + a);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("LVDacEmsAcq: " + (e is IndexOutOfRangeException ? "missing value" : e.Message));
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // Where the program's assemblies are looked for (LVChopperCTRL.exe holds the record
            // types the program names in InitDataReception).
            string repo = Path.GetFullPath(Path.Combine(ExeDir, "..", "..", "..", "..", ".."));
            if (doLaunch && launch == null)
                launch = Path.Combine(programDirs.Count > 0 ? programDirs[0] : Path.Combine(repo, "src", "bin", "Debug", "net48"), "LVChopperCTRL.exe");
            probeDirs.AddRange(programDirs);
            if (launch != null) probeDirs.Add(Path.GetDirectoryName(launch));
            if (programDirs.Count == 0)
            {
                probeDirs.Add(Path.Combine(repo, "src", "bin", "Debug", "net48"));
                probeDirs.Add(Path.Combine(repo, "src", "bin", "Release", "net48"));
            }
            probeDirs.Add(ExeDir);
            for (int i = probeDirs.Count - 1; i > 0; i--)
                if (probeDirs.IndexOf(probeDirs[i]) < i) probeDirs.RemoveAt(i);
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;

            Measurements.Init(measurements);
            LVBasicAcqDataProvider.Filler = Measurements.Fill;

            AcqFactory factory = new AcqFactory();
            try
            {
                RegisterChannel("LVDacEmsAcq.tcp" + port1, port1);
                if (port2 != port1) RegisterChannel("LVDacEmsAcq.tcp" + port2, port2);
                RemotingServices.Marshal(factory, "LVDacEmsAcq.rem");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("LVDacEmsAcq: cannot serve on ports " + port1 + " and " + port2 + ": " + e.Message);
                Exit(1);
            }
            Print("LVDacEmsAcq serving tcp://localhost:" + port1 + "/LVDacEmsAcq.rem and tcp://localhost:" + port2 + "/LVDacEmsAcq.rem");
            Print("measurements " + measurements);
            Print("program assemblies from " + string.Join(", ", probeDirs.ToArray()));

            Host host = null;
            if (doLaunch)
            {
                host = new Host(launch, port1, module);
                if (!host.Start()) Exit(1);
            }

            // Console commands, one per line. On end of input keep serving: until the launched
            // program exits (Host ends the process then), or until killed.
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] t = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0) continue;
                string cmd = t[0].ToLowerInvariant();
                if (cmd == "quit" || cmd == "exit") { Print("bye"); Exit(0); }
                try
                {
                    if (cmd == "help")
                        Print(Usage + (host != null ? "\n" + Host.Commands : ""));
                    else if (cmd == "range")
                    {
                        if (t.Length != 3) throw new ArgumentException("range E|I LOW|HIGH");
                        bool high = t[2].ToUpperInvariant().StartsWith("H");
                        if (!high && !t[2].ToUpperInvariant().StartsWith("L")) throw new ArgumentException("range E|I LOW|HIGH");
                        if (t[1].ToUpperInvariant() == "E") DaiController.RangeE = high ? LVEmsGlobal.InputRangeE.High : LVEmsGlobal.InputRangeE.Low;
                        else if (t[1].ToUpperInvariant() == "I") DaiController.RangeI = high ? LVEmsGlobal.InputRangeI.High : LVEmsGlobal.InputRangeI.Low;
                        else throw new ArgumentException("range E|I LOW|HIGH");
                        Print("ok");
                    }
                    else if (host != null && host.Execute(cmd, t))
                        Print("ok");
                    else if (host == null || !Host.IsCommand(cmd))
                        Print("error: unknown command " + cmd + " (help lists them)");
                }
                catch (Exception e)
                {
                    Print("error: " + Message(e));
                }
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>The message of an exception, unwrapping reflection's wrapper.</summary>
        public static string Message(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return e.Message;
        }

        [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "_exit")]
        static extern void UnixExit(int code);

        /// <summary>Ends the process with code. Mono's Environment.Exit can wait for ever on the
        /// remoting channels' threads (blocked in accept()), so under Mono on Unix the process
        /// ends through _exit once the output is flushed.</summary>
        public static void Exit(int code)
        {
            lock (outLock) Console.Out.Flush();
            if (Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                try { UnixExit(code); }
                catch (Exception) { }
            }
            Environment.Exit(code);
        }

        static void RegisterChannel(string name, int port)
        {
            IDictionary props = new Hashtable();
            props["name"] = name;
            props["port"] = port;
            props["machineName"] = "localhost";
            BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
            server.TypeFilterLevel = TypeFilterLevel.Full;
            ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
        }

        /// <summary>Loads an assembly the service is asked for (a record type's, the program's
        /// instrument type) from the probe folders; one already loaded is reused, so a type has
        /// one identity.</summary>
        static Assembly Resolve(object sender, ResolveEventArgs e)
        {
            string name = new AssemblyName(e.Name).Name;
            lock (resolved)
            {
                Assembly a;
                if (resolved.TryGetValue(name, out a)) return a;
                foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                    if (string.Equals(loaded.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
                        return resolved[name] = loaded;
                foreach (string dir in probeDirs)
                    foreach (string ext in new[] { ".exe", ".dll" })
                    {
                        string path = Path.Combine(dir, name + ext);
                        if (!File.Exists(path)) continue;
                        try
                        {
                            a = Assembly.LoadFrom(path);
                            Print("loaded " + path);
                            return resolved[name] = a;
                        }
                        catch (Exception x)
                        {
                            Print("error: cannot load " + path + ": " + x.Message);
                        }
                    }
                if (!name.EndsWith(".resources") && !name.EndsWith(".XmlSerializers") && missing.Add(name))
                    Print("error: assembly " + name + " not found in " + string.Join(", ", probeDirs.ToArray()) + " (use --program DIR)");
                return null;
            }
        }
    }
}
