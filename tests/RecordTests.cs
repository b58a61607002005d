using System;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The meter readouts, through the program's own classes.</summary>
    public class RecordTests
    {
        [Theory]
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
