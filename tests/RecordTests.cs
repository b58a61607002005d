using System;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The acquisition records and the meter readouts, through the program's own classes.</summary>
    public class RecordTests
    {
        static void PutFloat(byte[] data, int offset, float value)
        {
            BitConverter.GetBytes(value).CopyTo(data, offset);
        }

        [Fact]
        public void ChopperRecordDecodesItsFiveFloats()
        {
            var record = new LVChopperData();
            float[] sent = { 12.5f, 3000f, -4.25f, 30000f, 0f };
            for (int i = 0; i < 5; i++) PutFloat(record.mData, 4 * i, sent[i]);

            var channels = record.GetAllChannels();

            Assert.Single(channels);
            Assert.Equal(sent, (float[])channels[0]);
            Assert.Equal(sent, (float[])((LVChopperData)record.Clone()).GetAllChannels()[0]);
        }

        [Fact]
        public void ScadaRecordGivesPAndQOfItsInputsAndItsModuleIndex()
        {
            var record = new LVChopperCTRLDataScada();
            // Amplitude and phase (degrees) of E1, E2, E3 (channels 0, 2, 4) and I1, I2, I3 (1, 3, 5).
            double[,] signals = { { 100, 0 }, { 2, -30 }, { 50, 0 }, { 4, 90 }, { 120, 0 }, { 1, 0 } };
            for (int channel = 0; channel < 6; channel++)
                for (int n = 0; n < 2048; n++)
                    PutFloat(record.mData, 4 * (2048 * channel + n),
                        (float)(signals[channel, 0] * Math.Sin(2 * Math.PI * 8 * n / 2048 + signals[channel, 1] * Math.PI / 180)));
            PutFloat(record.mData, record.mData.Length - 4, 2f);

            float[] values = record.GetAllData(2, 15360f);

            // P = V I cos(phi) / 2, Q = V I sin(phi) / 2 with peak values and phi = phase(E) - phase(I).
            double p1 = 100 * 2 / 2.0 * Math.Cos(Math.PI / 6), q1 = 100 * 2 / 2.0 * Math.Sin(Math.PI / 6);
            double p2 = 50 * 4 / 2.0 * Math.Cos(-Math.PI / 2), q2 = 50 * 4 / 2.0 * Math.Sin(-Math.PI / 2);
            double p3 = 120 * 1 / 2.0;
            Assert.Equal(2f, values[0]);
            Assert.Equal(p1 + p2, values[1], 2);
            Assert.Equal(q1 + q2, values[2], 2);
            Assert.Equal(p3, values[3], 2);
            Assert.Equal(p1 + p2 - p3, values[4], 2);
        }

        [Fact]
        public void Record8960GivesItsSevenFloats()
        {
            var record = new LVChopperCTRL8960DataScada();
            for (int i = 0; i < 7; i++) PutFloat(record.mData, 4 * i, 1.5f * i - 2);

            Assert.Equal(new[] { -2f, -0.5f, 1f, 2.5f, 4f, 5.5f, 7f }, record.GetAllData());
        }

        [Theory]
        [InlineData(LVEmsChopper.FunctionType.Buck_64_63, typeof(MeterModeDutyCycleQ4))]
        [InlineData(LVEmsChopper.FunctionType.FourQuad_64_44, typeof(MeterModeDutyCycleQ4))]
        [InlineData(LVEmsChopper.FunctionType.Buck_Boost_64_86, typeof(MeterModeDutyCycleQ1Q4))]
        [InlineData(LVEmsChopper.FunctionType.BuckChopper_HS_62_248, typeof(MeterModeDutyCycleQ1Q4Q2Q5))]
        [InlineData(LVEmsChopper.FunctionType.TwoWayChopper, typeof(MeterModeDutyCycleQ1))]
        public void EachFunctionTypeGetsItsDutyCycleModes(LVEmsChopper.FunctionType type, Type modes)
        {
            var meter = new Meter();
            meter.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(type));

            Assert.IsType(modes, meter.Modes);
        }
    }
}
