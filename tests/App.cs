using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.LVDacEmsAcq;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The program started by its own Main as a host would (five arguments), on its own UI
    /// thread, against the acquisition stand-in served in this process; every controller call the
    /// program makes is a line of Log.</summary>
    public sealed class App
    {
        public const int AcqPort = 19165;
        static readonly LineLog log = new LineLog(Console.Out);
        static readonly Lazy<App> instance = new Lazy<App>(() => new App());

        public static App Instance { get { return instance.Value; } }
        public LVChopperCTRL Instrument { get; private set; }
        public LVChopperCTRLModuleForm Form { get; private set; }
        public LVChopperCTRLSettings Settings { get { return Form.SettingsChopper; } }

        App()
        {
            Console.SetOut(log);
            // The program's timers run on the thread pool, which Mono grows slowly under load.
            ThreadPool.SetMinThreads(16, 16);
            var props = new System.Collections.Hashtable { { "name", "acq" }, { "port", AcqPort } };
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            RemotingServices.Marshal(new AcqFactory(), "LVDacEmsAcq.rem");

            Application.ThreadException += (s, e) => Console.Error.WriteLine("ui: " + e.Exception);
            var ui = new Thread(() => typeof(LVChopperCTRL).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "tcp://localhost:" + AcqPort + "/LVDacEmsAcq.rem", "0", "0", "0", "0" } }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Until(() => LVChopperCTRL.GetApp() != null && LVChopperCTRL.GetApp().MainForm != null);
            Instrument = LVChopperCTRL.GetApp();
            Form = (LVChopperCTRLModuleForm)Instrument.MainForm;
            var loaded = new ManualResetEvent(false);
            Instrument.Loaded += e => loaded.Set();
            Assert.True(loaded.WaitOne(30000), "the program did not load");
            // Dialogs the program opens are answered OK and their texts kept in Dialogs.
            Ui(() => { var timer = new System.Windows.Forms.Timer { Interval = 100 }; timer.Tick += (s, e) => CloseDialogs(); timer.Start(); });
        }

        /// <summary>Runs on the UI thread and returns when done.</summary>
        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }

        public void Ui(Action a) { Ui(() => { a(); return 0; }); }

        /// <summary>A private member of the main form (its menu items).</summary>
        public T FormField<T>(string name)
        {
            return (T)typeof(LVChopperCTRLModuleForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>A click on the control, as the user's (check boxes and buttons toggle and raise Click).</summary>
        public void Click(Control c)
        {
            Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty }));
        }

        public readonly List<string> Dialogs = new List<string>();

        void CloseDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                if (f.Modal)
                {
                    lock (Dialogs) Dialogs.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text).Where(t => t != "")));
                    f.DialogResult = DialogResult.OK;
                }
        }

        /// <summary>Where the log stands, and the calls logged since.</summary>
        public int Mark { get { return log.Count; } }
        public string[] Since(int mark) { return log.Since(mark); }

        /// <summary>The controller calls logged while action ran, less those that the acquisition
        /// (sample frequency) and the refresh timer make on their own meanwhile.</summary>
        public string[] Calls(Action action)
        {
            int mark = log.Count;
            action();
            return log.Since(mark).Where(c => !c.Contains("GetSampleFrequency") && !c.EndsWith("RefreshChopper")).ToArray();
        }

        public static void Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(50);
            }
        }

        /// <summary>Keeps the lines written to the console, and writes them on.</summary>
        sealed class LineLog : TextWriter
        {
            readonly TextWriter console;
            public LineLog(TextWriter console) { this.console = console; }
            readonly List<string> lines = new List<string>();
            readonly StringBuilder current = new StringBuilder();
            public override Encoding Encoding { get { return Encoding.UTF8; } }
            public int Count { get { lock (lines) return lines.Count; } }
            public string[] Since(int mark) { lock (lines) return lines.Skip(mark).ToArray(); }
            public override void Write(char c)
            {
                lock (lines)
                {
                    console.Write(c);
                    if (c == '\n') { lines.Add(current.ToString().TrimEnd('\r')); current.Clear(); }
                    else current.Append(c);
                }
            }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection { }
}
