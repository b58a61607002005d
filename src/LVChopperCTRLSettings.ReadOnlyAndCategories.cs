/*
 * Derives each chopper setting's editability, display grouping and allowed enum choices from the
 * chopper type, the run state and the DC bus selection. Each of the three methods first writes a
 * baseline to every setting it manages and then applies overrides for the current type, so
 * repeated calls after any change leave no stale state from an earlier type. UpdateReadOnly and
 * UpdateCategories switch on the chopperType field, while UpdateAllowedValue reads the ChopperType
 * setting's value directly. Settings are looked up by string key through the class indexer, so
 * each key must match a registered setting name exactly.
 */
using System;
using System.ComponentModel;
using static RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;
using RaltaLia.Settings;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public partial class LVChopperCTRLSettings : Setting
    {
        /// <summary>
        /// Recomputes the ReadOnly flag of the run-time and switch (Q1–Q6) settings. The first
        /// block resets every managed flag, so the switch below only ever adds locks and a type not
        /// listed in it keeps the baseline.
        /// </summary>
        private void UpdateReadOnly()
        {
            // Rotation, Feedback and ReferenceInput are locked while StartStop is Start and
            // editable when stopped. The unboxing cast needs StartStop's Value to be a boxed
            // StartStopStatus, or the cast throws.
            this["Rotation"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
            // These four are always editable at baseline and are locked while running only in the
            // Sinetriangulation, Voltageandcurrentlimitation and Chopper16kHz cases.
            this["SwitchingFrequency"].ReadOnly = false;
            this["ModulationType"].ReadOnly = false;
            this["KneeFrequency"].ReadOnly = false;
            this["KneeVoltage"].ReadOnly = false;
            this["Feedback"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
            this["ReferenceInput"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
            // Every switch is unlocked here so that locks left by a previously selected type are
            // cleared before the per-type cases run.
            this["Q1"].ReadOnly = false;
            this["Q2"].ReadOnly = false;
            this["Q3"].ReadOnly = false;
            this["Q4"].ReadOnly = false;
            this["Q5"].ReadOnly = false;
            this["Q6"].ReadOnly = false;
            // StartStop itself is never locked, so a running chopper can always be stopped.
            this["StartStop"].ReadOnly = false;
            // The cases differ only in which Q switches stay editable. Switch locks are
            // unconditional except the Q2/Q5 locks, which depend on DCBus.
            switch (chopperType)
            {
                // Leaves only Q4 editable. BuckBoost and DCGenerator below lock the same five
                // switches.
                case FunctionType.Buck:
                    {
                        this["Q1"].ReadOnly = true;
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // Like Buck but Q1 also stays editable, leaving Q1 and Q4 free.
                case FunctionType.Buck2Rechopper4Q1RIo:
                    {
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // Leaves only Q1 editable. SeparatelyExitedMotor below locks the same set.
                case FunctionType.Chopper:
                    {
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q4"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                case FunctionType.BuckBoost:
                    {
                        this["Q1"].ReadOnly = true;
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // Q1, Q2, Q4 and Q5 stay editable. DCMotorControlP21 and ACMotorControl apply the
                // same two locks.
                case FunctionType.DCMotorControlModel21:
                    {
                        this["Q3"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                case FunctionType.SeparatelyExitedMotor:
                    {
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q4"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                case FunctionType.DCGenerator:
                    {
                        this["Q1"].ReadOnly = true;
                        this["Q2"].ReadOnly = true;
                        this["Q3"].ReadOnly = true;
                        this["Q5"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // Q3 and Q6 are always locked. Q2 and Q5 are locked as well unless DCBus is NoBus.
                // Example: with NoBus, Q1, Q2, Q4 and Q5 are editable; with any other bus value
                // only Q1 and Q4 remain.
                case FunctionType.DCMotorControlModel26:
                    {
                        // DCBus must hold a boxed DCBusEnum for this cast to succeed. The field is
                        // read only for this type and Chopper16kHz.
                        if ((DCBusEnum)this["DCBus"].Value != DCBusEnum.NoBus)
                        {
                            this["Q2"].ReadOnly = true;
                            this["Q5"].ReadOnly = true;
                        }
                        this["Q3"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // Same switch rules as DCMotorControlModel26, plus a run-time lock on
                // SwitchingFrequency.
                case FunctionType.Chopper16kHz:
                    {
                        this["SwitchingFrequency"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        if ((DCBusEnum)this["DCBus"].Value != DCBusEnum.NoBus)
                        {
                            this["Q2"].ReadOnly = true;
                            this["Q5"].ReadOnly = true;
                        }
                        this["Q3"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                // No Q switch is locked for this type. Only the frequency and modulation settings
                // freeze while running.
                case FunctionType.Sinetriangulation:
                    {
                        this["SwitchingFrequency"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        this["ModulationType"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        break;
                    }
                case FunctionType.Voltageandcurrentlimitation:
                    {
                        // KneeFrequency and KneeVoltage are locked only in this case.
                        this["KneeFrequency"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        this["KneeVoltage"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        this["SwitchingFrequency"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        this["ModulationType"].ReadOnly = ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                        break;
                    }
                case FunctionType.DCMotorControlP21:
                    {
                        this["Q3"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
                case FunctionType.ACMotorControl:
                    {
                        this["Q3"].ReadOnly = true;
                        this["Q6"].ReadOnly = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Moves parameters between display categories. Everything starts in the LKEY_125 group
        /// with FunctionSettingsOrder, and only ACMotorControl and DCMotorControlP21 regroup some of them.
        /// </summary>
        private void UpdateCategories()
        {
            // Moves all thirteen managed settings back to the default group first, so choosing a
            // type without a case below undoes any regrouping made for ACMotorControl or
            // DCMotorControlP21. Each call passes the localized label, its resource key name and
            // an ordering value.
            this["Q1"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Q2"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Q3"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Q4"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Q5"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Q6"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Kp"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["Ki"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["CutOffFreq"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["DutyCycle"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["ReferenceInput"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["AccRampChopper4Q"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            this["DecRampChopper4Q"].ChangeCategory(Strings.LKEY_125, "LKEY_125", FunctionSettingsOrder);
            // Only the settings named in a case move. Q3, Q6 and DutyCycle stay in the default
            // group for both cases.
            switch (chopperType)
            {
                // Sends the reference, gains and ramps to the speed-control group and Q1, Q2, Q4
                // and Q5 to the four-quadrant group. CutOffFreq stays in the default group.
                case FunctionType.ACMotorControl:
                    {
                        this["ReferenceInput"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["Kp"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["Ki"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["Q1"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q2"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q4"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q5"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["AccRampChopper4Q"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["DecRampChopper4Q"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        break;
                    }
                // Same regrouping as ACMotorControl except that CutOffFreq also moves, to the
                // current-control group.
                case FunctionType.DCMotorControlP21:
                    {
                        this["ReferenceInput"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["Kp"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["Ki"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["CutOffFreq"].ChangeCategory(Strings.CatCurrentControl, "CatCurrentControl", CurrentControlOrder);
                        this["Q1"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q2"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q4"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["Q5"].ChangeCategory(Strings.CatFourQuadrantChopper, "CatFourQuadrantChopper", FourQuadrantChopper);
                        this["AccRampChopper4Q"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        this["DecRampChopper4Q"].ChangeCategory(Strings.CatSpeedControl, "CatSpeedControl", SpeedControlOrder);
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the permitted enum choices for each Q switch and for ReferenceInput. New arrays
        /// are assigned on every call, and the switch replaces whole lists rather than adding to
        /// them.
        /// </summary>
        private void UpdateAllowedValue()
        {
            // Baseline for all six switches is Off, On and InverseCommand. Two types swap
            // InverseCommand for DC.
            this["Q1"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            this["Q2"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            this["Q3"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            this["Q4"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            this["Q5"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            this["Q6"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.InverseCommand };
            // The default reference sources are Knob and Bus.
            this["ReferenceInput"].AllowedEnumValues = new object[] { ReferenceInputEnum.Knob, ReferenceInputEnum.Bus };
            // Unlike the other two methods, this one reads the type from the ChopperType setting,
            // whose Value must be a boxed FunctionType for the cast to succeed.
            switch ((FunctionType)this["ChopperType"].Value)
            {
                case FunctionType.DCMotorControlModel21:
                    {
                        // DCMotorControlModel21 swaps Bus for Bipolar;
                        // Knob stays available.
                        this["ReferenceInput"].AllowedEnumValues = new object[] { ReferenceInputEnum.Knob, ReferenceInputEnum.Bipolar };
                        break;
                    }
                // InverseCommand is replaced by DC on all six switches. ThreePhaseInverter below
                // applies the identical lists.
                case FunctionType.DCMotorControlModel26:
                    {
                        this["Q1"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q2"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q3"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q4"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q5"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q6"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        break;
                    }
                case FunctionType.ThreePhaseInverter:
                    {
                        this["Q1"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q2"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q3"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q4"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q5"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        this["Q6"].AllowedEnumValues = new object[] { QState.Off, QState.On, QState.DC };
                        break;
                    }
                // Assigns the same Knob and Bus list as the baseline, so the result for this type
                // and for DCMotorControlP21 equals the default.
                case FunctionType.ACMotorControl:
                    {
                        this["ReferenceInput"].AllowedEnumValues = new object[] { ReferenceInputEnum.Knob, ReferenceInputEnum.Bus };
                        break;
                    }
                case FunctionType.DCMotorControlP21:
                    {
                        this["ReferenceInput"].AllowedEnumValues = new object[] { ReferenceInputEnum.Knob, ReferenceInputEnum.Bus };
                        break;
                    }
            }
        }
    }
}
