using System;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent, ITranslatableContainer
    {
        LVLanguagePropertyProvider languageProvider;

        LVKnobBtn firstKnobButton;
        LVGroupBox firstKnobGrpBox;
        LVGroupBox secondKnobGrpBox;
        LVKnobBtn secondKnobButton;
        LVCheckBox buttonStartStop;

        System.ComponentModel.IContainer components;
        private LVLabel labelStartStop;
        private LVButton connectionsButton;

        LVGroupBox metersGroupBox;
        private LVCheckBox contRefreshButton;
        private LVCheckBox refreshButton;

        private LVChopperCTRLModuleForm moduleForm;

        private Meter meter1;
        private Meter meter2;
        private Meter meter3;
        private Meter meter4;
        private LVChopperCTRLCautionForm cautionForm;

        /// <summary>
        /// Each buffer holds one value per meter mode and is indexed by Modes.GetCurrentModeInt(),
        /// so a mode index must stay within 0..4. SetMeterData fills only the slots its chopper
        /// type uses. The other slots keep their last value, which is 0 until first written.
        /// </summary>
        private float[] meter1Data = new float[5];
        private float[] meter2Data = new float[5];
        private float[] meter3Data = new float[5];
        private float[] meter4Data = new float[5];
        private Meter meter5;
        private float[] meter5Data = new float[5];

        public LVChopperCTRLGraphicPanel()
        {
            InitializeComponent();

            // Add a reference to a language property provider.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
            // Created after the language provider is registered. UpdateText checks for null, so it
            // works before this line has run.
            cautionForm = new LVChopperCTRLCautionForm();
        }
        
        #region ITranslatableContainer Membres

        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        #endregion

        public LVGroupBox FirstKnobGrpBox
        {
            get
            {
                return firstKnobGrpBox;
            }
        }

        public LVGroupBox SecondKnobGrpBox
        {
            get
            {
                return secondKnobGrpBox;
            }
        }

        public string FirstKnobGrpBoxText
        {
            set
            {
                LVThreadSafe.SetText(firstKnobGrpBox, value);
            }
        }

        public string SecondKnobGrpBoxText
        {
            set
            {
                LVThreadSafe.SetText(secondKnobGrpBox, value);
            }
        }

        public LVKnobBtn FirstKnobButton
        {
            get
            {
                return firstKnobButton;
            }
        }

        public LVKnobBtn SecondKnobButton
        {
            get
            {
                return secondKnobButton;
            }
        }

        public LVCheckBox ButtonStartStop
        {
            get
            {
                return buttonStartStop;
            }
        }

        public string StartStopLabelText
        {
            set
            {
                LVThreadSafe.SetText(labelStartStop, value);
            }
        }

        public LVGroupBox MetersGroupBox
        {
            get
            {
                return metersGroupBox;
            }
        }

        public Meter Meter1
        {
          get
          {
            return this.meter1;
          }
        }

        public Meter Meter2
        {
          get
          {
            return this.meter2;
          }
        }

        public Meter Meter3
        {
          get
          {
            return this.meter3;
          }
        }

        public Meter Meter4
        {
          get
          {
            return this.meter4;
          }
        }

        public Meter Meter5
        {
          get
          {
            return this.meter5;
          }
        }

        public System.Windows.Forms.CheckBox RefreshButton
        {
          get
          {
            return this.refreshButton;
          }
        }

        public System.Windows.Forms.CheckBox ContRefreshButton
        {
          get
          {
            return this.contRefreshButton;
          }
        }

        /// <summary>
        /// Does nothing here. Derived panels can override it to consume acquisition data.
        /// </summary>
        public virtual void UpdateData(RaltaLia.Acq.LVAcqData inputData)
        {
        }

        /// <summary>
        /// Converts one raw sample array into the per-meter buffers for the current chopper type,
        /// then refreshes all five meters. Which slots of data are read depends on the type: up to
        /// data[4] for FourQuadrantsChopperFacade, so the array must hold at least five values
        /// there.
        /// </summary>
        public void SetMeterData(float[] data)
        {
          // These settings are read before the thread check, so on a worker thread they are read
          // once here, thrown away, and read again inside the marshalled call.
          LVEmsChopper.FunctionType functionType = (LVEmsChopper.FunctionType)this.moduleForm.SettingsChopper["ChopperType"].Value;
          LVEmsChopper.ReferenceInputEnum referenceInput = (LVEmsChopper.ReferenceInputEnum) this.moduleForm.SettingsChopper["ReferenceInput"].Value;
          float ratio = (LVEmsChopper.PulleyRatio)this.moduleForm.SettingsChopper["PulleyRatio"].Value == LVEmsChopper.PulleyRatio.r1Over1 ? 2f : 1f;
          if (this.InvokeRequired)
          {
            // Invoke is synchronous, so the calling thread waits until the UI thread has finished,
            // including while the caution dialog below is open.
            this.Invoke(new SetMeterDataDelegate(this.SetMeterData), new object[] { data });
          }
          else
          {
            switch (functionType)
            {
              case LVEmsChopper.FunctionType.BuckChopperLS:
              case LVEmsChopper.FunctionType.FeedbackBuckChopper:
                this.meter1Data[0] = data[0] / 10f;
                break;
              case LVEmsChopper.FunctionType.BuckChopperHS:
              case LVEmsChopper.FunctionType.BoostChopper:
              case LVEmsChopper.FunctionType.FeedbackBoostChopper:
                this.meter1Data[0] = data[0] / 10f;
                break;
              case LVEmsChopper.FunctionType.BuckBoost:
                this.meter1Data[0] = data[0] / 10f;
                this.meter1Data[1] = data[1] / 10f;
                break;
              case LVEmsChopper.FunctionType.FourQuadrantsChopper:
                this.meter1Data[0] = data[0] / 10f;
                this.meter1Data[1] = data[1] / 10f;
                this.meter1Data[2] = data[2] / 10f;
                this.meter1Data[3] = data[3] / 10f;
                break;
              case LVEmsChopper.FunctionType.DCToDCConverter:
                // A nonzero first value while the converter is not stopped forces StartStop to
                // Stop before the modal caution dialog opens. Once the status is Stop, later
                // samples skip this branch, so the dialog shows once per run rather than on every
                // sample.
                if (data[0] != 0f && (StartStopStatus) this.moduleForm.SettingsChopper["StartStop"].Value != StartStopStatus.Stop)
                {
                  // Writing the setting raises its SettingsChanged event, which unchecks
                  // buttonStartStop through OnSettingsChanged.
                  this.moduleForm.SettingsChopper["StartStop"].Value = StartStopStatus.Stop;
                  this.cautionForm.ShowDialog();
                  break;
                }
                break;
              case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
                if (referenceInput == LVEmsChopper.ReferenceInputEnum.Knob)
                {
                  // The raw value is offset by 2500 and then scaled by ratio, which is 2 for
                  // PulleyRatio.r1Over1 and 1 otherwise. For example, 3000 with r1Over1 gives
                  // (3000 - 2500) * 2 = 1000, and 2000 with any other ratio gives -500.
                  this.meter1Data[0] = (float) ((data[1] - 2500.0) * ratio);
                  this.meter2Data[0] = data[2] / 10f;
                  break;
                }
                this.meter1Data[0] = (float) ((data[0] - 2500.0) * ratio);
                this.meter2Data[0] = (float) ((data[1] - 2500.0) * ratio);
                this.meter3Data[0] = data[2] / 10f;
                break;
              case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
                if (referenceInput == LVEmsChopper.ReferenceInputEnum.Knob)
                {
                  this.meter1Data[0] = (float) ((data[1] - 2500.0) * ratio);
                  if ((LVEmsChopper.FeedbackRange) this.moduleForm.SettingsChopper["FeedbackRange"].Value == LVEmsChopper.FeedbackRange.F4A)
                  {
                    // Maps the full ushort span 0..65535 linearly onto -4..+4 for the F4A range. 0
                    // gives -4, 65535 gives +4, and 32768 gives about 0.0001.
                    this.meter2Data[0] = (float) ((double) data[3] / ushort.MaxValue * 8.0 - 4.0);
                    this.meter3Data[0] = (float) ((double) data[4] / ushort.MaxValue * 8.0 - 4.0);
                  }
                  else
                  {
                    // Same linear mapping as above, but onto -40..+40 for the other feedback
                    // range. 0 gives -40 and 65535 gives +40.
                    this.meter2Data[0] = (float) ((double) data[3] / ushort.MaxValue * 80.0 - 40.0);
                    this.meter3Data[0] = (float) ((double) data[4] / ushort.MaxValue * 80.0 - 40.0);
                  }
                  this.meter4Data[0] = data[2] / 10f;
                  break;
                }
                this.meter1Data[0] = (float) ((data[0] - 2500.0) * ratio);
                this.meter2Data[0] = (float) ((data[1] - 2500.0) * ratio);
                if ((LVEmsChopper.FeedbackRange) this.moduleForm.SettingsChopper["FeedbackRange"].Value == LVEmsChopper.FeedbackRange.F4A)
                {
                  this.meter3Data[0] = (float) ((double) data[3] / ushort.MaxValue * 8.0 - 4.0);
                  this.meter4Data[0] = (float) ((double) data[4] / ushort.MaxValue * 8.0 - 4.0);
                }
                else
                {
                  this.meter3Data[0] = (float) ((double) data[3] / ushort.MaxValue * 80.0 - 40.0);
                  this.meter4Data[0] = (float) ((double) data[4] / ushort.MaxValue * 80.0 - 40.0);
                }
                this.meter5Data[0] = data[2] / 10f;
                break;
              // These types write no meter data, so the meters below are redrawn with whatever
              // values their buffers last held.
              case LVEmsChopper.FunctionType.GateDrive:
                break;
              case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
                break;
              case LVEmsChopper.FunctionType.ThreePhase180:
                break;
              case LVEmsChopper.FunctionType.ThreePhasePWM:
                break;
              case LVEmsChopper.FunctionType.ThreePhaseVF:
                break;
            }
            // All five meters are redrawn even when hidden, so every buffer must stay indexable by
            // its meter's current mode.
            this.DisplayMeter1();
            this.DisplayMeter2();
            this.DisplayMeter3();
            this.DisplayMeter4();
            this.DisplayMeter5();
          }
        }

        /// <summary>
        /// Lays the controls out left to right after the knob group boxes are shown or hidden. Each
        /// visible knob box takes 111 pixels: its width of 105 plus a gap of 6. With both boxes
        /// visible, left ends at 234, which places the label and connections button at 228, the
        /// Start/Stop button at 242, and the meters box at 304. With only the second box visible,
        /// that box moves to 12.
        /// </summary>
        public void UpdateKnobsAndMetersPosition()
        {
            int left = 12;
            // The first box is never moved and keeps its designer position at 12. It only reserves
            // space when visible.
            if (firstKnobGrpBox.Visible)
            {
                left += 111;
            }
            if (secondKnobGrpBox.Visible)
            {
                secondKnobGrpBox.Left = left;
                left += 111;
            }
            labelStartStop.Left = left - 6;
            buttonStartStop.Left = left + 8;
            connectionsButton.Left = left - 6;
            left += 70;
            metersGroupBox.Left = left;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVChopperCTRLGraphicPanel));
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.metersGroupBox = new LVGroupBox();
            this.meter5 = new Meter();
            this.meter4 = new Meter();
            this.meter3 = new Meter();
            this.meter2 = new Meter();
            this.meter1 = new Meter();
            this.contRefreshButton = new LVCheckBox();
            this.refreshButton = new LVCheckBox();
            this.firstKnobButton = new LVKnobBtn();
            this.firstKnobGrpBox = new LVGroupBox();
            this.secondKnobGrpBox = new LVGroupBox();
            this.secondKnobButton = new LVKnobBtn();
            this.buttonStartStop = new LVCheckBox();
            this.labelStartStop = new LVLabel();
            this.connectionsButton = new LVButton();
            this.metersGroupBox.SuspendLayout();
            this.firstKnobGrpBox.SuspendLayout();
            this.secondKnobGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // metersGroupBox
            // 
            this.metersGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.metersGroupBox.Controls.Add(this.meter5);
            this.metersGroupBox.Controls.Add(this.meter4);
            this.metersGroupBox.Controls.Add(this.meter3);
            this.metersGroupBox.Controls.Add(this.meter2);
            this.metersGroupBox.Controls.Add(this.meter1);
            this.metersGroupBox.Controls.Add(this.contRefreshButton);
            this.metersGroupBox.Controls.Add(this.refreshButton);
            this.metersGroupBox.Location = new System.Drawing.Point(323, 6);
            this.metersGroupBox.Name = "metersGroupBox";
            this.metersGroupBox.Size = new System.Drawing.Size(641, 170);
            this.metersGroupBox.TabIndex = 11;
            this.metersGroupBox.TabStop = false;
            this.metersGroupBox.UseCompatibleTextRendering = true;
            // 
            // meter5
            //
            this.meter5.Active = true;
            this.meter5.AllowDrop = true;
            this.meter5.AnalogRange = Meter.Range.System;
            this.meter5.AnalogValue = 0.0;
            this.meter5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter5.Clipping = false;
            this.meter5.Description = "PQS1 (E1,I1)";
            this.meter5.DigitalValMax = 9999.0;
            this.meter5.DigitalValMin = -9999.0;
            this.meter5.DisplayState = DisplayState.Normal;
            this.meter5.DisplayType = DeviceType.Meter;
            this.meter5.IsEditable = true;
            this.meter5.IsMeteringEms = false;
            this.meter5.Location = new System.Drawing.Point(498, 50);
            this.meter5.MeterFunction = "lvButton1";
            this.meter5.MeterName = "C5";
            this.meter5.MeterType = null;
            this.meter5.Name = "meter5";
            this.meter5.Precision = "#0.0";
            this.meter5.Size = new System.Drawing.Size(117, 109);
            this.meter5.TabIndex = 6;
            this.meter5.Value = 0.0;
            this.meter5.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter5SettingsChanged);
            // 
            // meter4
            //
            this.meter4.Active = true;
            this.meter4.AllowDrop = true;
            this.meter4.AnalogRange = Meter.Range.System;
            this.meter4.AnalogValue = 0.0;
            this.meter4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter4.Clipping = false;
            this.meter4.Description = "PQS1 (E1,I1)";
            this.meter4.DigitalValMax = 9999.0;
            this.meter4.DigitalValMin = -9999.0;
            this.meter4.DisplayState = DisplayState.Normal;
            this.meter4.DisplayType = DeviceType.Meter;
            this.meter4.IsEditable = true;
            this.meter4.IsMeteringEms = false;
            this.meter4.Location = new System.Drawing.Point(375, 50);
            this.meter4.MeterFunction = "lvButton1";
            this.meter4.MeterName = "C4";
            this.meter4.MeterType = null;
            this.meter4.Name = "meter4";
            this.meter4.Precision = "#0.0";
            this.meter4.Size = new System.Drawing.Size(117, 109);
            this.meter4.TabIndex = 5;
            this.meter4.Value = 0.0;
            this.meter4.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter4SettingsChanged);
            // 
            // meter3
            //
            this.meter3.Active = true;
            this.meter3.AllowDrop = true;
            this.meter3.AnalogRange = Meter.Range.System;
            this.meter3.AnalogValue = 0.0;
            this.meter3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter3.Clipping = false;
            this.meter3.Description = "PQS1 (E1,I1)";
            this.meter3.DigitalValMax = 9999.0;
            this.meter3.DigitalValMin = -9999.0;
            this.meter3.DisplayState = DisplayState.Normal;
            this.meter3.DisplayType = DeviceType.Meter;
            this.meter3.IsEditable = true;
            this.meter3.IsMeteringEms = false;
            this.meter3.Location = new System.Drawing.Point(252, 50);
            this.meter3.MeterFunction = "lvButton1";
            this.meter3.MeterName = "C3";
            this.meter3.MeterType = null;
            this.meter3.Name = "meter3";
            this.meter3.Precision = "#0.0";
            this.meter3.Size = new System.Drawing.Size(117, 109);
            this.meter3.TabIndex = 4;
            this.meter3.Value = 0.0;
            this.meter3.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter3SettingsChanged);
            // 
            // meter2
            //
            this.meter2.Active = true;
            this.meter2.AllowDrop = true;
            this.meter2.AnalogRange = Meter.Range.System;
            this.meter2.AnalogValue = 0.0;
            this.meter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter2.Clipping = false;
            this.meter2.Description = "PQS1 (E1,I1)";
            this.meter2.DigitalValMax = 9999.0;
            this.meter2.DigitalValMin = -9999.0;
            this.meter2.DisplayState = DisplayState.Normal;
            this.meter2.DisplayType = DeviceType.Meter;
            this.meter2.IsEditable = true;
            this.meter2.IsMeteringEms = false;
            this.meter2.Location = new System.Drawing.Point(129, 50);
            this.meter2.MeterFunction = "lvButton1";
            this.meter2.MeterName = "C2";
            this.meter2.MeterType = null;
            this.meter2.Name = "meter2";
            this.meter2.Precision = "#0.0";
            this.meter2.Size = new System.Drawing.Size(117, 109);
            this.meter2.TabIndex = 3;
            this.meter2.Value = 0.0;
            this.meter2.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter2SettingsChanged);
            // 
            // meter1
            //
            this.meter1.Active = true;
            this.meter1.AllowDrop = true;
            this.meter1.AnalogRange = Meter.Range.System;
            this.meter1.AnalogValue = 0.0;
            this.meter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter1.Clipping = false;
            this.meter1.Description = "PQS1 (E1,I1)";
            this.meter1.DigitalValMax = 9999.0;
            this.meter1.DigitalValMin = -9999.0;
            this.meter1.DisplayState = DisplayState.Normal;
            this.meter1.DisplayType = DeviceType.Meter;
            this.meter1.IsEditable = true;
            this.meter1.IsMeteringEms = false;
            this.meter1.Location = new System.Drawing.Point(6, 50);
            this.meter1.MeterFunction = "lvButton1";
            this.meter1.MeterName = "C1";
            this.meter1.MeterType = null;
            this.meter1.Name = "meter1";
            this.meter1.Precision = "#0.0";
            this.meter1.Size = new System.Drawing.Size(117, 109);
            this.meter1.TabIndex = 2;
            this.meter1.Value = 0.0;
            this.meter1.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter1SettingsChanged);
            // 
            // contRefreshButton
            // 
            this.contRefreshButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.contRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("contRefreshButton.Image")));
            this.contRefreshButton.Location = new System.Drawing.Point(30, 20);
            this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.contRefreshButton.Name = "contRefreshButton";
            this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
            this.contRefreshButton.TabIndex = 1;
            this.contRefreshButton.Tag = "View.ContinuousRefresh";
            this.contRefreshButton.UseVisualStyleBackColor = true;
            this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.Location = new System.Drawing.Point(6, 20);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(24, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Tag = "View.Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // firstKnobButton
            // 
            this.firstKnobButton.DragType = RaltaLia.Windows.Forms.DragType.Horizontal;
            this.firstKnobButton.FineStep = 1F;
            this.firstKnobButton.Invert = false;
            this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
            this.firstKnobButton.MaxAngle = 330F;
            this.firstKnobButton.MaxText = "100";
            this.firstKnobButton.MaxValue = 100F;
            this.firstKnobButton.MinAngle = 30F;
            this.firstKnobButton.MinText = "0";
            this.firstKnobButton.MinValue = 0F;
            this.firstKnobButton.Name = "firstKnobButton";
            this.firstKnobButton.Radius = 50F;
            this.firstKnobButton.ShowArrows = true;
            this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
            this.firstKnobButton.TabIndex = 3;
            this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F);
            this.firstKnobButton.ThickMarkDegre = 30F;
            this.firstKnobButton.ThickMarkVisible = true;
            this.firstKnobButton.Value = 50F;
            this.firstKnobButton.ValueChanged += new KnobButtonChanged(this.OnFirstKnobButtonMovement);
            // 
            // firstKnobGrpBox
            // 
            this.firstKnobGrpBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
            this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstKnobGrpBox.Location = new System.Drawing.Point(12, 6);
            this.firstKnobGrpBox.Name = "firstKnobGrpBox";
            this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.firstKnobGrpBox.TabIndex = 5;
            this.firstKnobGrpBox.TabStop = false;
            this.firstKnobGrpBox.Text = "Duty Cycle";
            // 
            // secondKnobGrpBox
            // 
            this.secondKnobGrpBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
            this.secondKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondKnobGrpBox.Location = new System.Drawing.Point(123, 6);
            this.secondKnobGrpBox.Name = "secondKnobGrpBox";
            this.secondKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.secondKnobGrpBox.TabIndex = 6;
            this.secondKnobGrpBox.TabStop = false;
            this.secondKnobGrpBox.Text = "Switching Frequency";
            // 
            // secondKnobButton
            // 
            this.secondKnobButton.DragType = RaltaLia.Windows.Forms.DragType.Horizontal;
            this.secondKnobButton.FineStep = 100F;
            this.secondKnobButton.ForeColor = System.Drawing.Color.White;
            this.secondKnobButton.Invert = false;
            this.secondKnobButton.Location = new System.Drawing.Point(6, 28);
            this.secondKnobButton.MaxAngle = 330F;
            this.secondKnobButton.MaxText = "20000";
            this.secondKnobButton.MaxValue = 20000F;
            this.secondKnobButton.MinAngle = 30F;
            this.secondKnobButton.MinText = "100";
            this.secondKnobButton.MinValue = 100F;
            this.secondKnobButton.Name = "secondKnobButton";
            this.secondKnobButton.Radius = 50F;
            this.secondKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
            this.secondKnobButton.Size = new System.Drawing.Size(95, 136);
            this.secondKnobButton.TabIndex = 3;
            this.secondKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F);
            this.secondKnobButton.ThickMarkDegre = 30F;
            this.secondKnobButton.ThickMarkVisible = true;
            this.secondKnobButton.Value = 10000F;
            this.secondKnobButton.ValueChanged += new KnobButtonChanged(this.OnSecondKnobButtonMovement);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStop.Location = new System.Drawing.Point(255, 62);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStop.TabIndex = 8;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
            // 
            // labelStartStop
            // 
            this.labelStartStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelStartStop.Location = new System.Drawing.Point(243, 31);
            this.labelStartStop.Name = "labelStartStop";
            this.labelStartStop.Size = new System.Drawing.Size(67, 26);
            this.labelStartStop.TabIndex = 10;
            this.labelStartStop.Text = "Start/Stop";
            this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // connectionsButton
            // 
            this.connectionsButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.connectionsButton.Location = new System.Drawing.Point(237, 120);
            this.connectionsButton.Name = "connectionsButton";
            this.connectionsButton.Size = new System.Drawing.Size(80, 40);
            this.connectionsButton.TabIndex = 12;
            this.connectionsButton.Text = "Show Connections";
            this.connectionsButton.Click += new System.EventHandler(this.OnButtonShowConnections);
            // 
            // LVChopperCTRLGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1020, 186);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.metersGroupBox);
            this.Controls.Add(this.labelStartStop);
            this.Controls.Add(this.connectionsButton);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.secondKnobGrpBox);
            this.Controls.Add(this.firstKnobGrpBox);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F); 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVChopperCTRLGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.metersGroupBox.ResumeLayout(false);
            this.firstKnobGrpBox.ResumeLayout(false);
            this.secondKnobGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The base translation runs first, then the culture-dependent texts and meter descriptions
        /// are reapplied.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            UpdateText();
            UpdateMeters();
        }

        /// <summary>
        /// moduleForm is assigned here, not in the constructor. SetMeterData, UpdateMeters,
        /// UpdateText and the knob handlers all dereference it, so none of them may run before
        /// Load.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            moduleForm = (LVChopperCTRLModuleForm)LVChopperCTRL.GetApp().MainForm;
            // SetValueNoEvent keeps this initial sync from raising ValueChanged, which would write
            // the values straight back into the settings. The knobs are loaded from
            // SwitchingFrequency and DutyCycle whatever the chopper type is.
            moduleForm.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((int)moduleForm.SettingsChopper["SwitchingFrequency"].Value);
            moduleForm.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)moduleForm.SettingsChopper["DutyCycle"].Value);
            // Only these five settings are watched. Changes to any other setting do not refresh
            // this panel.
            moduleForm.SettingsChopper["ChopperType"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsChopper["DCBus"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsChopper["StartStop"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsChopper["ReferenceInput"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsChopper["PulleyRatio"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            UpdateMeters();
        }

        /// <summary>
        /// Routes the first knob to a different setting depending on the chopper type. The knob
        /// value is truncated to int before it is stored.
        /// </summary>
        private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
        {
            switch ((LVEmsChopper.FunctionType)moduleForm.SettingsChopper["ChopperType"].Value)
            {
                case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
                case LVEmsChopper.FunctionType.ThreePhasePWM:
                    moduleForm.SettingsChopper["Voltage"].Value = (int)firstKnobButton.Value;
                    break;
                case LVEmsChopper.FunctionType.FeedbackBuckChopper:
                case LVEmsChopper.FunctionType.FeedbackBoostChopper:
                    moduleForm.SettingsChopper["Reference"].Value = (int)firstKnobButton.Value;
                    break;
                case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
                case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
                    moduleForm.SettingsChopper["SpeedCommand"].Value = (int)firstKnobButton.Value;
                    break;
                default:
                    moduleForm.SettingsChopper["DutyCycle"].Value = (int)firstKnobButton.Value;
                    break;
            }
        }

        /// <summary>
        /// Only these five types store the second knob as an int SwitchingFrequency. Every other
        /// type, including the feedback choppers, stores it as a float Frequency.
        /// </summary>
        private void OnSecondKnobButtonMovement(KnobButtonEventArgs e)
        {
            LVEmsChopper.FunctionType functionType = (LVEmsChopper.FunctionType)moduleForm.SettingsChopper["ChopperType"].Value;
            switch (functionType)
            {
                case LVEmsChopper.FunctionType.BuckChopperLS:
                case LVEmsChopper.FunctionType.BuckChopperHS:
                case LVEmsChopper.FunctionType.BoostChopper:
                case LVEmsChopper.FunctionType.BuckBoost:
                case LVEmsChopper.FunctionType.FourQuadrantsChopper:                
                    moduleForm.SettingsChopper["SwitchingFrequency"].Value = (int)secondKnobButton.Value;
                    break;
                default:
                    moduleForm.SettingsChopper["Frequency"].Value = (float)secondKnobButton.Value;
                    break;
            }
        }

        /// <summary>
        /// Any status other than Start, not only Stop, switches to Start. The button's Checked
        /// state is not changed here. It follows the setting through OnSettingsChanged.
        /// </summary>
        private void OnButtonStartStop(object sender, EventArgs e)
        {
            if ((StartStopStatus)moduleForm.SettingsChopper["StartStop"].Value != StartStopStatus.Start)
            {
                moduleForm.SettingsChopper["StartStop"].Value = StartStopStatus.Start;
            }
            else
            {
                moduleForm.SettingsChopper["StartStop"].Value = StartStopStatus.Stop;
            }
        }

        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            LVChopperCTRLModule moduleRef = LVChopperCTRL.GetApp().Module;
            LVChopperCTRLModuleForm moduleForm = (LVChopperCTRLModuleForm)moduleRef.ModuleForm;
            moduleForm.ConnectionsForm.Show();
        }

        /// <summary>
        /// Reacts to the settings subscribed in OnLoad. ChopperType and ReferenceInput also make
        /// the app resend its data table settings. PulleyRatio only rebuilds the meters, because
        /// the speed meter functions are chosen by ratio.
        /// </summary>
        private void OnSettingsChanged(Object obj, RaltaLia.Settings.SettingEventArgs args)
        {
            LVChopperCTRL app = (LVChopperCTRL)LVChopperCTRL.GetApp(typeof(LVChopperCTRL));
            switch (args.Setting.Name)
            {
                case "ChopperType":
                    UpdateText();
                    UpdateMeters();
                    app.SendSettingsForDataTableChanged();
                    break;
                case "StartStop":
                    // Keeps the toggle button in step with the setting however the setting was
                    // changed, including the forced stop in SetMeterData.
                    buttonStartStop.Checked = ((StartStopStatus)moduleForm.SettingsChopper["StartStop"].Value == StartStopStatus.Start);
                    break;
                case "DCBus":
                    UpdateText();
                    break;
                case "ReferenceInput":
                    UpdateMeters();
                    app.SendSettingsForDataTableChanged();
                    break;
                case "PulleyRatio":
                    UpdateMeters();
                    break;
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
          // The button's Tag string is passed as the toolbar command. Refresh acts once, so its
          // checked state is cleared right away. Continuous refresh stays toggled.
          this.moduleForm.OnMeterToolbarButton((string) ((Control) sender).Tag);
          this.refreshButton.Checked = false;
        }

        private void OnContRefreshClick(object sender, EventArgs e)
        {
          this.moduleForm.OnMeterToolbarButton((string) ((Control) sender).Tag);
        }

        private void OnMeter1SettingsChanged(object sender, MeterEventArgs e)
        {
          this.DisplayMeter1();
        }

        private void OnMeter2SettingsChanged(object sender, MeterEventArgs e)
        {
          this.DisplayMeter2();
        }

        private void OnMeter3SettingsChanged(object sender, MeterEventArgs e)
        {
          this.DisplayMeter3();
        }

        private void OnMeter4SettingsChanged(object sender, MeterEventArgs e)
        {
          this.DisplayMeter4();
        }

        private void OnMeter5SettingsChanged(object sender, MeterEventArgs e)
        {
          this.DisplayMeter5();
        }

        private void DisplayMeter1()
        {
          this.meter1.Value = this.meter1Data[this.meter1.Modes.GetCurrentModeInt()];
        }

        private void DisplayMeter2()
        {
          this.meter2.Value = this.meter2Data[this.meter2.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// DisplayState is reset to Normal before the value is set, so any earlier display state on
        /// meter3 does not persist.
        /// </summary>
        private void DisplayMeter3()
        {
          double val = this.meter3Data[this.meter3.Modes.GetCurrentModeInt()];
          this.meter3.DisplayState = DisplayState.Normal;
          this.meter3.Value = val;
        }

        private void DisplayMeter4()
        {
          this.meter4.Value = this.meter4Data[this.meter4.Modes.GetCurrentModeInt()];
        }

        private void DisplayMeter5()
        {
            this.meter5.Value = this.meter5Data[this.meter5.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Rebuilds which meters are visible and what each one measures for the current chopper
        /// type, reference input and pulley ratio. Everything is hidden first, so only the meters
        /// set up below end up shown. Types not listed, such as DCToDCConverter or GateDrive, leave
        /// the whole meters box hidden.
        /// </summary>
        private void UpdateMeters()
        {
          Type stringsType = typeof (Resources.Translation.Strings);
          LVEmsChopper.FunctionType functionType = (LVEmsChopper.FunctionType) this.moduleForm.SettingsChopper["ChopperType"].Value;
          LVEmsChopper.ReferenceInputEnum referenceInput = (LVEmsChopper.ReferenceInputEnum) this.moduleForm.SettingsChopper["ReferenceInput"].Value;
          LVEmsChopper.PulleyRatio ratio = (LVEmsChopper.PulleyRatio) this.moduleForm.SettingsChopper["PulleyRatio"].Value;
          this.metersGroupBox.Visible = false;
          this.meter1.Visible = false;
          this.meter2.Visible = false;
          this.meter3.Visible = false;
          this.meter4.Visible = false;
          this.meter5.Visible = false;
          switch ((LVEmsChopper.FunctionType) this.moduleForm.SettingsChopper["ChopperType"].Value)
          {
            case LVEmsChopper.FunctionType.BuckChopperLS:
            case LVEmsChopper.FunctionType.BuckChopperHS:
            case LVEmsChopper.FunctionType.BuckBoost:
            case LVEmsChopper.FunctionType.BoostChopper:
              // These types show a duty-cycle meter only with the Bus reference input. Otherwise
              // the box stays hidden.
              if ((LVEmsChopper.ReferenceInputEnum)this.moduleForm.SettingsChopper["ReferenceInput"].Value == LVEmsChopper.ReferenceInputEnum.Bus)
                this.SetVisibleMeter1();
              return;
            case LVEmsChopper.FunctionType.FourQuadrantsChopper:
              // FourQuadrantsChopper shows its meter only with the Bipolar reference input.
              if ((LVEmsChopper.ReferenceInputEnum)this.moduleForm.SettingsChopper["ReferenceInput"].Value == LVEmsChopper.ReferenceInputEnum.Bipolar)
                this.SetVisibleMeter1();
              return;
            case LVEmsChopper.FunctionType.FeedbackBuckChopper:
            case LVEmsChopper.FunctionType.FeedbackBoostChopper:
              this.SetVisibleMeter1();
              break;
            case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
              if (referenceInput == LVEmsChopper.ReferenceInputEnum.Knob)
              {
                // Box widths grow by 123 pixels per meter: 131 for one, 252 for two, 375 for
                // three, 498 for four, 621 for five. Meter Left positions follow the same 123
                // stride: 6, 129, 252, 375, 498.
                this.metersGroupBox.Width = 252;
                this.metersGroupBox.Height = 170;
                this.metersGroupBox.Visible = true;
                // r1Over1 selects LVChopperCTRLSpeedFunction. Any other ratio selects
                // LVChopperCTRLSpeedHalfFunction.
                if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                  this.meter1.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedFunction());
                else
                  this.meter1.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedHalfFunction());
                this.meter1.Precision = "#0";
                LVThreadSafe.SetPropertyFromResKey(this.meter1, stringsType, "nRefLimited", "Description", (object) null);
                // The mode index must be set before UpdateMode, and it must stay within the
                // five-slot data buffer.
                this.meter1.Modes.CurrentModeIndex = 0;
                this.meter1.UpdateMode();
                this.meter1.Left = 6;
                this.meter1.Visible = true;
                this.meter2.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(functionType));
                this.meter2.Precision = "#0.0";
                LVThreadSafe.SetPropertyFromResKey(this.meter2, stringsType, "DutyCycle", "Description", (object) null);
                this.meter2.Modes.CurrentModeIndex = 0;
                this.meter2.UpdateMode();
                this.meter2.Left = 129;
                this.meter2.Visible = true;
                break;
              }
              this.metersGroupBox.Width = 375;
              this.metersGroupBox.Height = 170;
              this.metersGroupBox.Visible = true;
              if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                this.meter1.MeterType = new LVMeterType("nRef", 0, new LVChopperCTRLSpeedFunction());
              else
                this.meter1.MeterType = new LVMeterType("nRef", 0, new LVChopperCTRLSpeedHalfFunction());
              this.meter1.Precision = "#0";
              LVThreadSafe.SetPropertyFromResKey(this.meter1, stringsType, "nRef", "Description", (object) null);
              this.meter1.Modes.CurrentModeIndex = 0;
              this.meter1.UpdateMode();
              this.meter1.Left = 6;
              this.meter1.Visible = true;
              if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                this.meter2.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedFunction());
              else
                this.meter2.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedHalfFunction());
              this.meter2.Precision = "#0";
              LVThreadSafe.SetPropertyFromResKey(this.meter2, stringsType, "nRefLimited", "Description", (object) null);
              this.meter2.Modes.CurrentModeIndex = 0;
              this.meter2.UpdateMode();
              this.meter2.Left = 129;
              this.meter2.Visible = true;
              this.meter3.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(functionType));
              this.meter3.Precision = "#0.0";
              LVThreadSafe.SetPropertyFromResKey(this.meter3, stringsType, "DutyCycle", "Description", (object) null);
              this.meter3.Modes.CurrentModeIndex = 0;
              this.meter3.UpdateMode();
              this.meter3.Left = 252;
              this.meter3.Visible = true;
              break;
            case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
              if (referenceInput == LVEmsChopper.ReferenceInputEnum.Knob)
              {
                this.metersGroupBox.Width = 498;
                this.metersGroupBox.Height = 170;
                this.metersGroupBox.Visible = true;
                if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                  this.meter1.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedFunction());
                else
                  this.meter1.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedHalfFunction());
                this.meter1.Precision = "#0";
                LVThreadSafe.SetPropertyFromResKey(this.meter1, stringsType, "nRefLimited", "Description", (object) null);
                this.meter1.Modes.CurrentModeIndex = 0;
                this.meter1.UpdateMode();
                this.meter1.Left = 6;
                this.meter1.Visible = true;
                this.meter2.MeterType = new LVMeterType("IRef", 0, new LVChopperCTRLCurrentFunction(CurrentModeSel.DC));
                this.meter2.Precision = "#0.00";
                LVThreadSafe.SetPropertyFromResKey(this.meter2, stringsType, "IRef", "Description", (object) null);
                this.meter2.Modes.CurrentModeIndex = 0;
                this.meter2.UpdateMode();
                this.meter2.Left = 129;
                this.meter2.Visible = true;
                this.meter3.MeterType = new LVMeterType("IRefLimited", 0, new LVChopperCTRLCurrentFunction(CurrentModeSel.DC));
                this.meter3.Precision = "#0.00";
                LVThreadSafe.SetPropertyFromResKey(this.meter3, stringsType, "IRefLimited", "Description", (object) null);
                this.meter3.Modes.CurrentModeIndex = 0;
                this.meter3.UpdateMode();
                this.meter3.Left = 252;
                this.meter3.Visible = true;
                this.meter4.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(functionType));
                this.meter4.Precision = "#0.0";
                LVThreadSafe.SetPropertyFromResKey(this.meter4, stringsType, "DutyCycle", "Description", (object) null);
                // This meter starts in mode 1, unlike the others, which start in mode 0.
                this.meter4.Modes.CurrentModeIndex = 1;
                this.meter4.UpdateMode();
                this.meter4.Left = 375;
                this.meter4.Visible = true;
                break;
              }
              this.metersGroupBox.Width = 621;
              this.metersGroupBox.Height = 170;
              this.metersGroupBox.Visible = true;
              if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                this.meter1.MeterType = new LVMeterType("nRef", 0, new LVChopperCTRLSpeedFunction());
              else
                this.meter1.MeterType = new LVMeterType("nRef", 0, new LVChopperCTRLSpeedHalfFunction());
              this.meter1.Precision = "#0";
              LVThreadSafe.SetPropertyFromResKey(this.meter1, stringsType, "nRef", "Description", (object) null);
              this.meter1.Modes.CurrentModeIndex = 0;
              this.meter1.UpdateMode();
              this.meter1.Left = 6;
              this.meter1.Visible = true;
              if (ratio == LVEmsChopper.PulleyRatio.r1Over1)
                this.meter2.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedFunction());
              else
                this.meter2.MeterType = new LVMeterType("nRefLimited", 0, new LVChopperCTRLSpeedHalfFunction());
              this.meter2.Precision = "#0";
              LVThreadSafe.SetPropertyFromResKey(this.meter2, stringsType, "nRefLimited", "Description", (object) null);
              this.meter2.Modes.CurrentModeIndex = 0;
              this.meter2.UpdateMode();
              this.meter2.Left = 129;
              this.meter2.Visible = true;
              this.meter3.MeterType = new LVMeterType("IRef", 0, new LVChopperCTRLCurrentFunction(CurrentModeSel.DC));
              this.meter3.Precision = "#0.00";
              LVThreadSafe.SetPropertyFromResKey(this.meter3, stringsType, "IRef", "Description", (object) null);
              this.meter3.Modes.CurrentModeIndex = 0;
              this.meter3.UpdateMode();
              this.meter3.Left = 252;
              this.meter3.Visible = true;
              this.meter4.MeterType = new LVMeterType("IRefLimited", 0, new LVChopperCTRLCurrentFunction(CurrentModeSel.DC));
              this.meter4.Precision = "#0.00";
              LVThreadSafe.SetPropertyFromResKey(this.meter4, stringsType, "IRefLimited", "Description", (object) null);
              this.meter4.Modes.CurrentModeIndex = 1;
              this.meter4.UpdateMode();
              this.meter4.Left = 375;
              this.meter4.Visible = true;
              this.meter5.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(functionType));
              this.meter5.Precision = "#0.0";
              LVThreadSafe.SetPropertyFromResKey(this.meter5, stringsType, "DutyCycle", "Description", (object) null);
              this.meter5.Modes.CurrentModeIndex = 0;
              this.meter5.UpdateMode();
              this.meter5.Left = 498;
              this.meter5.Visible = true;
              break;
          }
        }

        /// <summary>
        /// Shows meter1 alone as a duty-cycle meter in a one-meter-wide box. meter1.Left is not set
        /// here. It relies on its designer position of 6.
        /// </summary>
        private void SetVisibleMeter1()
        {
          Type stringsType = typeof (Resources.Translation.Strings);
          LVEmsChopper.FunctionType functionType = (LVEmsChopper.FunctionType) this.moduleForm.SettingsChopper["ChopperType"].Value;
          this.metersGroupBox.Width = 131;
          this.metersGroupBox.Height = 170;
          this.metersGroupBox.Visible = true;
          this.meter1.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(functionType));
          this.meter1.Precision = "#0.0";
          LVThreadSafe.SetPropertyFromResKey(this.meter1, stringsType, "DutyCycle", "Description", (object) null);
          this.meter1.Modes.CurrentModeIndex = 0;
          this.meter1.UpdateMode();
          this.meter1.Visible = true;
        }

        /// <summary>
        /// Applies translated captions according to chopper type and DC bus. The second knob
        /// caption is set to LKEY_104 first, so types whose case does not set it keep that caption.
        /// </summary>
        private void UpdateText()
        {
          Type stringsType = typeof (Resources.Translation.Strings);
          LVEmsChopper.FunctionType functionType = (LVEmsChopper.FunctionType) this.moduleForm.SettingsChopper["ChopperType"].Value;
          LVEmsChopper.DCBusEnum dcBus = (LVEmsChopper.DCBusEnum) this.moduleForm.SettingsChopper["DCBus"].Value;
          LVThreadSafe.SetPropertyFromResKey(this.metersGroupBox, stringsType, "Meters", "Text", (object) null);
          LVThreadSafe.SetPropertyFromResKey(this.labelStartStop, stringsType, "StartStop", "Text", (object) null);
          LVThreadSafe.SetPropertyFromResKey(this.connectionsButton, stringsType, "ShowConnections", "Text", (object) null);
          LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
          switch (functionType)
          {
            case LVEmsChopper.FunctionType.BuckChopperLS:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "LKEY_105", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.BuckChopperHS:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "LKEY_105", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.BoostChopper:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "LKEY_105", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.DCToDCConverter:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "LKEY_105", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.BuckBoost:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "DutyCycleQ1", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.FourQuadrantsChopper:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "DutyCycleQ1", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "LKEY_104", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.FeedbackBuckChopper:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "Reference", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.FeedbackBoostChopper:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "Reference", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
              // With DCBUS the first knob caption reads Voltage. Any other bus value gives
              // VoltageDiv2.
              if (dcBus == LVEmsChopper.DCBusEnum.DCBUS)
                LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "Voltage", "Text", (object) null);
              else
                LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "VoltageDiv2", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "Frequency", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.GateDrive:
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "Frequency", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.ThreePhasePWM:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "VoltageDiv2", "Text", (object) null);
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "Frequency", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.ThreePhase180:
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "Frequency", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.ThreePhaseVF:
              LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringsType, "Frequency", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "SpeedCommand", "Text", (object) null);
              break;
            case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "SpeedCommand", "Text", (object) null);
              break;
            default:
              LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringsType, "LKEY_105", "Text", (object) null);
              break;
          }
          // Guards against calls made before the constructor has created the caution form.
          if (this.cautionForm == null)
            return;
          this.cautionForm.Title = Resources.Translation.Strings.LKEY_102;
          this.cautionForm.Caution = Resources.Translation.Strings.Caution;
          this.cautionForm.Message = Resources.Translation.Strings.CautionMsg;
          this.cautionForm.Ok = Resources.Translation.Strings.Ok;
        }

        /// <summary>
        /// Matches SetMeterData's signature so the call can be marshalled onto the UI thread with
        /// Invoke.
        /// </summary>
        private delegate void SetMeterDataDelegate(float[] data);
    }
}
