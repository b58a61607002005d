/*
 * Copies chopper settings between the live settings collection and a serializable record,
 * including the main window's location and size. The constructor that takes the record by ref
 * fills it from the settings; the by-value constructor restores the settings from it. Restoring
 * moves itself onto the UI thread, writes every setting there under a lock on the settings object,
 * and ends by requesting a start. Saving runs on the caller's thread and reads the settings and
 * window geometry directly.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLHelper
    {

        #region Public Methods
        /// <summary>
        /// The two constructors differ only by the ref modifier, so a caller picks saving by
        /// writing ref. Passing by ref lets the written fields reach the caller's variable even
        /// when the record is a value type.
        /// </summary>
        public LVChopperCTRLHelper(ref RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable chopperSerialize, LVChopperCTRLSettings settings)
        {
            //Serialize the setting
            AssignSettingsToValues(settings, ref chopperSerialize);
        }

        /// <summary>
        /// When this is called off the UI thread, restoring is only queued, so the settings may not
        /// yet be updated when this constructor returns.
        /// </summary>
        public LVChopperCTRLHelper(RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable chopperDeserialize, LVChopperCTRLSettings settings)
        {
            //Deserialize the setting
            AssignValuesToSettings(settings, chopperDeserialize);
        }

        #endregion //Public Methods

        #region Methods

        /// <summary>
        /// Both branches cast GetApp().MainForm to LVChopperCTRLModuleForm. If the main form is of
        /// another type, that cast throws InvalidCastException.
        /// </summary>
        public void AssignValuesToSettings(LVChopperCTRLSettings settings, RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable chopperDeserialize)
        {
             
            // InvokeRequired is true on any thread other than the one that owns the form. In that
            // case BeginInvoke posts this same method with the same arguments to the UI thread and
            // returns at once, without waiting for it to run.
            if (((LVChopperCTRLModuleForm)RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRL.GetApp().MainForm).InvokeRequired)
            {
                ((LVChopperCTRLModuleForm)RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRL.GetApp().MainForm).BeginInvoke(new MethodInvoker_AssignValuesToSettings(AssignValuesToSettings), settings, chopperDeserialize);
            }
            else
            {
                //Copy the window size according to what is serialized
                ((LVChopperCTRLModuleForm)RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRL.GetApp().MainForm).Location = chopperDeserialize.WindowLocation;
                ((LVChopperCTRLModuleForm)RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRL.GetApp().MainForm).Size = chopperDeserialize.WindowSize;

                // The lock keeps other code that locks the same settings object from seeing a
                // half-restored set. The window geometry above is applied outside the lock.
                lock (settings) 
                {
                    // Enum-typed settings (ChopperType, ModulationType, Q1 to Q6) are stored as
                    // ints in the record and cast back to their enum types here. Frequency and
                    // KneeFrequency are cast to float.
                    settings["ChopperType"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType)chopperDeserialize.ChopperType;
                    settings["DCBus"].Value = chopperDeserialize.DCBus;
                    settings["SwitchingFrequency"].Value = chopperDeserialize.SwitchingFrequency;
                    settings["ReferenceInput"].Value = chopperDeserialize.ReferenceInput;
                    settings["Rotation"].Value = chopperDeserialize.Rotation;
                    settings["Reference"].Value = chopperDeserialize.Reference;
                    settings["SpeedCommand"].Value = chopperDeserialize.SpeedCommand;
                    settings["PulleyRatio"].Value = chopperDeserialize.PulleyRatio;
                    settings["Frequency"].Value = (float)chopperDeserialize.Frequency;
                    settings["DutyCycle"].Value = chopperDeserialize.DutyCycle;
                    settings["Voltage"].Value = chopperDeserialize.Voltage;
                    settings["KneeVoltage"].Value = chopperDeserialize.KneeVoltage;
                    settings["KneeFrequency"].Value = (float)chopperDeserialize.KneeFrequency;
                    settings["ModulationType"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.ModulationTypeEnum)chopperDeserialize.ModulationType;
                    settings["Kp"].Value = chopperDeserialize.Kp;
                    settings["Ki"].Value = chopperDeserialize.Ki;
                    settings["CurrentControlKp"].Value = chopperDeserialize.CurrentControlKp;
                    settings["CurrentControlKi"].Value = chopperDeserialize.CurrentControlKi;
                    settings["FeedbackRange"].Value = chopperDeserialize.FeedbackRange;
                    settings["Feedback"].Value = chopperDeserialize.Feedback;
                    // For the four FeedbackMax E4/I4 limits, the setting keys and record field
                    // names differ: for example, the key FeedbackMaxE4High maps to the field
                    // FeedbackMaxE4MaxHigh. Renaming either side means updating both methods
                    // together.
                    settings["FeedbackMaxE4High"].Value = chopperDeserialize.FeedbackMaxE4MaxHigh;
                    settings["FeedbackMaxE4Low"].Value = chopperDeserialize.FeedbackMaxE4MaxLow;
                    settings["FeedbackMaxI4High"].Value = chopperDeserialize.FeedbackMaxI4MaxHigh;
                    settings["FeedbackMaxI4Low"].Value = chopperDeserialize.FeedbackMaxI4MaxLow;
                    settings["FeedbackMaxSpeed"].Value = chopperDeserialize.FeedbackMaxSpeed;
                    settings["FeedbackMaxAI2"].Value = chopperDeserialize.FeedbackMaxAI2;
                    settings["FeedbackMaxE4LowI4Low"].Value = chopperDeserialize.FeedbackMaxE4LowI4Low;
                    settings["FeedbackMaxE4HighI4Low"].Value = chopperDeserialize.FeedbackMaxE4HighI4Low;
                    settings["FeedbackMaxE4LowI4High"].Value = chopperDeserialize.FeedbackMaxE4LowI4High;
                    settings["FeedbackMaxE4HighI4High"].Value = chopperDeserialize.FeedbackMaxE4HighI4High;
                    settings["CutOffFreq"].Value = chopperDeserialize.CutOffFreq;
                    settings["CurrentLimit"].Value = chopperDeserialize.CurrentLimit;
                    settings["AccRampChopper"].Value = chopperDeserialize.AccRampChopper;
                    settings["DecRampChopper"].Value = chopperDeserialize.DecRampChopper;
                    settings["AccRampChopper4Q"].Value = chopperDeserialize.AccRampChopper4Q;
                    settings["DecRampChopper4Q"].Value = chopperDeserialize.DecRampChopper4Q;
                    settings["AccRampInverter"].Value = chopperDeserialize.AccRampInverter;
                    settings["DecRampInverter"].Value = chopperDeserialize.DecRampInverter;
                    settings["AccRampFeedback"].Value = chopperDeserialize.AccRampFeedback;
                    settings["DecRampFeedback"].Value = chopperDeserialize.DecRampFeedback;
                    // Casting an int to QState never throws, so an out-of-range stored number
                    // passes through unchanged.
                    settings["Q1"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q1;
                    settings["Q2"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q2;
                    settings["Q3"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q3;
                    settings["Q4"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q4;
                    settings["Q5"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q5;
                    settings["Q6"].Value = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)chopperDeserialize.Q6;
                    // The record's StartStop field is never read here. Every restore ends by
                    // requesting a start, after all other values are in place.
                    settings["StartStop"].Value = RaltaLia.Settings.StartStopStatus.StartRequest;
                }            
            }



        }
        /// <summary>
        /// Reverse mapping of AssignValuesToSettings. It runs on whatever thread calls it, with no
        /// Invoke check and no lock on the settings, and it reads the window's Location and Size
        /// directly.
        /// </summary>
        public void AssignSettingsToValues(LVChopperCTRLSettings settings, ref RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable chopperSerialize)
        {
            LVChopperCTRLModuleForm window;
            
            // The main form is fetched once and used only at the end, for the geometry fields.
            window = (LVChopperCTRLModuleForm)RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRL.GetApp().MainForm;

            // Each int or float cast mirrors the cast used when restoring. Enum-valued settings
            // such as ChopperType, ModulationType and Q1 to Q6 are converted to int.
            chopperSerialize.ChopperType = (int)settings["ChopperType"].Value;
            chopperSerialize.DCBus = (int)settings["DCBus"].Value;
            chopperSerialize.SwitchingFrequency = (int)settings["SwitchingFrequency"].Value;
            chopperSerialize.ReferenceInput = (int)settings["ReferenceInput"].Value;
            chopperSerialize.Rotation = (int)settings["Rotation"].Value;
            chopperSerialize.Reference = (int)settings["Reference"].Value;
            chopperSerialize.SpeedCommand = (int)settings["SpeedCommand"].Value;
            chopperSerialize.PulleyRatio = (int)settings["PulleyRatio"].Value;
            // Frequency and KneeFrequency are float in both directions, unlike SwitchingFrequency
            // and CutOffFreq, which stay int.
            chopperSerialize.Frequency = (float)settings["Frequency"].Value;
            chopperSerialize.DutyCycle = (int)settings["DutyCycle"].Value;
            chopperSerialize.Voltage = (int)settings["Voltage"].Value;
            chopperSerialize.KneeVoltage = (int)settings["KneeVoltage"].Value;
            chopperSerialize.KneeFrequency = (float)settings["KneeFrequency"].Value;
            chopperSerialize.ModulationType = (int)settings["ModulationType"].Value;
            chopperSerialize.Kp = (float)settings["Kp"].Value;
            chopperSerialize.Ki = (float)settings["Ki"].Value;
            chopperSerialize.CurrentControlKp = (float)settings["CurrentControlKp"].Value;
            chopperSerialize.CurrentControlKi = (float)settings["CurrentControlKi"].Value;
            chopperSerialize.FeedbackRange = (int)settings["FeedbackRange"].Value;
            chopperSerialize.Feedback = (int)settings["Feedback"].Value;
            chopperSerialize.FeedbackMaxE4MaxHigh = (float)settings["FeedbackMaxE4High"].Value;
            chopperSerialize.FeedbackMaxE4MaxLow = (float)settings["FeedbackMaxE4Low"].Value;
            chopperSerialize.FeedbackMaxI4MaxHigh = (float)settings["FeedbackMaxI4High"].Value;
            chopperSerialize.FeedbackMaxI4MaxLow = (float)settings["FeedbackMaxI4Low"].Value;
            chopperSerialize.FeedbackMaxSpeed = (float)settings["FeedbackMaxSpeed"].Value;
            chopperSerialize.FeedbackMaxAI2 = (float)settings["FeedbackMaxAI2"].Value;
            chopperSerialize.FeedbackMaxE4LowI4Low = (float)settings["FeedbackMaxE4LowI4Low"].Value;
            chopperSerialize.FeedbackMaxE4HighI4Low = (float)settings["FeedbackMaxE4HighI4Low"].Value;
            chopperSerialize.FeedbackMaxE4LowI4High = (float)settings["FeedbackMaxE4LowI4High"].Value;
            chopperSerialize.FeedbackMaxE4HighI4High = (float)settings["FeedbackMaxE4HighI4High"].Value;
            chopperSerialize.CutOffFreq = (int)settings["CutOffFreq"].Value;
            chopperSerialize.CurrentLimit = (float)settings["CurrentLimit"].Value;
            chopperSerialize.AccRampChopper = (float)settings["AccRampChopper"].Value;
            chopperSerialize.DecRampChopper = (float)settings["DecRampChopper"].Value;
            chopperSerialize.AccRampChopper4Q = (float)settings["AccRampChopper4Q"].Value;
            chopperSerialize.DecRampChopper4Q = (float)settings["DecRampChopper4Q"].Value;
            chopperSerialize.AccRampInverter = (float)settings["AccRampInverter"].Value;
            chopperSerialize.DecRampInverter = (float)settings["DecRampInverter"].Value;
            chopperSerialize.AccRampFeedback = (float)settings["AccRampFeedback"].Value;
            chopperSerialize.DecRampFeedback = (float)settings["DecRampFeedback"].Value;
            chopperSerialize.Q1 = (int)settings["Q1"].Value;
            chopperSerialize.Q2 = (int)settings["Q2"].Value;
            chopperSerialize.Q3 = (int)settings["Q3"].Value;
            chopperSerialize.Q4 = (int)settings["Q4"].Value;
            chopperSerialize.Q5 = (int)settings["Q5"].Value;
            chopperSerialize.Q6 = (int)settings["Q6"].Value;
            // StartStop is saved but, unlike the other fields, not restored, because
            // AssignValuesToSettings always sets StartRequest.
            chopperSerialize.StartStop = (int)settings["StartStop"].Value;
                
            
            // Geometry is taken from the form at save time. AssignValuesToSettings reapplies it
            // before it touches the settings.
            chopperSerialize.WindowLocation = window.Location;
            chopperSerialize.WindowSize = window.Size;



        }

        /// <summary>
        /// Matches the signature of AssignValuesToSettings, so BeginInvoke can queue that method
        /// with its two arguments.
        /// </summary>
        delegate void MethodInvoker_AssignValuesToSettings(LVChopperCTRLSettings settings, RaltaLia.LVDacEms.LVEmsCommon.LVChopperCtrlSerializable chopperDeserialize);

        #endregion
    }
}
