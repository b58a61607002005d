/*
 * Holds the settings for the 8960 module and forwards each change to the dai controller. The
 * constructor subscribes OnSettingsChanged to the PRatio, ThermistorType, OpStatus and
 * TqCTPrimeMoverCW settings. Each change is first sent out through WriteSetting, and then the
 * dependent limits are adjusted. WriteSetting also accepts the names NormalView and ScadaView,
 * which close or start the 8960 side of the controller. SetModule9063Index has to be called before
 * any write, because every write looks up the dai controller by that index.
 */
using System;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using System.ComponentModel;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;
using System.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLSettings8960 : Setting
    {
        /// <summary>
        /// Torque bounds paired with the pulley ratios 24:12, 24:24 and 24:32. OnSettingsChanged
        /// uses the T_MAX values as the TqCTPrimeMoverCW ceiling.
        /// </summary>
        private const Single T_MIN_24_12 = -1.5f;
        private const Single T_MIN_24_24 = -3;
        private const Single T_MIN_24_32 = -4;
        private const Single T_MAX_24_12 = 1.5f;
        private const Single T_MAX_24_24 = 3;
        private const Single T_MAX_24_32 = 4;

        private LVEms8960.ThermistorType thermistorType = LVEms8960.ThermistorType.Type_5K;
        private LVEms8960.PulleyRatio pRatio = LVEms8960.PulleyRatio.MoverToLoad_24_24;
        private StartStopStatus opStatus = StartStopStatus.Stop;
        private Single tqCTPrimeMoverCW;
        /// <summary>
        /// Index of the dai controller instance, set through SetModule9063Index.
        /// </summary>
        private int module9063Index;

        public LVChopperCTRLSettings8960()
            : base()
        {
            // All four settings share one handler, which branches on the property name.
            this["PRatio"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ThermistorType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["OpStatus"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["TqCTPrimeMoverCW"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
        }


        /// <summary>
        /// The Validation ceiling is T_MAX_24_24, matching the default 24:24 pulley ratio.
        /// OnSettingsChanged moves the live ceiling when the ratio changes.
        /// </summary>
        [TypeConverter(typeof(FloatTypeConverter))]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", 4, "LKEY_125", "SettingTqTorqueName", "SettingTqTorqueDesc")]
        [Step(1f, 0.1f)]
        [Validation(typeof(Single), 0.0f, T_MAX_24_24, "0.00", false)]
        [DefaultValue(0f)]
        public Single TqCTPrimeMoverCW
        {
            get { return tqCTPrimeMoverCW; }
            set { tqCTPrimeMoverCW = value; }
        }

        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", 4, "LKEY_125", "SettingPulleyRatioName", "SettingPulleyRatioDesc")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        [DefaultValue(LVEms8960.PulleyRatio.MoverToLoad_24_24)]
        [Localizable(false)]
        public LVEms8960.PulleyRatio PRatio
        {
            get { return pRatio; }
            set { pRatio = value; }
        }

        [DefaultValue(LVEms8960.ThermistorType.Type_5K)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", 4, "LKEY_125", "SettingThermistorName", "SettingThermistorDesc")]
        [Localizable(true)]
        [Browsable(true)]
        public LVEms8960.ThermistorType ThermistorType
        {
            get { return thermistorType; }
            set { thermistorType = value; }
        }

        [TypeConverter(typeof(EnumerationConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", 4, "LKEY_125", "SettingStatusName", "SettingStatusDesc")]
        [DefaultValue(StartStopStatus.Stop)]
        public StartStopStatus OpStatus
        {
            get { return opStatus; }
            set { opStatus = value; }
        }

        /// <summary>
        /// Sends one setting, picked by name, to the dai controller. Names without a case are
        /// ignored.
        /// </summary>
        public override void WriteSetting(string setting)
        {
            LVModule module = LVChopperCTRL.GetApp().Module;

            RaltaLia.AcqInterfaces.IFactory factory = module.AcqFactory;
            IEmsDaiController dai = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

            switch (setting)
            {
                case "PRatio":
                        // The ratio and status enums are passed as their integer values.
                        dai.Set8960PulleyRatio( (int) this["PRatio"].Value);
                    break;
                case "ThermistorType":
                        dai.SetThermistorType((LVEms8960.ThermistorType)this["ThermistorType"].Value);
                    break;
                case "OpStatus":
                        dai.Set8960OpStatus((int)this["OpStatus"].Value);
                        // Any status other than Start powers the firmware off.
                        if ((StartStopStatus)this["OpStatus"].Value == StartStopStatus.Start)
                            dai.StartInFirmware(LVEms8960.Power.On);
                        else
                            dai.StartInFirmware(LVEms8960.Power.Off);
                    break;
                case "TqCTPrimeMoverCW":
                        dai.Set8960TqCTPrimeMoverCW((Single)this["TqCTPrimeMoverCW"].Value);
                    break;
                // The two view names are commands rather than properties, and each returns
                // straight away.
                case "NormalView":
                        dai.Close8960();
                    return;
                case "ScadaView":
                        // Starts the 8960 side, sets load type 5 and resets the ratio to 24:24 and
                        // the torque to 0. The refresh comes last, so it follows the new values.
                        dai.Start8960();
                        dai.Set8960LoadType(5);
                        this["PRatio"].Value = LVEms8960.PulleyRatio.MoverToLoad_24_24;                        
                        this["TqCTPrimeMoverCW"].Value = 0.0F;                        
                        dai.Refresh8960();
                    return;
            }
        }

        public void SetModule9063Index(int index)
        {
            module9063Index = index;
        }

        private void OnSettingsChanged(Object sender, SettingEventArgs args)
        {
            // The hardware write comes first, and the limits for the new value are adjusted after
            // it.
            this.WriteSetting(args.Setting.PropertyName);
            switch (args.Setting.PropertyName)
            {
                case "PRatio":
                    // Any ratio other than 24:12 and 24:32 is taken as 24:24, following the T_MAX
                    // pairing.
                    if ((LVEms8960.PulleyRatio)this["PRatio"].Value == LVEms8960.PulleyRatio.MoverToLoad_24_12)
                    {
                        this["TqCTPrimeMoverCW"].Bottom = (Single)0;
                        this["TqCTPrimeMoverCW"].Up = T_MAX_24_12;

                        // Example: with a torque of 2.5, switching to 24:12 drops the value to
                        // 1.5.
                        if ((Single)this["TqCTPrimeMoverCW"].Value > T_MAX_24_12)
                            this["TqCTPrimeMoverCW"].Value = T_MAX_24_12;
                    }
                    else if ((LVEms8960.PulleyRatio)this["PRatio"].Value == LVEms8960.PulleyRatio.MoverToLoad_24_32)
                    {
                        this["TqCTPrimeMoverCW"].Bottom = (Single)0;
                        // Raising the ceiling to 4 leaves the current value as it is.
                        this["TqCTPrimeMoverCW"].Up = T_MAX_24_32;
                    }
                    else
                    {
                        this["TqCTPrimeMoverCW"].Bottom = (Single)0;
                        this["TqCTPrimeMoverCW"].Up = T_MAX_24_24;

                        // Example: coming from 24:32 with a torque of 3.8, the value drops to 3.
                        if ((Single)this["TqCTPrimeMoverCW"].Value > T_MAX_24_24)
                            this["TqCTPrimeMoverCW"].Value = T_MAX_24_24;
                    }
                    break;
                case "ThermistorType":
                    break;
                case "OpStatus":
                    // Every OpStatus change leaves the setting editable again.
                    this["OpStatus"].ReadOnly = false;
                    break;
            }
        }
    }
}
