using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using System.Runtime.Remoting;
using RaltaLia;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Form showing the chopper schematic.
	/// </summary>
	public class LVChopperCTRLSchematicForm : LVForm	
	{
		private LVChopperCTRLSettings settings;
		private bool scadaView;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVSmoothImage pictureDiagram;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVChopperCTRLSchematicForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set the default image
            pictureDiagram.Image = Instruments.LVChopperCTRL.Resources.Translation.Images.DFIG_Scada_Schematic;
            // The constructor requires the application's main form to be an
            // LVChopperCTRLModuleForm, otherwise the cast throws. Only changes to the
            // "ChopperType" setting are subscribed to.
            settings = ((LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm).SettingsChopper;
			settings["ChopperType"].SettingsChanged +=new SettingsHandler(OnSettingsChanged);

		}

		/// <summary>
		/// Gets or sets the picture to be shown in the control.
		/// </summary>
		public System.Drawing.Image Picture
		{
			get 
			{
				return pictureDiagram.Image;
			}
			set 
			{
				pictureDiagram.Image = value;
			}
		}

		public bool ScadaView
		{			
			set 
			{
				scadaView = value;
				// The image is chosen again as soon as the view changes, not on the next settings
				// event.
				SelectImageFromChopperType();
			}
		}

		//Update texts and translations
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVThreadSafe.SetText(this,Instruments.LVChopperCTRL.Resources.Translation.Strings.FormConnections);
			// The image comes from the Translation resources, so it is selected again after a
			// language change.
			SelectImageFromChopperType();
			base.OnTranslate (paramSender, paramEvent);
		}
		
		/// <summary>
		/// Hide the form on closing.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{			
			// A close by the user is cancelled and the form hidden, so the same instance and its
			// settings subscription survive and can be shown again. Any other close goes on.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}		

		/// <summary>
		/// Called when the chopper type setting is changed.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="args"></param>
		private void OnSettingsChanged(object obj, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "ChopperType":
					SelectImageFromChopperType();
					break;
			}
		}

		private void SelectImageFromChopperType() 
		{

			// Only REDUNDANT_DFIG_INDUCTION_GENERATOR is handled. Any other chopper type leaves
			// the current picture and visibility as they are.
			LVEmsChopper.FunctionType chopperFunction = (LVEmsChopper.FunctionType)settings["ChopperType"].Value;

			switch (chopperFunction)
			{
				case LVEmsChopper.FunctionType.REDUNDANT_DFIG_INDUCTION_GENERATOR:
					if (scadaView)
					{
                        Picture = Instruments.LVChopperCTRL.Resources.Translation.Images.DFIG_Scada_Schematic;
					}
					else
					{
						// Outside supervisory view this function has no schematic to show, so the
						// form is hidden instead.
						this.Hide();
					}
					break;			
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureDiagram = new RaltaLia.Windows.Forms.LVSmoothImage();
			((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).BeginInit();
			this.SuspendLayout();
			this.pictureDiagram.BackColor = System.Drawing.SystemColors.Window;
			this.pictureDiagram.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureDiagram.Location = new System.Drawing.Point(0, 0);
			this.pictureDiagram.Name = "pictureDiagram";
			this.pictureDiagram.Size = new System.Drawing.Size(800, 340);
			this.pictureDiagram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureDiagram.TabIndex = 0;
			this.pictureDiagram.TabStop = false;
			// 
			// LVChopperCTRLSchematicForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 340);
			this.Controls.Add(this.pictureDiagram);
			this.Name = "LVChopperCTRLSchematicForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "LVChopperCTRLSchematicForm";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
