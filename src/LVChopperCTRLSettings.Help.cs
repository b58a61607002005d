/*
 * Sets the culture-dependent help text on the chopper settings, addressing each setting by its
 * string key through the class indexer and taking every text from the Strings resource class.
 * UpdateHelp runs in two passes. It first gives every key a general description, then reads the
 * current ChopperType value and overwrites only the keys whose meaning depends on that function.
 * Since the switch only ever overrides, the general pass must come first, or keys without a case
 * would keep stale text. Texts and the selected function are both read at call time, so calling
 * the method again refreshes all descriptions.
 */
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;

namespace RaltaLia.Instruments.LVChopperCTRL
{
   #region LVChopperCTRLSettings
   /// <summary>
   /// Definition class that handles development-time settings.
   /// </summary>
   public partial class LVChopperCTRLSettings : Setting
   {
      #region Methods

      /// <summary>
      /// Updates the description of settings based on culture.
      /// </summary>
      public void UpdateHelp()
      {
         // ChopperType gets its own help here, and its current value also picks the case below.
         // Changing the function therefore needs another call to this method to bring the other
         // descriptions in line.
         this["ChopperType"].SetDescription(Strings.HelpFunction);
         this["DCBus"].SetDescription(Strings.HelpDCBus);
         this["DutyCycle"].SetDescription(Strings.HelpDutyCycle);
         this["Frequency"].SetDescription(Strings.HelpFrequency);
         this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1);
         this["Voltage"].SetDescription(Strings.HelpVoltage);
         this["KneeFrequency"].SetDescription(Strings.HelpKneeFrequency);
         this["ModulationType"].SetDescription(Strings.HelpModulationType);
         this["KneeVoltage"].SetDescription(Strings.HelpKneeVoltage);
         // Q1 through Q6 all start with the not-available text. Each case below replaces it only
         // for the switches that function names. For example, BuckChopperLS rewrites Q1 alone, so
         // Q2 to Q6 keep showing not-available.
         this["Q1"].SetDescription(Strings.HelpQNotAvailable);
         this["Q2"].SetDescription(Strings.HelpQNotAvailable);
         this["Q3"].SetDescription(Strings.HelpQNotAvailable);
         this["Q4"].SetDescription(Strings.HelpQNotAvailable);
         this["Q5"].SetDescription(Strings.HelpQNotAvailable);
         this["Q6"].SetDescription(Strings.HelpQNotAvailable);
         this["StartStop"].SetDescription(Strings.HelpStartStop);
         this["ReferenceInput"].SetDescription(Strings.HelpReferenceInput);
         this["Reference"].SetDescription(Strings.HelpReference);
         this["SpeedCommand"].SetDescription(Strings.HelpSpeedCommand);
         this["PulleyRatio"].SetDescription(Strings.HelpPulleyRatio);
         this["CutOffFreq"].SetDescription(Strings.HelpCutoff);
         this["CurrentLimit"].SetDescription(Strings.HelpCurrentLimit);
         this["Kp"].SetDescription(Strings.HelpKp);
         this["Ki"].SetDescription(Strings.HelpKi);
         this["CurrentControlKp"].SetDescription(Strings.HelpCCKp);
         this["CurrentControlKi"].SetDescription(Strings.HelpCCKi);
         this["FeedbackRange"].SetDescription(Strings.HelpFeedbackRange);
         this["Feedback"].SetDescription(Strings.HelpFeedback);
         // Every FeedbackMax variant shares the general FeedbackRange text. Only the
         // FeedbackBoostChopper case swaps this whole group, together with FeedbackRange, to the
         // boost wording.
         this["FeedbackMaxE4High"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxE4Low"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxI4High"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxI4Low"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxSpeed"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxAI2"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxE4LowI4Low"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxE4HighI4Low"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxE4LowI4High"].SetDescription(Strings.HelpFeedbackRange);
         this["FeedbackMaxE4HighI4High"].SetDescription(Strings.HelpFeedbackRange);
         this["AccRampChopper"].SetDescription(Strings.HelpAccRampChopper);
         this["DecRampChopper"].SetDescription(Strings.HelpDecRampChopper);
         // The four-quadrant ramps reuse the plain chopper ramp texts by default. The two
         // four-quadrant drive cases replace them with drive-specific ramp help.
         this["AccRampChopper4Q"].SetDescription(Strings.HelpAccRampChopper);
         this["DecRampChopper4Q"].SetDescription(Strings.HelpDecRampChopper);
         // Inverter ramps are described with the V/f ramp texts, and no case overrides them.
         this["AccRampInverter"].SetDescription(Strings.HelpAccRampVf);
         this["DecRampInverter"].SetDescription(Strings.HelpDecRampVf);
         this["AccRampFeedback"].SetDescription(Strings.HelpAccRampFeedback);
         this["DecRampFeedback"].SetDescription(Strings.HelpDecRampFeedback);
         this["Rotation"].SetDescription(Strings.HelpRotation);
         // The function is read from the setting at the moment of the call. Each case writes a few
         // keys on top of the general texts, and a function without a case keeps the general texts
         // unchanged.
         switch ((LVEmsChopper.FunctionType)this["ChopperType"].Value)
         {
            case LVEmsChopper.FunctionType.BuckChopperLS:
               this["Q1"].SetDescription(Strings.HelpQ1);
               break;

            // BuckChopperHS and BoostChopper write the same three texts. Both describe only Q4 and
            // the low duty-cycle wording, so Q1 keeps the not-available text.
            case LVEmsChopper.FunctionType.BuckChopperHS:
               this["DutyCycle"].SetDescription(Strings.HelpDutyCycleLow);
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ4);
               this["Q4"].SetDescription(Strings.HelpQ4);
               break;

