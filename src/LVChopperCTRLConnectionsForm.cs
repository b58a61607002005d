/*
 * Displays the wiring diagram that matches the current chopper configuration. The constructor
 * reads the settings from the running instrument's main form and listens for ChopperType and DCBus
 * changes. Those changes, translation, SetACNetwork and ScadaView all lead to
 * SelectImageFromChopperType, which picks the picture. A close by the user only hides the form, so
 * it can be shown again.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using RaltaLia.Windows.Forms;
    using RaltaLia.Settings;
    using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;

	/// <summary>
	/// Summary description for LVChopperCTRLConnectionsForm.
	/// </summary>

    public class LVChopperCTRLConnectionsForm : LVConnectionsForm
	{
        /// <summary>
        /// Shared settings owned by the instrument's main form, not by this window.
        /// </summary>
        private LVChopperCTRLSettings settings;
        private LVEmsGlobal.ACNetwork acNetwork;
        /// <summary>
        /// Read only in the ThreePhasePWM case, where it swaps in the SCADA diagram.
        /// </summary>
        private bool scadaView = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public LVChopperCTRLConnectionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Assigner l'image du schéma électrique
			this.PictureDiagram.Image = Images.Buck_Chopper_HS_Facade;

			// The instrument must exist and its MainForm must be an LVChopperCTRLModuleForm;
			// otherwise GetApp or the cast fails.
			settings = ((LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm).SettingsChopper;

			//link to type settings
            settings["ChopperType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            settings["DCBus"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
		}

        /// <summary>
        /// Write-only; setting it redraws the picture at once.
        /// </summary>
        public bool ScadaView
        {
            set
            {
                scadaView = value;
            	SelectImageFromChopperType();
            }
        }

        /// <summary>
        /// Méthode utilisée pour la traduction dynamique de la fenêtre
        /// </summary>
        /// <param name="paramSender">Objet appelant cette méthode</param>
        /// <param name="paramEvent">Paramètre de l'événement</param>
        public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
        {
            Type type = typeof(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings);
            // Sets the window title from the "FormConnections" resource of the current language.
            LVThreadSafe.SetPropertyFromResKey(this, type, "FormConnections", "Text", null);

			SelectImageFromChopperType();
			base.OnTranslate(paramSender, paramEvent);
        }

		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			this.acNetwork = network;
			SelectImageFromChopperType();
		}

        #region Méthodes privées
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only user closes are cancelled and turned into Hide. Closes from code or shutdown go
			// through, and base.OnFormClosing still runs either way.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}
        #endregion

		private void OnSettingsChanged(Object obj, SettingEventArgs args)
		{
			// Both subscribed settings lead to the same redraw; any other name is ignored.
			switch (args.Setting.Name)
			{
				case "ChopperType":
				case "DCBus":
					SelectImageFromChopperType();
					break;
			}
		}

		private void SelectImageFromChopperType()
		{
			// A function type with no case here leaves the current picture, for example the buck
			// chopper HS image set in the constructor.
			switch ((LVEmsChopper.FunctionType)settings["ChopperType"].Value)
			{
				case LVEmsChopper.FunctionType.BuckChopperHS:
					Picture = Images.Buck_Chopper_HS_Facade;
					break;

				case LVEmsChopper.FunctionType.BuckChopperLS:
					Picture = Images.Buck_Chopper_LS_Facade;
					break;

				case LVEmsChopper.FunctionType.BuckBoost:
					Picture = Images.Buck_Boost_Chopper_Facade;
					break;

				case LVEmsChopper.FunctionType.BoostChopper:
					Picture = Images.Boost_Chopper_Facade;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopper:
					Picture = Images.Four_Quadrant_Chopper_Facade;
					break;

				case LVEmsChopper.FunctionType.FeedbackBuckChopper:
					Picture = Images.FeedBack_BuckChopper_Facade;
					break;

				case LVEmsChopper.FunctionType.FeedbackBoostChopper:
					Picture = Images.FeedBack_BoostChopper_Facade;
					break;

				// These two types depend on the DC bus. A DCBus value other than Unipolar or
				// Bipolar leaves the picture unchanged.
				case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
				case LVEmsChopper.FunctionType.GateDrive:
					switch ((LVEmsChopper.DCBusEnum)settings["DCBus"].Value)
					{
						case LVEmsChopper.DCBusEnum.Unipolar: 
							Picture = Images.Single_Phase_Uni_Facade; 
							break;
						case LVEmsChopper.DCBusEnum.Bipolar:  
							Picture = Images.Single_Phase_Bip_Facade;
							break;
					}
					break;

				case LVEmsChopper.FunctionType.ThreePhase180:
					Picture = Images.Three_Phase_180_Facade;
					break;

				case LVEmsChopper.FunctionType.ThreePhasePWM:
					// The same ThreePhasePWM setting shows the DFIG SCADA facade when ScadaView
					// was set to true, and the plain PWM facade otherwise.
					if (scadaView)
					{
						Picture = Images.DFIG_Scada_Facade;
					}
					else
					{
						Picture = Images.Three_Phase_PWM_Facade;
					}
					break;

				case LVEmsChopper.FunctionType.ThreePhaseVF:
					Picture = Images.Three_Phase_VF_Facade;
					break;

				case LVEmsChopper.FunctionType.DCToDCConverter:
					Picture = Images.Insulated_DC_To_DC_Converter_Facade;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
					Picture = Images.Four_Quadrant_DC_Motor_Drive_Without_CC_Facade;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
					Picture = Images.Four_Quadrant_DC_Motor_Drive_Facade;
					break;
			}
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            //
            // LVChopperCTRLConnectionsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 340);
            this.Name = "LVChopperCTRLConnectionsForm";
			this.mHelpProvider.SetShowHelp(this, true);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
