// Stand-in for the maker's common library of the data-acquisition interface
// (RaltaLia.LVDacEms.LVEmsCommon), written from the program's calls: the module controller
// contract, the enumerations of the chopper and 8960 functions, the saved-state record, the
// power calculation and the package list.
using System;
using System.Collections;
using System.Drawing;

namespace RaltaLia.LVDacEms.LVEmsCommon
{
    public static class LVEmsGlobal
    {
        public enum ACNetwork { Net50 = 0, Net60 = 1, Net60_50 = 2, j60Hz = 3 }
        public enum ConnectionState { Unconnected = 0, Connected = 1 }
        public enum ErrorType { NoError, Error75, Error76 }
        public enum Input { E1, E2, E3, E4, I1, I2, I3, I4 }
        public enum InputRangeE { Low = 0, High = 1 }
        public enum InputRangeI { Low = 0, High = 1 }
        public enum InputRangeSettingE { LOW_RANGE, HIGH_RANGE }
        public enum InputRangeSettingI { LOW_RANGE, HIGH_RANGE }
        public enum RangeSelection { Range_125_V, rangeFeedback4A, rangeFeedback6_7A }
    }

    /// <summary>The controller of one 9063 module (and of the 8960 behind it).</summary>
    public interface IEmsDaiController
    {
        string GetModuleSerialNumber();
        float GetSampleFrequency(int input);
        LVEmsGlobal.InputRangeE GetInputRangeE(int input);
        LVEmsGlobal.InputRangeI GetInputRangeI(int input);
        LVEmsGlobal.InputRangeSettingE GetInputRangeSettingE(int input);
        LVEmsGlobal.InputRangeSettingI GetInputRangeSettingI(int input);
        void SetErrorType9063(LVEmsGlobal.ErrorType error);

        void OpenChoppers();
        void CloseChoppers();
        void RefreshChopper();
        void SetChopperType(LVEmsChopper.FunctionType type);
        void SetChopperPower(bool on);
        void SetChopperDutyCycle(float value);
        void SetChopperSwitchingFrequency(float value);
        void SetChopperFrequency(float value);
        void SetChopperVoltage(float value);
        void SetChopperKneeFrequency(float value);
        void SetChopperKneeVoltage(float value);
        void SetChopperModulationType(LVEmsChopper.ModulationTypeEnum value);
        void SetChopperOutput1P(LVEmsChopper.QState state);
        void SetChopperOutput1N(LVEmsChopper.QState state);
        void SetChopperOutput2P(LVEmsChopper.QState state);
        void SetChopperOutput2N(LVEmsChopper.QState state);
        void SetChopperOutput3P(LVEmsChopper.QState state);
        void SetChopperOutput3N(LVEmsChopper.QState state);
        void SetChopperRefInput(LVEmsChopper.ReferenceInputEnum value);
        void SetChopperReference(float value);
        void SetChopperSpeedCommand(float value);
        void SetChopperPulleyRatio(LVEmsChopper.PulleyRatio value);
        void SetChopperRotation(LVEmsChopper.RotationEnum value);
        void SetChopperFC(int value);
        void SetChopperDCBusCutOffFreq(int value);
        void SetChopperCurrentCmd(float value);
        void SetChopperCurrentLimit(float value);
        void SetChopperKp(float value);
        void SetChopperKi(float value);
        void SetChopperCurrentControlKp(float value);
        void SetChopperCurrentControlKi(float value);
        void SetChopperFeedback(LVEmsChopper.FeedbackEnum value);
        void SetChopperFeedbackRange(LVEmsChopper.FeedbackRange value);
        void SetChopperFeedbackMax(float fraction);
        void SetChopperAccelerationRamp(float value);
        void SetChopperDecelerationRamp(float value);

        void SetMeteringInputs(int channel, ArrayList inputs);
        void SetNbSamplePerInput(int samples);
        void SetNbCycles(int cycles);
        void SetBaseFrequency(int input, float frequency);
        void SetStartMeteringAcq(bool start);

        void Start8960();
        void Close8960();
        void Refresh8960();
        void Set8960LoadType(int type);
        void Set8960OpStatus(int status);
        void Set8960PulleyRatio(int ratio);
        void Set8960TqCTPrimeMoverCW(float torque);
        void SetThermistorType(LVEms8960.ThermistorType type);
        void StartInFirmware(LVEms8960.Power power);
    }

    /// <summary>A saved state a host keeps for an instrument.</summary>
    public interface IEmsSerializable
    {
    }