            // BuckBoost names both Q1 and Q4, and its switching-frequency help mentions both.
            case LVEmsChopper.FunctionType.BuckBoost:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4);
               this["Q1"].SetDescription(Strings.HelpQ1);
               this["Q4"].SetDescription(Strings.HelpQ4);
               break;

            case LVEmsChopper.FunctionType.BoostChopper:
               this["DutyCycle"].SetDescription(Strings.HelpDutyCycleLow);
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ4);
               this["Q4"].SetDescription(Strings.HelpQ4);
               break;

            // Four-quadrant operation describes Q1, Q2, Q4 and Q5. Q3 and Q6 stay marked
            // not-available.
            case LVEmsChopper.FunctionType.FourQuadrantsChopper:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5);
               this["Q1"].SetDescription(Strings.HelpQ1);
               this["Q2"].SetDescription(Strings.HelpQ2);
               this["Q4"].SetDescription(Strings.HelpQ4);
               this["Q5"].SetDescription(Strings.HelpQ5);
               break;

            // Feedback buck changes only the reference-input, switching-frequency and Q1 help.
            // Unlike the boost feedback case, the feedback and range texts keep their general
            // wording.
            case LVEmsChopper.FunctionType.FeedbackBuckChopper:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqBuckFeedback);
               this["ReferenceInput"].SetDescription(Strings.HelpReferenceInputFeedback);
               this["Q1"].SetDescription(Strings.HelpQ1Feedback);
               break;

            // Feedback boost rewrites the reference, the feedback source and all twelve feedback
            // range keys with boost-specific text. Q4 gets its feedback wording, and Q1 stays
            // not-available.
            case LVEmsChopper.FunctionType.FeedbackBoostChopper:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqBoostFeedback);
               this["ReferenceInput"].SetDescription(Strings.HelpReferenceInputFeedback);
               this["Reference"].SetDescription(Strings.HelpReferenceBoost);
               this["Feedback"].SetDescription(Strings.HelpFeedbackBoost);
               this["FeedbackRange"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4High"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4Low"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxI4High"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxI4Low"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxSpeed"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxAI2"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4LowI4Low"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4HighI4Low"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4LowI4High"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["FeedbackMaxE4HighI4High"].SetDescription(Strings.HelpFeedbackBoostRange);
               this["Q4"].SetDescription(Strings.HelpQ4Feedback);
               break;

            // GateDrive uses the MI180 texts for the four switches Q1, Q2, Q4 and Q5. Q3 and Q6
            // keep the not-available text.
            case LVEmsChopper.FunctionType.GateDrive:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5PWM);
               this["Q1"].SetDescription(Strings.HelpQ1MI180);
               this["Q2"].SetDescription(Strings.HelpQ2MI180);
               this["Q4"].SetDescription(Strings.HelpQ4MI180);
               this["Q5"].SetDescription(Strings.HelpQ5MI180);
               break;

            // SinglePhaseUnipolar rewrites only the four switch texts. SwitchingFrequency keeps
            // the general HelpSwitchingFreqQ1 text set earlier.
            case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
               this["Q1"].SetDescription(Strings.HelpQ1PWM);
               this["Q2"].SetDescription(Strings.HelpQ2PWM);
               this["Q4"].SetDescription(Strings.HelpQ4PWM);
               this["Q5"].SetDescription(Strings.HelpQ5PWM);
               break;

            // ThreePhasePWM gives all six switches the same HelpQ1MI180Three string. It leaves
            // SwitchingFrequency at the general Q1 text and overrides only Frequency.
            case LVEmsChopper.FunctionType.ThreePhasePWM:
               this["Frequency"].SetDescription(Strings.HelpFrequencyMI180);
               this["Q1"].SetDescription(Strings.HelpQ1MI180Three);
               this["Q2"].SetDescription(Strings.HelpQ1MI180Three);
               this["Q3"].SetDescription(Strings.HelpQ1MI180Three);
               this["Q4"].SetDescription(Strings.HelpQ1MI180Three);
               this["Q5"].SetDescription(Strings.HelpQ1MI180Three);
               this["Q6"].SetDescription(Strings.HelpQ1MI180Three);
               break;

            // ThreePhase180 and ThreePhaseVF set the same switching-frequency, frequency and Q1 to
            // Q6 texts. They differ only in that ThreePhase180 also replaces the Voltage help.
            case LVEmsChopper.FunctionType.ThreePhase180:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5Q3Q6PWM);
               this["Frequency"].SetDescription(Strings.HelpFrequencyMI180);
               this["Voltage"].SetDescription(Strings.HelpVoltageThree);
               this["Q1"].SetDescription(Strings.HelpQ1PWM);
               this["Q2"].SetDescription(Strings.HelpQ2PWM);
               this["Q3"].SetDescription(Strings.HelpQ3PWM);
               this["Q4"].SetDescription(Strings.HelpQ4PWM);
               this["Q5"].SetDescription(Strings.HelpQ5PWM);
               this["Q6"].SetDescription(Strings.HelpQ6PWM);
               break;

            case LVEmsChopper.FunctionType.ThreePhaseVF:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5Q3Q6PWM);
               this["Frequency"].SetDescription(Strings.HelpFrequencyMI180);
               this["Q1"].SetDescription(Strings.HelpQ1PWM);
               this["Q2"].SetDescription(Strings.HelpQ2PWM);
               this["Q3"].SetDescription(Strings.HelpQ3PWM);
               this["Q4"].SetDescription(Strings.HelpQ4PWM);
               this["Q5"].SetDescription(Strings.HelpQ5PWM);
               this["Q6"].SetDescription(Strings.HelpQ6PWM);
               break;

            // Only the duty-cycle help changes here. Every Q key keeps the not-available text from
            // the general pass.
            case LVEmsChopper.FunctionType.MECHANICAL_FIXED_FOUR_QUADRANT:
               this["DutyCycle"].SetDescription(Strings.HelpDutyCycleDC);
               break;

            // The drive variant without modulation replaces the reference-input, PI gain,
            // four-quadrant ramp and Q1/Q2/Q4/Q5 help with drive wording. CutOffFreq keeps its
            // general text.
            case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5Drive);
               this["ReferenceInput"].SetDescription(Strings.HelpReferenceInputDrive);
               this["Kp"].SetDescription(Strings.HelpKpDrive);
               this["Ki"].SetDescription(Strings.HelpKiDrive);
               this["AccRampChopper4Q"].SetDescription(Strings.HelpAccRampDrive);
               this["DecRampChopper4Q"].SetDescription(Strings.HelpDecRampDrive);
               this["Q1"].SetDescription(Strings.HelpQ1Drive);
               this["Q2"].SetDescription(Strings.HelpQ2Drive);
               this["Q4"].SetDescription(Strings.HelpQ4Drive);
               this["Q5"].SetDescription(Strings.HelpQ5Drive);
               break;

            // The facade variant sets the same drive texts as the case above, plus a
            // drive-specific CutOffFreq help. Its switch texts use the CC variants instead of the
            // plain drive ones.
            case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
               this["SwitchingFrequency"].SetDescription(Strings.HelpSwitchingFreqQ1Q4Q2Q5Drive);
               this["ReferenceInput"].SetDescription(Strings.HelpReferenceInputDrive);
               this["Kp"].SetDescription(Strings.HelpKpDrive);
               this["Ki"].SetDescription(Strings.HelpKiDrive);
               this["AccRampChopper4Q"].SetDescription(Strings.HelpAccRampDrive);
               this["DecRampChopper4Q"].SetDescription(Strings.HelpDecRampDrive);
               this["CutOffFreq"].SetDescription(Strings.HelpCutoffDrive);
               this["Q1"].SetDescription(Strings.HelpQ1DriveCC);
               this["Q2"].SetDescription(Strings.HelpQ2DriveCC);
               this["Q4"].SetDescription(Strings.HelpQ4DriveCC);
               this["Q5"].SetDescription(Strings.HelpQ5DriveCC);
               break;

            // Any other function value adds no overrides, so every key keeps the text from the
            // general pass.
            default:
               break;
         }
      }
      #endregion
   }
   #endregion
}
