namespace RaltaLia.Instruments.LVChopperCTRL
{
	using System;
	using System.Collections;
	using System.Drawing.Printing;
	using System.Resources;
	using System.Reflection;

	using RaltaLia;
	using RaltaLia.Acq;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;
	using RaltaLia.Windows.GuiComponents;
	using RaltaLia.Settings;
	using WeifenLuo.WinFormsUI.Docking;
	
	/// <summary>
	/// This class represents the module to which the CHOPPER instrument is attached.
	/// It allows the user to configure the settings of the instrument via the SettingsPanel.
	/// </summary>
	public class LVChopperCTRLModule : LVModule, IInitializable
	{
		#region Attributes
		
		/// <summary>
		/// A reference to the ModuleForm to access to some components properties.
		/// </summary>
		protected LVChopperCTRLModuleForm moduleForm;
		
		/// <summary>
		/// Holds the handle of the top window of this application.
		/// </summary>
		protected IntPtr mParentWindow;
		
		/// <summary>
		/// Holds the acquisition interface for the chopper data.
		/// This object is an instance of the LVAcqClient class.
		/// </summary>
		private IAcqClient acqClient = null;
        private IAcqClient acqClientScada = null;
        //Ticket 4120
        private IAcqClient acqClient8960Scada = null;

        // Data
		private LVChopperData chopperData;
		private LVChopperCTRLDataScada chopperCTRLDataScada;
		//Ticket 4120
        private LVChopperCTRL8960DataScada chopperCTRL8960DataScada;
		private int module9063Index = -1;
		#endregion
				
		#region Constructor And Initializer Methods
		
		/// <summary>
		/// Creates a new module. There must be one instance of this class per instance of this instrument.
		/// </summary>
		/// <param name="hParent">Handle of the top window. If a window, use its 'Handle' property. If a C# Action, you can provide NULL</param>
		/// <param name="port">Port used to communicate with the acquisition daemon</param>
		public LVChopperCTRLModule(IntPtr hParent, int port)
		{
			mParentWindow = hParent;
			
		    // This opens a .NET Remoting proxy to the local acquisition daemon on the given port.
		    // No connection is made until the first call goes through the proxy.
		    mAcqFactory = (IFactory)Activator.GetObject( typeof(IFactory), "tcp://localhost:" + port + "/LVDacEmsAcq.rem" );
		    
		}
		
		/// <summary>
		/// Disposes all resources from this module, stopping the acquisition threads.
		/// </summary>
		public override void Dispose()
		{
			((LVAcqClient)acqClient)?.StopThread();
            ((LVAcqClient)acqClientScada)?.StopThread();
            ((LVAcqClient)acqClient8960Scada)?.StopThread();
            // Clients that StartThreads has not created yet are skipped.
            base.Dispose();
		}
		
		/// <summary>
		/// Instantiates the various forms of this module. This method is executed once
		/// LoadModule method is called.
		/// </summary>
		public virtual int Initialize()
		{
			// The form is given the top window handle, kept in moduleForm and added to Controls.
			moduleForm = new LVChopperCTRLModuleForm(mParentWindow);
			Controls.Add(moduleForm);
			return 0;
		}
		
		/// <summary>
		/// Called when the settings of the SettingsPanel change.
		/// </summary>
		/// <param name="sender">Not specified. You should ignore this parameter.</param>
		/// <param name="args">Not specified. You should ignore this parameter.</param>
		public virtual void OnSettingsChanged(Object sender, EventArgs args)
		{
		}
		
		/// <summary>
		/// pars the global Settingspanel into the comunication class.	
		/// </summary>
		/// <param name="chopperSerialize">Comunication class filled with data from SettingsPanel</param>
		/// <param name="settings">Object that holds the actual settings of the instrument</param>
		public void GetSettings(ref LVChopperCtrlSerializable chopperSerialize, LVChopperCTRLSettings settings)
		{ 
			// The helper constructor does the copying into chopperSerialize, so no return value is
			// needed.
			new LVChopperCTRLHelper(ref chopperSerialize, settings);
		}
		
		/// <summary>
		/// sets the deserialized Object from the Core Application Service to the local settings of the instrument
		/// </summary>
		/// <param name="chopperDeserialize">Object with the saved settings of the instrument</param>
		/// <param name="settings">local Instance of the settings of the instrument</param>
		public void SetSettings(LVChopperCtrlSerializable chopperDeserialize, LVChopperCTRLSettings settings)
		{
			// The helper constructor writes the deserialized values into settings.
			new LVChopperCTRLHelper(chopperDeserialize, settings);
		}
		
		/// <summary>
		/// Method to get the Settingspanel from the intrument to apply settings stored in Report.
		/// </summary>
		public LVChopperCTRLSettingsPanel SettingsPanel
		{
			get
			{
				return moduleForm.ChopperCTRLSettingsPanel;
			}
		}

