// Stand-in for the maker's application framework (namespace RaltaLia), written from the
// program's calls: the instrument, its module and the remoting factory and form proxy that a
// host program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia
{
    public interface IInitializable
    {
        int Initialize();
    }

    /// <summary>An application: one instance per type, its main form, settings and the
    /// acquisition factory it reaches the service through.</summary>
    public abstract class LVApp : MarshalByRefObject, IDisposable
    {
        static readonly Dictionary<Type, LVApp> apps = new Dictionary<Type, LVApp>();

        protected IFactory mAcqFactory;
        protected Form mMainForm;
        protected LVAppSettings mSettings;
        readonly IntPtr wndParent;

        protected LVApp(IFactory acqFactory, string ahMainWnd)
        {
            mAcqFactory = acqFactory;
            long handle;
            wndParent = new IntPtr(long.TryParse(ahMainWnd, out handle) ? handle : 0);
            lock (apps) apps[GetType()] = this;
        }

        public static LVApp GetApp(Type type)
        {
            lock (apps)
            {
                LVApp app;
                return type != null && apps.TryGetValue(type, out app) ? app : null;
            }
        }

        public Form MainForm { get { return mMainForm; } }
        public LVAppSettings Settings { get { return mSettings; } }
        public IntPtr GetWndParent() { return wndParent; }

        public virtual void Dispose()
        {
            lock (apps) apps.Remove(GetType());
        }

        public override object InitializeLifetimeService() { return null; }
    }

    public abstract class LVInstrument : LVApp
    {
        protected LVInstrument(IFactory acqFactory, string ahMainWnd) : base(acqFactory, ahMainWnd) { }
    }

    /// <summary>The module an instrument is attached to: its forms and the acquisition factory.</summary>
    public abstract class LVModule : IDisposable
    {
        protected IFactory mAcqFactory;
        readonly ArrayList controls = new ArrayList();

        public IFactory AcqFactory { get { return mAcqFactory; } }
        public IList Controls { get { return controls; } }
        public int ClientPort { get; set; }

        /// <summary>The first form added to Controls.</summary>
        public Form ModuleForm
        {
            get
            {
                foreach (object c in controls)
                    if (c is Form) return (Form)c;
                return null;
            }
        }

        public virtual void Dispose() { }
        public abstract void StartInstrument(Type instrument);
        protected abstract void InitializeAcq();
        protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);
        protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);
        protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);
    }

    /// <summary>The object an application serves over remoting.</summary>
    public abstract class LVAppFactory : MarshalByRefObject, IFactory
    {
        public abstract object CreateInstance(Type interfaceType, object[] args);
        public object GetMultiInstanceOf(Type type, int index) { return CreateInstance(type, null); }
        public object CreateMultiInstance(Type type, int index, object[] args) { return CreateInstance(type, args); }
        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>Hands a host's calls to the instrument's main form.</summary>
    public abstract class LVAppFormProxy : MarshalByRefObject, IWindowsFormProxy
    {
        public delegate void SetLanguageGoodThread(string language);
        public delegate void GetTableSettingThreadSafe(ref string instrument, ref string instrumentName, ref ArrayList setting);
        public delegate void GetTableDataThreadSafe(ref ArrayList data);
        public delegate void AvailablePackagesThreadSafe(int[] packages9063, int packages8960);

        protected Form mInstrumentMainForm;
        protected bool mInstrumentIsClosing;

        protected LVAppFormProxy(Form f)
        {
            mInstrumentMainForm = f;
            f.Closing += delegate { mInstrumentIsClosing = true; };
        }

        public override object InitializeLifetimeService() { return null; }

        public abstract void Close();
        public abstract void SetLanguage(string language);
        public abstract void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
        public abstract void GetTableData(ref ArrayList data);
        public abstract IEmsSerializable GetSettings();
        public abstract void SetSettings(IEmsSerializable settings, string daiVersion);
        public abstract void AvailablePackages(int[] packages9063, int packages8960);
        public abstract void StopChopper();
        public abstract void ReconnectChopper();
        public abstract void SetACNetwork(LVEmsGlobal.ACNetwork network);
        public abstract void Set8960NotAvailable();
        public abstract void Set8960Available();
        public abstract void SetDAIOpened(int moduleIndex);
        public abstract void SetDAIClosed();
        public abstract void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);
        public abstract LVEmsGlobal.ConnectionState GetConnectionState();
    }
}
