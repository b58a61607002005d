/*
 * Keeps the chopper settings in step with the hardware's live input ranges and with the chosen
 * function type. OnTimerRange runs on each tick of rangeTimer. It moves itself onto the module
 * form's UI thread and compares the E4 and I4 ranges read from the dai controller with the cached
 * rangeE4 and rangeI4 fields. It then resets the feedback limit that fits a changed range, and
 * enables or blocks starting from the E4 range setting, possibly asking the user to change range.
 * UpdateFeedback picks the visible feedback-limit field from the same live ranges. UpdateDCBus
 * sets Q2 and Q5 from the DC bus choice for two chopper types.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using System.Threading;
using RaltaLia.Localization;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public partial class LVChopperCTRLSettings : Setting
    {
        /// <summary>
        /// Neither member has an explicit value, so Net_60Hz is 0 and Net_50Hz is 1.
        /// </summary>
        public enum ACNetwork
        {
            Net_60Hz,
            Net_50Hz,
        }

        /// <summary>
        /// Each member's numeric value equals its frequency, so a cast to int gives 50 or 60. The
        /// Translation attributes name the Strings keys Freq50 and Freq60 for the display text.
        /// </summary>
        public enum OutputFrequencyEnum
        {
            [TranslationAttribute("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", "Freq50")]
            Freq50 = 50,
            [TranslationAttribute("RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings", "Freq60")]
            Freq60 = 60,
        }

        /// <summary>
        /// Timer handler that reconciles the range-dependent settings. A tick on the pool thread
        /// only reposts itself, and the work runs in the second call, on the UI thread.
        /// </summary>
        private void OnTimerRange(object source, ElapsedEventArgs e)
        {
            // lvChopperCTRL is needed only to request range changes with SendRangeUpdateNeeded
            // further down.
            LVChopperCTRL lvChopperCTRL = (LVChopperCTRL)LVApp.GetApp(typeof(LVChopperCTRL));

            LVModule module = LVChopperCTRL.GetApp().Module;
            LVChopperCTRLModuleForm form = (LVChopperCTRLModuleForm)module.ModuleForm;

            // Elapsed is raised on a pool thread; the handler goes on on the form's UI thread,
            // since it changes the form's controls and may show a warning box.
            if (form.InvokeRequired)
            {
                // The same source and arguments are reposted, and returning keeps the pool thread
                // away from the form. BeginInvoke does not wait, so the tick thread is freed at
                // once.
                form.BeginInvoke(new ElapsedEventHandler(OnTimerRange), source, e);
                return;
            }

            // The function type is read once and drives both the FeedbackRange update and the
            // start-blocking rules below.
            LVEmsChopper.FunctionType type = (LVEmsChopper.FunctionType)this["ChopperType"].Value;

            RaltaLia.AcqInterfaces.IFactory factory = module.AcqFactory;
            // The dai controller is looked up by module9063Index, so that field has to be set
            // before the timer ticks.
            IEmsDaiController dai = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

            // The timer stays stopped while the checks and any modal message box run, and it is
            // started again at the end, so no new ticks arrive midway.
            rangeTimer.Stop();


            // The thread's UI culture is set to the program's language, so the Strings warnings
            // below come out in it.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());

            // The reading taken with index 3 is what the code compares with the rangeE4 cache.
            LVEmsGlobal.InputRangeE beginRangeE4 = dai.GetInputRangeE(3);

            // A change is acted on here only under E4 feedback. Under any other source rangeE4
            // stays at its old value, so the combined check below still sees the difference.
            if ((rangeE4 != beginRangeE4) && (((LVEmsChopper.FeedbackEnum)this["Feedback"].Value) == LVEmsChopper.FeedbackEnum.E4))
            {
                // These run before the cache is written, so while they run rangeE4 still holds the
                // previous range.
                UpdateCategories();
                UpdateDisplayName();
                UpdateAllowedValue();
                UpdateInterface();

                rangeE4 = beginRangeE4;

                // The reset values match what UpdateFeedback writes: 400 into the high-range field
                // or 75 into the low-range field.
                if (rangeE4 == LVEmsGlobal.InputRangeE.High)
                    this["FeedbackMaxE4High"].Value = 400.0f;
                else
                    this["FeedbackMaxE4Low"].Value = 75.0f;
            }

            // Read with index 3 like E4 and compared with the rangeI4 cache.
            LVEmsGlobal.InputRangeI beginRangeI4 = dai.GetInputRangeI(3);

            // I4 is handled in two independent parts. One updates the feedback limit, only under
            // I4 feedback. The other updates the displayed FeedbackRange, only for FourQuadrantsChopperFacade.
            if (rangeI4 != beginRangeI4)
            {
                if (((LVEmsChopper.FeedbackEnum)this["Feedback"].Value) == LVEmsChopper.FeedbackEnum.I4)
                {
                    UpdateCategories();
                    UpdateDisplayName();
                    UpdateAllowedValue();
                    UpdateInterface();

                    // Writing the cache here means the combined check below sees no I4 change on
                    // this tick.
                    rangeI4 = beginRangeI4;

                    if (rangeI4 == LVEmsGlobal.InputRangeI.High)
                        this["FeedbackMaxI4High"].Value = FEEDBACK_MAX_I4_MAX_HIGH;
                    else
                        this["FeedbackMaxI4Low"].Value = FEEDBACK_MAX_I4_MAX_LOW;
                }

                if (type == LVEmsChopper.FunctionType.FourQuadrantsChopperFacade)
                {
                    // The cache is set here too, so FourQuadrantsChopperFacade follows the range even when feedback
                    // is not I4. Under EI feedback it is left to the EI check below.
                    if (((LVEmsChopper.FeedbackEnum)this["Feedback"].Value) != LVEmsChopper.FeedbackEnum.EI)
                        rangeI4 = beginRangeI4;
                    // Example: under I4 feedback the range went from High to Low, so rangeI4 is
                    // already Low and FeedbackRange becomes F4A. Any value other than Low gives
                    // F6_7A.
                    if (rangeI4 == LVEmsGlobal.InputRangeI.Low)
                        this["FeedbackRange"].Value = LVEmsChopper.FeedbackRange.F4A;
                    else
                        this["FeedbackRange"].Value = LVEmsChopper.FeedbackRange.F6_7A;
                }                    
            }

            // The comparison is made against caches that the blocks above may already have
            // updated. Under EI feedback neither of them updates a cache, so a change of either
            // range reaches this check.
            if ((rangeI4 != beginRangeI4) || (rangeE4 != beginRangeE4))
            {
                // The combined limits are chosen only under EI feedback. For any other source, a
                // difference found here changes nothing.
                if (((LVEmsChopper.FeedbackEnum)this["Feedback"].Value) == LVEmsChopper.FeedbackEnum.EI)
                {
                    UpdateCategories();
                    UpdateDisplayName();
                    UpdateAllowedValue();
                    UpdateInterface();

                    // Both caches are written together, so a later tick with the same readings
                    // skips this block.
                    rangeI4 = beginRangeI4;
                    rangeE4 = beginRangeE4;

                    // Example: the caches hold Low/Low and E4 turns High while I4 stays Low. Under
                    // EI the E4 and I4 blocks skip, this block runs, and only
                    // FeedbackMaxE4HighI4Low is reset to its maximum.
                    if (rangeE4 == LVEmsGlobal.InputRangeE.Low && rangeI4 == LVEmsGlobal.InputRangeI.Low)
                        this["FeedbackMaxE4LowI4Low"].Value = FEEDBACK_MAX_E4_LOW_I4_LOW;
                    else if (rangeE4 == LVEmsGlobal.InputRangeE.High && rangeI4 == LVEmsGlobal.InputRangeI.Low)
                        this["FeedbackMaxE4HighI4Low"].Value = FEEDBACK_MAX_E4_HIGH_I4_LOW;
                    else if (rangeE4 == LVEmsGlobal.InputRangeE.Low && rangeI4 == LVEmsGlobal.InputRangeI.High)
                        this["FeedbackMaxE4LowI4High"].Value = FEEDBACK_MAX_E4_LOW_I4_HIGH;
                    else if (rangeE4 == LVEmsGlobal.InputRangeE.High && rangeI4 == LVEmsGlobal.InputRangeI.High)
                        this["FeedbackMaxE4HighI4High"].Value = FEEDBACK_MAX_E4_HIGH_I4_HIGH;
                }
            }

            dai.GetInputRangeSettingE(1);
            dai.GetInputRangeSettingI(1);
            dai.GetInputRangeSettingE(2);
            dai.GetInputRangeSettingI(2);
            // The setting read with index 3 decides below whether starting is allowed.
            LVEmsGlobal.InputRangeSettingE beginRangeSetE4 = dai.GetInputRangeSettingE(3);
            LVEmsGlobal.InputRangeSettingI beginRangeSetI4 = dai.GetInputRangeSettingI(3);

            string message;
            // DCToDCConverter needs the E4 high range setting. Any other setting forces Stop and
            // blocks the start button.
            if (type == LVEmsChopper.FunctionType.DCToDCConverter)
            {
                // Any value other than HIGH_RANGE forces Stop, makes StartStop read-only and
                // disables the panel button.
                if (beginRangeSetE4 != LVEmsGlobal.InputRangeSettingE.HIGH_RANGE)
                {
                    // The value is written only when it differs, so a chopper that is already
                    // stopped is not reassigned.
                    if ((StartStopStatus)(this["StartStop"].Value) != StartStopStatus.Stop)
                    {
                        this["StartStop"].Value = StartStopStatus.Stop;
                    }
                    this["StartStop"].ReadOnly = true;
                    form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = false;

                    // fctChanged is cleared here and again at the end of the handler, so the
                    // prompt can appear only on the first tick after the flag is set. Later ticks
                    // keep blocking without asking.
                    if (fctChanged)
                    {
                        fctChanged = false;

                        // With daiOpened the user chooses. Without it, the switch to Range_125_V
                        // is requested without asking.
                        if (daiOpened)
                        {

                            message = Strings.WarningRangeE4H
                            + "\n\n" + Strings.RangeChangingOption ;
                            DialogResult answer = MessageBox.Show(form, message, Strings.LKEY_120, MessageBoxButtons.YesNo);
                            // Answering No changes nothing, and the button stays disabled until a
                            // tick reads HIGH_RANGE.
                            if (answer == DialogResult.Yes)
                            {
                                lvChopperCTRL.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.Range_125_V);
                            }
                        }
                        else
                            lvChopperCTRL.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.Range_125_V);
                    }
                }
                else
                {
                    // A matching setting lifts the block, including one set on an earlier tick.
                    this["StartStop"].ReadOnly = false;
                    form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;
                }

            }
            else if (type == LVEmsChopper.FunctionType.FeedbackBuckChopper || type == LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation)
            {
                // FeedbackBuckChopper and FourQuadrantsChopperWithoutModulation block starting only
                // when E4 is set to the low range. This is looser than the DCToDCConverter rule above.
                if (beginRangeSetE4 == LVEmsGlobal.InputRangeSettingE.LOW_RANGE)
                {
                    if ((StartStopStatus)(this["StartStop"].Value) != StartStopStatus.Stop)
                    {
                        this["StartStop"].Value = StartStopStatus.Stop;
                    }
                    this["StartStop"].ReadOnly = true;
                    form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = false;

                    if (fctChanged)
                    {
                        fctChanged = false;

                        if (daiOpened)
                        {                            
                            // Same prompt flow as for DCToDCConverter, with the WarningRangeE4
                            // text.
                            message = Strings.WarningRangeE4 + "\n\n" + Strings.RangeChangingOption;
                            DialogResult answer = MessageBox.Show(form, message, Strings.LKEY_120, MessageBoxButtons.YesNo);
                            if (answer == DialogResult.Yes)
                            {
                                lvChopperCTRL.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.Range_125_V);
                            }
                        }
                        else
                            lvChopperCTRL.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.Range_125_V);
                    }
                }
                else
                {
                    this["StartStop"].ReadOnly = false;
                    form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;
                }
            }
            else
            {
                // Other function types never block starting because of the range.
                this["StartStop"].ReadOnly = false;
                form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled = true;
            }

            // fctChanged is cleared after the restart, so a flag raised before this tick is used
            // at most once.
            rangeTimer.Start();
            fctChanged = false;
        }

        /// <summary>
        /// Mirrors the DC bus choice onto Q2 and Q5. For TYPE_08, High switches both On; for
        /// TYPE_07, High puts both on PWM. Any other bus value turns both Off, and other chopper
        /// types are left as they are. It tests the chopperType field, not the ChopperType setting
        /// that OnTimerRange reads.
        /// </summary>
        private void UpdateDCBus()
        {
            if (chopperType == LVEmsChopper.FunctionType.TYPE_08)
            {
                if ((LVEmsChopper.DCBusEnum)this["DCBus"].Value == LVEmsChopper.DCBusEnum.High)
                {
                    this["Q2"].Value = LVEmsChopper.QState.On;
                    this["Q5"].Value = LVEmsChopper.QState.On;
                }
                else
                {
                    this["Q2"].Value = LVEmsChopper.QState.Off;
                    this["Q5"].Value = LVEmsChopper.QState.Off;
                }
            }

            if (chopperType == LVEmsChopper.FunctionType.TYPE_07)
            {
                if ((LVEmsChopper.DCBusEnum)this["DCBus"].Value == LVEmsChopper.DCBusEnum.High)
                {
                    this["Q2"].Value = LVEmsChopper.QState.PWM;
                    this["Q5"].Value = LVEmsChopper.QState.PWM;
                }
                else
                {
                    this["Q2"].Value = LVEmsChopper.QState.Off;
                    this["Q5"].Value = LVEmsChopper.QState.Off;
                }
                return;
            }
        }

        /// <summary>
        /// Shows only the feedback-limit field that matches the current feedback source and live
        /// input range, and resets that field to its range maximum. The Ki bounds are set per
        /// source. It acts only for FeedbackBuckChopper and
        /// FourQuadrantsChopperWithoutModulation.
        /// </summary>
        private void UpdateFeedback()
        {
            // The dai controller is fetched the same way as in OnTimerRange, by module9063Index.
            LVChopperCTRLModule module = LVChopperCTRL.GetApp().Module;

            RaltaLia.AcqInterfaces.IFactory factory = module.AcqFactory;

            IEmsDaiController dai = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

            if (chopperType == LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation || chopperType == LVEmsChopper.FunctionType.FeedbackBuckChopper)
            {
                switch ((LVEmsChopper.FeedbackEnum)this["Feedback"].Value)
                {
                case LVEmsChopper.FeedbackEnum.E4:
                    // The live range is read here rather than the rangeE4 cache, so the visible
                    // field follows the hardware even before the timer has run.
                    if (dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High)
                    {
                        this["FeedbackMaxE4High"].Visible = true;
                        this["FeedbackMaxE4Low"].Visible = false;
                        // Each limit field is reset to its range maximum whenever this runs, which
                        // replaces any smaller value the user entered.
                        this["FeedbackMaxE4High"].Value = 400.0f;
                    }
                    else
                    {
                        this["FeedbackMaxE4High"].Visible = false;
                        this["FeedbackMaxE4Low"].Visible = true;
                        this["FeedbackMaxE4Low"].Value = 75.0f;
                    }
                    this["FeedbackMaxI4High"].Visible = false;
                    this["FeedbackMaxI4Low"].Visible = false;
                    this["FeedbackMaxSpeed"].Visible = false;
                    this["FeedbackMaxAI2"].Visible = false;
                    this["FeedbackMaxE4LowI4Low"].Visible = false;
                    this["FeedbackMaxE4HighI4Low"].Visible = false;
                    this["FeedbackMaxE4LowI4High"].Visible = false;
                    this["FeedbackMaxE4HighI4High"].Visible = false;
                    
                    this["CutOffFreq"].Visible = true;
                    // E4, I4, AI2 and EI allow Ki from 0 up to 20000. Only Speed lowers the top.
                    this["Ki"].Bottom = (Single) 0;
                    this["Ki"].Up = (Single)20000;
                    break;

                case LVEmsChopper.FeedbackEnum.I4:
                    this["FeedbackMaxE4High"].Visible = false;
                    this["FeedbackMaxE4Low"].Visible = false;
                    
                    // Reads the live range rather than the rangeI4 cache, as in the E4 case.
                    if( dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High )
                    {
                        this["FeedbackMaxI4High"].Visible = true;
                        this["FeedbackMaxI4Low"].Visible = false;
                        this["FeedbackMaxI4High"].Value = FEEDBACK_MAX_I4_MAX_HIGH;
                    } 
                    else
                    {
                        this["FeedbackMaxI4High"].Visible = false;
                        this["FeedbackMaxI4Low"].Visible = true;
                        this["FeedbackMaxI4Low"].Value = FEEDBACK_MAX_I4_MAX_LOW;
                    }
                    
                    this["FeedbackMaxSpeed"].Visible = false;
                    this["FeedbackMaxAI2"].Visible = false;
                    this["FeedbackMaxE4LowI4Low"].Visible = false;
                    this["FeedbackMaxE4HighI4Low"].Visible = false;
                    this["FeedbackMaxE4LowI4High"].Visible = false;
                    this["FeedbackMaxE4HighI4High"].Visible = false;
                    
                    this["CutOffFreq"].Visible = true;
                    this["Ki"].Bottom = (Single) 0;
                    this["Ki"].Up = (Single)20000;
                    break;
                case LVEmsChopper.FeedbackEnum.Speed:
                    this["FeedbackMaxE4High"].Visible = false;
                    this["FeedbackMaxE4Low"].Visible = false;
                    this["FeedbackMaxI4High"].Visible = false;
                    this["FeedbackMaxI4Low"].Visible = false;
                    this["FeedbackMaxSpeed"].Visible = true;
                    this["FeedbackMaxAI2"].Visible = false;
                    this["FeedbackMaxE4LowI4Low"].Visible = false;
                    this["FeedbackMaxE4HighI4Low"].Visible = false;
                    this["FeedbackMaxE4LowI4High"].Visible = false;
                    this["FeedbackMaxE4HighI4High"].Visible = false;

                    this["FeedbackMaxSpeed"].Value = FEEDBACK_MAX_SPEED_MAX;

                    // Speed is the only source that hides CutOffFreq.
                    this["CutOffFreq"].Visible = false;
                    this["Ki"].Bottom = (Single) 0;
                    this["Ki"].Up = (Single)10000;

                    // Ki is clamped only here because only this case lowers its ceiling. Example:
                    // a Ki of 15000 becomes 10000.
                    if((Single)this["Ki"].Value > 10000)
                        this["Ki"].Value = (Single)10000;
                    break;
                case LVEmsChopper.FeedbackEnum.AI2:
                    this["FeedbackMaxE4High"].Visible = false;
                    this["FeedbackMaxE4Low"].Visible = false;
                    this["FeedbackMaxI4High"].Visible = false;
                    this["FeedbackMaxI4Low"].Visible = false;
                    this["FeedbackMaxSpeed"].Visible = false;
                    this["FeedbackMaxAI2"].Visible = true;
                    this["FeedbackMaxE4LowI4Low"].Visible = false;
                    this["FeedbackMaxE4HighI4Low"].Visible = false;
                    this["FeedbackMaxE4LowI4High"].Visible = false;
                    this["FeedbackMaxE4HighI4High"].Visible = false;

                    this["FeedbackMaxAI2"].Value = FEEDBACK_MAX_AI2_MAX;

                    this["CutOffFreq"].Visible = true;
                    this["Ki"].Bottom = (Single) 0;
                    this["Ki"].Up = (Single)20000;
                    break;
                case LVEmsChopper.FeedbackEnum.EI:
                    this["FeedbackMaxE4High"].Visible = false;
                    this["FeedbackMaxE4Low"].Visible = false;
                    this["FeedbackMaxI4High"].Visible = false;
                    this["FeedbackMaxI4Low"].Visible = false;
                    this["FeedbackMaxSpeed"].Visible = false;
                    this["FeedbackMaxAI2"].Visible = false;
                    
                    // The dai ranges are read fresh for each branch. If neither range matches
                    // High or Low, no combined field is shown.
                    if (dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low && dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low)
                    {
                        this["FeedbackMaxE4LowI4Low"].Visible = true;
                        this["FeedbackMaxE4HighI4Low"].Visible = false;
                        this["FeedbackMaxE4LowI4High"].Visible = false;
                        this["FeedbackMaxE4HighI4High"].Visible = false;
                        this["FeedbackMaxE4LowI4Low"].Value = FEEDBACK_MAX_E4_LOW_I4_LOW;
                    }
                    else if (dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High && dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low)
                    {
                        this["FeedbackMaxE4LowI4Low"].Visible = false;
                        this["FeedbackMaxE4HighI4Low"].Visible = false;
                        this["FeedbackMaxE4LowI4High"].Visible = true;
                        this["FeedbackMaxE4HighI4High"].Visible = false;
                        this["FeedbackMaxE4LowI4High"].Value = FEEDBACK_MAX_E4_LOW_I4_HIGH;
                    }
                    else if (dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low && dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High)
                    {
                        this["FeedbackMaxE4LowI4Low"].Visible = false;
                        this["FeedbackMaxE4HighI4Low"].Visible = true;
                        this["FeedbackMaxE4LowI4High"].Visible = false;
                        this["FeedbackMaxE4HighI4High"].Visible = false;
                        this["FeedbackMaxE4HighI4Low"].Value = FEEDBACK_MAX_E4_HIGH_I4_LOW;
                    }
                    else if (dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High && dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High)
                    {
                        this["FeedbackMaxE4LowI4Low"].Visible = false;
                        this["FeedbackMaxE4HighI4Low"].Visible = false;
                        this["FeedbackMaxE4LowI4High"].Visible = false;
                        this["FeedbackMaxE4HighI4High"].Visible = true;
                        this["FeedbackMaxE4HighI4High"].Value = FEEDBACK_MAX_E4_HIGH_I4_HIGH;
                    }

                    // CutOffFreq is shown, and Ki gets the 0 to 20000 bounds, even when neither
                    // combined field matched.
                    this["CutOffFreq"].Visible = true;
                    this["Ki"].Bottom = (Single) 0;
                    this["Ki"].Up = (Single)20000;
                    break;                
                }
            }
        }
    }
}
