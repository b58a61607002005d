/*
 * Runs a chopper control instrument as its own Windows Forms process, which a parent acquisition
 * application drives over .NET remoting. Main reads a remote URI, a window handle, a client port
 * and optional module and instance indexes from the command line, then builds and initializes the
 * module. The instrument constructor registers a TCP channel on the client port that serves the
 * factory, and hooks the module form's Load and Closed events. Main hands the module index to the
 * form and the module before it starts the threads and the message loop. Closing the form saves
 * state, raises Closing, then disposes the instrument and its module.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
	using System;
	using System.Windows.Forms;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Tcp;
	using System.Runtime.Serialization.Formatters;

	using RaltaLia.AcqInterfaces;
	using RaltaLia.Localization;
	using RaltaLia.LVDacEms.LVEmsCommon;
    using System.Threading;
    using System.Collections;

	/// <summary>
	/// Summary description for LVChopperCTRL.
	/// </summary>
	public class LVChopperCTRL : LVInstrument, IInstrument, IDataTableEms, ISavingStateInstrument, IRangeEI, IDisposable
	{
		#region Properties
		#region Protected

        protected LVChopperCTRLModule module;
        protected RaltaLia.LVDacEms.LVEmsCommon.LVAppSettings appSettings;
        /// <summary>
        /// Static and set in the constructor; GetApp uses it to find the running instance, so
        /// GetApp works only after an instrument has been constructed.
        /// </summary>
        protected static System.Type chopperCTRLType;

        /// <summary>
        /// Static so that SendRangeUpdateNeeded reports the index Main chose; it stays 0 until Main
        /// assigns it.
        /// </summary>
        private static int module9063Index = 0;

		#endregion

		#region Private
            /// <summary>
            /// Instance index from the fifth command-line argument, or 0; it is sent with the
            /// Loaded and Closing events.
            /// </summary>
            private int instance;
		#endregion

	    #region Events
		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;
		public event InstrumentAskingHandler AskingData;
		public event InstrumentSavingStateHandler SavingState;
		public event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;
		public event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;
		#endregion

		#endregion

		#region Methodes

		#region Constructeurs
		/// <summary>
		/// The base gets a remoting proxy for IFactory built from uri. ModuleForm must already
		/// exist on the module because its events are hooked here.
		/// </summary>
		public LVChopperCTRL(LVChopperCTRLModule chopperCTRLModule, string uri, string ahMainWnd, int index) : base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
		{
			// The channel must be open before the parent can call back into this process through
			// the factory.
			InitRemoteService(typeof(LVChopperCTRL), typeof(LVChopperCTRLFactory), chopperCTRLModule.ClientPort);

		    this.instance = index;

		    this.mMainForm = chopperCTRLModule.ModuleForm;
            module = chopperCTRLModule;
            chopperCTRLType = GetType();

            mSettings = new RaltaLia.LVDacEms.LVEmsCommon.LVAppSettings();

			this.mMainForm.Closed += new EventHandler(OnMainFormClosing);
			this.mMainForm.Load += new EventHandler(OnMainFormLoading);

        }

		//Destructeur
		public override void Dispose()
		{
			// Removing a new delegate instance works because delegates compare equal by target and
			// method.
			this.mMainForm.Closed -= new EventHandler(this.OnMainFormClosing);
			this.mMainForm.Load -= new EventHandler(this.OnMainFormLoading);

			module.Dispose();
			base.Dispose();
		}

		#endregion

		#region Public
		public static LVChopperCTRL GetApp()
		{
			return (LVChopperCTRL)LVApp.GetApp(LVChopperCTRL.chopperCTRLType);
		}

	    public RaltaLia.AcqInterfaces.IFactory AcqFactory
	    {
            get
            {
                return mAcqFactory;
            }
	    }

        public LVChopperCTRLModule Module
        {
            get
            {
                return module;
            }
        }

		#region Events Management
		public void OnSettingsChanged(object sender, EventArgs e)
		{
		}

		#endregion
		#endregion

		#region Main
        public void run()
        {
            Application.Run(this.mMainForm);
        }

        public void AskData()
        {
            if (AskingData != null)
            {
                this.AskingData(new LVInstrumentEventArgs(this));
            }
        }

        public void SendSettingsForDataTableChanged()
        {
            if (this.SettingsForDataTableChanged != null)
            {
                this.SettingsForDataTableChanged();
            }
        }

        /// <summary>
        /// The enum goes out as its int value, paired with the static module index.
        /// </summary>
        public void SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection value)
        {
            if (this.RangeUpdateNeeded != null)
                this.RangeUpdateNeeded((int) value, module9063Index);
        }

 

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            LVLanguage.InitializeResourceManager();
            Application.EnableVisualStyles(); //design des fenetres en mode XP

            LVChopperCTRL LVChopperCTRLInstrument;
            LVChopperCTRLModule moduleInstance;

            // args[0] is the remote URI (its port is parsed), args[1] the parent window handle as
            // an integer, args[2] the client port; args[3] (module index) and args[4] (instance
            // index) are optional.
            if (args.Length >= 3)
            {
                int remotePort = RaltaLia.Net.LVTcpBase.ParseURIPort(args[0]);
                int clientPort = Int32.Parse(args[2]);
                moduleInstance = new LVChopperCTRLModule(new System.IntPtr(System.Convert.ToInt32(args[1])), remotePort);
                moduleInstance.ClientPort = clientPort;

                moduleInstance.Initialize();
                LVChopperCTRLInstrument = new LVChopperCTRL(moduleInstance, args[0], args[1], args.Length > 4 ? System.Convert.ToInt32(args[4]) : 0);
            }
            else
            {
                // Started alone, the program uses a zero window handle and fixed local ports.
                int remotePort = 9185;
                moduleInstance = new LVChopperCTRLModule(new System.IntPtr(0), remotePort);
                moduleInstance.Initialize();
                LVChopperCTRLInstrument = new LVChopperCTRL(moduleInstance, "tcp://localhost:9165/LVDacEmsAcq.rem", "", 0);

            }
            var moduleForm = ((LVChopperCTRLModuleForm)moduleInstance.ModuleForm);
            // Started alone, the program drives the first module (index 0).
            int index = args.Length > 3 ? System.Convert.ToInt32(args[3]) : 0;
            // The form, the module and the static field all get the same index before any thread
            // starts.
            moduleForm.SetModule9063Index(index);
            module9063Index = index;

            moduleInstance.SetModule9063Index(index);

            // Application.Run blocks until the main form closes, so the threads must be started
            // first.
            moduleInstance.StartThreads();
            LVChopperCTRLInstrument.run();

			
		}


		#endregion

		#endregion

		#region Securité (Heritage, ...)
        private static void InitRemoteService(Type instrumentType, Type instrumentFactoryType, int portNumber)
		{
			// The channel name comes from the instrument type's full name. rejectRemoteRequests
			// makes the TCP channel refuse connections from other machines.
			string sChannelName = instrumentType.FullName + ".Channel";
			IDictionary ht = new System.Collections.Hashtable();
			ht["name"] = sChannelName;
			ht["port"] = portNumber;
			ht["rejectRemoteRequests"] = true;
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			// Full lets the binary formatter deserialize every type, including object references
			// passed back by the parent.
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			IChannel channel = new TcpChannel(ht, new BinaryClientFormatterSinkProvider(), provider);
			ChannelServices.RegisterChannel(channel, false);
            // In Singleton mode one factory object answers every remote call, published under
            // "<factory type name>.rem".
            RemotingConfiguration.RegisterWellKnownServiceType(instrumentFactoryType, instrumentFactoryType.Name + ".rem", WellKnownObjectMode.Singleton);
		}

		private void OnMainFormLoading(object sender, EventArgs e)
		{
			// Pumps messages for up to about one second (10 × 100 ms) while waiting for a Loaded
			// subscriber. If none appears, the event is skipped.
			for (int i = 0; this.Loaded == null && i < 10; ++i)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}

			if (this.Loaded != null)
				this.Loaded(new LVInstrumentEventArgs(this, instance));
		}

		private void OnMainFormClosing(object sender, EventArgs e)
		{
			// State is saved before Closing is raised and before Dispose unhooks the events and
			// disposes the module.
			this.SaveState();
			if (this.Closing != null)
				this.Closing(new LVInstrumentEventArgs(this, this.instance));
			this.Dispose();
		}

		private void SaveState()
		{
			if (this.SavingState != null)
			{
                // This runs only when SavingState has a listener. The module fills the
                // serializable object from the GUI settings.
                LVChopperCTRLModule appModule = LVChopperCTRL.GetApp().Module;
                LVChopperCTRLSettings GUISettings = ((LVChopperCTRLModuleForm)appModule.ModuleForm).SettingsChopper;
                var serializable = new RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable();
                appModule.GetSettings(ref serializable, GUISettings);
                this.SavingState(new LVSavedStateEventArgs(serializable, serializable.GetType()));
			}
		}
		#endregion
	}
}