		/// <summary>
		/// Method is executed if start button is pressed
		/// </summary>
		public override void StartInstrument(Type instrument)
		{
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Method is executed to start the threads for the units.
		/// </summary>
		public void StartThreads() 
		{
			// Monitoring format for Data
			acqClient = new LVAcqClient(new InitializeAcq(InitializeData), new UpdateData(UpdateData));
			(acqClient as LVAcqClient).ResumeThread();
			
            // All three clients share one UpdateData callback, which tells the payloads apart by
            // type at runtime.
            acqClientScada = new LVAcqClient(new InitializeAcq(InitializeDataScada), new UpdateData(UpdateData));
            (acqClientScada as LVAcqClient).ResumeThread();

			//Ticket 4120
            acqClient8960Scada = new LVAcqClient(new InitializeAcq(Initialize8960DataScada), new UpdateData(UpdateData));
            (acqClient8960Scada as LVAcqClient).ResumeThread();
        }

        /// <summary>
        /// This sets the acquisition instance used by the chopper and supervisory providers and by
        /// the sample frequency lookup, and must be called before StartThreads.
        /// </summary>
        public void SetModule9063Index(int index)
		{
			module9063Index = index;
		}
		
		#endregion
		#region Private Methods
		#region Acquisition management Related
		
		/// <summary>
		/// Initializes the acquisition
		/// </summary>
		protected override void InitializeAcq() 
		{
		}
		
		/// <summary>
		/// Initializes the acquisition for a data, ToDataProvider.
		/// </summary>
		protected IAcqDataProvider InitializeData()
		{
			LVChopperCTRL app = (LVChopperCTRL)LVApp.GetApp(typeof(LVChopperCTRL));
			
			//Ticket 4120
			LVBasicAcqDataProvider dataProvider = null;
			IFactory factory = app.AcqFactory;
            // This uses module9063Index as it is when the thread initializes, so
            // SetModule9063Index must be called before StartThreads or instance -1 is requested.
            dataProvider = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);
			
            dataProvider.InitDataReception(typeof(LVChopperData), module9063Index, 1);
			
			return dataProvider;
		}

		/// <summary>
		/// Initializes the acquisition for a data, ToDataProviderScada.
		/// </summary>
		protected IAcqDataProvider InitializeDataScada()
		{
			LVChopperCTRL app = (LVChopperCTRL)LVApp.GetApp(typeof(LVChopperCTRL));
			
			//Ticket 4120
			LVBasicAcqDataProvider dataProvider = null;
			IFactory factory = app.AcqFactory;
            // This uses the same instance index as the chopper data provider, so both threads read
            // from the same acquisition instance.
            dataProvider = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);
			
            dataProvider.InitDataReception(typeof(LVChopperCTRLDataScada), module9063Index, 1);
			return dataProvider;
		}

		/// <summary>
		/// Initializes the acquisition for Ticket 4120, ToDataProviderScada.
		/// </summary>
		protected IAcqDataProvider Initialize8960DataScada()
		{
			LVChopperCTRL app = (LVChopperCTRL)LVApp.GetApp(typeof(LVChopperCTRL));
			
			//Ticket 4120
			LVBasicAcqDataProvider dataProvider = null;
			IFactory factory = app.AcqFactory;
            // This provider always uses instance 0, unlike the other two, which use the module
            // 9063 index.
            dataProvider = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), 0, null);
			
            dataProvider.InitDataReception(typeof(LVChopperCTRL8960DataScada), 0, 1);
			return dataProvider;
		}
		
		/// <summary>
		/// Method from Multithreading.
		/// </summary>
		/// <param name="aData">Array of LVAcqData-Objects</param>
		protected void UpdateData(LVAcqData[] aData) 
		{
			// A null or empty batch from any of the three threads returns at once, leaving the
			// form with its last shown values.
			if(aData == null || aData.Length == 0) return; 
			try 
			{
				//Ticket 4120
				chopperData = (LVChopperData)aData[0];
				
				ArrayList allData = chopperData.GetAllChannels();
			
				((LVChopperCTRLModuleForm)ModuleForm).UpdateData((float[]) allData[0]);
			} 
			catch
			{
				try
				{
					// This branch runs for anything that is not chopper data, including failures
					// thrown inside the first branch's form update, so an error there is retried
					// as supervisory data.
					chopperCTRLDataScada = (LVChopperCTRLDataScada)aData[0];
				
					LVModule module = LVChopperCTRL.GetApp().Module;
                	IFactory factory = module.AcqFactory;
                	// The sample frequency comes from the controller at the current 9063 index, so
                	// that index must be set before the supervisory thread delivers data.
                	IEmsDaiController daiController = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
                	float sampleFrequency = daiController.GetSampleFrequency(0);

					
					float[] allData = chopperCTRLDataScada.GetAllData(module9063Index,sampleFrequency);

				
				    ((LVChopperCTRLModuleForm)ModuleForm).UpdateDataScada(allData);
				}
				catch
				{
                    //Ticket 4120
                    try
                    {
                        // This last branch swallows every exception, so a failing cast or form
                        // update here leaves no trace.
                        chopperCTRL8960DataScada = (LVChopperCTRL8960DataScada)aData[0];

                        LVModule module = LVChopperCTRL.GetApp().Module;
                        IFactory factory = module.AcqFactory;
                        // This controller instance is fetched but never read in this branch.
                        IEmsDaiController daiController = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), 0);

                        float[] allData = chopperCTRL8960DataScada.GetAllData();


                        ((LVChopperCTRLModuleForm)ModuleForm).Update8960DataScada(allData);
                    }
                    catch 
                    {
                    }
				}
				
			}
		}
		#endregion
		
		/// <summary>
		/// Initializes the relationship with the remote object.
		/// </summary>
		protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri) 
		{
		}
		
		/// <summary>
		/// Event is raised when instrument is closing.
		/// </summary>
		protected override void OnInstrumentClosing(LVInstrumentEventArgs e) 
		{
		}
		
		/// <summary>
		/// Event is raised when instrument is loaded.
		/// </summary>
		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e) 
		{
		}
		#endregion
	}
}
