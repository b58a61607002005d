/*
 * Keeps the chopper settings page and its two front-panel knobs in line with the selected chopper
 * function. UpdateInterface hides every function-specific parameter, then shows the set the
 * current chopperType needs. For feedback types it asks the acquisition controller for the input
 * ranges of channel 3 to pick a maximum entry. It then calls UpdateFirstKnobSetting and
 * UpdateSecondKnobSetting, and last repositions the knobs and meters on the graphic panel. Each
 * knob method resets its knob to a default range with its group box hidden, then re-enables it for
 * the types that use it; AdjustRotation keeps Frequency's sign consistent across rotation changes
 * using oldRotation as state between calls.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	public partial class LVChopperCTRLSettings : Setting
	{		
		/// <summary>
		/// Every function-specific entry is hidden first and only the matching case re-shows
		/// entries, so a parameter not named in a case stays hidden for that function. The switch
		/// reads the chopperType field, while both knob methods read the ChopperType parameter
		/// value.
		/// </summary>
		private void UpdateInterface()
		{
			LVChopperCTRLModule module = LVChopperCTRL.GetApp().Module;
			LVChopperCTRLModuleForm form = (LVChopperCTRLModuleForm)module.ModuleForm;
			IFactory factory = module.AcqFactory;
			// The controller is looked up with the module9063Index instance index. Only the
			// feedback cases below read from it, to get channel 3 input ranges, but it is fetched
			// for every function type.
			IEmsDaiController dai = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
						
			// DutyCycle, Reference and SpeedCommand are not reset in this list;
			// UpdateFirstKnobSetting hides and re-shows those itself on each call.
			this["DCBus"].Visible = false;
			this["SwitchingFrequency"].Visible = false;
			this["Voltage"].Visible = false;
			this["Frequency"].Visible = false;
			this["Rotation"].Visible = false;
			this["ReferenceInput"].Visible = false;
			this["PulleyRatio"].Visible = false;
			this["CutOffFreq"].Visible = false;
			this["CurrentCmd"].Visible = false;
			this["CurrentLimit"].Visible = false;
			this["Kp"].Visible = false;
			this["Ki"].Visible = false;
			this["CurrentControlKp"].Visible = false;
			this["CurrentControlKi"].Visible = false;
			this["FeedbackRange"].Visible = false;
			this["Feedback"].Visible = false;
			this["FeedbackMaxE4High"].Visible = false;
			this["FeedbackMaxE4Low"].Visible = false;
			this["FeedbackMaxI4High"].Visible = false;
			this["FeedbackMaxI4Low"].Visible = false;
			this["FeedbackMaxSpeed"].Visible = false;
			this["FeedbackMaxAI2"].Visible = false;
			this["FeedbackMaxE4LowI4Low"].Visible = false;
			this["FeedbackMaxE4HighI4Low"].Visible = false;
			this["FeedbackMaxE4LowI4High"].Visible = false;
			this["FeedbackMaxE4HighI4High"].Visible = false;
			this["Q1"].Visible = false;
			this["Q2"].Visible = false;
			this["Q3"].Visible = false;
			this["Q4"].Visible = false;
			this["Q5"].Visible = false;
			this["Q6"].Visible = false;
			this["KneeFrequency"].Visible = false;
			this["ModulationType"].Visible = false;
			this["KneeVoltage"].Visible = false;
			this["AccRampChopper"].Visible = false;
			this["DecRampChopper"].Visible = false;
			this["AccRampChopper4Q"].Visible = false;
			this["DecRampChopper4Q"].Visible = false;
			this["AccRampInverter"].Visible = false;
			this["DecRampInverter"].Visible = false;
			this["AccRampFeedback"].Visible = false;
			this["DecRampFeedback"].Visible = false;

			// A chopperType matching no case leaves everything above hidden. Q1 to Q6 are shown
			// for every listed function except DCToDCConverter and the two FourQuadrantsChopper
			// WithoutModulation and Facade variants.
			switch(chopperType)
			{
				// These three and FourQuadrantsChopper show the same entries, including the
				// AccRampChopper and DecRampChopper pair.
				case LVEmsChopper.FunctionType.BuckChopperLS:
				case LVEmsChopper.FunctionType.BuckChopperHS:
				case LVEmsChopper.FunctionType.BoostChopper:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					this["AccRampChopper"].Visible = true;
					this["DecRampChopper"].Visible = true;
					break;
				case LVEmsChopper.FunctionType.FourQuadrantsChopper:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					this["AccRampChopper"].Visible = true;
					this["DecRampChopper"].Visible = true;
					break;				
				case LVEmsChopper.FunctionType.BuckBoost:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					// BuckBoost matches the plain chopper cases except that it shows the 4Q ramp
					// pair instead of the chopper ramps.
					this["AccRampChopper4Q"].Visible = true;
					this["DecRampChopper4Q"].Visible = true;
					break;				
				// Feedback types add the Kp and Ki gains and the Feedback selector; the selector's
				// current value then chooses which maximum entry appears.
				case LVEmsChopper.FunctionType.FeedbackBuckChopper:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["Kp"].Visible = true;
					this["Ki"].Visible = true;
					this["Feedback"].Visible = true;
					// Which maximum parameter is shown depends on the feedback source and on the
					// range channel 3 is currently set to on the acquisition hardware. At most one
					// FeedbackMax* entry is shown for each source.
					switch((LVEmsChopper.FeedbackEnum)this["Feedback"].Value)
					{
						case LVEmsChopper.FeedbackEnum.E4:
							// Any channel 3 E range other than High falls through to the Low
							// maximum entry.
							if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High)
							    this["FeedbackMaxE4High"].Visible = true;
							else
								this["FeedbackMaxE4Low"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.I4:
							if(dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
							    this["FeedbackMaxI4High"].Visible = true;
							else
								this["FeedbackMaxI4Low"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.Speed:
						    this["FeedbackMaxSpeed"].Visible = true;
							// Speed is the only feedback source that leaves CutOffFreq hidden;
							// setting it false repeats the reset done above.
							this["CutOffFreq"].Visible = false;
							break;
						case LVEmsChopper.FeedbackEnum.AI2:
						    this["FeedbackMaxAI2"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.EI:
							if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low)
							    this["FeedbackMaxE4LowI4Low"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low)
								this["FeedbackMaxE4HighI4Low"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
								this["FeedbackMaxE4LowI4High"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
								this["FeedbackMaxE4HighI4High"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
					}
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					// Feedback types use their own ramp pair rather than the chopper or 4Q ramps.
					this["AccRampFeedback"].Visible = true;
					this["DecRampFeedback"].Visible = true;
					break;
				// Same visibility rules as FeedbackBuckChopper, including the per-source choice of
				// maximum entry.
				case LVEmsChopper.FunctionType.FeedbackBoostChopper:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["Kp"].Visible = true;
					this["Ki"].Visible = true;
					this["Feedback"].Visible = true;
					switch((LVEmsChopper.FeedbackEnum)this["Feedback"].Value)
					{
						case LVEmsChopper.FeedbackEnum.E4:
							if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High)
							    this["FeedbackMaxE4High"].Visible = true;
							else
								this["FeedbackMaxE4Low"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.I4:
							if(dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
							    this["FeedbackMaxI4High"].Visible = true;
							else
								this["FeedbackMaxI4Low"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.Speed:
							this["FeedbackMaxSpeed"].Visible = true;
							this["CutOffFreq"].Visible = false;
							break;
						case LVEmsChopper.FeedbackEnum.AI2:
							this["FeedbackMaxAI2"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
						case LVEmsChopper.FeedbackEnum.EI:
							if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low)
							    this["FeedbackMaxE4LowI4Low"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.Low)
								this["FeedbackMaxE4HighI4Low"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.Low && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
								this["FeedbackMaxE4LowI4High"].Visible = true;
							else if(dai.GetInputRangeE(3) == LVEmsGlobal.InputRangeE.High && dai.GetInputRangeI(3) == LVEmsGlobal.InputRangeI.High)
								this["FeedbackMaxE4HighI4High"].Visible = true;
							this["CutOffFreq"].Visible = true;
							break;
					}
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					this["AccRampFeedback"].Visible = true;
					this["DecRampFeedback"].Visible = true;
					break;
				case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
					this["DCBus"].Visible = true;
					this["SwitchingFrequency"].Visible = true;
					this["Frequency"].Visible = true;
					this["Voltage"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					// A negative Frequency, such as one left by the -120 lower bound
					// AdjustRotation sets for ForwardBackward, is clamped to 0 before Bottom is
					// raised, so the value lies within the new range.
					if ((float)this["Frequency"].Value < 0)
						this["Frequency"].Value = 0f;
					this["Frequency"].Bottom = 0f;
					break;
				// GateDrive shows the SinglePhaseUnipolar set minus SwitchingFrequency and
				// Voltage, and applies the same non-negative Frequency clamp.
				case LVEmsChopper.FunctionType.GateDrive:
					this["DCBus"].Visible = true;
					this["Frequency"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					if ((float)this["Frequency"].Value < 0)
						this["Frequency"].Value = 0f;
					this["Frequency"].Bottom = 0f;
					break;
				// The three-phase types leave Frequency.Bottom alone here; AdjustRotation sets it
				// from the rotation mode when UpdateSecondKnobSetting runs.
				case LVEmsChopper.FunctionType.ThreePhasePWM:
					this["SwitchingFrequency"].Visible = true;
					this["Rotation"].Visible = true;
					this["Frequency"].Visible = true;
					this["Voltage"].Visible = true;
					this["ModulationType"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					break;
				// Unlike the other three-phase types, ThreePhase180 shows no SwitchingFrequency,
				// Voltage or ModulationType.
				case LVEmsChopper.FunctionType.ThreePhase180:
					this["Rotation"].Visible = true;
					this["Frequency"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					break;					
				// ThreePhaseVF adds the knee entries and uses its own inverter ramp pair.
				case LVEmsChopper.FunctionType.ThreePhaseVF:
					this["SwitchingFrequency"].Visible = true;
					this["Rotation"].Visible = true;
					this["Frequency"].Visible = true;
					this["Q1"].Visible = true;
					this["Q2"].Visible = true;
					this["Q3"].Visible = true;
					this["Q4"].Visible = true;
					this["Q5"].Visible = true;
					this["Q6"].Visible = true;
					this["KneeFrequency"].Visible = true;
					this["ModulationType"].Visible = true;
					this["KneeVoltage"].Visible = true;
					this["AccRampInverter"].Visible = true;
					this["DecRampInverter"].Visible = true;
					break;					
				case LVEmsChopper.FunctionType.DCToDCConverter:
					// UpdateFirstKnobSetting first hides DutyCycle and then re-shows it for this
					// type with a 0 to 45 range. No Q entries are shown for this function.
					this["DutyCycle"].Visible = true;
					break;
				// These speed-controlled 4Q variants show PulleyRatio, which
				// UpdateFirstKnobSetting uses to scale the SpeedCommand range.
				case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["PulleyRatio"].Visible = true;
					this["Kp"].Visible = true;
					this["Ki"].Visible = true;
					this["AccRampChopper4Q"].Visible = true;
					this["DecRampChopper4Q"].Visible = true;
					break;				
				// Facade shows the WithoutModulation set plus the CurrentControl gains,
				// CurrentLimit, FeedbackRange and CutOffFreq.
				case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
					this["SwitchingFrequency"].Visible = true;
					this["ReferenceInput"].Visible = true;
					this["PulleyRatio"].Visible = true;
					this["Kp"].Visible = true;
					this["Ki"].Visible = true;
					this["CurrentControlKp"].Visible = true;
					this["CurrentControlKi"].Visible = true;
					this["FeedbackRange"].Visible = true;
					this["CutOffFreq"].Visible = true;
					this["CurrentLimit"].Visible = true;
					this["AccRampChopper4Q"].Visible = true;
					this["DecRampChopper4Q"].Visible = true;
					break;
			}

			// The knob methods show or hide their group boxes, so the panel repositioning is
			// called after both.
			UpdateFirstKnobSetting();
			UpdateSecondKnobSetting();
			form.ChopperCTRLGraphicPanel.UpdateKnobsAndMetersPosition();
		}

		/// <summary>
		/// Resets DutyCycle, Reference, SpeedCommand and the first knob to defaults: hidden, 0 to
		/// 100, fine step 1. Then, for the ChopperType parameter, it shows the one parameter the
		/// knob drives and copies its value, and where set its range, onto the knob.
		/// </summary>
		private void UpdateFirstKnobSetting()
		{
			LVChopperCTRLModule m_Module = LVChopperCTRL.GetApp().Module;
			LVChopperCTRLModuleForm m_Form = (LVChopperCTRLModuleForm)m_Module.ModuleForm;
			LVEmsChopper.FunctionType type = (LVEmsChopper.FunctionType)this["ChopperType"].Value;
			LVEmsChopper.ReferenceInputEnum input = (LVEmsChopper.ReferenceInputEnum)this["ReferenceInput"].Value;
			LVEmsChopper.PulleyRatio pulley = (LVEmsChopper.PulleyRatio)this["PulleyRatio"].Value;
			LVEmsChopper.DCBusEnum dcbus = (LVEmsChopper.DCBusEnum)this["DCBus"].Value;
			LVEmsChopper.ModulationTypeEnum modType = (LVEmsChopper.ModulationTypeEnum)this["ModulationType"].Value;
			// ratio doubles the speed range for the 3:1 pulley: Ratio3to1 gives -5000 to 5000, and
			// any other ratio gives -2500 to 2500.
			int ratio = (pulley == LVEmsChopper.PulleyRatio.Ratio3to1) ? 2 : 1;

			this["DutyCycle"].Visible = false;
			this["DutyCycle"].Bottom = 0;
			this["DutyCycle"].Up = 100;
			this["Reference"].Visible = false;
			this["SpeedCommand"].Visible = false;
			// The bounds are written even while SpeedCommand is hidden, so the parameter carries
			// the pulley-scaled range on every call.
			this["SpeedCommand"].Bottom = -2500*ratio;
			this["SpeedCommand"].Up = 2500*ratio;
			m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Hide();
			m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinValue = 0.0f;			 
			m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinText = "0";			 
			m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxValue = 100.0f;		 
			m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxText = "100";			 
			m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.FineStep = 1.0f;			 

			switch(type)
			{								
				case LVEmsChopper.FunctionType.BuckChopperLS:					
				case LVEmsChopper.FunctionType.BuckChopperHS:					
				case LVEmsChopper.FunctionType.BoostChopper:
					// With any reference input other than Knob, DutyCycle and the knob group stay
					// hidden.
					if(input == LVEmsChopper.ReferenceInputEnum.Knob) 
					{
						this["DutyCycle"].Visible = true;
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["DutyCycle"].Value);
						m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();
					}										
					break;
				case LVEmsChopper.FunctionType.FourQuadrantsChopper:
				case LVEmsChopper.FunctionType.BuckBoost:
					if(input == LVEmsChopper.ReferenceInputEnum.Knob) 
					{
						this["DutyCycle"].Visible = true;
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["DutyCycle"].Value);
						m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();
					}										
					break;
				// DCToDCConverter shows DutyCycle whatever the reference input is, with both the
				// parameter and the knob capped at 45 instead of 100.
				case LVEmsChopper.FunctionType.DCToDCConverter:
					this["DutyCycle"].Visible = true;
					this["DutyCycle"].Bottom = 0;
					this["DutyCycle"].Up = 45;					
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinValue = 0.0f;			 
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinText = "0";			 
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxValue = 45.0f;		 
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxText = "45";			 
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["DutyCycle"].Value);
					m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();
					break;
				case LVEmsChopper.FunctionType.FeedbackBuckChopper:
				case LVEmsChopper.FunctionType.FeedbackBoostChopper:
					// Reference is reset to 100 on every refresh, replacing any earlier value; the
					// knob keeps the default 0 to 100 range set above.
					if(input == LVEmsChopper.ReferenceInputEnum.Knob)
					{
						this["Reference"].Visible = true;
						this["Reference"].Bottom = 0;
						this["Reference"].Value = 100;
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["Reference"].Value);
						m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();
					}
					break;
				case LVEmsChopper.FunctionType.SinglePhaseUnipolar:					
					// Voltage drives the first knob here with the default 0 to 100 knob range and
					// no reference-input check; Voltage's own bounds are not changed.
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["Voltage"].Value);
					m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();					
					break;
				case LVEmsChopper.FunctionType.ThreePhasePWM:
					// Square modulation allows up to 117 % voltage, while other modulation types cap
					// it at 100 %. The knob range is copied from the parameter, so both stay
					// equal.
					if(modType == LVEmsChopper.ModulationTypeEnum.LVEmsChopperModulationSquare)
					    this["Voltage"].Up = 117;
					else
						this["Voltage"].Up = 100;
					this["Voltage"].Bottom = 0; 					
					// Knob bounds and labels are copied from the parameter after Up and Bottom are
					// set, so square modulation gives a knob from 0 to 117 labelled with those
					// numbers.
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinValue = (int)this["Voltage"].Bottom;
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinText = this["Voltage"].Bottom.ToString();
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxValue = (int)this["Voltage"].Up;		 
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxText = this["Voltage"].Up.ToString();
					m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["Voltage"].Value);
					m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();		
					break;				
				case LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
				case LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
					if(input == LVEmsChopper.ReferenceInputEnum.Knob)
					{
						this["SpeedCommand"].Visible = true;
						this["SpeedCommand"].Bottom = -2500*ratio;
						this["SpeedCommand"].Up = 2500*ratio;
						// SpeedCommand is reset to 0 on each refresh. The knob bounds come from
						// the pulley-scaled range, e.g. Ratio3to1 gives MinText -5000 and MaxText
						// 5000.
						this["SpeedCommand"].Value = 0;
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinValue = (int)this["SpeedCommand"].Bottom;			 
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MinText = ((int)this["SpeedCommand"].Bottom).ToString();			 
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxValue = (int)this["SpeedCommand"].Up;		 
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.MaxText = ((int)this["SpeedCommand"].Up).ToString();
						m_Form.ChopperCTRLGraphicPanel.FirstKnobButton.SetValueNoEvent((int)this["SpeedCommand"].Value);
						m_Form.ChopperCTRLGraphicPanel.FirstKnobGrpBox.Show();			
					}					
					break;
			}		
		}
		
		/// <summary>
		/// Resets the second knob to a hidden 0 to 120 range, then shows it for the
		/// switching-frequency or output-frequency types. FineStep is not reset here, so it keeps
		/// whatever value was last set.
		/// </summary>
		private void UpdateSecondKnobSetting()
		{
			LVChopperCTRLModule m_Module = LVChopperCTRL.GetApp().Module;
			LVChopperCTRLModuleForm m_Form = (LVChopperCTRLModuleForm)m_Module.ModuleForm;
			LVEmsChopper.FunctionType type = (LVEmsChopper.FunctionType)this["ChopperType"].Value;

			m_Form.ChopperCTRLGraphicPanel.SecondKnobGrpBox.Hide();
			m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinValue = 0.0f;			 
			m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinText = "0";			 
			m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxValue = 120.0f;		 
			m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxText = "120";			 
			switch(type)
			{				
				case LVEmsChopper.FunctionType.BuckChopperLS:					
				case LVEmsChopper.FunctionType.BuckChopperHS:					
				case LVEmsChopper.FunctionType.FourQuadrantsChopper:					
				case LVEmsChopper.FunctionType.BoostChopper:
				case LVEmsChopper.FunctionType.BuckBoost:					
					// Chopper types drive SwitchingFrequency on a fixed 400 to 20000 knob range,
					// whatever the parameter's own bounds are.
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinValue = 400.0f;			 
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinText = "400";			 
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxValue = 20000.0f;		 
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxText = "20000";
					// One fine step of the knob is taken from the parameter's coarse step, not its
					// fine step.
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["SwitchingFrequency"].CoarseStep);
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((int)this["SwitchingFrequency"].Value);
					m_Form.ChopperCTRLGraphicPanel.SecondKnobGrpBox.Show();
					break;				
				case LVEmsChopper.FunctionType.GateDrive:
				case LVEmsChopper.FunctionType.SinglePhaseUnipolar:
					// These types keep Frequency non-negative (UpdateInterface raises its Bottom
					// to 0), matching the default 0 to 120 knob range.
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["Frequency"].FineStep);
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Frequency"].Value);
					m_Form.ChopperCTRLGraphicPanel.SecondKnobGrpBox.Show();
					break;
				case LVEmsChopper.FunctionType.ThreePhase180:					
				case LVEmsChopper.FunctionType.ThreePhasePWM:
				case LVEmsChopper.FunctionType.ThreePhaseVF:
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["Frequency"].FineStep);
					m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Frequency"].Value);
					// The knob is set before AdjustRotation, which may change Frequency's sign and
					// lower bound and then sets the knob again.
					AdjustRotation();		
					m_Form.ChopperCTRLGraphicPanel.SecondKnobGrpBox.Show();
					break;				
			}			
		}
		
		/// <summary>
		/// Under ForwardBackward, Frequency holds a signed value, with the negative side labelled
		/// Rev. Under Forward or Backward it holds a magnitude. oldRotation records the mode the
		/// stored value was written under, so repeated calls with an unchanged rotation leave the
		/// value as it is.
		/// </summary>
		private void AdjustRotation()
		{
			LVChopperCTRLModule m_Module = LVChopperCTRL.GetApp().Module;
			LVChopperCTRLModuleForm m_Form = (LVChopperCTRLModuleForm)m_Module.ModuleForm;
			float value;
			
			// Trace: under Backward a stored 30 becomes -30 here. Switching to ForwardBackward
			// keeps -30, so the knob sits on the reverse side; staying on Backward turns it back
			// into 30 below.
			if(oldRotation == LVEmsChopper.RotationEnum.Backward)
			{
				value = -(float)this["Frequency"].Value;
			} else {
				value = (float)this["Frequency"].Value;
			}

			if (rotation == LVEmsChopper.RotationEnum.ForwardBackward)
			{
			    // Bottom is lowered before Value is written below, so a negative value lies within
			    // the range. MaxValue is not set here and keeps the 120 set by
			    // UpdateSecondKnobSetting.
			    this["Frequency"].Bottom = -120.0f;
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinValue = -120.0f;			 
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinText = "120Rev";			 
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxText = "120Fwd";
			} else {
				this["Frequency"].Bottom = 0.0f;
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinValue = 0.0f;			 
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MinText = "0";			 
				m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.MaxText = "120";
			}
			
			// Both single-direction modes store a magnitude, so a value like -30 from
			// ForwardBackward or from the Backward negation above becomes 30.
			if (rotation == LVEmsChopper.RotationEnum.Forward)
			{
				if (value < 0) value = -value;
			} 
			else if (rotation == LVEmsChopper.RotationEnum.Backward)
			{
				if (value < 0) value = -value;
			}
						
			this["Frequency"].Value = value;
			m_Form.ChopperCTRLGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Frequency"].Value);
			// Recording the mode last means the next call negates only a value that was stored
			// under Backward.
			oldRotation = rotation;
		}
	}
}
