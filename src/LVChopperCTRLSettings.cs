/*
 * Holds the adjustable settings of a chopper control program as a Setting subclass. Each public
 * property wraps a private field and carries attributes that declare its category, display order,
 * step, allowed range, format, default value and type converter. The constructor subscribes one
 * OnSettingsChanged handler to the base setting entry of every adjustable property, looked up by
 * name, and prepares a one-second timer whose Elapsed event runs OnTimerRange. Assigning
 * ChopperType also calls UpdateReadOnly, UpdateCategories and UpdateAllowedValue in that order,
 * while every other setter here only stores its value. The range limits for the feedback maxima
 * are kept as constants, and the combined E4 and I4 limits equal the products of the matching
 * voltage and current maxima.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing.Design;
using System.Timers;

using RaltaLia.Settings;
using RaltaLia.Localization;
using LVEmsGlobal = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using LVEmsChopper = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper;

#endregion

namespace RaltaLia.Instruments.LVChopperCTRL
{
    /// <summary>
    /// Component that holds the settings related to the LVChopperCTRL program
    /// </summary> 
    public partial class LVChopperCTRLSettings : Setting
	{
        #region Public Constants

        /// <summary>
        /// These order numbers are passed as the second argument of the Translation attributes
        /// below. ChopperType uses FunctionSelectionOrder, most properties use
        /// FunctionSettingsOrder, SpeedCommand and PulleyRatio use SpeedControlOrder, and the
        /// current-control gains and FeedbackRange use CurrentControlOrder.
        /// </summary>
        public const int FunctionSelectionOrder = 5;
        public const int FunctionSettingsOrder = 4;
        public const int SpeedControlOrder = 3;
        public const int CurrentControlOrder = 2;
        public const int FourQuadrantChopper = 1;

        /// <summary>
        /// Names of the settings, as OnSettingsChanged switches on them and passes them to
        /// this[...] and WriteSetting. Each is the name of the property it stands for.
        /// </summary>
        public const string CONST_CHOPPER_TYPE = "ChopperType";
        public const string CONST_DCBUS = "DCBus";
        public const string CONST_STARTSTOP = "StartStop";
        public const string CONST_FREQ = "Frequency";
        public const string CONST_FREQSWITCH = "SwitchingFrequency";
        public const string CONST_DUTYCYCLE = "DutyCycle";
        public const string CONST_VOLTAGE = "Voltage";
        public const string CONST_KNEEVOL = "KneeVoltage";
        public const string CONST_MODULATIONTYPE = "ModulationType";
        public const string CONST_ROTATION = "Rotation";
        public const string CONST_REFINPUT = "ReferenceInput";
        public const string CONST_REF = "Reference";
        public const string CONST_SPEEDCMD = "SpeedCommand";
        public const string CONST_PULLEYRATIO = "PulleyRatio";
        public const string CONST_CUTOFFFREQ = "CutOffFreq";
        public const string CONST_KP = "Kp";
        public const string CONST_KI = "Ki";
        public const string CONST_CURRENTCMD = "CurrentCmd";
        public const string CONST_CURRENTLIMIT = "CurrentLimit";
        public const string CONST_FEEDBACKRANGE = "FeedbackRange";
        public const string CONST_FEEDBACK = "Feedback";
        /// <summary>
        /// The ramps come in four separate pairs, for the chopper, the four-quadrant chopper, the
        /// inverter and the feedback, each pair with its own accelerate and decelerate name. The
        /// constructor subscribes all eight names, written there as literals with the same text.
        /// </summary>
        public const string CONST_ACCRAMP = "AccRampChopper";
        public const string CONST_DECRAMP = "DecRampChopper";
        public const string CONST_ACCRAMP4Q = "AccRampChopper4Q";
        public const string CONST_DECRAMP4Q = "DecRampChopper4Q";
        public const string CONST_ACCRAMPVPINV = "AccRampInverter";
        public const string CONST_DECRAMPVPINV = "DecRampInverter";
        public const string CONST_ACCRAMPFDBACK = "AccRampFeedback";
        public const string CONST_DECRAMPFDBACK = "DecRampFeedback";

        #endregion

        #region Private Members

        /// <summary>
        /// Full-scale values for the feedback maxima; each setting is divided by its own one before
        /// it is sent.
        /// The E4 and I4 feedback limits come in high and low pairs, one per input range. The high
        /// limit is ten times the low one: 800/80 V, 40/4 A and 4/0.4 A.
        /// </summary>
        private const float FEEDBACK_MAX_E4_MAX_HIGH	= 800f;
        private const float FEEDBACK_MAX_E4_MAX_LOW	= 80f;
        /// <summary>
        /// The E4 lower limit is zero, while each I4 lower limit is a tenth of the matching upper
        /// one.
        /// </summary>
        private const float FEEDBACK_MAX_E4_MIN		= 0f;
        private const float FEEDBACK_MAX_I4_MAX_HIGH= 40f;
        private const float FEEDBACK_MAX_I4_MAX_LOW	= 4f;
        /// <summary>
        /// These two minima are the lower Validation bounds of FeedbackMaxI4High (4 to 40) and
        /// FeedbackMaxI4Low (0.4 to 4).
        /// </summary>
        private const float FEEDBACK_MAX_I4_MIN_HIGH = 4f;
        private const float FEEDBACK_MAX_I4_MIN_LOW = 0.4f;
        /// <summary>
        /// These bound FeedbackMaxSpeed, from 250 to 2500. The lower bound is again a tenth of the
        /// upper one.
        /// </summary>
        private const float FEEDBACK_MAX_SPEED_MAX	= 2500f;
        private const float FEEDBACK_MAX_SPEED_MIN	= 250f;
        /// <summary>
        /// These bound FeedbackMaxAI2, from 1 to 10, shown with two decimals.
        /// </summary>
        private const float FEEDBACK_MAX_AI2_MAX	= 10f;
        private const float FEEDBACK_MAX_AI2_MIN	= 1f;
        /// <summary>
        /// Each combined limit is the product of the matching E4 and I4 maxima: 80 × 4 = 320, 800 ×
        /// 4 = 3200, 80 × 40 = 3200 and 800 × 40 = 32000. This is why the two mixed pairs share the
        /// value 3200.
        /// </summary>
        private const float FEEDBACK_MAX_E4_LOW_I4_LOW = 320f;
        private const float FEEDBACK_MAX_E4_LOW_I4_HIGH = 3200f;
        private const float FEEDBACK_MAX_E4_HIGH_I4_LOW = 3200f;
        private const float FEEDBACK_MAX_E4_HIGH_I4_HIGH = 32000f;
        /// <summary>
        /// The combined minimum of 32 is a tenth of the smallest combined limit, 320.
        /// </summary>
        private const float FEEDBACK_MAX_E4I4_MIN = 32f;

        // General
		/// <summary>
		/// Selects the display names in UpdateDisplayName; starts as BuckChopperHS.
		/// </summary>
		private LVEmsChopper.FunctionType				chopperType = LVEmsChopper.FunctionType.BuckChopperHS;
        /// <summary>
        /// dcBus and the other enum fields that have no initializer start at their enum's zero
        /// value until something assigns them.
        /// </summary>
        private LVEmsChopper.DCBusEnum					dcBus;
        /// <summary>
        /// dutyCycle starts at 0. voltage and kneeVoltage start at 100, the top of their 0 to 100
        /// Validation range.
        /// </summary>
        private int                                     dutyCycle;
        private int									    voltage = 100;
		/// <summary>
		/// frequency and kneeFrequency both start at 60, equal to the DefaultValue of their
		/// properties.
		/// </summary>
		private float									frequency = 60f;
        private float                                   kneeFrequency = 60f;
        private int                                     kneeVoltage = 100;
        private LVEmsChopper.ModulationTypeEnum			modulationType;
        /// <summary>
        /// There are six switch-state fields, one per switch. The constructor subscribes the names
        /// Q1 to Q6 to the change handler.
        /// </summary>
        private LVEmsChopper.QState						q1;
        private LVEmsChopper.QState						q2;
        private LVEmsChopper.QState						q3;
        private LVEmsChopper.QState						q4;
        private LVEmsChopper.QState						q5;
        private LVEmsChopper.QState						q6;
        /// <summary>
        /// The value of 1000 lies inside the 400 to 20000 range declared on SwitchingFrequency.
        /// </summary>
        private int                                     swFrequency = 1000;
        private LVEmsChopper.ReferenceInputEnum			referenceInput;
        private float                                   batteryMinimumVoltage = 44f;


        // Speed Control
        private int                                     reference = 100;
        private int                                     speedCommand;
        private LVEmsChopper.PulleyRatio				pulleyRatio;
		private LVEmsChopper.FeedbackEnum				feedback;
		private int										cutOffFreq = 1000;
		private float									currentLimit = 6.7f;
		/// <summary>
		/// There are two separate gain pairs. kp and ki back the FunctionSettings gains, and
		/// currentControlKp and currentControlKi back the CurrentControl gains. Both pairs are
		/// validated on the same ranges, 0.1 to 100 and 0 to 20000, but they start at different
		/// values.
		/// </summary>
		private float									kp = 2f;
		private float									ki = 100f;
		private float									currentControlKp = 1f;
		private float									currentControlKi = 250f;
		/// <summary>
		/// The E4 and I4 input ranges start at 400 V and 4 A, alongside F6_7A for
		/// feedbackRange.
		/// </summary>
		private RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE   rangeE4 = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.Low;
		private RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI   rangeI4 = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.Low;
		private LVEmsChopper.FeedbackRange				feedbackRange = LVEmsChopper.FeedbackRange.F6_7A;
		/// <summary>
		/// Each FeedbackMax* property has its own field, named after it. Each starts at
		/// the value that UpdateFeedback gives it when its range is chosen: the upper bound
		/// of its allowed range.
		/// </summary>
		private float									feedbackMaxE4High = 400f;
		private float									feedbackMaxE4Low = 75f, feedbackMaxI4High = FEEDBACK_MAX_I4_MAX_HIGH, feedbackMaxI4Low = FEEDBACK_MAX_I4_MAX_LOW;
		private float									feedbackMaxSpeed = FEEDBACK_MAX_SPEED_MAX, feedbackMaxAI2 = FEEDBACK_MAX_AI2_MAX;
		/// <summary>
		/// The four combined E4 and I4 fields start at their product constants: 320, 3200, 3200 and
		/// 32000. The constructor subscribes a setting of the same name for each of them.
		/// </summary>
		private float									feedbackMaxE4LowI4Low = FEEDBACK_MAX_E4_LOW_I4_LOW, feedbackMaxE4HighI4Low = FEEDBACK_MAX_E4_HIGH_I4_LOW;
		private float									feedbackMaxE4LowI4High = FEEDBACK_MAX_E4_LOW_I4_HIGH, feedbackMaxE4HighI4High = FEEDBACK_MAX_E4_HIGH_I4_HIGH;
		private LVEmsChopper.RotationEnum				rotation;
        private LVEmsChopper.RotationEnum				oldRotation;
        /// <summary>
        /// accelerationRamp and decelerationRamp start at 0, unlike the inverter ramps, which start
        /// at 3.
        /// </summary>
        private float									accelerationRamp;
		private float									decelerationRamp;
        private float                                   currentCmd;

        /// <summary>
        /// The timer is created in the constructor but not started there. A System.Timers.Timer
        /// without a synchronizing object raises Elapsed on a thread-pool thread, so OnTimerRange
        /// can run on a different thread from the code that sets these properties.
        /// </summary>
        private System.Timers.Timer rangeTimer;

        /* 
         * Inverter specific elements
         */
        private float                                   invAccRamp = 3f;
        private float                                   invDecRamp = 3f;

        // States related members
		private StartStopStatus							startStop;
        /// <summary>
        /// Set when the function changes; OnTimerRange acts on it once and clears it.
        /// </summary>
        bool fctChanged = false;

        /// <summary>
        /// These three fields start at their type defaults: the enum's zero value, 0 and false.
        /// </summary>
        LVEmsGlobal.ACNetwork acNetwork;
        int module9063Index;
        bool daiOpened;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public LVChopperCTRLSettings()
		{
			// Every adjustable property of this class funnels into one OnSettingsChanged handler.
			// Each key string is the exact name of a property of this class, so renaming a
			// property means changing its key here too, or its changes stop being reported.
			base["ChopperType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["DCBus"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            base["DutyCycle"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            base["Frequency"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            base["SwitchingFrequency"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Voltage"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["KneeFrequency"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["ModulationType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["KneeVoltage"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			// Each switch state Q1 to Q6 gets its own subscription. The names are literals, not
			// CONST_ fields, because no constant exists for them.
			base["Q1"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Q2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Q3"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Q4"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Q5"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Q6"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			// Each += adds a new delegate. Subscribing the same name twice would make
			// OnSettingsChanged run twice for one change.
			base["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			base["ReferenceInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Reference"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["SpeedCommand"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["PulleyRatio"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			// The two control loops register their gains under different names, Kp and Ki against
			// CurrentControlKp and CurrentControlKi, even though their display keys match.
			base["CutOffFreq"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["CurrentCmd"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["CurrentLimit"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Kp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Ki"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["CurrentControlKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["CurrentControlKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			// Every FeedbackMax name is subscribed alongside FeedbackRange and Feedback, so a
			// change to any single limit reaches the same handler as a change of range.
			base["FeedbackRange"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["Feedback"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxE4High"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxE4Low"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxI4High"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxI4Low"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxSpeed"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxAI2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			// The combined limits are subscribed by name like the rest, written as literals.
			base["FeedbackMaxE4LowI4Low"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxE4HighI4Low"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxE4LowI4High"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["FeedbackMaxE4HighI4High"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			base["AccRampChopper"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["DecRampChopper"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			base["AccRampChopper4Q"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["DecRampChopper4Q"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			base["AccRampInverter"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["DecRampInverter"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			base["AccRampFeedback"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			base["DecRampFeedback"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			// Rotation is the last name subscribed. The timer is set up only after every
			// subscription is in place.
			base["Rotation"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            rangeTimer = new System.Timers.Timer();
            rangeTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerRange);
            // The interval is 1000 ms. Enabled stays false because Start is never called here, so
            // OnTimerRange runs only after something else starts the timer. AutoReset keeps its
            // default of true, so once started the timer fires every second until stopped.
            rangeTimer.Interval = 1000;

        }
        #endregion

        #region General Category
        /// <summary>
        /// Chopper type
        /// Assigning a function type rebuilds the read-only flags, categories and allowed switch
        /// states.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(LVEmsChopper.FunctionType.BuckChopperHS)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSelectionOrder, "LKEY_124", "LKEY_123", "")]
        [Localizable(true)]
        [TypeConverter(typeof(EnumerationConverter))]
        public LVEmsChopper.FunctionType ChopperType
        {
            // Nothing in this setter raises the change event itself.
            get { return chopperType; }
            set
            {
                // The field is stored before the three update calls, so any of them that reads
                // ChopperType already sees the new type. There is no equality check, so assigning
                // the same type again still reruns all three calls.
                chopperType = value;
                UpdateReadOnly();
                UpdateCategories();
                UpdateAllowedValue();
            }
        }
        
        

		/// <summary>
		/// DC bus.
		/// </summary>
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.DCBusEnum.Bus120)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "DCBus", "")]
		[Localizable(true)]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.DCBusEnum DCBus
		{
			get { return dcBus; }
			// The setter only stores the value and raises no event itself. Change reports reach
			// OnSettingsChanged through the subscription made in the constructor.
			set { dcBus = value; }
		}

		/// <summary>
		/// Switching frequency
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
        [Step(100, 1)]
        [Validation(typeof(int), 400, 20000, "0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "LKEY_104", "")]
		[DefaultValue(1000)]
        public int SwitchingFrequency
		{
			get { return swFrequency; }
			// The setter accepts any int without checking it. The 400 to 20000 range is declared
			// only in the Validation attribute, and the field's start of 1000 matches the
			// DefaultValue.
			set { swFrequency = value; }
		}

        /// <summary>
        /// Reference input.
        /// </summary>
        [Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.ReferenceInputEnum.Percentage)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "ReferenceInput", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.ReferenceInputEnum ReferenceInput
		{
			get { return referenceInput; }
			// The field is stored as given. The DefaultValue of Percentage is only an attribute
			// and is not assigned to referenceInput.
			set { referenceInput = value; }
		}

		/// <summary>
		/// Rotation
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.RotationEnum.Forward)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Rotation", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.RotationEnum Rotation
		{
			get { return rotation; }
			// Only rotation is written here; oldRotation is left as it is.
			set { rotation = value; }
		}

		/// <summary>
		/// Reference
		/// </summary>
		[Localizable(true)]
		[ReadOnly(false)]
		[Browsable(true)]
		[Step(5, 1)]
		[Validation(typeof(int), 0, 100, "0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Reference", "")]
		[TypeConverter(typeof(IntTypeConverter))]
		[DefaultValue(100)]
		public int Reference
		{
			get { return reference; }
			// The range is 0 to 100 with a step of 5, and the setter itself does not clamp the
			// value.
			set { reference = value; }
		}
		#endregion

		#region SpeedControl Category
		/// <summary>
		/// Speed command
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[Step(5, 1)]
		[Validation(typeof(int), -2500, 2500, "0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", SpeedControlOrder, "CatSpeedControl", "SpeedCommand", "")]
		[TypeConverter(typeof(IntTypeConverter))]
		[DefaultValue(0)]
		public int SpeedCommand
		{
			get { return speedCommand; }
			// The range -2500 to 2500 is written as literals. Its magnitude matches
			// FEEDBACK_MAX_SPEED_MAX, but it is not tied to that constant, so changing the
			// constant leaves this range unchanged.
			set { speedCommand = value; }
		}
		/// <summary>
		/// Pulley ratio
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.PulleyRatio.N505)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", SpeedControlOrder, "CatSpeedControl", "PulleyRatio", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.PulleyRatio PulleyRatio
		{
			get { return pulleyRatio; }
			// The field is stored as given. The N505 default appears only in the attribute.
			set { pulleyRatio = value; }
		}
        #endregion

        #region FunctionSettings Category

        /// <summary>
		/// Frequency
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[Step(10f, 1f)]
		[Validation(typeof(float), 0f, 120f, "0.0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Frequency", "")]
		[TypeConverter(typeof(FloatTypeConverter))]
		[DefaultValue(60f)]
		public float Frequency
		{
			get { return frequency; }
			// Frequency may go down to 0, while KneeFrequency is bounded below at 1. Both stop at
			// 120 and are shown with one decimal.
			set { frequency = value; }
		}

		/// <summary>
		/// Duty cycle
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Step(5, 1)]
        [Validation(typeof(int), 0, 100, "0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "LKEY_105", "")]
		[DefaultValue(0)]
		public int DutyCycle
		{
			get { return dutyCycle; }
			// This is a whole-number percentage from 0 to 100 in steps of 5, stored unchecked.
			set { dutyCycle = value; }
		}

		/// <summary>
		/// Voltage
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Step(5, 1)]
		[Validation(typeof(int), 0, 100, "0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Voltage", "")]
		[DefaultValue(100)]
		public int Voltage
		{
			get { return voltage; }
			// This has the same 0 to 100 integer range and step as DutyCycle and KneeVoltage, and
			// it starts at 100.
			set { voltage = value; }
		}

		/// <summary>
		/// Knee voltage.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Step(5, 1)]
		[Validation(typeof(int), 0, 100, "0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "KneeVoltage", "")]
		[DefaultValue(100)]
        public int KneeVoltage
		{
			get { return kneeVoltage; }
			// This has the same range as Voltage, with its own field and its own change
			// subscription.
			set { kneeVoltage = value; }
		}

		/// <summary>
		/// Knee frequency.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), 1f, 120f, "0.0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "KneeFrequency", "")]
		[DefaultValue(60f)]
		public float KneeFrequency
		{
			get { return kneeFrequency; }
			// The lower bound of 1 keeps KneeFrequency above the 0 that Frequency allows.
			set { kneeFrequency = value; }
		}

		/// <summary>
		/// Modulation type.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.ModulationTypeEnum.LVEmsChopperModulationSine)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "ModulationType", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.ModulationTypeEnum ModulationType
		{
			get { return modulationType; }
			// The field is stored as given. The sine default appears only in the attribute.
			set { modulationType = value; }
		}

        /// <summary>
        /// Kp
        /// </summary>
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Step(1f, 1f)]
        [Validation(typeof(float), 0.1f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Kp", "")]
        [DefaultValue(2f)]
        public float Kp
        {
            get { return kp; }
            // This property shares the display key Kp with CurrentControlKp. The two are told
            // apart by category: this one uses LKEY_125 with FunctionSettingsOrder, and the other
            // uses CatCurrentControl with CurrentControlOrder.
            set { kp = value; }
        }

        /// <summary>
        /// Ki
        /// </summary>
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Step(5f, 1f)]
        [Validation(typeof(float), 0f, 20000f, "0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Ki", "")]
        [DefaultValue(100f)]
        public float Ki
        {
            get { return ki; }
            // The value is a float, but the format "0" shows it as a whole number. The range is 0
            // to 20000 with a step of 5.
            set { ki = value; }
        }
        #endregion

        #region CurrentControl Category

		/// <summary>
		/// Current control Kp
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(1f, 1f)]
		[Validation(typeof(float), 0.1f, 100f, "0.0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", CurrentControlOrder, "CatCurrentControl", "Kp", "")]
		[DefaultValue(1f)]
		public float CurrentControlKp
		{
			get { return currentControlKp; }
			// This has the same range, step and format as Kp but a separate field, starting at 1
			// instead of 2.
			set { currentControlKp = value; }
		}

		/// <summary>
		/// Current control Ki
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), 0f, 20000f, "0", false)]
        [Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", CurrentControlOrder, "CatCurrentControl", "Ki", "")]
		[DefaultValue(250f)]
		public float CurrentControlKi
		{
			get { return currentControlKi; }
			// This has the same range and format as Ki but a separate field, starting at 250
			// instead of 100.
			set { currentControlKi = value; }
		}
		#endregion

		#region Feedback Category
		/// <summary>
		/// Feedback range.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.FeedbackRange.F6_7A)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", CurrentControlOrder, "CatCurrentControl", "FeedbackRange", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.FeedbackRange FeedbackRange
		{
			get { return feedbackRange; }
			// Unlike the other feedback properties, FeedbackRange is placed in CatCurrentControl
			// with CurrentControlOrder.
			set { feedbackRange = value; }
		}

		/// <summary>
		/// Feedback.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsChopper.FeedbackEnum.E4)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "Feedback", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		public LVEmsChopper.FeedbackEnum Feedback
		{
			get { return feedback; }
			// This property sits in the LKEY_125 group with FunctionSettingsOrder, apart from
			// FeedbackRange.
			set { feedback = value; }
		}

		/// <summary>
		/// Feedback max E4 high.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), 10f, 400f, "0.0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4High", "")]
		[DefaultValue(400f)]
		public float FeedbackMaxE4High
		{
			get { return feedbackMaxE4High; }
			// The range 10 to 400 is written as literals and is not derived from the E4 constants.
			set { feedbackMaxE4High = value; }
		}

		/// <summary>
		/// Feedback max E4 low.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), 10f, 75f, "0.0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxE4Low", "")]
		[DefaultValue(75f)]
		public float FeedbackMaxE4Low
		{
			get { return feedbackMaxE4Low; }
			// The range 10 to 75 is written as literals and stops below FEEDBACK_MAX_E4_MAX_LOW
			// (80).
			set { feedbackMaxE4Low = value; }
		}

		/// <summary>
		/// Feedback max I4 high.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), FEEDBACK_MAX_I4_MIN_HIGH, FEEDBACK_MAX_I4_MAX_HIGH, "0.00", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxI4High", "")]
		[DefaultValue(FEEDBACK_MAX_I4_MAX_HIGH)]
		public float FeedbackMaxI4High
		{
			get { return feedbackMaxI4High; }
			// Both bounds and the default come from the I4 high constants, 4 to 40, shown with two
			// decimals.
			set { feedbackMaxI4High = value; }
		}

		/// <summary>
		/// Feedback max I4 low.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), FEEDBACK_MAX_I4_MIN_LOW, FEEDBACK_MAX_I4_MAX_LOW, "0.00", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxI4Low", "")]
		[DefaultValue(FEEDBACK_MAX_I4_MAX_LOW)]
		public float FeedbackMaxI4Low
		{
			get { return feedbackMaxI4Low; }
			// Both bounds and the default come from the I4 low constants, 0.4 to 4. The step of 5
			// is the same as on the wider ranges.
			set { feedbackMaxI4Low = value; }
		}

		/// <summary>
		/// Feedback max speed
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), FEEDBACK_MAX_SPEED_MIN, FEEDBACK_MAX_SPEED_MAX, "0", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxSpeed", "")]
		[DefaultValue(FEEDBACK_MAX_SPEED_MAX)]
		public float FeedbackMaxSpeed
		{
			get { return feedbackMaxSpeed; }
			// The bounds are 250 and 2500 from the speed constants, shown as whole numbers.
			set { feedbackMaxSpeed = value; }
		}

		/// <summary>
		/// Feedback max AI2
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(5f, 1f)]
		[Validation(typeof(float), FEEDBACK_MAX_AI2_MIN, FEEDBACK_MAX_AI2_MAX, "0.00", false)]
		[Translation("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "FeedbackMaxAI2", "")]
		[DefaultValue(FEEDBACK_MAX_AI2_MAX)]
		public float FeedbackMaxAI2
		{
			get { return feedbackMaxAI2; }
			// The bounds are 1 and 10 from the AI2 constants, and the default equals the upper
			// bound.
			set { feedbackMaxAI2 = value; }
		}
		#endregion
    }
}
