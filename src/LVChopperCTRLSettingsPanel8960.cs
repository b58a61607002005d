using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.LVDacEms.LVEmsCommon;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Summary description for LVChopperCTRLSettingsPanel8960.
	/// </summary>
	public class LVChopperCTRLSettingsPanel8960 : DockContent
	{
        /// <summary>
        /// Differents type of conversion
        /// </summary>
        private enum ConvertTypesEnum
        {
            Torque,
            Temperature,
            Inertia,
            Speed,
            Density,
            Friction,
            DerivatedTemperature
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="assembly"></param>
		/// <param name="resources"></param>
		/// <param name="key"></param>
		public LVChopperCTRLSettingsPanel8960(Assembly assembly, string resources, string key) : this()
		{
			this.strRes = resources;
			this.strKey = key;
			// If either the resource name or the key is empty, the caption is left unchanged.
			if (strRes != "" && strKey != "") 
			{				
				LVThreadSafe.SetText(this,RaltaLia.Settings.Setting.GetText(assembly,strRes,strKey));	
			}
            
		}
		protected string strRes = "";
		protected string strKey = "";
        /// <summary>
        /// A units value of 0 or 1 means SI. Any other value is treated as imperial by every
        /// conversion and label choice.
        /// </summary>
        private int units;

		private System.ComponentModel.IContainer components;
		private LVPropertyGrid propertyGrid;

		#region Constructors / Destructors
		/// <summary>
		/// The constructor.
		/// </summary>
		public LVChopperCTRLSettingsPanel8960()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Both the panel and the grid forward the wheel, so stepping works whichever of them
			// receives the event.
			this.MouseWheel +=new MouseEventHandler(OnMouseWheel);
			propertyGrid.MouseWheel+=new MouseEventHandler(OnMouseWheel);			
		}

        #endregion

		#region Methods

		/// <summary>
		/// Bind the grid with the settings
		/// </summary>
		/// <param name="setting"></param>
		public void InitGrid(Setting setting)
		{			
			// Each call adds one more handler, so binding the same setting twice refreshes the
			// grid twice per notification.
			setting.RefreshNotification+=new EventHandler(OnRefreshNotification);			
			// The setting is translated before binding, so the grid's first display already shows
			// translated names.
			setting.Translate();
			propertyGrid.SelectedObject = setting;
			RefreshGrid();
		}
		
		/// <summary>
		/// Refresh the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRefreshNotification(object sender, EventArgs e)
		{
			RefreshGrid();
		}

		/// <summary>
		/// Override to enable translation
		/// </summary>
		/// <param name="paramSender"></param>
		/// <param name="paramEvent"></param>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			// The base class runs first, then the panel's own caption and the bound setting are
			// retranslated.
			base.OnTranslate (paramSender, paramEvent);
			Translate();
		}

        /// <summary>
        /// Get the units in use
        /// </summary>
        public int Units
        {
            get { return this.units; }
        }

		/// <summary>
		/// Translate the panel
		/// </summary>
		public void Translate()
		{
			if (strRes != "" && strKey != "") 
			{				
				LVThreadSafe.SetText(this,RaltaLia.Settings.Setting.GetText(this.GetType().Assembly,strRes,strKey));	
			}
			
			// Only a bound Setting is retranslated. Any other object keeps its current labels.
			if (propertyGrid.SelectedObject is RaltaLia.Settings.Setting)
			{
				((RaltaLia.Settings.Setting)propertyGrid.SelectedObject).Translate();
			}						
		}

		/// <summary>
		/// Expand or Collapse a category
		/// </summary>
		/// <param name="category"></param>
		/// <param name="expand"></param>
		public void ExpandCategory(string category, bool expand) 
		{
			GridItem item = this.propertyGrid.SelectedGridItem;
			
			if ((this.propertyGrid != null) && (this.propertyGrid.SelectedObject != null)) 
			{				
				// Categorized mode, try to find the category
				// and expand it, must be done at the top level of the grid
				if ((propertyGrid.PropertySort == PropertySort.Categorized) || (propertyGrid.PropertySort == PropertySort.CategorizedAlphabetical)) 
				{
					// Any exception while walking or expanding is swallowed, and the categories
					// are left unchanged.
					try 
					{
						// This climbs to the root item, because in categorized mode the categories
						// are the root's children.
						for(item = (item.Parent != null) ? item.Parent : item; item.Parent != null; item = item.Parent); // Go to the top of the grid
						foreach(GridItem child in item.GridItems) 
						{
							if (child.Label == category) 
							{
								child.Expanded = expand;
								break;
							}
						}
					} 
					catch 
					{
					}
				}
			}
		}

		/// <summary>
		/// Refresh the content of the grid
		/// </summary>
		public void RefreshGrid()
		{
			LVThreadSafe.Refresh(this.propertyGrid);
		}

        /// <summary>
        /// Called by the main form when the type of units changed
        /// </summary>
        /// <param name="unitsType">Type of units</param>
        /// <param name="unitSwitch">True if the units changed</param>
        public void UnitsChanged(int unitsType, bool unitSwitch)
        {
            //set the attribut
            this.units = unitsType;

            //if site changed
            if (unitSwitch)
            {
                ConvertSettingsValue();
                //Modify the concerned attributes of the grid
                ModifyPropertyGrid();
            }
        }

        /// <summary>
        /// Modify the concerned attributes of the grid
        /// </summary>
        private void ModifyPropertyUnits(string propertyName, string siName, string siDesc, string imperialName, string imperialDesc)
        {
            //get the main form
            LVChopperCTRLModuleForm mainForm = (LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm;

            //check the units
            if (this.units == 0 || this.units == 1)
            {
                // The keys are chosen by the units stored just before, so they must be set first.
                mainForm.Settings8960[propertyName].NameKey = siName;
                mainForm.Settings8960[propertyName].DescriptionKey = siDesc;
            }
            else
            {
                mainForm.Settings8960[propertyName].NameKey = imperialName;
                mainForm.Settings8960[propertyName].DescriptionKey = imperialDesc;
            }
        }

        private void ModifyPropertyGrid()
        {
        }

		/// <summary>
		/// Hide rather than close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hiding and cancelling keeps the docked instance and its bound setting alive for
			// reuse.
			this.Hide();
			e.Cancel=true;
		}

		/// <summary>
		/// Change values on mouse wheel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			int delta = 0;
			int x = 0;
			int y = 0;
			bool ctrlPressed = false;
			if (!this.IsDisposed) 
			{
				// Before InitGrid binds a setting there is nothing to step.
				if (propertyGrid.SelectedObject == null) 
				{
					return;
				}				
				// Category rows have no PropertyDescriptor, so the wheel does nothing on them.
				if (propertyGrid.SelectedGridItem.PropertyDescriptor!=null && typeof(Setting).IsInstanceOfType(propertyGrid.SelectedObject))
				{
					SettingModifier modifier= ((Setting)propertyGrid.SelectedObject)[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
					// Only settings whose type converter implements IStepConverter react to the
					// wheel. Read-only ones are skipped below.
					if (modifier.TypeConverter.GetInterface("IStepConverter")!=null)
					{
						// Delta comes in multiples of 120 per wheel notch, and the cast truncates.
						// 240 gives 2 steps, -120 gives -1, and a partial 60 gives 0.
						delta = (int)((float)e.Delta/120);
						x=e.X;
						y=e.Y;
						if (!modifier.ReadOnly) 
						{
							// The comparison is exact, so Ctrl combined with Shift or Alt counts
							// as not pressed.
							ctrlPressed = (Form.ModifierKeys == Keys.Control);
							((IStepConverter)modifier.Converter).MouseWheel(delta,x,y,ctrlPressed,modifier);
							RefreshGrid();
						}
					}
				}
			}
		} 

		/// <summary>
		/// Called when the panel is shown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnShown(object sender, EventArgs e)
		{
			// The splitter is placed at 170 pixels each time the panel is shown.
			this.propertyGrid.SetSpitterTo(170);
		}

        private void ConvertSettingsValue()
        {
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Convert the min / Max value of the concerned setting
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="type"></param>
        private void ConvertPropertyAttributes(string propertyName, ConvertTypesEnum type)
        {
            //get the main form
            LVChopperCTRLModuleForm mainForm = (LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm;

            //get up, bottom, value and default
			float realValueUp = this.ConvertToType((float)mainForm.Settings8960[propertyName].Up, type);
			// Up, Bottom, Value and DefaultValue all go through the same conversion, so the range
			// and the value stay consistent.
			float realValueBottom = this.ConvertToType((float)mainForm.Settings8960[propertyName].Bottom, type);
			float realValue = this.ConvertToType((float)mainForm.Settings8960[propertyName].Value, type);
			float realValueDefault = this.ConvertToType((float)mainForm.Settings8960[propertyName].DefaultValue, type);
            //put values in grid
			mainForm.Settings8960[propertyName].Up = realValueUp;
			mainForm.Settings8960[propertyName].Bottom = realValueBottom;
			mainForm.Settings8960[propertyName].Value = realValue;
			mainForm.Settings8960[propertyName].DefaultValue = realValueDefault;
        }

        /// <summary>
        /// Convert between SI and Imperial 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
		private float ConvertToType(float value, ConvertTypesEnum type)
		{
			// Every enum member has a case. A value outside the enum would return 0.
			float result = 0;
			switch (type)
			{
				// Torque factor is 8.85, rounded to 2 decimals. Going to SI, 88.5 becomes 10.
				// Going to imperial, 10 becomes 88.5.
				case ConvertTypesEnum.Torque:
					result = this.ConvertTorque(value);
					break;
				// Temperature uses the offset form. 212 becomes 100 going to SI, and 100 becomes
				// 212 going to imperial.
				case ConvertTypesEnum.Temperature:
					result = this.ConvertTemperature(value);
					break;
				// Inertia factor is 23.73036, rounded to 3 decimals. 1 becomes 23.73 going to
				// imperial.
				case ConvertTypesEnum.Inertia:
					result = this.ConvertInertia(value);
					break;
				// Speed factor is 2.2369363, rounded to 1 decimal. 10 becomes 22.4 going to
				// imperial.
				case ConvertTypesEnum.Speed:
					result = this.ConvertSpeed(value);
					break;
				// Density factor is 0.062428, rounded to 2 decimals. 1000 becomes 62.43 going to
				// imperial.
				case ConvertTypesEnum.Density:
					result = this.ConvertDensity(value);
					break;
				// Friction factor is 0.22480895, rounded to 4 decimals. 10 becomes 2.2481 going to
				// imperial.
				case ConvertTypesEnum.Friction:
					result = this.ConvertFriction(value);
					break;
                // A temperature difference has no 32 offset. 18 becomes 10 going to SI, and 10
                // becomes 18 going to imperial.
                case ConvertTypesEnum.DerivatedTemperature:
                    result = this.ConvertDerivatedTemperature(value);
                    break;
			}
			return result;
		}
        /// <summary>
        /// Converts Torques between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertTorque(float value)
        {

            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.##}",(value / 8.85f)));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.##}",(value * 8.85f)));
            }
        }

        /// <summary>
        /// Converts temperatures between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertTemperature(float value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.##}",(value - 32) / 1.8f));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.##}",(value * 1.8f) + 32));
            }
        }

        /// <summary>
        /// Converts a temperature difference between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertDerivatedTemperature(double value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.##}", (value) / 1.8f));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.##}", (value) * 1.8f));
            }
        }

        /// <summary>
        /// Converts Inertias between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertInertia(float value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.###}",(value / 23.73036f)));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.###}",(value * 23.73036f)));
            }
        }

        /// <summary>
        /// Converts Speed between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertSpeed(float value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.#}",(value / 2.2369363f)));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.#}",(value * 2.2369363f)));
            }
        }

        /// <summary>
        /// Converts Density between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertDensity(float value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.##}", (value / 0.062428f)));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.##}",(value * 0.062428f)));
            }
        }

        /// <summary>
        /// Converts Friction between si and imperial
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ConvertFriction(float value)
        {
            //check units
            if (this.units == 0 || this.units == 1)
            {
                //Imperial --> SI
                return (float)Convert.ToDouble(string.Format("{0:0.####}",(value / 0.22480895f)));
            }
            else
            {
                //SI --> Imperial
                return (float)Convert.ToDouble(string.Format("{0:0.####}", (value = value * 0.22480895f)));
            }  
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(290, 264);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // LVChopperCTRLSettingPanel8960
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.propertyGrid);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "LVChopperCTRLSettingPanel8960";
            this.mHelpProvider.SetShowHelp(this, true);
            this.Closing += new CancelEventHandler(this.OnClosing);
            this.Shown += new EventHandler(this.OnShown);
            this.ResumeLayout(false);
}
        #endregion
    }
    
}
