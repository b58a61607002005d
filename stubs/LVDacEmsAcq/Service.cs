// Stand-in for the acquisition service (LVDacEmsAcq), its 9063/8960 modules and the host
// program: the service part. The factory served as LVDacEmsAcq.rem, one controller per 9063
// module index that prints every call and answers its getters from its state, and the providers
// (RaltaLia.Acq.LVBasicAcqDataProvider) whose records are filled from the measurements file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.LVDacEmsAcq
{
    /// <summary>The object served as LVDacEmsAcq.rem on both ports.</summary>
    class AcqFactory : MarshalByRefObject, IFactory
    {
        int providers;

        public object CreateInstance(Type interfaceType, object[] args)
        {
            return CreateMultiInstance(interfaceType, 0, args);
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            if (type != null && type.FullName == typeof(IEmsDaiController).FullName)
                return DaiController.Get(index);
            return CreateMultiInstance(type, index, null);
        }

        public object CreateMultiInstance(Type type, int index, object[] args)
        {
            if (type != null && type.FullName == typeof(LVBasicAcqDataProvider).FullName)
            {
                int n;
                lock (this) n = ++providers;
                Program.Print("acq[" + index + "] provider " + n + " created");
                return new LVBasicAcqDataProvider();
            }
            if (type != null && type.FullName == typeof(IEmsDaiController).FullName)
                return DaiController.Get(index);
            string msg = "LVDacEmsAcq serves no " + (type == null ? "null type" : type.FullName);
            Program.Print("error: " + msg);
            throw new NotSupportedException(msg);
        }

        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>The controller of one 9063 module (and of the 8960 behind it).</summary>
    class DaiController : MarshalByRefObject, IEmsDaiController
    {
        public const int Samples = 2048, Cycles = 8;
        static readonly Dictionary<int, DaiController> all = new Dictionary<int, DaiController>();
        public static volatile LVEmsGlobal.InputRangeE RangeE = LVEmsGlobal.InputRangeE.Low;
        public static volatile LVEmsGlobal.InputRangeI RangeI = LVEmsGlobal.InputRangeI.Low;

        readonly int index;
        float baseFrequency = 60f;

        DaiController(int index) { this.index = index; }

        public static DaiController Get(int index)
        {
            lock (all)
            {
                DaiController c;
                if (!all.TryGetValue(index, out c)) all[index] = c = new DaiController(index);
                return c;
            }
        }

        /// <summary>The base frequency of module index, 60 Hz until SetBaseFrequency.</summary>
        public static float BaseFrequencyOf(int index) { return Get(index).baseFrequency; }

        public override object InitializeLifetimeService() { return null; }

        void Log(object[] values, [CallerMemberName] string call = "")
        {
            string line = "9063[" + index + "] " + call;
            foreach (object v in values) line += " " + Program.Format(v);
            Program.Print(line);
        }
        void Log0([CallerMemberName] string call = "") { Log(new object[0], call); }
        void Log1(object v, [CallerMemberName] string call = "") { Log(new[] { v }, call); }
        /// <summary>With --no-repeat, a getter call that gives the same answer as its last one
        /// (the program polls GetSampleFrequency 4 times a second) is not printed again.</summary>
        public static bool NoRepeat;
        readonly Dictionary<string, string> lastAnswers = new Dictionary<string, string>();

        T Answer<T>(T value, object arg, [CallerMemberName] string call = "")
        {
            if (NoRepeat)
                lock (lastAnswers)
                {
                    string key = call + " " + Program.Format(arg), answer = Program.Format(value), last;
                    if (lastAnswers.TryGetValue(key, out last) && last == answer) return value;
                    lastAnswers[key] = answer;
                }
            Log(arg == null ? new object[] { "->", value } : new object[] { arg, "->", value }, call);
            return value;
        }

        // Getters, answered from the state.
        public string GetModuleSerialNumber() { return Answer("9063-" + (index + 1).ToString("D5"), null); }
        public float GetSampleFrequency(int input) { return Answer(Samples * baseFrequency / Cycles, input); }
        public LVEmsGlobal.InputRangeE GetInputRangeE(int input) { return Answer(RangeE, input); }
        public LVEmsGlobal.InputRangeI GetInputRangeI(int input) { return Answer(RangeI, input); }
        public LVEmsGlobal.InputRangeSettingE GetInputRangeSettingE(int input)
        {
            return Answer(RangeE == LVEmsGlobal.InputRangeE.High ? LVEmsGlobal.InputRangeSettingE.HIGH_RANGE : LVEmsGlobal.InputRangeSettingE.LOW_RANGE, input);
        }
        public LVEmsGlobal.InputRangeSettingI GetInputRangeSettingI(int input)
        {
            return Answer(RangeI == LVEmsGlobal.InputRangeI.High ? LVEmsGlobal.InputRangeSettingI.HIGH_RANGE : LVEmsGlobal.InputRangeSettingI.LOW_RANGE, input);
        }
        public void SetErrorType9063(LVEmsGlobal.ErrorType error) { Log1(error); }

        // The chopper.
        public void OpenChoppers() { Log0(); }
        public void CloseChoppers() { Log0(); }
        public void RefreshChopper() { Log0(); }
        public void SetChopperType(LVEmsChopper.FunctionType type) { Log1(type); }
        public void SetChopperPower(bool on) { Log1(on); }
        public void SetChopperDutyCycle(float value) { Log1(value); }
        public void SetChopperSwitchingFrequency(float value) { Log1(value); }
        public void SetChopperFrequency(float value) { Log1(value); }
        public void SetChopperVoltage(float value) { Log1(value); }
        public void SetChopperKneeFrequency(float value) { Log1(value); }
        public void SetChopperKneeVoltage(float value) { Log1(value); }
        public void SetChopperModulationType(LVEmsChopper.ModulationTypeEnum value) { Log1(value); }
        public void SetChopperOutput1P(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperOutput1N(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperOutput2P(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperOutput2N(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperOutput3P(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperOutput3N(LVEmsChopper.QState state) { Log1(state); }
        public void SetChopperRefInput(LVEmsChopper.ReferenceInputEnum value) { Log1(value); }
        public void SetChopperReference(float value) { Log1(value); }
        public void SetChopperSpeedCommand(float value) { Log1(value); }
        public void SetChopperPulleyRatio(LVEmsChopper.PulleyRatio value) { Log1(value); }
        public void SetChopperRotation(LVEmsChopper.RotationEnum value) { Log1(value); }
        public void SetChopperFC(int value) { Log1(value); }
        public void SetChopperDCBusCutOffFreq(int value) { Log1(value); }
        public void SetChopperCurrentCmd(float value) { Log1(value); }
        public void SetChopperCurrentLimit(float value) { Log1(value); }
        public void SetChopperKp(float value) { Log1(value); }
        public void SetChopperKi(float value) { Log1(value); }
        public void SetChopperCurrentControlKp(float value) { Log1(value); }
        public void SetChopperCurrentControlKi(float value) { Log1(value); }
        public void SetChopperFeedback(LVEmsChopper.FeedbackEnum value) { Log1(value); }
        public void SetChopperFeedbackRange(LVEmsChopper.FeedbackRange value) { Log1(value); }
        public void SetChopperFeedbackMax(float fraction) { Log1(fraction); }
        public void SetChopperAccelerationRamp(float value) { Log1(value); }
        public void SetChopperDecelerationRamp(float value) { Log1(value); }

        // Metering.
        public void SetMeteringInputs(int channel, ArrayList inputs) { Log(new object[] { channel, inputs }); }
        public void SetNbSamplePerInput(int samples) { Log1(samples); }
        public void SetNbCycles(int cycles) { Log1(cycles); }
        public void SetBaseFrequency(int input, float frequency)
        {
            if (frequency > 0) baseFrequency = frequency;
            Log(new object[] { input, frequency });
        }
        public void SetStartMeteringAcq(bool start) { Log1(start); }

        // The 8960 behind the module.
        public void Start8960() { Log0(); }
        public void Close8960() { Log0(); }
        public void Refresh8960() { Log0(); }
        public void Set8960LoadType(int type) { Log1(type); }
        public void Set8960OpStatus(int status) { Log1(status); }
        public void Set8960PulleyRatio(int ratio) { Log1(ratio); }
        public void Set8960TqCTPrimeMoverCW(float torque) { Log1(torque); }
        public void SetThermistorType(LVEms8960.ThermistorType type) { Log1(type); }
        public void StartInFirmware(LVEms8960.Power power) { Log1(power); }
    }

    /// <summary>The measurements file, read again for every record, and the filler of the
    /// providers' records.</summary>
    static class Measurements
    {
        static string file;
        static string lastProblem = "";
        // The last good reading: chopper record, 8960 record, and amplitude, phase (degrees),
        // offset of E1..E4 and I1..I4.
        static float[] chopper = new float[5], m8960 = new float[7];
        static float[,] inputs = new float[8, 3];

        public static void Init(string path)
        {
            file = path;
            Read();
        }

        /// <summary>Fills one record by its type; instance is the module index.</summary>
        public static void Fill(LVAcqData record, int instance)
        {
            float[] c, e; float[,] s;
            lock (typeof(Measurements))
            {
                Read();
                c = chopper; e = m8960; s = inputs;
            }
            byte[] d = record.mData;
            switch (record.DataType)
            {
                case LVAcqDataType.CHOP_DATA:
                    Put(d, 0, c);
                    break;
                case LVAcqDataType.LVChopperCTRLDataInfo2:
                    Put(d, 0, e);
                    break;
                case LVAcqDataType.LVChopperCTRLDataInfo:
                    // 16 channel blocks of 2048 floats: voltage input k is channel 2k, current
                    // input k channel 2k+1; the module index is the float in the last 4 bytes.
                    // The 2048 samples span 8 cycles of the base frequency.
                    int n = DaiController.Samples;
                    float[] x = new float[n];
                    for (int k = 0; k < 8; k++)
                    {
                        int channel = k < 4 ? 2 * k : 2 * (k - 4) + 1;
                        double phase = s[k, 1] * Math.PI / 180;
                        for (int i = 0; i < n; i++)
                            x[i] = (float)(s[k, 2] + s[k, 0] * Math.Sin(2 * Math.PI * DaiController.Cycles * i / n + phase));
                        Put(d, 4 * n * channel, x);
                    }
                    if (d.Length >= 4) Buffer.BlockCopy(BitConverter.GetBytes((float)instance), 0, d, d.Length - 4, 4);
                    break;
            }
        }

        /// <summary>Host-order floats, as the records read them back.</summary>
        static void Put(byte[] d, int at, float[] values)
        {
            int bytes = Math.Min(4 * values.Length, d.Length - at);
            if (bytes > 0) Buffer.BlockCopy(values, 0, d, at, bytes);
        }

        static readonly string[] names = { "E1", "E2", "E3", "E4", "I1", "I2", "I3", "I4" };

        /// <summary>Reads the file; on a problem keeps the last good values and says so once.</summary>
        static void Read()
        {
            float[] c = new float[5], e = new float[7];
            float[,] s = new float[8, 3];
            List<string> problems = new List<string>();
            try
            {
                string[] lines = File.ReadAllLines(file);
                for (int l = 0; l < lines.Length; l++)
                {
                    string text = lines[l];
                    int hash = text.IndexOf('#');
                    if (hash >= 0) text = text.Substring(0, hash);
                    string[] t = text.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 0) continue;
                    string key = t[0].ToUpperInvariant();
                    float[] target = null;
                    int input = Array.IndexOf(names, key);
                    if (key == "CHOPPER") target = c;
                    else if (key == "8960") target = e;
                    else if (input >= 0) target = new float[3];
                    else { problems.Add("line " + (l + 1) + ": unknown key " + t[0]); continue; }
                    if (t.Length - 1 != target.Length)
                        problems.Add("line " + (l + 1) + ": " + t[0] + " wants " + target.Length + " numbers, has " + (t.Length - 1));
                    for (int i = 0; i < target.Length && i + 1 < t.Length; i++)
                        if (!float.TryParse(t[i + 1], System.Globalization.NumberStyles.Float, Program.Inv, out target[i]))
                            problems.Add("line " + (l + 1) + ": bad number " + t[i + 1]);
                    if (input >= 0)
                        for (int i = 0; i < 3; i++) s[input, i] = target[i];
                }
            }
            catch (Exception x)
            {
                Report("cannot read " + file + ": " + x.Message + " (keeping the last values)");
                return;
            }
            chopper = c; m8960 = e; inputs = s;
            Report(problems.Count == 0 ? "" : file + ": " + string.Join("; ", problems.ToArray()));
        }

        static void Report(string problem)
        {
            if (problem == lastProblem) return;
            Program.Print(problem == "" ? "measurements " + file + " ok" : "measurements: " + problem);
            lastProblem = problem;
        }
    }
}
