/*
 * Exposes the chopper controller's feedback maxima, cut-off frequency, current command and limit,
 * ramp times, Q1 to Q6 switch states and start/stop state as editable properties of a
 * Setting-derived partial class. Each property is a plain get/set over a backing field declared
 * elsewhere in the class. Ranges, display formats, defaults, step sizes and localized label keys
 * live only in the attributes, and nothing in the accessors checks them. The chopper,
 * four-quadrant and feedback ramp properties share one acceleration field and one deceleration
 * field, so they are three names for the same two numbers, while the inverter ramps keep their own
 * fields.
 */
using System;

using System.ComponentModel;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using static RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public partial class LVChopperCTRLSettings : Setting
    {
        // public properties

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), FEEDBACK_MAX_E4I4_MIN, FEEDBACK_MAX_E4_LOW_I4_LOW, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4LowI4Low", "")]
        [Step(5f, 1f)]
        public float FeedbackMaxE4LowI4Low
        {
            // The setter stores whatever it is given. The range from FEEDBACK_MAX_E4I4_MIN to
            // FEEDBACK_MAX_E4_LOW_I4_LOW is enforced only where the Validation attribute is read,
            // so code that assigns the property directly bypasses it.
            get { return feedbackMaxE4LowI4Low; }
            set { feedbackMaxE4LowI4Low = value; }
        }

        /// <summary>
        /// All four FeedbackMax properties have the same lower bound, FEEDBACK_MAX_E4I4_MIN, and
        /// the same step. Each has its own upper-bound constant, one per Low/High combination in
        /// the property name, and its own backing field.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), FEEDBACK_MAX_E4I4_MIN, FEEDBACK_MAX_E4_HIGH_I4_LOW, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4HighI4Low", "")]
        [Step(5f, 1f)]
        public float FeedbackMaxE4HighI4Low
        {
            get { return feedbackMaxE4HighI4Low; }
            set { feedbackMaxE4HighI4Low = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), FEEDBACK_MAX_E4I4_MIN, FEEDBACK_MAX_E4_LOW_I4_HIGH, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4LowI4High", "")]
        [Step(5f, 1f)]
        public float FeedbackMaxE4LowI4High
        {
            // This property has the same 32 to 3200 range as FeedbackMaxE4HighI4Low.
            get { return feedbackMaxE4LowI4High; }
            set { feedbackMaxE4LowI4High = value; }
        }

        /// <summary>
        /// Nothing here ties the four feedback maxima together. Editing one leaves the other three
        /// as they were, so no ordering between them is kept by this class.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), FEEDBACK_MAX_E4I4_MIN, FEEDBACK_MAX_E4_HIGH_I4_HIGH, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4HighI4High", "")]
        [Step(5f, 1f)]
        public float FeedbackMaxE4HighI4High
        {
            // This property has the widest range of the four, 32 to 32000.
            get { return feedbackMaxE4HighI4High; }
            set { feedbackMaxE4HighI4High = value; }
        }

        /// <summary>
        /// This is the only integer setting in the file, which is why it uses IntTypeConverter and
        /// the format "0" with no decimal place. Its Validation range is 100 to 10000 and its
        /// default of 1000 lies inside it. Its steps, 100 and 1, are whole numbers to match.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(1000)]
        [Localizable(true)]
        [TypeConverter(typeof(IntTypeConverter))]
        [Validation(typeof(Int32), 100, 10000, "0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "CutOffFreq", "")]
        [Step(100, 1)]
        public int CutOffFreq
        {
            get { return cutOffFreq; }
            set { cutOffFreq = value; }
        }

        /// <summary>
        /// CurrentCmd and CurrentLimit are grouped under CurrentControlOrder and the
        /// CatCurrentControl key, not the FunctionSettingsOrder group the rest of the file uses.
        /// CurrentCmd is the only value here whose range allows negatives, running from -40 to 40.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), -40f, 40f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", CurrentControlOrder, "CatCurrentControl", "CurrentCmd", "")]
        [Step(10f, 1f)]
        public float CurrentCmd
        {
            get { return currentCmd; }
            set { currentCmd = value; }
        }

        /// <summary>
        /// The range of 0 to 40 covers only the non-negative half of CurrentCmd's range. This class
        /// never compares the two, so a command of 30 is accepted alongside a limit of 6.7. The
        /// default of 6.7 is the only non-zero default in the current-control group.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(6.7F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 40f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", CurrentControlOrder, "CatCurrentControl", "CurrentLimit", "")]
        [Step(5f, 1f)]
        public float CurrentLimit
        {
            get { return currentLimit; }
            set { currentLimit = value; }
        }

        /// <summary>
        /// AccRampChopper, AccRampChopper4Q and AccRampFeedback all read and write the single
        /// accelerationRamp field. For example, assigning AccRampChopper = 2.5 makes
        /// AccRampChopper4Q and AccRampFeedback both return 2.5 as well.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "AccRampChopper", "")]
        [Step(1f, 0.1f)]
        public float AccRampChopper
        {
            get { return accelerationRamp; }
            set { accelerationRamp = value; }
        }

        /// <summary>
        /// DecRampChopper, DecRampChopper4Q and DecRampFeedback share decelerationRamp the same
        /// way. Whichever of the three is assigned last sets the value that all three return.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "DecRampChopper", "")]
        [Step(1f, 0.1f)]
        public float DecRampChopper
        {
            get { return decelerationRamp; }
            set { decelerationRamp = value; }
        }

        /// <summary>
        /// This is the second property over accelerationRamp. Its attributes repeat those of
        /// AccRampChopper: range 0 to 100, default 0, format "0.0" and steps 1 and 0.1. A change to
        /// any of these must be made on all three accelerationRamp properties, or the editor will
        /// show different limits for one stored value.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "AccRampChopper4Q", "")]
        [Step(1f, 0.1f)]
        public float AccRampChopper4Q
        {
            get { return accelerationRamp; }
            set { accelerationRamp = value; }
        }

        /// <summary>
        /// This is the second property over decelerationRamp. Its attributes must stay in step with
        /// DecRampChopper and DecRampFeedback for the same reason as the acceleration trio.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "DecRampChopper4Q", "")]
        [Step(1f, 0.1f)]
        public float DecRampChopper4Q
        {
            get { return decelerationRamp; }
            set { decelerationRamp = value; }
        }

        /// <summary>
        /// The inverter ramps have their own fields, invAccRamp and invDecRamp. They therefore
        /// change independently of the chopper ramps and default to 3.0 rather than 0, with the
        /// same range of 0 to 100 and the same steps.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(3.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "AccRampInverter", "")]
        [Step(1f, 0.1f)]
        public float AccRampInverter
        {
            get { return invAccRamp; }
            set { invAccRamp = value; }
        }

        /// <summary>
        /// Only DecRampInverter writes invDecRamp, so assigning any of the three decelerationRamp
        /// properties never changes this value.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(3.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "DecRampInverter", "")]
        [Step(1f, 0.1f)]
        public float DecRampInverter
        {
            get { return invDecRamp; }
            set { invDecRamp = value; }
        }

        /// <summary>
        /// This is the third property over accelerationRamp. Apart from its translation key it
        /// matches AccRampChopper in every attribute, so in the editor it looks like a separate
        /// setting even though it is not.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "AccRampFeedback", "")]
        [Step(1f, 0.1f)]
        public float AccRampFeedback
        {
            get { return accelerationRamp; }
            set { accelerationRamp = value; }
        }

        /// <summary>
        /// This is the third property over decelerationRamp, with the same attributes as
        /// DecRampChopper except its translation key.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(0.0F)]
        [Localizable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(Single), 0f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "DecRampFeedback", "")]
        [Step(1f, 0.1f)]
        public float DecRampFeedback
        {
            get { return decelerationRamp; }
            set { decelerationRamp = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ1", "")]
        public QState Q1
        {
            // Q1 to Q6 each have their own field, and each defaults to QState.Off. They carry no
            // Validation attribute, so the allowed values are only those of the QState
            // enumeration.
            get { return q1; }
            set { q1 = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ2", "")]
        public QState Q2
        {
            get { return q2; }
            set { q2 = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ3", "")]
        public QState Q3
        {
            get { return q3; }
            set { q3 = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ4", "")]
        public QState Q4
        {
            get { return q4; }
            set { q4 = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ5", "")]
        public QState Q5
        {
            get { return q5; }
            set { q5 = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(QState.Off)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ6", "")]
        public QState Q6
        {
            get { return q6; }
            set { q6 = value; }
        }

        /// <summary>
        /// Like Q1 to Q6, StartStop has no Validation attribute, so its allowed values are exactly
        /// those of StartStopStatus. Its label comes from the LKEY_129 key within the same
        /// FunctionSettingsOrder group.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(StartStopStatus.Start)]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "LKEY_129", "")]
        public StartStopStatus StartStop
        {
            // The default shown in the editor is Start.
            get { return startStop; }
            set { startStop = value; }
        }

        /// <summary>
        /// FctChanged has a setter but no getter, so outside code can only assign fctChanged, and
        /// any reading of it has to happen inside the class through the field. It also carries none
        /// of the attributes that every other property in this file has.
        /// </summary>
        public bool FctChanged
        {
            set { fctChanged = value; }
        }
    }
}
