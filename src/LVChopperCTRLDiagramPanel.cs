using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;
using WeifenLuo.WinFormsUI.Docking;
using LVEmsChopper = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper;
using LVEmsGlobal = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Dockable panel showing the circuit diagram of the selected function, with zoom.
	/// </summary>
	public class LVChopperCTRLDiagramPanel : DockContent
	{
		// The zoom is 1.25 to the power of zoomStep; step 0 is the picture fitted to the panel.
		private const float ZOOM_FACTOR = 1.25f;
		private const int ZOOM_STEP_MIN = -4;
		private const int ZOOM_STEP_MAX = 8;

		private LVChopperCTRLSettings settings;
		private LVEmsGlobal.ACNetwork acNetwork;
		private bool available8960 = false;
		private int zoomStep = 0;

		public LVChopperCTRLDiagramPanel()
		{
			InitializeComponent();

			settings = ((LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm).SettingsChopper;

			//link to type settings
			settings["ChopperType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			settings["DCBus"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			SelectImageFromChopperType();
		}

		public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);
			// The pictures come from the Translation resources, so they are selected again.
			SelectImageFromChopperType();
		}

		#region Zoom

		public void ZoomIn()
		{
			if (zoomStep < ZOOM_STEP_MAX)
			{
				zoomStep++;
				ApplyZoom();
			}
		}

		public void ZoomOut()
		{
			if (zoomStep > ZOOM_STEP_MIN)
			{
				zoomStep--;
				ApplyZoom();
			}
		}

		private void ApplyZoom()
		{
			if (zoomStep == 0)
			{
				// Fitted: the picture follows the panel's size.
				pictureDiagram.Dock = DockStyle.Fill;
				return;
			}
			float zoom = (float)Math.Pow(ZOOM_FACTOR, zoomStep);
			Size fitted = scrollPanel.ClientSize;
			pictureDiagram.Dock = DockStyle.None;
			pictureDiagram.Location = scrollPanel.AutoScrollPosition;
			pictureDiagram.Size = new Size((int)(fitted.Width * zoom), (int)(fitted.Height * zoom));
		}

		#endregion

		#region Network and 8960

		// The picture does not depend on the network nor on the 8960 (the connections form's
		// choice does not either); the values are kept and the picture selected again.
		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			this.acNetwork = network;
			SelectImageFromChopperType();
		}

		public void Set8960Available()
		{
			available8960 = true;
			SelectImageFromChopperType();
		}

		public void Set8960NotAvailable()
		{
			available8960 = false;
			SelectImageFromChopperType();
		}

		#endregion

		#region Méthodes privées

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			e.Cancel = true;
			Hide();
		}

		private void OnSettingsChanged(Object obj, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "ChopperType":
				case "DCBus":
					SelectImageFromChopperType();
					break;
			}
		}

		/// <summary>
		/// Same cases as LVChopperCTRLConnectionsForm, with the diagrams instead of the facades.
		/// Any other function keeps the current picture.
		/// </summary>
		private void SelectImageFromChopperType()
		{
			// Settings and remoting calls may come from another thread.
			if (InvokeRequired)
			{
				if (IsHandleCreated)
				{
					BeginInvoke(new MethodInvoker(SelectImageFromChopperType));
				}
				return;
			}

			Image picture = null;
			switch ((LVEmsChopper.FunctionType)settings["ChopperType"].Value)
			{
				case LVEmsChopper.FunctionType.BuckChopperHS:
					picture = Images.Buck_Choppers_HS;
					break;

				case LVEmsChopper.FunctionType.BuckChopperLS:
					picture = Images.Buck_Choppers_LS;
					break;

				case LVEmsChopper.FunctionType.BuckBoost:
					picture = Images.Buck_Boost_Chopper;
					break;

				case LVEmsChopper.FunctionType.BoostChopper:
					picture = Images.Boost_Chopper;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopper:
					picture = Images.Four_Quadrant_Chopper;
					break;

				case LVEmsChopper.FunctionType.FeedbackBuckChopper:
					picture = Images.FeedBack_BuckChopper;
					break;

				case LVEmsChopper.FunctionType.FeedbackBoostChopper:
					picture = Images.FeedBack_BoostChopper;
					break;

				case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
				case LVEmsChopper.FunctionType.GateDrive:
					switch ((LVEmsChopper.DCBusEnum)settings["DCBus"].Value)
					{
						case LVEmsChopper.DCBusEnum.Unipolar:
							picture = Images.Single_Phase_Uni;
							break;
						case LVEmsChopper.DCBusEnum.Bipolar:
							picture = Images.Single_Phase_Bip;
							break;
					}
					break;

				case LVEmsChopper.FunctionType.ThreePhase180:
					picture = Images.Three_Phase_180;
					break;

				case LVEmsChopper.FunctionType.ThreePhasePWM:
					// The panel is hidden in SCADA view, so this is the normal view's picture.
					picture = Images.Three_Phase_PWM;
					break;

				case LVEmsChopper.FunctionType.ThreePhaseVF:
					picture = Images.Three_Phase_VF_Diagram_And_Graph;
					break;

				case LVEmsChopper.FunctionType.DCToDCConverter:
					picture = Images.Insulated_DC_To_DC_Converter;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
					picture = Images.Four_Quadrant_DC_Motor_Drive_Without_CC;
					break;

				case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
					picture = Images.Four_Quadrant_DC_Motor_Drive;
					break;

				default:
					return;
			}
			pictureDiagram.Image = picture;
		}

		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel scrollPanel;
		private System.Windows.Forms.PictureBox pictureDiagram;

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez
		/// pas le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.scrollPanel = new System.Windows.Forms.Panel();
			this.pictureDiagram = new System.Windows.Forms.PictureBox();
			this.scrollPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).BeginInit();
			this.SuspendLayout();
			// 
			// scrollPanel
			// 
			this.scrollPanel.AutoScroll = true;
			this.scrollPanel.BackColor = System.Drawing.SystemColors.Window;
			this.scrollPanel.Controls.Add(this.pictureDiagram);
			this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollPanel.Location = new System.Drawing.Point(0, 0);
			this.scrollPanel.Name = "scrollPanel";
			this.scrollPanel.Size = new System.Drawing.Size(800, 340);
			this.scrollPanel.TabIndex = 0;
			// 
			// pictureDiagram
			// 
			this.pictureDiagram.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureDiagram.Location = new System.Drawing.Point(0, 0);
			this.pictureDiagram.Name = "pictureDiagram";
			this.pictureDiagram.Size = new System.Drawing.Size(800, 340);
			this.pictureDiagram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureDiagram.TabIndex = 0;
			this.pictureDiagram.TabStop = false;
			// 
			// LVChopperCTRLDiagramPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 340);
			this.Controls.Add(this.scrollPanel);
			this.Name = "LVChopperCTRLDiagramPanel";
			this.ShowInTaskbar = false;
			this.TabText = "Diagram";
			this.Text = "Diagram";
			this.scrollPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
