// Stand-in for the maker's acquisition interfaces (RaltaLia.AcqInterfaces) and network helpers
// (RaltaLia.Net), written from the program's calls: the remoting contracts between the program,
// the acquisition service (LVDacEmsAcq) and a host program.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>Object factory served over .NET Remoting.</summary>
    public interface IFactory
    {
        object CreateInstance(Type interfaceType, object[] args);
        object GetMultiInstanceOf(Type type, int index);
        object CreateMultiInstance(Type type, int index, object[] args);
    }

    public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);
    public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);
    public delegate void InstrumentAskingHandler(LVInstrumentEventArgs e);
    public delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);
    public delegate void InstrumentSettingsForDataTableChangedHandler();
    public delegate void InstrumentRangeUpdateNeededHandler(int range, int moduleIndex);

    public interface IInstrument
    {
        event InstrumentClosingHandler Closing;
        event InstrumentLoadedHandler Loaded;
        event InstrumentAskingHandler AskingData;
    }

    public interface ISavingStateInstrument
    {
        event InstrumentSavingStateHandler SavingState;
    }

    public interface IDataTableEms
    {
        event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;
    }

    public interface IRangeEI
    {
        event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;
    }

    [Serializable]
    public class LVInstrumentEventArgs : EventArgs
    {
        public LVInstrumentEventArgs(object instrument) : this(instrument, 0) { }
        public LVInstrumentEventArgs(object instrument, int instance)
        {
            InstrumentName = instrument.GetType().Name;
            Instance = instance;
        }
        public string InstrumentName { get; private set; }
        public int Instance { get; private set; }
    }

    [Serializable]
    public class LVSavedStateEventArgs : EventArgs
    {
        public LVSavedStateEventArgs(IEmsSerializable state, Type stateType)
        {
            State = state;
            StateType = stateType;
        }
        public IEmsSerializable State { get; private set; }
        public Type StateType { get; private set; }
    }

    /// <summary>What the host's forms proxy of an instrument answers.</summary>
    public interface IWindowsFormProxy
    {
        void Close();
        void SetLanguage(string language);
        void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
        void GetTableData(ref ArrayList data);
        IEmsSerializable GetSettings();
        void SetSettings(IEmsSerializable settings, string daiVersion);
        void AvailablePackages(int[] packages9063, int packages8960);
        void StopChopper();
        void ReconnectChopper();
        void SetACNetwork(LVEmsGlobal.ACNetwork network);
        void Set8960NotAvailable();
        void Set8960Available();
        void SetDAIOpened(int moduleIndex);
        void SetDAIClosed();
        void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);
        LVEmsGlobal.ConnectionState GetConnectionState();
    }

    /// <summary>One row of the host's data table: a setting or meter, its unit.</summary>
    [Serializable]
    public class LVRecordSetting
    {
        public LVRecordSetting() { }
        public LVRecordSetting(string instrument, string name, string unit, string comment)
        {
            Instrument = instrument; Name = name; Unit = unit; Comment = comment;
        }
        public string Instrument, Name, Unit, Comment;
        public override string ToString() { return Name + " [" + Unit + "]"; }
    }

    /// <summary>One value of the host's data table.</summary>
    [Serializable]
    public class LVRecordData
    {
        public LVRecordData() { }
        public LVRecordData(string instrument, string name, float value)
        {
            Instrument = instrument; Name = name; Value = value;
        }
        public string Instrument, Name;
        public float Value;
        public override string ToString() { return Name + " = " + Value; }
    }

    public interface IAcqDataProvider
    {
        LVAcqData[] GetData();
    }

    public interface IAcqClient
    {
    }

    public delegate IAcqDataProvider InitializeAcq();
    public delegate void UpdateData(LVAcqData[] data);
}

namespace RaltaLia.Net
{
    public static class LVTcpBase
    {
        /// <summary>The port of a tcp://host:port/name URI.</summary>
        public static int ParseURIPort(string uri)
        {
            return new Uri(uri).Port;
        }

        /// <summary>Registers a client and server TCP channel on a free port, once.</summary>
        public static void EnsureChannel()
        {
            lock (typeof(LVTcpBase))
            {
                if (ChannelServices.GetChannel("tcp") != null) return;
                IDictionary props = new Hashtable();
                props["port"] = 0;
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
                server.TypeFilterLevel = TypeFilterLevel.Full;
                ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            }
        }
    }
}
