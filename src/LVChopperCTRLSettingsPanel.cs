/*
 * Shows a Setting object in a property grid inside a docking panel. Calling InitGrid binds the
 * setting and subscribes to its refresh notifications, so the grid redraws when values change.
 * Mouse-wheel input steps the selected property's value. Closing the panel only hides it, and
 * translation updates both the title and the tab text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using RaltaLia;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Settings;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	public class LVChopperCTRLSettingsPanel : DockContent
	{
		/// <summary>
		/// The parameterless constructor runs first, so the grid already exists; the title is
		/// loaded from resources only when both the resource name and the key are non-empty.
		/// </summary>
		public LVChopperCTRLSettingsPanel(Assembly assembly, string resources, string key) : this()
		{
            strRes = resources;
            strKey = key;
            if (strRes != "" && strKey != "")
            {
                this.Text = Setting.GetText(assembly, strRes, strKey);
            }
		}


        protected string strRes = "";
        protected string strKey = "";

		public LVChopperCTRLSettingsPanel()
		{
			InitializeComponent();
			
			// Wheel events from both the form and the grid go to one handler, so scrolling over
			// either one steps the selected value.
			this.MouseWheel += new MouseEventHandler(OnMouseWheel);
			propertyGrid.MouseWheel += new MouseEventHandler(OnMouseWheel);
		}

		public void InitGrid(Setting setting)
		{
			// Each call adds one more handler, so calling InitGrid twice refreshes the grid twice
			// for each notification.
			setting.RefreshNotification += new EventHandler(OnRefreshNotification);
			setting.Translate();
			propertyGrid.SelectedObject = setting;
			RefreshGrid();		

		}

		private PropertyBag selectedBag = new PropertyBag();
		string serialNumber = "";

		public void SetSerialNumber(string value)
		{
			serialNumber = value;
		}

		public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			base.OnTranslate (paramSender, paramEvent);
			// Combines the translated label with the value passed to SetSerialNumber; before that
			// call the text ends in " - ".
			base.TabText = Resources.Translation.Strings.LKEY_126+" - "+serialNumber;
			Translate();
			if (Settings != null)
			{
				Settings.UpdateDisplayName();
			}
		}

		public void Translate()
		{
            if (strRes != "" && strKey != "")
            {
                // Uses this panel's own assembly, not the one passed to the constructor.
                this.Text = Setting.GetText(GetType().Assembly, strRes, strKey);
            }
			if (propertyGrid.SelectedObject is Setting)
			{
				((Setting)propertyGrid.SelectedObject).Translate();
			}
		}

		public void RefreshGrid()
		{
			LVThreadSafe.Refresh(propertyGrid);
		}

		#region Accessors

		public LVChopperCTRLSettings Settings
		{
			get
			{
				// The cast expects the application's main form to be the module form; without a
				// main form this returns null.
				LVChopperCTRLModuleForm form = (LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm;
				
				if (form != null)
				{
					return form.SettingsChopper;
				}
				return null;
			}
		}

		#endregion

		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			Hide();
			// Cancelling the close keeps the panel alive so it can be shown again.
			e.Cancel = true;
		}

		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			int delta = 0;
			int x=0, y=0;
			bool fast=false;
			
			if (IsDisposed)
				return;

			if (propertyGrid.SelectedObject == null)
				return;
			
			if (propertyGrid.SelectedGridItem.PropertyDescriptor != null && typeof(Setting).IsInstanceOfType(propertyGrid.SelectedObject))
			{	
				SettingModifier settingModifier = ((Setting)propertyGrid.SelectedObject)[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
		
				// Only properties whose converter type implements IStepConverter react to the
				// wheel.
				if (settingModifier.TypeConverter.GetInterface("IStepConverter") != null)
				{
					// Counts notches of 120: a Delta of 240 gives 2 and -120 gives -1, while a
					// partial notch of 60 truncates to 0.
					delta = (int)(e.Delta/120f);
					x = e.X;
					y = e.Y;
					if (!settingModifier.ReadOnly)
					{
						// Fast stepping needs Ctrl alone; Ctrl together with Shift does not match.
						fast = ModifierKeys == Keys.Control;
						((IStepConverter)settingModifier.Converter).MouseWheel(delta, x, y, fast, settingModifier);
						RefreshGrid();
					}
				}
			}
		}

		private void OnRefreshNotification(object sender, EventArgs e)
		{
			RefreshGrid();
		}	

	
		private void OnShown(object sender, System.EventArgs e)
		{
			propertyGrid.SetSpitterTo(240);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private RaltaLia.Windows.Forms.LVPropertyGrid propertyGrid;

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( null != components )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez
		/// pas le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.propertyGrid = new RaltaLia.Windows.Forms.LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // LVChopperCTRLSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVChopperCTRLSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.Shown += new System.EventHandler(this.OnShown);
            this.ResumeLayout(false);
        }
		#endregion

	}
}
