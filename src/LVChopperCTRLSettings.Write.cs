/*
 * Writes the chopper settings to the hardware controller, one at a time or all together, and keeps
 * the state those writes depend on. WriteSetting gets the controller instance for module9063Index
 * from the module's factory and maps one setting name to one controller call; the view names
 * instead raise an error code on the module form. WriteAllSettings sends the stored values through
 * WriteSetting in a fixed order. It also picks the one feedback-maximum variant that matches the
 * feedback source and the controller's input ranges. The other methods set the allowed chopper
 * types from a package list, hold the AC network used for metering, track the module index and
 * whether its DAI is open, and relabel settings for the current chopper type.
 */
using System;
using System.Collections;

using RaltaLia.Settings;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Summary description for LVChopperCTRLSettings.
	/// </summary>
	public partial class LVChopperCTRLSettings : Setting
	{
		#region Methods

		/// <summary>
		/// Sends the stored value of the setting called name to the controller. A name with no
		/// matching case sends nothing and raises nothing. Values are boxed, so each cast must
		/// match the stored type exactly.
		/// </summary>
		public override void WriteSetting(string name)
		{
			// The form cast is a direct cast and runs before the switch. A ModuleForm of another
			// type throws InvalidCastException for every name, including names that never use the
			// form.
			LVChopperCTRLModule module = LVChopperCTRL.GetApp().Module;
			LVChopperCTRLModuleForm form = (LVChopperCTRLModuleForm)module.ModuleForm;

			RaltaLia.AcqInterfaces.IFactory iFactory = module.AcqFactory;
			// The instance is picked by module9063Index, so SetModule9063Index must run first to
			// address the right module. The as cast gives null for an instance of another type,
			// and each setter case below then dereferences it.
			RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController iEmsDaiController = iFactory.GetMultiInstanceOf(typeof(RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController), this.module9063Index) as RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController;

			// error stays NoError unless one of the view cases below replaces it.
			RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ErrorType error = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ErrorType.NoError;
			
			switch (name)
			{
				case "ChopperType":
					iEmsDaiController.SetChopperType((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType)
						this["ChopperType"].Value);
					break;
					
					#region Case Frequency/Voltage
				// SwitchingFrequency, DutyCycle, Voltage, KneeVoltage, Reference and SpeedCommand
				// are stored as int, so they are unboxed as int and then widened to float.
				// Unboxing an int straight to float would throw InvalidCastException. Frequency,
				// KneeFrequency and the other float settings are unboxed directly.
				case "SwitchingFrequency":
					iEmsDaiController.SetChopperSwitchingFrequency((float)((int)this["SwitchingFrequency"].Value));
					break;
				case "DutyCycle":
					iEmsDaiController.SetChopperDutyCycle((float)((int)this["DutyCycle"].Value));
					break;
				case "Frequency":
					iEmsDaiController.SetChopperFrequency((float)this["Frequency"].Value);
					break;
				case "Voltage":
					iEmsDaiController.SetChopperVoltage((float)((int)this["Voltage"].Value));
					break;
				case "KneeVoltage":
					iEmsDaiController.SetChopperKneeVoltage((float)((int)this["KneeVoltage"].Value));
					break;
				case "KneeFrequency":
					iEmsDaiController.SetChopperKneeFrequency((float)this["KneeFrequency"].Value);
					break;
				case "ModulationType":
					iEmsDaiController.SetChopperModulationType(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.ModulationTypeEnum)this["ModulationType"].Value);
					break;
					#endregion
					#region Case Quad
				case "Q1":
					// Q1 and Q4 form one leg: if the newly written Q1 is not Off while Q4 is On,
					// or Q1 is On while Q4 is not Off, Q4 is forced Off after the warning, so Q1
					// always wins. Writing Q4 raises its own change, which sends Off to the
					// controller.
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q1"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q4"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q1"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q4"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						// MessageBox.Show is modal, so the partner is turned Off and the new state
						// is sent only after the user closes the warning.
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q4"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					// Sends Q1's own value, which the check above never changes.
					iEmsDaiController.SetChopperOutput1P(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q1"].Value);
					break;
				// This mirrors Q1. The test fires when Q4 is not Off and Q1 is On, or when Q4 is
				// On and Q1 is not Off; Q1, the partner, is then set Off and Q4 wins. For example,
				// with Q1 On, writing Q4 as On shows the warning, sets Q1 Off and then sends On to
				// output 1N.
				case "Q4":
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q4"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q1"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q4"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q1"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q1"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					iEmsDaiController.SetChopperOutput1N(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q4"].Value);
					break;
				case "Q2":
					// Q2 and Q5 form the second leg and follow the same rule as Q1/Q4: the written
					// switch wins and Q5 is set Off.
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q2"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q5"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q2"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q5"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q5"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					iEmsDaiController.SetChopperOutput2P(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q2"].Value);
					break;
				// Q5 is the N side of the second leg. On a conflict, Q2 is set Off before Q5's
				// value goes to output 2N.
				case "Q5":
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q5"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q2"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q5"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q2"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q2"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					iEmsDaiController.SetChopperOutput2N(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q5"].Value);
					break;
				// The third leg pairs Q3 (output 3P) with Q6 (output 3N) under the same rule.
				// Writing Q3 clears a conflicting Q6, and writing Q6 clears a conflicting Q3.
				case "Q3":
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q3"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q6"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q3"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q6"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q6"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					iEmsDaiController.SetChopperOutput3P(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q3"].Value);
					break;
				case "Q6":
					if ((((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q6"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q3"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) ||
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q6"].Value) ==
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.On) &&
						(((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q3"].Value) !=
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off))
					{
						System.Windows.Forms.MessageBox.Show(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.MessageQOff);
						this["Q3"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState.Off;
						
					}
					iEmsDaiController.SetChopperOutput3N(
						(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.QState)this["Q6"].Value);
					break;
					#endregion
				case "StartStop":
					// Power is on only for Start; any other StartStopStatus value sends false.
					iEmsDaiController.SetChopperPower(((StartStopStatus)this["StartStop"].Value) == StartStopStatus.Start);
					break;
					
					#region Case ...
					
				case "ReferenceInput":
					iEmsDaiController.SetChopperRefInput((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.ReferenceInputEnum)this["ReferenceInput"].Value);
					break;
				case "Reference":
					iEmsDaiController.SetChopperReference((float)((int)this["Reference"].Value));
					break;
				case "SpeedCommand":
					iEmsDaiController.SetChopperSpeedCommand((float)((int)this["SpeedCommand"].Value));
					break;
				case "PulleyRatio":
					iEmsDaiController.SetChopperPulleyRatio((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.PulleyRatio)this["PulleyRatio"].Value);
					break;
				// CutOffFreq and GTDCBusCutOffFreq are unboxed as int and sent as int, with no
				// float conversion.
				case "CutOffFreq":
					iEmsDaiController.SetChopperFC((int)this["CutOffFreq"].Value);
					break;
				case "CurrentCmd":
					iEmsDaiController.SetChopperCurrentCmd((float)this["CurrentCmd"].Value);
					break;
				case "CurrentLimit":
					iEmsDaiController.SetChopperCurrentLimit((float)this["CurrentLimit"].Value);
					break;
				case "Kp":
					iEmsDaiController.SetChopperKp((float)this["Kp"].Value);
					break;
				case "Ki":
					iEmsDaiController.SetChopperKi((float)this["Ki"].Value);
					break;
				case "CurrentControlKp":
					iEmsDaiController.SetChopperCurrentControlKp((float)this["CurrentControlKp"].Value);
					break;
				case "CurrentControlKi":
					iEmsDaiController.SetChopperCurrentControlKi((float)this["CurrentControlKi"].Value);
					break;
				case "FeedbackRange":
					iEmsDaiController.SetChopperFeedbackRange((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackRange)this["FeedbackRange"].Value);
					break;
				case "Feedback":
					iEmsDaiController.SetChopperFeedback((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum)this["Feedback"].Value);
					break;
					#endregion
					#region Case FeedbackMax
					#region High
				case "FeedbackMaxE4High":
					// Each FeedbackMax variant is stored as float and divided by its own constant
					// before it is sent, so the controller receives the ratio of the setting to
					// that constant. All ten variants share one controller call, so the name alone
					// decides which constant scales the value.
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4High"].Value / FEEDBACK_MAX_E4_MAX_HIGH);
					break;
				case "FeedbackMaxE4Low":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4Low"].Value / FEEDBACK_MAX_E4_MAX_LOW);
					break;
				case "FeedbackMaxI4High":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxI4High"].Value / FEEDBACK_MAX_I4_MAX_HIGH);
					break;
				case "FeedbackMaxI4Low":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxI4Low"].Value / FEEDBACK_MAX_I4_MAX_LOW);
					break;
				case "FeedbackMaxSpeed":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxSpeed"].Value / FEEDBACK_MAX_SPEED_MAX);
					break;
				case "FeedbackMaxAI2":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxAI2"].Value / FEEDBACK_MAX_AI2_MAX);
					break;
				case "FeedbackMaxE4LowI4Low":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4LowI4Low"].Value / FEEDBACK_MAX_E4_LOW_I4_LOW);
					break;
				case "FeedbackMaxE4LowI4High":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4LowI4High"].Value / FEEDBACK_MAX_E4_LOW_I4_HIGH);
					break;
				case "FeedbackMaxE4HighI4Low":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4HighI4Low"].Value / FEEDBACK_MAX_E4_HIGH_I4_LOW);
					break;
				case "FeedbackMaxE4HighI4High":
					iEmsDaiController.SetChopperFeedbackMax((float)this["FeedbackMaxE4HighI4High"].Value / FEEDBACK_MAX_E4_HIGH_I4_HIGH);
					break;
					#endregion
				// The Chopper, 4Q, Inverter and Feedback ramp pairs all reach the same
				// acceleration and deceleration calls; only the setting that is read differs.
				case "AccRampChopper":
					iEmsDaiController.SetChopperAccelerationRamp((float)this["AccRampChopper"].Value);
					break;
				case "DecRampChopper":
					iEmsDaiController.SetChopperDecelerationRamp((float)this["DecRampChopper"].Value);
					break;
				case "AccRampChopper4Q":
					iEmsDaiController.SetChopperAccelerationRamp((float)this["AccRampChopper4Q"].Value);
					break;
				case "DecRampChopper4Q":
					iEmsDaiController.SetChopperDecelerationRamp((float)this["DecRampChopper4Q"].Value);
					break;
				case "AccRampInverter":
					iEmsDaiController.SetChopperAccelerationRamp((float)this["AccRampInverter"].Value);
					break;
				case "DecRampInverter":
					iEmsDaiController.SetChopperDecelerationRamp((float)this["DecRampInverter"].Value);
					break;
				case "AccRampFeedback":
					iEmsDaiController.SetChopperAccelerationRamp((float)this["AccRampFeedback"].Value);
					break;
				case "DecRampFeedback":
					iEmsDaiController.SetChopperDecelerationRamp((float)this["DecRampFeedback"].Value);
					break;
					#endregion
				case "Rotation":
					iEmsDaiController.SetChopperRotation((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.RotationEnum)this["Rotation"].Value);
					break;
				case "GTDCBusCutOffFreq":
					iEmsDaiController.SetChopperDCBusCutOffFreq((int)this["GTDCBusCutOffFreq"].Value);
					break;

				// Refresh asks the controller to refresh the chopper and sends no setting value.
				case "Refresh":
					iEmsDaiController.RefreshChopper();
					break;
				case "NormalView":
					// The view cases send nothing to the controller. They only pick the error code
					// that is raised on the form after the switch.
					error = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ErrorType.Error75;
					break;
				case "ScadaView":
					error = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ErrorType.Error76;
					break;
				case "RefreshScadaMeters":
					// One list is reused, and each Clear before the next Add leaves a single input
					// per metering channel: channel 0 gets E1, 1 gets I2, 2 gets E2, 3 gets I3, 4
					// gets E3 and 5 gets I4.
					ArrayList inputs = new ArrayList();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.E1);
					iEmsDaiController.SetMeteringInputs(0, inputs);
					inputs.Clear();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.I2);
					iEmsDaiController.SetMeteringInputs(1, inputs);
					inputs.Clear();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.E2);
					iEmsDaiController.SetMeteringInputs(2, inputs);
					inputs.Clear();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.I3);
					iEmsDaiController.SetMeteringInputs(3, inputs);
					inputs.Clear();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.E3);
					iEmsDaiController.SetMeteringInputs(4, inputs);
					inputs.Clear();
					inputs.Add(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.I4);
					iEmsDaiController.SetMeteringInputs(5, inputs);
					// The sample count per input and the cycle count are fixed at 2048 and 8 on
					// every refresh.
					iEmsDaiController.SetNbSamplePerInput(2048);
					iEmsDaiController.SetNbCycles(8);
					// The base frequency of channel 0 follows the acNetwork value given to
					// SetACNetwork. Net60 and j60Hz give 60, Net50 and Net60_50 give 50, and any
					// other value leaves the base frequency unchanged.
					switch (acNetwork)
					{
						case RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork.Net60:
						case RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork.j60Hz:
							iEmsDaiController.SetBaseFrequency(0, 60);
							break;
						case RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork.Net50:
						case RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork.Net60_50:
							iEmsDaiController.SetBaseFrequency(0, 50);
							break;
					}
					// Once the metering layout is set, metering acquisition is set to false, and
					// then the chopper and the 8960 are refreshed in that order.
					iEmsDaiController.SetStartMeteringAcq(false);
					iEmsDaiController.RefreshChopper();
					iEmsDaiController.Refresh8960();
					break;
			}
			// Only the view cases set error, so only they reach the form.
			if (error != RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ErrorType.NoError)
				form.RaiseError(error);
		}
		
		/// <summary>
		/// Sends the stored settings to the controller in a fixed order, one WriteSetting call per
		/// name, so the same checks and casts apply as for a single write. Some names are not part
		/// of this pass: ChopperType, the 4Q, Inverter and Feedback ramps, GTDCBusCutOffFreq, and
		/// the command names Refresh, NormalView, ScadaView and RefreshScadaMeters.
		/// </summary>
		public override void WriteAllSettings()
		{
			LVChopperCTRLModule module = LVChopperCTRL.GetApp().Module;
			
			RaltaLia.AcqInterfaces.IFactory iFactory = module.AcqFactory;
			// This instance is only queried for input ranges, to choose a FeedbackMax variant.
			// WriteSetting fetches its own instance for each write.
			RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController iEmsDaiController = iFactory.GetMultiInstanceOf(typeof(RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController), this.module9063Index) as RaltaLia.LVDacEms.LVEmsCommon.IEmsDaiController;

			// StartStop is written first, so the power call goes out before any other parameter.
			WriteSetting("StartStop");
			WriteSetting("Frequency");
			WriteSetting("SwitchingFrequency");
			WriteSetting("DutyCycle");
			WriteSetting("Voltage");
			WriteSetting("KneeFrequency");
			WriteSetting("ModulationType");
			WriteSetting("KneeVoltage");
			
			// The legs are written Q1, Q2, Q3 before Q4, Q5, Q6, so when both switches of a leg
			// are On, the P switch is sent first and its N partner is turned Off.
			WriteSetting("Q1");
			WriteSetting("Q2");
			WriteSetting("Q3");
			WriteSetting("Q4");
			WriteSetting("Q5");
			WriteSetting("Q6");

			WriteSetting("ReferenceInput");
			WriteSetting("Reference");
			WriteSetting("SpeedCommand");
			WriteSetting("PulleyRatio");
			WriteSetting("CutOffFreq");
			WriteSetting("CurrentLimit");
			WriteSetting("CurrentCmd");
			WriteSetting("Kp");
			WriteSetting("Ki");
			WriteSetting("CurrentControlKp");
			WriteSetting("CurrentControlKi");
			WriteSetting("FeedbackRange");
			WriteSetting("Feedback");
			// This switch runs after Feedback is written and reads the same stored value. At most
			// one FeedbackMax variant is sent, chosen by the source and by the range of input
			// index 3. A Feedback value outside these five cases sends none.
			switch ((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum)this["Feedback"].Value)
			{
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum.E4:
					if (iEmsDaiController.GetInputRangeE(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.High)
						WriteSetting("FeedbackMaxE4High");
					else
						WriteSetting("FeedbackMaxE4Low");
					break;
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum.I4:
					if (iEmsDaiController.GetInputRangeI(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.High)
						WriteSetting("FeedbackMaxI4High");
					else
						WriteSetting("FeedbackMaxI4Low");
					break;
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum.Speed:
					WriteSetting("FeedbackMaxSpeed");
					break;
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum.AI2:
					WriteSetting("FeedbackMaxAI2");
					break;
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FeedbackEnum.EI:
					if (iEmsDaiController.GetInputRangeE(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.Low && iEmsDaiController.GetInputRangeI(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.Low)
						WriteSetting("FeedbackMaxE4LowI4Low");
					else if (iEmsDaiController.GetInputRangeE(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.Low && iEmsDaiController.GetInputRangeI(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.High)
						WriteSetting("FeedbackMaxE4LowI4High");
					else if (iEmsDaiController.GetInputRangeE(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.High && iEmsDaiController.GetInputRangeI(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.Low)
						WriteSetting("FeedbackMaxE4HighI4Low");
					else if (iEmsDaiController.GetInputRangeE(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeE.High && iEmsDaiController.GetInputRangeI(3) == RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.InputRangeI.High)
						WriteSetting("FeedbackMaxE4HighI4High");
					break;
			}
			// Only the plain Chopper ramp pair is written here, and Rotation comes last.
			WriteSetting("AccRampChopper");
			WriteSetting("DecRampChopper");
			WriteSetting("Rotation");
		}

		/// <summary>
		/// Turns a package list into the allowed ChopperType values. The array is sized first:
		/// BasePackChopper's length when the chopper package is active, otherwise zero. With zero,
		/// the allowed list is empty and the current value is left unchanged.
		/// </summary>
		public void SetPackages(int[] package)
		{
			int allowedCount = 0;

			RaltaLia.LVDacEms.LVEmsCommon.Module9063Packages packs = new RaltaLia.LVDacEms.LVEmsCommon.Module9063Packages(package);

			if (packs.ChopperActive)
				allowedCount += RaltaLia.LVDacEms.LVEmsCommon.Module9063Packages.BasePackChopper.Length;
						
			// The allowed array is replaced, not extended, so no types from an earlier call
			// remain.
			this["ChopperType"].AllowedEnumValues = new object[allowedCount];

			int i = 0;

			if (packs.ChopperActive)
			{
				// i is the next free slot and starts at 0, so the copy fills the array exactly,
				// since the array was sized to the same length.
				RaltaLia.LVDacEms.LVEmsCommon.Module9063Packages.BasePackChopper.CopyTo(this["ChopperType"].AllowedEnumValues, i);
				i += RaltaLia.LVDacEms.LVEmsCommon.Module9063Packages.BasePackChopper.Length;
			}
			
			// When the package is active, the type resets to BuckChopperHS, the same value chopperType
			// starts with.
			if (packs.ChopperActive)
				this["ChopperType"].Value = RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckChopperHS;
		}

		/// <summary>
		/// acNetwork is read by the RefreshScadaMeters case to choose the base frequency.
		/// </summary>
		public RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork GetACNetwork()
		{
			return this.acNetwork;
		}

		public void SetACNetwork(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork network)
		{
			this.acNetwork = network;
		}

		/// <summary>
		/// Selects which controller instance WriteSetting and WriteAllSettings request from the
		/// factory.
		/// </summary>
		public void SetModule9063Index(int index)
		{
			this.module9063Index = index;
		}

		/// <summary>
		/// daiOpened becomes true only when the opened index is this module's index. An open on any
		/// other index clears it, even if it was true.
		/// </summary>
		public void SetDAIOpened(int moduleIndex)
		{
			daiOpened = moduleIndex == module9063Index;
		}

		/// <summary>
		/// Clears daiOpened whatever index was opened.
		/// </summary>
		public void SetDAIClosed()
		{
			daiOpened = false;
		}

		/// <summary>
		/// Relabels settings for the current chopper type. The five labels that can vary are first
		/// reset to their defaults, so no label set for an earlier type survives a type change; the
		/// switch then overrides some of them. For example, going from BoostChopper to
		/// ThreePhasePWM returns DutyCycle to its default label and shows Voltage as VoltageDiv2.
		/// Types not named in the switch keep all the defaults.
		/// </summary>
		public void UpdateDisplayName()
		{
			this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ReferenceInput); // Reference input

			this["DutyCycle"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.LKEY_105);

			this["Voltage"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.Voltage); // Voltage

			this["AccRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.AccRampChopper4Q); // Acceleration Ramp (Chopper 4Q)
			this["DecRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DecRampChopper4Q); // Deceleration Ramp (Chopper 4Q)

			// This switches on the chopperType field, which backs the ChopperType setting.
			switch (chopperType)
			{
				// The buck types and the plain four-quadrant chopper share one change:
				// ReferenceInput shows DutyCycleControl.
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.FourQuadrantsChopper:
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckChopperLS:
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckChopperHS:
					this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DutyCycleControl); // Duty cycle control
					break;

				// Boost also relabels DutyCycle as DutyCycleQ1, and BuckBoost below does the same.
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BoostChopper:
					this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DutyCycleControl); // Duty cycle control
					this["DutyCycle"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DutyCycleQ1);
					break;

				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckBoost:
					this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DutyCycleControl); // Duty cycle control
					this["DutyCycle"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DutyCycleQ1);
					break;

				// The Voltage label depends on the DCBus setting: DCBUS keeps the plain label, and
				// any other bus value shows VoltageDiv2.
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.SinglePhaseUnipolar:
					if ((RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.DCBusEnum)this["DCBus"].Value == 
						RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.DCBusEnum.DCBUS)
						this["Voltage"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.Voltage); // Voltage
					else
						this["Voltage"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.VoltageDiv2); // Voltage / 2
					break;

				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.ThreePhasePWM:
					this["Voltage"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.VoltageDiv2); // Voltage / 2
					break;
				// Both four-quadrant variants below set ReferenceInput back to its default label
				// and retitle the 4Q ramps as speed ramps.
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation:
					this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ReferenceInput); // Reference input
					this["AccRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.AccRampSpeed); // Acceleration Ramp (Speed)
					this["DecRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DecRampSpeed); // Deceleration Ramp (Speed)
					break;
				case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.FourQuadrantsChopperFacade:
					this["ReferenceInput"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ReferenceInput); // Reference input
					this["AccRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.AccRampSpeed); // Acceleration Ramp (Speed)
					this["DecRampChopper4Q"].SetDisplayName(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.DecRampSpeed); // Deceleration Ramp (Speed)
					break;
			}
		}

		#endregion
	}
}