    /// <summary>The chopper's saved settings and window place.</summary>
    [Serializable]
    public class LVChopperCtrlSerializable : IEmsSerializable
    {
        public int ChopperType, DCBus, SwitchingFrequency, ReferenceInput, Rotation, Reference, SpeedCommand,
            PulleyRatio, DutyCycle, Voltage, KneeVoltage, ModulationType, FeedbackRange, Feedback, CutOffFreq,
            Q1, Q2, Q3, Q4, Q5, Q6, StartStop;
        public double Frequency, KneeFrequency;
        public float Kp, Ki, CurrentControlKp, CurrentControlKi, CurrentLimit,
            FeedbackMaxE4MaxHigh, FeedbackMaxE4MaxLow, FeedbackMaxI4MaxHigh, FeedbackMaxI4MaxLow,
            FeedbackMaxSpeed, FeedbackMaxAI2, FeedbackMaxE4LowI4Low, FeedbackMaxE4HighI4Low,
            FeedbackMaxE4LowI4High, FeedbackMaxE4HighI4High,
            AccRampChopper, DecRampChopper, AccRampChopper4Q, DecRampChopper4Q,
            AccRampInverter, DecRampInverter, AccRampFeedback, DecRampFeedback;
        public Point WindowLocation;
        public Size WindowSize;
    }

    /// <summary>The application's own settings; item 0 is the interface language.</summary>
    [Serializable]
    public class LVAppSettings
    {
        [Serializable]
        public class Setting
        {
            public Setting(string name, object value) { Name = name; Value = value; }
            public string Name { get; private set; }
            public object Value { get; set; }
        }

        readonly Setting[] items = { new Setting("Language", "en") };

        public Setting this[int index] { get { return items[index]; } }
        public int Count { get { return items.Length; } }
    }

    /// <summary>Power of one harmonic computed from a voltage and a current record.</summary>
    public class LVMeteringCalcul
    {
        readonly int harmonic;

        public LVMeteringCalcul(int harmonic)
        {
            this.harmonic = harmonic;
        }

        /// <summary>kind 0: active power P, 1: reactive power Q, 2: apparent power S, of the
        /// harmonic given to the constructor. The fundamental is the strongest bin of the voltage
        /// spectrum, so the record may hold any whole number of cycles.</summary>
        public double CalculPQS(int kind, float[] voltage, float[] current)
        {
            int n = Math.Min(voltage.Length, current.Length);
            if (n < 2) return 0;
            int fundamental = 1;
            double best = -1;
            for (int k = 1; k < n / 2; k++)
            {
                double re, im;
                Bin(voltage, n, k, out re, out im);
                double m = re * re + im * im;
                if (m > best) { best = m; fundamental = k; }
            }
            int bin = fundamental * harmonic;
            double vr, vi, ir, ii;
            Bin(voltage, n, bin, out vr, out vi);
            Bin(current, n, bin, out ir, out ii);
            // S = V * conj(I) / 2 with peak phasors.
            double p = (vr * ir + vi * ii) / 2;
            double q = (vi * ir - vr * ii) / 2;
            return kind == 0 ? p : kind == 1 ? q : Math.Sqrt(p * p + q * q);
        }

        static void Bin(float[] x, int n, int k, out double re, out double im)
        {
            re = 0; im = 0;
            for (int i = 0; i < n; i++)
            {
                double a = 2 * Math.PI * k * i / n;
                re += x[i] * Math.Cos(a);
                im -= x[i] * Math.Sin(a);
            }
            re *= 2.0 / n;
            im *= 2.0 / n;
        }
    }

    /// <summary>The 9063 packages a host reports as active; package 0 is the chopper package.</summary>
    public class Module9063Packages
    {
        public static readonly object[] BasePackChopper =
        {
            LVEmsChopper.FunctionType.BuckChopperHS, LVEmsChopper.FunctionType.BoostChopper,
            LVEmsChopper.FunctionType.BuckBoost, LVEmsChopper.FunctionType.BuckChopperLS,
            LVEmsChopper.FunctionType.FourQuadrantsChopper, LVEmsChopper.FunctionType.FeedbackBuckChopper,
            LVEmsChopper.FunctionType.FeedbackBoostChopper, LVEmsChopper.FunctionType.DCToDCConverter,
            LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation, LVEmsChopper.FunctionType.FourQuadrantsChopperFacade,
            LVEmsChopper.FunctionType.SinglePhaseUnipolar, LVEmsChopper.FunctionType.GateDrive,
            LVEmsChopper.FunctionType.ThreePhasePWM, LVEmsChopper.FunctionType.ThreePhase180,
            LVEmsChopper.FunctionType.ThreePhaseVF,
        };

        readonly int[] packages;

        public Module9063Packages(int[] packages)
        {
            this.packages = packages ?? new int[0];
        }

        public bool ChopperActive { get { return packages.Length > 0 && packages[0] != 0; } }
    }
}

namespace RaltaLia.LVDacEms.LVEmsCommon
{
    public static class LVEms8960
    {
        public enum Power { Off, On }
        public enum PulleyRatio { MoverToLoad_24_12 = 0, MoverToLoad_24_24 = 1, MoverToLoad_24_32 = 2 }
        public enum ThermistorType { Type_5K, Type_10K }
    }
}
