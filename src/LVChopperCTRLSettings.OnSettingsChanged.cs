/*
 * Reacts to a change in one of the chopper control instrument's settings. It pushes the changed
 * value to the hardware, then keeps dependent settings, value limits and the graphic panel's knobs
 * consistent with it. OnSettingsChanged resolves the application, module and module form, forwards
 * the changed property through WriteSetting, and then branches on the property name. Most branches
 * copy the new value onto the first or second knob, or call the Update* helpers. Others move
 * Up/Bottom limits and clamp values into them. A chopper-type change stops rangeTimer, loads
 * defaults for that type, rewrites ramp settings, restarts the timer for some types and refreshes
 * the whole settings UI, using the class's chopperType, fctChanged and rangeTimer fields.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
    using System.Windows.Forms;
    using RaltaLia.Acq;
    using RaltaLia.LVDacEms.LVEmsCommon;
    using RaltaLia.Settings;
    using RaltaLia.Localization;

    /// <summary>
    /// Class defining the instrument's settings.
    /// </summary>
    public partial class LVChopperCTRLSettings :
        RaltaLia.Settings.Setting
    {
		// ********************************  FUNCTIONS      **********************************

		/****************************** OnSettingsChanged ************************************/
		/// <summary>
		/// Specify the actions to perform when the value of any settings is changed and the "SettingChanged" event is triggered.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="args">SettingEventArgs instance, containing all the necessary information on a change that was made to a setting.</param>
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // These three references are resolved on every call, before the switch, even for
            // settings that never use them. The app reached through LVApp.GetApp is only used in
            // the feedback-range branch, to send a range update.
            LVChopperCTRL app = (LVChopperCTRL)LVApp.GetApp(typeof(LVChopperCTRL));
            // The module comes from a second route, the static LVChopperCTRL.GetApp(), rather than
            // from the app variable above. Its ModuleForm is what gives every branch access to the
            // graphic panel's knobs and start/stop button.
            LVChopperCTRLModule module = LVChopperCTRL.GetApp().Module;
            // The explicit cast means the module's form must be an LVChopperCTRLModuleForm. Any
            // other form type throws InvalidCastException here, before the changed value reaches
            // the hardware on the next line.
            LVChopperCTRLModuleForm moduleForm = (RaltaLia.Instruments.LVChopperCTRL.LVChopperCTRLModuleForm)module.ModuleForm;

            // Update the new value in the hardware.
            WriteSetting(args.Setting.PropertyName);

            // The write above runs for every property name, including names that match no case
            // below. Only the cases listed here add follow-up work on top of that write.
            switch (args.Setting.PropertyName)
            {
                // Start/stop only changes which settings may be edited, so the only follow-up is
                // the read-only refresh.
                case CONST_STARTSTOP:
                    UpdateReadOnly();
                    break;

                // A DC bus change touches the display name, the DC bus state and read-only flags
                // in that order. After that the first knob is refreshed, because the knob may be
                // showing a value that depends on the bus.
                case CONST_DCBUS:
                    UpdateDisplayName();
                    UpdateDCBus();
                    UpdateReadOnly();

                    // Refresh the value of the 1st knob if 
                    // the "Armature" is shown.
                    UpdateFirstKnobSetting();
                    break;

                // The AC frequency is mirrored onto the second knob for every chopper type. It is
                // read as a float, while the other knob mirrors in this switch read int values.
                case CONST_FREQ:
                    moduleForm.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((float)base[CONST_FREQ].Value);
                    break;

                // Both tests use the chopperType field, not the CONST_CHOPPER_TYPE setting. The
                // two type groups share no member, so at most one of the two blocks runs, and a
                // type in neither group gets only the hardware write.
                case CONST_FREQSWITCH:
                    if (chopperType == LVEmsChopper.FunctionType.BuckChopperLS ||
                        chopperType == LVEmsChopper.FunctionType.DoubleChopper6Q180 ||
                        chopperType == LVEmsChopper.FunctionType.BuckBoost ||
                        chopperType == LVEmsChopper.FunctionType.DoubleChopper4Q180 ||
                        chopperType == LVEmsChopper.FunctionType.SingleChopper)
                    {
                        // For these five function types the second knob displays the switching
                        // frequency, so it is updated to match.
                        moduleForm.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((int)base[CONST_FREQSWITCH].Value);
                    }
                    if (chopperType == LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation ||
                        chopperType == LVEmsChopper.FunctionType.FourQuadrantsChopperFacade)
                    {
                        // For the two four-quadrant types the cutoff-frequency ceiling is set to
                        // 4900 whenever the switching frequency changes. The value is then pulled
                        // down if it now lies above that ceiling.
                        base[CONST_CUTOFFFREQ].Up = 4900;

                        // Worked example: a cutoff of 5000 is above the new Up of 4900, so it is
                        // set to 4900, while a cutoff of 250 is left as it was.
                        if ((int)base[CONST_CUTOFFFREQ].Value > (int)base[CONST_CUTOFFFREQ].Up)
                        {
                            base[CONST_CUTOFFFREQ].Value = base[CONST_CUTOFFFREQ].Up;
                        }
                    }
                    break;

                // A rotation change is handed entirely to AdjustRotation; no knob or limit is
                // touched in this handler.
                case CONST_ROTATION:
                    AdjustRotation();
                    break;

                // Switching the reference source can change which knob is shown. The first knob is
                // therefore refreshed first, and only then is the layout of knobs and meters
                // recomputed.
                case CONST_REFINPUT:
                    // Refresh the value of the 1st knob if
                    // the "Reference" is shown.
                    UpdateFirstKnobSetting();

                    // Move the category settings if needed
                    moduleForm.ChopperCTRLGraphicPanel.UpdateKnobsAndMetersPosition();
                    break;

                // Reference, speed command, duty cycle and voltage all share the first knob, so
                // each branch below copies its own value onto it as an int.
                case CONST_REF:
                    moduleForm.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)base[CONST_REF].Value);
                    break;

                case CONST_SPEEDCMD:
                    moduleForm.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)base[CONST_SPEEDCMD].Value);
                    break;

                // The pulley ratio does not drive a knob directly, but it can change the speed
                // command shown on the first knob, so that knob is refreshed.
                case CONST_PULLEYRATIO:
                    // Refresh the value of the 1st knob if
                    // the "Speed command" is shown.
                    UpdateFirstKnobSetting();
                    break;

                case CONST_MODULATIONTYPE:
                    // Sine modulation lowers the ceiling to 100, but only for the setting that the
                    // current type uses. SinglePhaseUnipolar uses the voltage setting and
                    // ThreePhasePWM uses the knee voltage; for any other type, sine changes no
                    // limit here.
                    if ((LVEmsChopper.ModulationTypeEnum)base[CONST_MODULATIONTYPE].Value == LVEmsChopper.ModulationTypeEnum.LVEmsChopperModulationSine)
                    {
                        if (chopperType == LVEmsChopper.FunctionType.SinglePhaseUnipolar)
                        {
                            // The ceiling is lowered before the value is checked against it.
                            // Example: a voltage of 117 left over from square modulation becomes
                            // 100, while a voltage of 80 is kept.
                            base[CONST_VOLTAGE].Up = 100;

                            if ((int)base[CONST_VOLTAGE].Value > 100)
                            {
                                base[CONST_VOLTAGE].Value = 100;
                            }
                        }
                        else if (chopperType == LVEmsChopper.FunctionType.ThreePhasePWM)
                        {
                            // The same lower-then-clamp order as the voltage branch, applied to
                            // the knee voltage of the ThreePhasePWM type.
                            base[CONST_KNEEVOL].Up = 100;

                            if ((int)base[CONST_KNEEVOL].Value > 100)
                            {
                                base[CONST_KNEEVOL].Value = 100;
                            }
                        }
                    }
                    else
                    {
                        // Any modulation other than sine raises both ceilings to 117 whatever the
                        // chopper type is. Existing values are not changed, because raising a
                        // ceiling cannot leave a value above it.
                        base[CONST_VOLTAGE].Up = 117;
                        base[CONST_KNEEVOL].Up = 117;
                    }

                    // Refresh the value of the 1st and 2nd knobs if
                    // the "Voltage" is shown.
                    UpdateFirstKnobSetting();
                    // Both knobs are refreshed because the modulation change may have clamped
                    // either the voltage or the knee voltage. The layout is recomputed afterwards.
                    UpdateSecondKnobSetting();

                    // Move the category settings if needed
                    moduleForm.ChopperCTRLGraphicPanel.UpdateKnobsAndMetersPosition();
                    break;

                // The duty cycle and the voltage are mirrored onto the same first knob; which of
                // them the knob currently shows is decided elsewhere.
                case CONST_DUTYCYCLE:
                    moduleForm.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)base[CONST_DUTYCYCLE].Value);
                    break;

                // A voltage change arrives here after any clamping done by the modulation or
                // chopper-type branches, so the knob receives the clamped value.
                case CONST_VOLTAGE:
                    moduleForm.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)base[CONST_VOLTAGE].Value);
                    break;

                case CONST_FEEDBACKRANGE:
                    // Only F4A selects the 4 A limits. Every other FeedbackRange value takes the
                    // else branch.
                    if ((LVEmsChopper.FeedbackRange)base[CONST_FEEDBACKRANGE].Value == LVEmsChopper.FeedbackRange.F4A)
                    {
                        // Limits are set before values, so the command reset to 0 and the current
                        // limit of 2 both lie inside the new ±4 and 4 ranges. The current limit's
                        // Bottom is left as it was.
                        base[CONST_CURRENTCMD].Up = 4.0f;
                        base[CONST_CURRENTCMD].Bottom = -4.0f;
                        base[CONST_CURRENTCMD].Value = 0.0f;

                        base[CONST_CURRENTLIMIT].Up = 4.0f;
                        base[CONST_CURRENTLIMIT].Value = 2.0f;

                        // After the local limits change, the application is asked to send the
                        // matching hardware range selection for the 4 A feedback range.
                        app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.rangeFeedback4A);
                    }
                    else
                    {
                        // The command keeps a fixed floor of -40, while its ceiling and the
                        // current limit's ceiling come from FEEDBACK_MAX_I4_MAX_HIGH. The command
                        // resets to 0 and the current limit to 6.7, and the 6.7 A range is then
                        // requested.
                        base[CONST_CURRENTCMD].Up = FEEDBACK_MAX_I4_MAX_HIGH;
                        base[CONST_CURRENTCMD].Bottom = -40.0f;
                        base[CONST_CURRENTCMD].Value = 0.0f;

                        base[CONST_CURRENTLIMIT].Up = FEEDBACK_MAX_I4_MAX_HIGH;
                        base[CONST_CURRENTLIMIT].Value = 6.7f;

                        app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.rangeFeedback6_7A);
                    }

                    break;

                // A feedback-source change is handled entirely by UpdateFeedback.
                case CONST_FEEDBACK:
                        UpdateFeedback();
                    break;

                // The braces give this case its own scope. The inner cases each declare their own
                // local network variable and sit in their own blocks as well.
                case CONST_CHOPPER_TYPE:
                {
                    // The timer is stopped for every new function type. It is restarted only by
                    // cases 5, 6, 12 and 27 below, so for every other type it stays stopped after
                    // this handler.
                    rangeTimer.Stop();

                    // The flag records that the function type changed and is left set for code
                    // outside this method to read. The reference input then goes back to Knob for
                    // every type, before any type-specific defaults are applied.
                    fctChanged = true;
                    base[CONST_REFINPUT].Value = LVEmsChopper.ReferenceInputEnum.Knob;

                    // The chopper type is read from the setting as an int. A value that matches no
                    // case skips all type defaults but still gets the UI refresh after the switch.
                    switch ((int)base[CONST_CHOPPER_TYPE].Value)
                    {
                        // Cases 3, 2, 0 and 1 share one pattern: switching frequency floor 400 and
                        // value 1000, Stop, and standard ramp writes. They differ only in which of
                        // Q1–Q6 hold a diode, and cases 3 and 1 end up with the same Q states, a
                        // diode at Q4 only.
                        case 3: //6Q
                            {
                                // The floor is set before the value, so 1000 is assigned against
                                // the 400 floor rather than any higher floor left by a previous
                                // type.
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;

                                // Every case that sets Q states also puts start/stop back to Stop
                                // before changing them. Case 12 does the same without touching the
                                // Q states.
                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // The Q1–Q6 settings are looked up by literal string names, unlike
                                // the CONST_ keys used elsewhere in this method.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP);
                                WriteSetting(CONST_DECRAMP);
                            }
                            break;
                        case 2: //double
                            {
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // Compared with case 3, this case adds a diode at Q1, so Q1 and Q4
                                // both hold diodes.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP);
                                WriteSetting(CONST_DECRAMP);
                            }
                            break;
                        case 0:
                            {
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // Here the single diode sits at Q1 instead of Q4; the other five
                                // positions are empty.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP);
                                WriteSetting(CONST_DECRAMP);
                            }
                            break;
                        case 1:
                            {
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;
                                
                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // Identical in every assignment to case 3, including the lone
                                // diode at Q4.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP);
                                WriteSetting(CONST_DECRAMP);
                            }
                            break;
                        case 4:
                            {
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;
                                // Besides the common frequency defaults, this type resets the duty
                                // cycle to 50. It places diodes at Q1, Q2, Q4 and Q5 and re-sends
                                // the 4Q ramp pair rather than the plain one.
                                base[CONST_DUTYCYCLE].Value = 50;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP4Q);
                                WriteSetting(CONST_DECRAMP4Q);
                            }
                            break;
                        case 5: //DCMachine Ctrl 
                            {
                                // The DC machine control types use a higher switching range, floor
                                // 2000 and value 20000. They also load cutoff, KP and KI defaults
                                // before the KI limits are chosen below.
                                base[CONST_FREQSWITCH].Bottom = 2000;
                                base[CONST_FREQSWITCH].Value = 20000;
                                base[CONST_CUTOFFFREQ].Value = 250;
                                base[CONST_KP].Value = 2.0f;
                                base[CONST_KI].Value = 100.0f;

                                // The upper limit for KI depends on the feedback source: 10000
                                // with Speed feedback and 20000 otherwise. The lower bound
                                // is 0 in both cases. The KI default of 100 fits inside either
                                // limit.
                                if ((LVEmsChopper.FeedbackEnum)base[CONST_FEEDBACK].Value == LVEmsChopper.FeedbackEnum.Speed)
                                {
                                    base[CONST_KI].Bottom = 0.0f;
                                    base[CONST_KI].Up = 10000.0f;
                                }
                                else
                                {
                                    base[CONST_KI].Bottom = 0.0f;
                                    base[CONST_KI].Up = 20000.0f;
                                }

                                // Unlike cases 0 to 4, this case leaves the start/stop button's
                                // Enabled state as it was.
                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMPFDBACK);
                                WriteSetting(CONST_DECRAMPFDBACK);
                                WriteSetting(CONST_FEEDBACK);

                                rangeTimer.Start();
                            }
                            break;

                        case 6: //DCMachine Ctrl 4Q 
                            {
                                // Same defaults and the same feedback-dependent KI limits as case
                                // 5; the KI default of 100 again lies inside either ceiling.
                                base[CONST_FREQSWITCH].Bottom = 2000;
                                base[CONST_FREQSWITCH].Value = 20000;
                                base[CONST_CUTOFFFREQ].Value = 250;
                                base[CONST_KP].Value = 2.0f;
                                base[CONST_KI].Value = 100.0f;

                                if ((LVEmsChopper.FeedbackEnum)base[CONST_FEEDBACK].Value == LVEmsChopper.FeedbackEnum.Speed)
                                {
                                    base[CONST_KI].Bottom = 0.0f;
                                    base[CONST_KI].Up = 10000.0f;
                                }
                                else
                                {
                                    base[CONST_KI].Bottom = 0.0f;
                                    base[CONST_KI].Up = 20000.0f;
                                }

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // Case 6 differs from case 5 in its Q states, a diode at Q4
                                // instead of Q1, and in not re-sending the feedback setting. Like
                                // case 5 it leaves the start/stop button untouched and restarts
                                // the range timer.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMPFDBACK);
                                WriteSetting(CONST_DECRAMPFDBACK);

                                rangeTimer.Start();
                            }
                            break;
                        case 7:
                            {
                                // The AC frequency follows the AC network: Net50 and Net60_50 give
                                // 50, and Net60 gives 60. Any other network value leaves the
                                // frequency unchanged.
                                LVEmsGlobal.ACNetwork network = GetACNetwork();
                                switch (network)
                                {
                                    case LVEmsGlobal.ACNetwork.Net50:
                                    case LVEmsGlobal.ACNetwork.Net60_50:
                                        base[CONST_FREQ].Value = 50.0f;
                                        break;

                                    case LVEmsGlobal.ACNetwork.Net60:
                                        base[CONST_FREQ].Value = 60.0f;
                                        break;
                                }

                                // Only the switching frequency value is set here. Its Bottom is
                                // not reset, so it keeps the floor left by the previous function,
                                // 400 or 2000.
                                base[CONST_FREQSWITCH].Value = 20000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // This type uses diode-transistor pairs at Q1, Q2, Q4 and Q5, with
                                // Q3 and Q6 empty.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // The display name and DC bus are refreshed here, and the common
                                // tail below calls UpdateDisplayName again. No ramp settings are
                                // written for this type.
                                UpdateDisplayName();
                                UpdateDCBus();
                            }
                            break;
                        case 8:
                            {
                                // The same network-to-frequency mapping as case 7; an unlisted
                                // network value keeps the previous frequency.
                                LVEmsGlobal.ACNetwork network = GetACNetwork();
                                switch (network)
                                {
                                    case LVEmsGlobal.ACNetwork.Net50:
                                    case LVEmsGlobal.ACNetwork.Net60_50:
                                        base[CONST_FREQ].Value = 50.0f;
                                        break;

                                    case LVEmsGlobal.ACNetwork.Net60:
                                        base[CONST_FREQ].Value = 60.0f;
                                        break;
                                }

                                // The voltage ceiling is set to 100 before clamping, the same
                                // lower-then-clamp order used in the modulation branch. A voltage
                                // of 117 becomes 100.
                                base[CONST_VOLTAGE].Up = 100;

                                if ((int)base[CONST_VOLTAGE].Value > 100)
                                {
                                    base[CONST_VOLTAGE].Value = 100;
                                }

                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                // Diodes sit at Q1, Q2, Q4 and Q5 with Q3 and Q6 empty, the same
                                // pattern as cases 4, 26 and 27.
                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                UpdateDisplayName();
                                UpdateDCBus();
                            }
                            break;
                        case 9:
                            {
                                // Case 9 follows the same network mapping and sets switching
                                // frequency 20000 without touching its Bottom. All six positions
                                // get diode-transistor pairs.
                                LVEmsGlobal.ACNetwork network = GetACNetwork();
                                switch (network)
                                {
                                    case LVEmsGlobal.ACNetwork.Net50:
                                    case LVEmsGlobal.ACNetwork.Net60_50:
                                        base[CONST_FREQ].Value = 50.0f;
                                        break;

                                    case LVEmsGlobal.ACNetwork.Net60:
                                        base[CONST_FREQ].Value = 60.0f;
                                        break;
                                }

                                base[CONST_FREQSWITCH].Value = 20000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQDiodeTransistor;

                                // No ramp, display-name or DC bus refresh is done here beyond the
                                // common tail after the switch.
                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;
                            }
                            break;

                        case 10: //One phase inverter 
                            {
                                if ((LVEmsChopper.ModulationTypeEnum)base[CONST_MODULATIONTYPE].Value == LVEmsChopper.ModulationTypeEnum.LVEmsChopperModulationSquare)
                                {
                                    // The limit is raised before the value is assigned, so 117
                                    // is within it even if the previous function left it at 100.
                                    base[CONST_VOLTAGE].Up = 117;
                                    base[CONST_VOLTAGE].Value = 117;
                                }
                                else
                                {
                                    // With sine modulation the value is clamped before the ceiling
                                    // drops, so it is already in range when Up becomes 100.
                                    // Example: 117 becomes 100 and then Up is set to 100.
                                    if ((int)base[CONST_VOLTAGE].Value > 100)
                                    {
                                        base[CONST_VOLTAGE].Value = 100;
                                    }
                                    base[CONST_VOLTAGE].Up = 100;
                                }

                                // All six positions get diodes. This is the common pattern for
                                // cases 10 and 11.
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;
                                
                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_VOLTAGE);
                                WriteSetting(CONST_ACCRAMPVPINV);
                                WriteSetting(CONST_DECRAMPVPINV);
                                WriteSetting(CONST_FREQ);
                            }
                            break;

                        case 11: //3 phase inverter 
                            {
                                // Unlike case 10, square modulation here only raises the
                                // knee-voltage ceiling to 117 and leaves the value unchanged. Sine
                                // clamps the value to 100 first and then lowers the ceiling.
                                if ((LVEmsChopper.ModulationTypeEnum)base[CONST_MODULATIONTYPE].Value == LVEmsChopper.ModulationTypeEnum.LVEmsChopperModulationSquare)
                                {
                                    base[CONST_KNEEVOL].Up = 117;
                                }
                                else
                                {
                                    if ((int)base[CONST_KNEEVOL].Value > 100)
                                    {
                                        base[CONST_KNEEVOL].Value = 100;
                                    }
                                    base[CONST_KNEEVOL].Up = 100;
                                }
                                
                                base[CONST_FREQSWITCH].Bottom = 400;
                                base[CONST_FREQSWITCH].Value = 1000;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMPVPINV);
                                WriteSetting(CONST_DECRAMPVPINV);
                            }
                            break;
                        
                        case 12: //Bilateral Chopper 
                            {
                                // The duty cycle is zeroed before its floor is set to 0. Q states,
                                // switching frequency and ramps are not changed for this type, and
                                // the range timer is restarted.
                                base[CONST_DUTYCYCLE].Value = 0;
                                base[CONST_DUTYCYCLE].Bottom = 0;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                rangeTimer.Start();

                            }
                            break;

                        case 26:
                            {
                                // This type resets the speed command to 0 and the pulley ratio to
                                // 1:1, uses the high switching range, and loads KP 40 and KI 8000.
                                // It leaves the cutoff and the range timer alone.
                                base[CONST_SPEEDCMD].Value = 0;
                                base[CONST_PULLEYRATIO].Value = LVEmsChopper.PulleyRatio.r1Over1;
                                base[CONST_FREQSWITCH].Bottom = 2000;
                                base[CONST_FREQSWITCH].Value = 20000;
                                base[CONST_KP].Value = 40f;
                                base[CONST_KI].Value = 8000.0f;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP4Q);
                                WriteSetting(CONST_DECRAMP4Q);

                            }
                            break;

                        case 27: //Chopper CTRL 4QFeedback
                            {
                                // Like case 26, but it also forces the 6.7 A feedback range, sets
                                // cutoff 250 and raises KP to 60. It restarts the range timer
                                // after writing the 4Q ramps.
                                base[CONST_SPEEDCMD].Value = 0;
                                base[CONST_PULLEYRATIO].Value = LVEmsChopper.PulleyRatio.r1Over1;
                                // The feedback range is assigned directly here, so the limits and
                                // range request of the feedback-range branch above are not applied
                                // by this line itself.
                                base[CONST_FEEDBACKRANGE].Value = LVEmsChopper.FeedbackRange.F6_7A;
                                base[CONST_FREQSWITCH].Bottom = 2000;
                                base[CONST_FREQSWITCH].Value = 20000;
                                base[CONST_CUTOFFFREQ].Value = 250;
                                base[CONST_KP].Value = 60.0f;
                                base[CONST_KI].Value = 8000.0f;

                                base[CONST_STARTSTOP].Value = StartStopStatus.Stop;

                                base["Q1"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q2"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q3"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;
                                base["Q4"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;
                                base["Q5"].Value = LVEmsChopper.QState.LVEmsChopperQDiode;

                                base["Q6"].Value = LVEmsChopper.QState.LVEmsChopperQEmpty;

                                moduleForm.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;

                                // Update the data logging channels
                                WriteSetting(CONST_ACCRAMP4Q);
                                WriteSetting(CONST_DECRAMP4Q);

                                rangeTimer.Start();
                            }
                            break;
                    }

                    // Refresh the Settings UI
                    UpdateCategories();
                    UpdateDisplayName();
                    UpdateAllowedValue();
                    UpdateReadOnly();
                    UpdateInterface();
                    UpdateHelp();
                }
                break;
            }
        }
    }
}
