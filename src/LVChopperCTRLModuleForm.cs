/*
 * Hosts a chopper-control window that docks a chopper graphic with five meters, a diagram or SCADA
 * document and two settings grids, and turns the visible meters and settings into table records.
 * The host creates the form with a parent window handle and calls SetModule9063Index to choose the
 * EMS controller, whose serial number then filters connection-state updates. Load fetches the
 * controller, builds the panels, runs the Initialize override, shows the normal view and opens the
 * choppers; Closing stops refreshing, writes a Stop command and closes them. A 500 ms timer,
 * running only in continuous refresh, writes refresh requests into the settings object, and the
 * scadaView flag decides which panel receives meter data and which refresh name is written.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;
using RaltaLia.AcqInterfaces;
using WeifenLuo.WinFormsUI.Docking;


namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Description résumée de LVChopperCTRLModuleForm.
	/// </summary>
	public class LVChopperCTRLModuleForm : LVModuleForm, ITranslatableContainer
	{

		protected LVChopperCTRLSettingsPanel				settingsPanel;              // Panel contenant le menu "propriétés"
		protected LVChopperCTRLSettingsPanel8960			settingsPanel8960;
		protected LVChopperCTRLGraphicPanel					chopperCtrlGraphic;         // affichage du chopper
		private   LVChopperCTRLSettings						settings;                   // settings propre à la 9064
		
		private   LVChopperCTRLSettings8960					settings8960;              // Settings du module 8960   
		private   LVChopperCTRLConnectionsForm				connectionsForm;
		private   LVChopperCTRLSchematicForm				schematicForm;
		private   LVChopperCTRLDiagramPanel					diagramPanel;
		private   LVChopperCTRLScadaPanel					scadaPanel;
		/// <summary>
		/// Defaults to 0 until SetModule9063Index runs; OnLoad and OnClosing use it to fetch the
		/// controller instance from the acquisition factory.
		/// </summary>
		private   int										module9063Index;                 // Index du module EMS (1,2,3 ou 4)
		/// <summary>
		/// True while the SCADA document is shown; it routes UpdateData and chooses between the
		/// "RefreshScadaMeters" and "Refresh" writes on each timer tick.
		/// </summary>
		private   bool										scadaView = false;
		/// <summary>
		/// Dock state of settingsPanel saved by ShowScada before it forces auto-hide, and restored
		/// by ShowNormal.
		/// </summary>
		private   WeifenLuo.WinFormsUI.Docking.DockState	settingsDockState = 
		                                                     WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
		/// <summary>
		/// Unconnected until the first SetConnectionState for this serial number.
		/// </summary>
		private   LVEmsGlobal.ConnectionState				connectionState = LVEmsGlobal.ConnectionState.Unconnected;
		/// <summary>
		/// Created in the constructor but started only by StartContinuousRefresh; its Elapsed
		/// handler runs on a thread-pool thread because no SynchronizingObject is set.
		/// </summary>
		private   System.Timers.Timer						timerRefresh;
		private   IEmsDaiController							moduleEms;                        // Objet EMS
        /// <summary>
        /// Starts empty and is set by SetModule9063Index; SetConnectionState ignores any serial
        /// number that differs from it.
        /// </summary>
        private   string									serialNumber = "";                        // Numéro de série de carte

		// SWP_SHOWWINDOW | SWP_NOMOVE | SWP_NOSIZE
		private const uint									TopMostFlags = 0x0043;

		private   System.ComponentModel.IContainer			components;
		private   RaltaLia.Windows.Forms.LVModuleMenu		mainMenu;
		private   System.Windows.Forms.MenuItem				fileMenu;
		private   System.Windows.Forms.MenuItem				fileCloseMenu;
		private   System.Windows.Forms.MenuItem				viewMenu;
		private   System.Windows.Forms.MenuItem				settingsMenu;
		private   System.Windows.Forms.MenuItem				helpMenu;
		private   System.Windows.Forms.MenuItem				contentsMenu;
		private   RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private   RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;
		private   System.Windows.Forms.MenuItem				menuItem1;
		private   System.Windows.Forms.MenuItem				viewRefreshMenu;
		private   System.Windows.Forms.MenuItem				viewContinuousRefreshMenu;
		private   System.Windows.Forms.MenuItem				viewScadaMenu;
		private   System.Windows.Forms.StatusStrip			statusStrip;
		private   System.Windows.Forms.ToolStripStatusLabel	toolStripStatusLabelSerialNumber;
		private   WeifenLuo.WinFormsUI.Docking.DockPanel	dockPanelMeters;
		private   WeifenLuo.WinFormsUI.Docking.DockPanel	dockPanel;
		private   System.Windows.Forms.MenuItem				menuZoomIn;
		private   System.Windows.Forms.MenuItem				menuZoomOut;
		private   System.Windows.Forms.MenuItem				menuItem4;
		private   System.Windows.Forms.ToolStripStatusLabel	toolStripStatusLabelConnectState;

		#region Constructeurs et destructeur

		/// <summary>
		/// The order matters: designer controls must exist before the language provider is
		/// registered and the menu events are enabled, and both settings objects must exist before
		/// handlers are attached to their items. base.Initialize() is called explicitly, so the
		/// Initialize override below does not run here; it runs later from OnLoad, once moduleEms
		/// exists.
		/// </summary>
		public LVChopperCTRLModuleForm(IntPtr hParent) : base()
		{
			// Requis pour la prise en charge du Concepteur Windows Forms
			InitializeComponent();

			settings = new LVChopperCTRLSettings();
			settings8960 = new LVChopperCTRLSettings8960();

			// Ajout du fournisseur de chaine propre au formulaire et locale au projet
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

			// active les events automatique
			mainMenu.EnableItemEvents();
	
			base.Initialize();

			// change la fenêtre appelante
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

			// pour le menu de reglage, appelle la fonction de traitement des settings
			this.settings["ChopperType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.settings["StartStop"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);

			// The graphic panel is the single document of the lower meters dock panel and owns the
			// five meters and the continuous-refresh button used below.
			chopperCtrlGraphic = new LVChopperCTRLGraphicPanel();
			chopperCtrlGraphic.DockAreas = DockAreas.Document;
			chopperCtrlGraphic.Show(this.dockPanelMeters, WeifenLuo.WinFormsUI.Docking.DockState.Document);

			// crée le timer avec une période de 500 ms
			timerRefresh = new System.Timers.Timer();
			// 500 ms gives two refresh writes per second while continuous refresh is on.
			timerRefresh.Interval = 500;
			// call the "OnRefreshTick" function for each time out
			timerRefresh.Elapsed	+= new System.Timers.ElapsedEventHandler(this.OnRefreshTick);

			// Pour bloquer le "topmost"
			Activated					+= new EventHandler(LVChopperCTRLModuleForm_Activated);
			// Activated and Deactivate both reset the window's z-order flags through SetWindowPos;
			// see the two handlers below.
			Deactivate					+= new EventHandler(LVChopperCTRLModuleForm_Deactivate);
		}

		#endregion

		#region Méthodes publiques

		// Appelée automatiquement quand la langue du système est changée
		public override void OnTranslate(object sender, EventArgs e)
		{
			// The base translation runs first, then the title is reset from resource key LKEY_102
			// through the thread-safe setter, and the settings help texts are retranslated.
			base.OnTranslate(sender, e);
			// titre
			Type  resSource = typeof(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings);
			LVThreadSafe.SetPropertyFromResKey(this,resSource,"LKEY_102","Text",null);

			// Appelle les help setings à traduire
			settings.UpdateHelp();

		}

		/// <summary>
		/// Returns the translation resource manager that the localization library keeps for this
		/// assembly.
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		// Accesseurs
		public LVChopperCTRLSettingsPanel 	ChopperCTRLSettingsPanel 	{ get { return settingsPanel; } }
		public LVChopperCTRLSettingsPanel8960 ChopperCTRLSettingsPanel8960 	{ get { return settingsPanel8960; } }
		public LVChopperCTRLSettings 		SettingsChopper 			{ get { return settings; } }
		public LVChopperCTRLSettings8960 	Settings8960 			{ get { return settings8960; } }
		public LVChopperCTRLGraphicPanel 	ChopperCTRLGraphicPanel 	{ get { return chopperCtrlGraphic; } }
		public LVChopperCTRLConnectionsForm ConnectionsForm				{ get { return connectionsForm; } }
		public LVChopperCTRLSchematicForm	SchematicForm				{ get { return schematicForm; } }
		public LVChopperCTRLDiagramPanel	DiagramPanel				{ get { return diagramPanel; } }
		public LVChopperCTRLScadaPanel		ScadaPanel					{ get { return scadaPanel; } }

		/// <summary>
		/// Clears the parent handle set by the constructor, detaching this window from the host
		/// window.
		/// </summary>
		public void releaseParent()
		{
			// ferme la formlaire de chopper control avec son settings panel
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT,(IntPtr) 0);
		}

		/// <summary>
		/// Fills setting with one header record per visible meter or setting: the meter header
		/// carries the meter's current unit, and each setting carries a fixed unit such as "Hz",
		/// "%", "s", "A" or "V", or an empty string for gains. The items are visited in the same
		/// order and under the same visibility checks as GetTableData, so the two lists line up
		/// position by position; an item added to one method belongs at the same place in the
		/// other.
		/// </summary>
		public  void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			LVRecordSetting	record	= new LVRecordSetting();
            setting.Clear();
			
			// The instrument name is the type name of the application object, the same value
			// GetTableData and AddRecord use.
			instrument = LVChopperCTRL.GetApp().GetType().Name;
			instrumentName = Strings.LKEY_120;

			// 09063 meter
			// Chopper graphic meters
			if (chopperCtrlGraphic.Meter1.Visible)
			{
				// chopper graphic meter1
				record = new LVRecordSetting(instrument, chopperCtrlGraphic.Meter1.MeterName + ": " + chopperCtrlGraphic.Meter1.Description, chopperCtrlGraphic.Meter1.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(record);
			}

			if (chopperCtrlGraphic.Meter2.Visible)
			{
				// chopper graphic meter2
				record = new LVRecordSetting(instrument, chopperCtrlGraphic.Meter2.MeterName + ": " + chopperCtrlGraphic.Meter2.Description, chopperCtrlGraphic.Meter2.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(record);
			}

			if (chopperCtrlGraphic.Meter3.Visible)
			{
				// chopper graphic meter3
				record = new LVRecordSetting(instrument, chopperCtrlGraphic.Meter3.MeterName + ": " + chopperCtrlGraphic.Meter3.Description, chopperCtrlGraphic.Meter3.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(record);
			}
			if (chopperCtrlGraphic.Meter4.Visible)
			{
				// chopper graphic meter4
				record = new LVRecordSetting(instrument, chopperCtrlGraphic.Meter4.MeterName + ": " + chopperCtrlGraphic.Meter4.Description, chopperCtrlGraphic.Meter4.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(record);
			}
			if (chopperCtrlGraphic.Meter5.Visible)
			{
				// chopper graphic meter5
				record = new LVRecordSetting(instrument, chopperCtrlGraphic.Meter5.MeterName + ": " + chopperCtrlGraphic.Meter5.Description, chopperCtrlGraphic.Meter5.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(record);
			}

			// 09063 Settings
			// SwitchingFrequency
			if (settings["SwitchingFrequency"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["SwitchingFrequency"].DisplayName, "Hz", "");
			setting.Add(record);
			}

			// DutyCycle
			if (settings["DutyCycle"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["DutyCycle"].DisplayName, "%", "");
			setting.Add(record);
			}

			// SpeedCommand
			if (settings["SpeedCommand"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["SpeedCommand"].DisplayName, "r/min", "");
			setting.Add(record);
			}

			// AccRampChopper
			if (settings["AccRampChopper"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["AccRampChopper"].DisplayName, "s", "");
			setting.Add(record);
			}

			// DecRampChopper
			if (settings["DecRampChopper"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["DecRampChopper"].DisplayName, "s", "");
			setting.Add(record);
			}

			// AccRampChopper4Q
			if (settings["AccRampChopper4Q"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["AccRampChopper4Q"].DisplayName, "s", "");
			setting.Add(record);
			}

			// DecRampChopper4Q
			if (settings["DecRampChopper4Q"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["DecRampChopper4Q"].DisplayName, "s", "");
			setting.Add(record);
			}

			// AccRampInverter
			if (settings["AccRampInverter"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["AccRampInverter"].DisplayName, "s", "");
			setting.Add(record);
			}

			// DecRampInverter
			if (settings["DecRampInverter"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["DecRampInverter"].DisplayName, "s", "");
			setting.Add(record);
			}

			// AccRampFeedback
			if (settings["AccRampFeedback"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["AccRampFeedback"].DisplayName, "s", "");
			setting.Add(record);
			}

			// DecRampFeedback
			if (settings["DecRampFeedback"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["DecRampFeedback"].DisplayName, "s", "");
			setting.Add(record);
			}

			// Reference
			if (settings["Reference"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["Reference"].DisplayName, "%", "");
			setting.Add(record);
			}

			// Kp
			if (settings["Kp"].Visible)
			{
				// Kp, Ki and the current-control gains have no unit, so an empty string is passed.
				record = new LVRecordSetting(instrument, settings["Kp"].DisplayName, "", "");
			setting.Add(record);
			}

			// Ki
			if (settings["Ki"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["Ki"].DisplayName, "", "");
			setting.Add(record);
			}

			// CurrentControlKp
			if (settings["CurrentControlKp"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["CurrentControlKp"].DisplayName, "", "");
			setting.Add(record);
			}

			// CurrentControlKi
			if (settings["CurrentControlKi"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["CurrentControlKi"].DisplayName, "", "");
			setting.Add(record);
			}

			// CutOffFreq
			if (settings["CutOffFreq"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["CutOffFreq"].DisplayName, "Hz", "");
			setting.Add(record);
			}

			// CurrentLimit
			if (settings["CurrentLimit"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["CurrentLimit"].DisplayName, "A", "");
			setting.Add(record);
			}

			// Frequency
			if (settings["Frequency"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["Frequency"].DisplayName, "Hz", "");
			setting.Add(record);
			}

			// Voltage
			if (settings["Voltage"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["Voltage"].DisplayName, "V", "");
				setting.Add(record);
			}

			// KneeVoltage
			if (settings["KneeVoltage"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["KneeVoltage"].DisplayName, "V", "");
			setting.Add(record);
			}

			// KneeFrequency
			if (settings["KneeFrequency"].Visible)
			{
				record = new LVRecordSetting(instrument, settings["KneeFrequency"].DisplayName, "Hz", "");
			setting.Add(record);
			}
			
		}

		/// <summary>
		/// Produces one numeric record per visible meter and setting, in the order GetTableSetting
		/// uses; every value goes through AddRecord, which parses the text back to a float.
		/// </summary>
		public  void GetTableData(ref ArrayList data)
		{
			// Global objects
			string instrument = LVChopperCTRL.GetApp().GetType().Name;

			data.Clear();

			// 09063 meter
			// Chopper graphic meters
			if (chopperCtrlGraphic.Meter1.Visible)
			{
				// chopper graphic meter1
				Meter meter = chopperCtrlGraphic.Meter1;
				// Meter values are formatted with the meter's own precision string before
				// AddRecord parses them again, so the stored number is rounded to that precision.
				string precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}
			if (chopperCtrlGraphic.Meter2.Visible)
			{
				// chopper graphic meter2
				Meter meter = chopperCtrlGraphic.Meter2;
				string precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}
			if (chopperCtrlGraphic.Meter3.Visible)
			{
				// chopper graphic meter3
				Meter meter = chopperCtrlGraphic.Meter3;
				string precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}
			if (chopperCtrlGraphic.Meter4.Visible)
			{
				// chopper graphic meter4
				Meter meter = chopperCtrlGraphic.Meter4;
				string precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}
			if (chopperCtrlGraphic.Meter5.Visible)
			{
				// chopper graphic meter5
				Meter meter = chopperCtrlGraphic.Meter5;
				string precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}

			// 09063 Settings
			// SwitchingFrequency
			if (settings["SwitchingFrequency"].Visible)
			{
				// Setting values are formatted with plain ToString; values that are not numbers
				// fail to parse in AddRecord and are stored as 0.
				AddRecord(ref data, settings["SwitchingFrequency"].DisplayName, settings["SwitchingFrequency"].Value.ToString());
			}

			// DutyCycle
			if (settings["DutyCycle"].Visible)
			{
				AddRecord(ref data, settings["DutyCycle"].DisplayName, settings["DutyCycle"].Value.ToString());
			}

			// SpeedCommand
			if (settings["SpeedCommand"].Visible)
			{
				AddRecord(ref data, settings["SpeedCommand"].DisplayName, settings["SpeedCommand"].Value.ToString());
			}

			// AccRampChopper
			if (settings["AccRampChopper"].Visible)
			{
				AddRecord(ref data, settings["AccRampChopper"].DisplayName, settings["AccRampChopper"].Value.ToString());
			}

			// DecRampChopper
			if (settings["DecRampChopper"].Visible)
			{
				AddRecord(ref data, settings["DecRampChopper"].DisplayName, settings["DecRampChopper"].Value.ToString());
			}

			// AccRampChopper4Q
			if (settings["AccRampChopper4Q"].Visible)
			{
				AddRecord(ref data, settings["AccRampChopper4Q"].DisplayName, settings["AccRampChopper4Q"].Value.ToString());
			}

			// DecRampChopper4Q
			if (settings["DecRampChopper4Q"].Visible)
			{
				AddRecord(ref data, settings["DecRampChopper4Q"].DisplayName, settings["DecRampChopper4Q"].Value.ToString());
			}

			// AccRampInverter
			if (settings["AccRampInverter"].Visible)
			{
				AddRecord(ref data, settings["AccRampInverter"].DisplayName, settings["AccRampInverter"].Value.ToString());
			}

			// DecRampInverter
			if (settings["DecRampInverter"].Visible)
			{
				AddRecord(ref data, settings["DecRampInverter"].DisplayName, settings["DecRampInverter"].Value.ToString());
			}

			// AccRampFeedback
			if (settings["AccRampFeedback"].Visible)
			{
				AddRecord(ref data, settings["AccRampFeedback"].DisplayName, settings["AccRampFeedback"].Value.ToString());
			}

			// DecRampFeedback
			if (settings["DecRampFeedback"].Visible)
			{
				AddRecord(ref data, settings["DecRampFeedback"].DisplayName, settings["DecRampFeedback"].Value.ToString());
			}

			// Reference
			if (settings["Reference"].Visible)
			{
				AddRecord(ref data, settings["Reference"].DisplayName, settings["Reference"].Value.ToString());
			}

			// Kp
			if (settings["Kp"].Visible)
			{
				AddRecord(ref data, settings["Kp"].DisplayName, settings["Kp"].Value.ToString());
			}

			// Ki
			if (settings["Ki"].Visible)
			{
				AddRecord(ref data, settings["Ki"].DisplayName, settings["Ki"].Value.ToString());
			}

			// CurrentControlKp
			if (settings["CurrentControlKp"].Visible)
			{
				AddRecord(ref data, settings["CurrentControlKp"].DisplayName, settings["CurrentControlKp"].Value.ToString());
			}

			// CurrentControlKi
			if (settings["CurrentControlKi"].Visible)
			{
				AddRecord(ref data, settings["CurrentControlKi"].DisplayName, settings["CurrentControlKi"].Value.ToString());
			}

			// CutOffFreq
			if (settings["CutOffFreq"].Visible)
			{
				AddRecord(ref data, settings["CutOffFreq"].DisplayName, settings["CutOffFreq"].Value.ToString());
			}

			// CurrentLimit
			if (settings["CurrentLimit"].Visible)
			{
				AddRecord(ref data, settings["CurrentLimit"].DisplayName, settings["CurrentLimit"].Value.ToString());
			}

			// Frequency
			if (settings["Frequency"].Visible)
			{
				AddRecord(ref data, settings["Frequency"].DisplayName, settings["Frequency"].Value.ToString());
			}

			// Voltage
			if (settings["Voltage"].Visible)
			{
				AddRecord(ref data, settings["Voltage"].DisplayName, settings["Voltage"].Value.ToString());
			}

			// KneeVoltage
			if (settings["KneeVoltage"].Visible)
			{
				AddRecord(ref data, settings["KneeVoltage"].DisplayName, settings["KneeVoltage"].Value.ToString());
			}

			// KneeFrequency
			if (settings["KneeFrequency"].Visible)
			{
				AddRecord(ref data, settings["KneeFrequency"].DisplayName, settings["KneeFrequency"].Value.ToString());
			}
		}

		/// <summary>
		/// In SCADA view the array goes to the SCADA panel, otherwise to the chopper graphic
		/// meters; the caller does not need to know which view is active.
		/// </summary>
		public void UpdateData(float[] data)
		{
			if (scadaView)
			{
				scadaPanel.SetMeterData(data);
			}
			else
			{
				chopperCtrlGraphic.SetMeterData(data);
			}
		}
		/// <summary>
		/// Sends SCADA-specific meter data straight to the SCADA panel whatever view is shown.
		/// </summary>
		public void UpdateDataScada(float[] data)
		{
			scadaPanel.SetMeterDataScada(data);
		}

		public void Update8960DataScada(float[] data)
		{
			scadaPanel.SetMeter8960DataScada(data);
		}

		/// <summary>
		/// Toolbar buttons share the command ids of the menu, so both go through ProcessCommand.
		/// </summary>
		public void OnMeterToolbarButton(string id)
		{
			ProcessCommand(id);
		}

		/// <summary>
		/// Stopping is done only by writing Stop into the StartStop setting.
		/// </summary>
		public void StopChopper()
		{
			settings["StartStop"].Value = Settings.StartStopStatus.Stop;
		}

		/// <summary>
		/// FctChanged is set before the Stop write, so it is already true when StartStop changes.
		/// </summary>
		public void ReconnectChopper()
		{
			SettingsChopper.FctChanged = true;
			settings["StartStop"].Value = Settings.StartStopStatus.Stop;
		}

		/// <summary>
		/// Only the 9063 package list is forwarded to the chopper settings.
		/// </summary>
		public void AvailablePackages(int[] packages9063, int packages8960)
		{
			SettingsChopper.SetPackages(packages9063);
		}

		/// <summary>
		/// Requires moduleEms, which exists only after SetModule9063Index or OnLoad has run.
		/// </summary>
		public void RaiseError(LVEmsGlobal.ErrorType error)
		{
			moduleEms.SetErrorType9063(error);
		}

		// To emit ACNetwork signal
		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			// The settings are taken from the application's main form, then the network goes to
			// the diagram panel and the connections form; both exist only after OnLoad, so calling
			// this earlier would hit null references.
			LVChopperCTRLSettings settings = ((LVChopperCTRLModuleForm)(LVChopperCTRL.GetApp().MainForm)).SettingsChopper;
			settings.SetACNetwork(network);
			
			this.diagramPanel.SetACNetwork(network);
			this.connectionsForm.SetACNetwork(network);
			Refresh();
		}

		/// <summary>
		/// Fetches the controller instance with this index from the acquisition factory, then reads
		/// its serial number for the status bar and for filtering SetConnectionState. The state
		/// label is set to connected without asking the controller, and the index is passed to both
		/// the 9063 and 8960 settings.
		/// </summary>
		public void SetModule9063Index(int index)
		{		
			LVChopperCTRLSettings settings = ((LVChopperCTRLModuleForm)(LVChopperCTRL.GetApp().MainForm)).SettingsChopper;
			
			LVModule module = LVChopperCTRL.GetApp().Module;
			IFactory factory = module.AcqFactory;

			moduleEms = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), index);

			module9063Index = index;
            this.serialNumber = moduleEms.GetModuleSerialNumber();
			this.toolStripStatusLabelSerialNumber.Text = Strings.SerialNumberPrefix + this.serialNumber;
			this.toolStripStatusLabelConnectState.Text = Strings.StateConnected;
			this.toolStripStatusLabelConnectState.ForeColor = Color.Black;

			settings.SetModule9063Index(module9063Index);
			this.settings8960.SetModule9063Index(module9063Index);
		}

		public delegate void SetConnectionStateThreadSafe(string sn, LVEmsGlobal.ConnectionState state);
		/// <summary>
		/// Called from any thread: off the UI thread the call re-enters itself through Invoke, and
		/// on the UI thread it updates state and label only when sn matches the serial number of
		/// this form's module. Any state other than Connected shows the unconnected text in red.
		/// </summary>
		public void SetConnectionState(string sn, LVEmsGlobal.ConnectionState state)
		{
			if (this.InvokeRequired) 
			{
				SetConnectionStateThreadSafe d = new SetConnectionStateThreadSafe (SetConnectionState);
				this.Invoke (d, new object[] {sn, state});
			}
			else
			{
				if (this.serialNumber == sn)
				{
					this.connectionState = state;
					if (state == LVEmsGlobal.ConnectionState.Connected)
					{
						this.toolStripStatusLabelConnectState.Text = Strings.StateConnected;
						this.toolStripStatusLabelConnectState.ForeColor = Color.Black;
					}
					else
					{
						this.toolStripStatusLabelConnectState.Text = Strings.StateUnconnected;
						this.toolStripStatusLabelConnectState.ForeColor = Color.Red;
					}
				}
			}
		}

		public delegate LVEmsGlobal.ConnectionState GetConnectionStateThreadSafe();
		/// <summary>
		/// Invoke returns the result boxed as object, so it is cast back to the enum; on the UI
		/// thread the stored field is returned directly, Unconnected until a matching
		/// SetConnectionState.
		/// </summary>
		public LVEmsGlobal.ConnectionState GetConnectionState()
		{
			if (this.InvokeRequired) 
			{
				GetConnectionStateThreadSafe d = new GetConnectionStateThreadSafe (GetConnectionState);
				return (LVEmsGlobal.ConnectionState)this.Invoke (d);
			}
			else
			{
				return this.connectionState;
			}
		}
		/// <summary>
		/// Hides the diagram and the meter dock panel, saves the settings panel's dock state and
		/// auto-hides both settings panels, then shows the SCADA document and schematic form. Both
		/// settings objects receive "ScadaView", and SelectStartOrStopMeter starts continuous
		/// refresh. connectionsForm and schematicForm are used without checks, so this must run
		/// after OnLoad.
		/// </summary>
		public void ShowScada()
		{
			diagramPanel.Hide();
			this.dockPanelMeters.Hide();
			settingsDockState = settingsPanel.DockState;
			settingsPanel.DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
			settingsPanel8960.DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
			scadaPanel.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
			scadaView = true;
			connectionsForm.ScadaView = true;
			schematicForm.ScadaView = true;
			schematicForm.Show();
			this.settings8960.WriteSetting("ScadaView");
			this.settings.WriteSetting("ScadaView");
			SelectStartOrStopMeter();
		}

		/// <summary>
		/// Reverses ShowScada: restores the saved dock state, hides the 8960 panel and repositions
		/// knobs and meters. "NormalView" is written only when leaving SCADA view, so the first
		/// call from OnLoad writes nothing.
		/// </summary>
		public void ShowNormal()
		{
			scadaPanel.Hide();
			diagramPanel.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
			this.dockPanelMeters.Show();
			if (settingsPanel != null)
			{
				settingsPanel.DockState = settingsDockState;
			}
			// The 8960 settings panel is hidden in normal view and becomes reachable only as an
			// auto-hide panel in SCADA view.
			settingsPanel8960.Hide();
			chopperCtrlGraphic.UpdateKnobsAndMetersPosition();
			if (scadaView)
			{
				this.settings8960.WriteSetting("NormalView");
				this.settings.WriteSetting("NormalView");
			}
			scadaView = false;
			// The connections and schematic forms are created after the first ShowNormal of OnLoad.
			if (schematicForm != null)
			{
				connectionsForm.ScadaView = false;
				schematicForm.ScadaView = false;
				schematicForm.Hide();
			}
			SelectStartOrStopMeter();
		}
		#endregion

		#region Méthodes protégées
		//! Nettoyage des ressources utilisées
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Only ChopperType changes do anything: for the listed function types both refresh menus
		/// are enabled and continuous refresh starts, and for any other type, Unselected included,
		/// the menus are disabled and the timer stops.
		/// </summary>
		protected void OnSettingsChanged(Object sender, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "ChopperType":
					if (((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.SinglePhaseUnipolar)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FourQuadrantsChopperFacade)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FD4Q_PS2_PWM1)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FD4Q_PS3_PWM1)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FD4Q_PS1_PWM2)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FD4Q_PS2_PWM2)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.FD4Q_PS3_PWM2)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.DCToDCConverter)||
						((LVEmsChopper.FunctionType)settings["ChopperType"].Value == LVEmsChopper.FunctionType.ThreePhasePWM))
					{
						this.viewRefreshMenu.Enabled = true;
						this.viewContinuousRefreshMenu.Enabled = true;

						this.StartContinuousRefresh();
					}
					else
					{
						this.viewRefreshMenu.Enabled = false;
						this.viewContinuousRefreshMenu.Enabled = false;
						this.StopContinuousRefresh();
					}
					break;
				case "StartStop":
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs from OnLoad after moduleEms is fetched, because the settings panel needs the module
		/// serial number. Both grids are docked right, the graphic is activated, and ChopperType is
		/// reset to Unselected before all settings are written, so every load starts with no
		/// chopper function chosen.
		/// </summary>
		protected override void Initialize()
		{
			Type resSource = typeof(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings);

			// create settings panel
			this.settingsPanel = new LVChopperCTRLSettingsPanel();
			this.settingsPanel.SetSerialNumber(moduleEms.GetModuleSerialNumber());
			this.settingsPanel.DockAreas = DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.Float;
			this.settingsPanel.InitGrid(settings);
			this.settingsPanel.Show(dockPanel, DockState.DockRight);

			// create 8960 settings panel
			this.settingsPanel8960 = new LVChopperCTRLSettingsPanel8960();
			// The 8960 panel title comes from the "Settings8960" resource key and is registered
			// for retranslation on language change.
			this.languageProvider.SetTranslationID(this.settingsPanel8960, "Settings8960");
			LVThreadSafe.SetPropertyFromResKey(this.settingsPanel8960,resSource,"Settings8960","Text",null);
			this.settingsPanel8960.DockAreas = DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.Float;
			this.settingsPanel8960.InitGrid(settings8960);
			this.settingsPanel8960.Show(dockPanel, DockState.DockRight);
			
			// Set after both panels are docked right, so the width applies to the dock area they
			// share.
			dockPanel.DockRightPortion = 380;
			
			this.chopperCtrlGraphic.Activate();
		    
			SettingsChopper["ChopperType"].Value = LVEmsChopper.FunctionType.Unselected;
			SettingsChopper.WriteAllSettings();
		}



		protected override void OnMenuItemClick(Object sender, EventArgs e)
		{
			// Menu items carry string ids assigned in InitializeComponent, which ProcessCommand
			// switches on.
			string id = ((LVModuleMenuEventArgs)e).Id;
			ProcessCommand(id);
		}

		protected override void OnMenuPopUp(Object sender, EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs)e).Id;

			switch (id)
			{
				case "View":
					// Check marks are synced when the View menu opens, because panels can be
					// hidden or the view switched without going through these menu items.
					settingsMenu.Checked = ! this.ChopperCTRLSettingsPanel.IsHidden;
					viewScadaMenu.Checked = scadaView;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Order matters: the controller must be fetched before Initialize reads its serial number,
		/// and the SCADA panel is created but not shown. ShowNormal runs while the connections and
		/// schematic forms are still null, which it checks for; those two forms are created last,
		/// after the choppers are opened.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			LVModule module = LVChopperCTRL.GetApp().Module;
			IFactory factory = module.AcqFactory;

			// If SetModule9063Index has not run, the index is still 0 and instance 0 is fetched.
			moduleEms = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index);

			diagramPanel = new LVChopperCTRLDiagramPanel();
			diagramPanel.DockAreas = DockAreas.Document;
			diagramPanel.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
			
			scadaPanel = new LVChopperCTRLScadaPanel();
			scadaPanel.DockAreas = DockAreas.Document;

			this.Initialize();
			this.ShowNormal();
			moduleEms.OpenChoppers();

			connectionsForm = new LVChopperCTRLConnectionsForm();
			schematicForm = new LVChopperCTRLSchematicForm();
		}

		/// <summary>
		/// Converts the text with Convert.ToSingle under the current culture; any failure stores 0
		/// instead. For example, "12.5" gives 12.5, while an enum name such as "Stop" throws and is
		/// stored as 0.
		/// </summary>
		private void AddRecord(ref ArrayList data, string text, string valueText)
		{
			// Global objects
			string instrument = LVChopperCTRL.GetApp().GetType().Name;

			LVRecordData record = new LVRecordData();
			try
			{
				record = new LVRecordData(instrument, text, Convert.ToSingle(valueText));
			}
			catch
			{
				record = new LVRecordData(instrument, text, 0);
			}
			data.Add(record);
		}

		/// <summary>
		/// Stops the refresh timer, returns activation and focus to the host window, writes a Stop
		/// command with all settings and then closes the choppers through the controller fetched
		/// again by index.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LVChopperCTRLSettings settings = ((LVChopperCTRLModuleForm)(LVChopperCTRL.GetApp().MainForm)).SettingsChopper;

			LVModule module = LVChopperCTRL.GetApp().Module;
			IFactory factory = module.AcqFactory;
			moduleEms = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index);
			// Continuous refresh ends with the window, before the choppers are closed.
			timerRefresh.Stop();

			IntPtr parentWindow = LVChopperCTRL.GetApp().GetWndParent();
			Win32.SetActiveWindow(parentWindow.ToInt32());
			Win32.SetFocus(parentWindow.ToInt32());
			settings["StartStop"].Value = Settings.StartStopStatus.Stop;
			settings.WriteAllSettings();
			moduleEms.CloseChoppers();
		}

		/// <summary>
		/// Runs on a timer thread every 500 ms and only writes a refresh request; which name is
		/// written depends on scadaView at that moment.
		/// </summary>
		private void OnRefreshTick(object sender, System.EventArgs e)
		{
			if (scadaView)
			{
				this.settings.WriteSetting("RefreshScadaMeters");
			}
			else
			{
				this.settings.WriteSetting("Refresh");
			}
		}
		
		/// <summary>
		/// Shared by menu clicks and meter toolbar buttons; unknown ids are only traced.
		/// </summary>
		private void ProcessCommand(string id)
		{
			switch (id)
			{
				case "File.Close":
					Close();
					break;
				case "View.Settings":
					ShowChopperCTRLSettingsPanel();
					break;
				case "View.ZoomIn":
					diagramPanel.ZoomIn();
					break;

				case "View.ZoomOut":
					diagramPanel.ZoomOut();
					break;
				case "View.Refresh":
					// A one-shot refresh turns continuous refresh off first, then asks for a
					// single "Refresh".
					this.StopContinuousRefresh();
					this.settings.WriteSetting("Refresh");
					break;

				case "View.Scada":
					if (scadaView)
						ShowNormal();
					else
						ShowScada();
					break;
				case "View.ContinuousRefresh":
					// The menu check mark holds the continuous-refresh state, so the command
					// toggles it.
					if (viewContinuousRefreshMenu.Checked == true)
					{
						this.StopContinuousRefresh();
					}
					else
					{
						this.StartContinuousRefresh();
					}
					break;
				case "Help.Contents":
					MessageBox.Show(Strings.LKEY_131,Strings.LKEY_130,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					break;
				default:
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}
		
		/// <summary>
		/// The settings menu check mark decides the direction: unchecked shows the panel and
		/// checked hides it.
		/// </summary>
		private void ShowChopperCTRLSettingsPanel()
		{
			if (settingsMenu.Checked == false)	// show
			{
				if (this.settingsPanel == null)
                {
                  this.settingsPanel = new LVChopperCTRLSettingsPanel();
                }
				else
				{
					settingsPanel.Show();
				}
			}
			else								// hide
			{
				settingsPanel.Hide();
			}
		}

		/// <summary>
		/// The menu check, the graphic's refresh button and the timer are changed together so they
		/// stay in step.
		/// </summary>
		private void StartContinuousRefresh()
		{
			viewContinuousRefreshMenu.Checked = true;
			chopperCtrlGraphic.ContRefreshButton.Checked = true;
			timerRefresh.Start();
		}

		private void StopContinuousRefresh()
		{
			timerRefresh.Stop();
			viewContinuousRefreshMenu.Checked = false;
			chopperCtrlGraphic.ContRefreshButton.Checked = false;
		}

		/// <summary>
		/// Only SCADA view forces continuous refresh; in normal view the timer is left as it was.
		/// </summary>
		private void SelectStartOrStopMeter()
		{
			if (scadaView)
			{
				StartContinuousRefresh();
			}
		}

        private void LVChopperCTRLModuleForm_Activated(object sender, EventArgs e)
		{
			// HWND_NOTOPMOST (-2): while active, the window stays in the normal z-order. TopMostFlags
			// includes SWP_NOMOVE | SWP_NOSIZE, so the 50,50 position and 0,0 size are ignored.
			Win32.SetWindowPos((uint)(int)this.Handle,-2,50,50,0,0,TopMostFlags);
		}

		/// <summary>
		/// HWND_TOPMOST (-1) followed by HWND_NOTOPMOST (-2) brings the window to the top of the
		/// z-order and then clears the topmost flag again, leaving it in the normal z-order.
		/// </summary>
		private void LVChopperCTRLModuleForm_Deactivate(object sender, EventArgs e)
		{
			Win32.SetWindowPos((uint)(int)this.Handle,-1,50,50,0,0,TopMostFlags);
			Win32.SetWindowPos((uint)(int)this.Handle,-2,50,50,0,0,TopMostFlags);
		}

		#endregion

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Menu items get string ids through idProvider that match the cases of ProcessCommand and
		/// OnMenuPopUp, and translation keys through languageProvider. dockPanel fills the area
		/// above dockPanelMeters and the status strip at the bottom, and Load and Closing are wired
		/// to OnLoad and OnClosing here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin2 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient4 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient10 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient11 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient12 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient6 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient13 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient14 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVChopperCTRLModuleForm));
			this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
			this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.fileCloseMenu = new System.Windows.Forms.MenuItem();
			this.settingsMenu = new System.Windows.Forms.MenuItem();
			this.contentsMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuZoomIn = new System.Windows.Forms.MenuItem();
			this.menuZoomOut = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.viewRefreshMenu = new System.Windows.Forms.MenuItem();
			this.viewContinuousRefreshMenu = new System.Windows.Forms.MenuItem();
			this.viewScadaMenu = new System.Windows.Forms.MenuItem();
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelConnectState = new System.Windows.Forms.ToolStripStatusLabel();
			this.dockPanelMeters = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.viewMenu,
            this.helpMenu});
			// 
			// fileCloseMenu
			// 
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 0;
			this.fileCloseMenu.Text = "&Close";
			this.languageProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
			// 
			// settingsMenu
			// 
			this.settingsMenu.Checked = true;
			this.idProvider.SetId(this.settingsMenu, "View.Settings");
			this.settingsMenu.Index = 0;
			this.settingsMenu.Text = "&Settings";
			this.languageProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
			// 
			// contentsMenu
			// 
			this.idProvider.SetId(this.contentsMenu, "Help.Contents");
			this.contentsMenu.Index = 0;
			this.contentsMenu.Text = "&Contents and Index...";
			this.languageProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.settingsMenu,
            this.menuItem1,
            this.menuZoomIn,
            this.menuZoomOut,
            this.menuItem4,
            this.viewRefreshMenu,
            this.viewContinuousRefreshMenu,
            this.viewScadaMenu});
			this.viewMenu.Text = "&View";
			this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_112");
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuZoomIn
			// 
			this.idProvider.SetId(this.menuZoomIn, "View.ZoomIn");
			this.menuZoomIn.Index = 2;
			this.menuZoomIn.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
			this.menuZoomIn.Text = "Zoom-In";
			this.languageProvider.SetTranslationID(this.menuZoomIn, "MenuZoomIn");
			// 
			// menuZoomOut
			// 
			this.idProvider.SetId(this.menuZoomOut, "View.ZoomOut");
			this.menuZoomOut.Index = 3;
			this.menuZoomOut.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.menuZoomOut.Text = "Zoom-Out";
			this.languageProvider.SetTranslationID(this.menuZoomOut, "MenuZoomOut");
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// viewRefreshMenu
			// 
			this.idProvider.SetId(this.viewRefreshMenu, "View.Refresh");
			this.viewRefreshMenu.Index = 5;
			this.viewRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.viewRefreshMenu.Text = "&Refresh";
			this.languageProvider.SetTranslationID(this.viewRefreshMenu, "MenuRefresh");
			// 
			// viewContinuousRefreshMenu
			// 
			this.idProvider.SetId(this.viewContinuousRefreshMenu, "View.ContinuousRefresh");
			this.viewContinuousRefreshMenu.Index = 6;
			this.viewContinuousRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.viewContinuousRefreshMenu.Text = "&Continuous Refresh";
			this.languageProvider.SetTranslationID(this.viewContinuousRefreshMenu, "MenuContinuousRefresh");
			// 
			// viewScadaMenu
			// 
			this.idProvider.SetId(this.viewScadaMenu, "View.Scada");
			this.viewScadaMenu.Index = 7;
			this.viewScadaMenu.Text = "Show SCADA View";
			this.languageProvider.SetTranslationID(this.viewScadaMenu, "ShowScadaView");
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileCloseMenu});
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_110");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsMenu});
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_114");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelSerialNumber,
            this.toolStripStatusLabelConnectState});
			this.statusStrip.Location = new System.Drawing.Point(0, 542);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(854, 22);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabelSerialNumber
			// 
			this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
			this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelSerialNumber.Text = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabelConnectState
			// 
			this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
			this.toolStripStatusLabelConnectState.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelConnectState.Text = "toolStripStatusLabel1";
			// 
			// dockPanelMeters
			// 
			this.dockPanelMeters.ActiveAutoHideContent = null;
			this.dockPanelMeters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanelMeters.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockPanelMeters.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanelMeters.DockTabStatusDocument = false;
			this.dockPanelMeters.DockTabStatusToolWindow = false;
			this.dockPanelMeters.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanelMeters.Location = new System.Drawing.Point(0, 352);
			this.dockPanelMeters.Name = "dockPanelMeters";
            this.dockPanelMeters.Size = new System.Drawing.Size(854, 190);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.dockPanelMeters.Skin = dockPanelSkin1;
			this.dockPanelMeters.TabIndex = 3;
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel.Location = new System.Drawing.Point(0, 0);
			this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(854, 352);
			dockPanelGradient4.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient4.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin2.DockStripGradient = dockPanelGradient4;
			tabGradient8.EndColor = System.Drawing.SystemColors.Control;
			tabGradient8.StartColor = System.Drawing.SystemColors.Control;
			tabGradient8.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin2.TabGradient = tabGradient8;
			dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
			tabGradient9.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.ActiveTabGradient = tabGradient9;
			dockPanelGradient5.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient5.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient2.DockStripGradient = dockPanelGradient5;
			tabGradient10.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.InactiveTabGradient = tabGradient10;
			dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient2;
			tabGradient11.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient11.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient11.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient11.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient2.ActiveCaptionGradient = tabGradient11;
			tabGradient12.EndColor = System.Drawing.SystemColors.Control;
			tabGradient12.StartColor = System.Drawing.SystemColors.Control;
			tabGradient12.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.ActiveTabGradient = tabGradient12;
			dockPanelGradient6.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient6.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient2.DockStripGradient = dockPanelGradient6;
			tabGradient13.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient13.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.InactiveCaptionGradient = tabGradient13;
			tabGradient14.EndColor = System.Drawing.Color.Transparent;
			tabGradient14.StartColor = System.Drawing.Color.Transparent;
			tabGradient14.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient2.InactiveTabGradient = tabGradient14;
			dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient2;
			dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin2;
			this.dockPanel.Skin = dockPanelSkin2;
			this.dockPanel.TabIndex = 4;
			// 
			// LVChopperCTRLModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 564);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.dockPanelMeters);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(16, 415);
			this.Name = "LVChopperCTRLModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Text = "Chopper Control";
			this.languageProvider.SetTranslationID(this, "LKEY_120");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
	}
}
