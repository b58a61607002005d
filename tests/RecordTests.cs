/*
 * Checks that a duty-cycle meter picks its set of modes from the function type it is given. Each
 * case builds a Meter, sets a duty-cycle meter type whose function carries that type, and expects
 * the matching modes class.
 */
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
        [InlineData(LVEmsChopper.FunctionType.BuckChopperLS, typeof(MeterModeDutyCycleQ4))]
        [InlineData(LVEmsChopper.FunctionType.BuckBoost, typeof(MeterModeDutyCycleQ1Q4))]
        [InlineData(LVEmsChopper.FunctionType.FourQuadrantsChopper, typeof(MeterModeDutyCycleQ1Q4Q2Q5))]
        [InlineData(LVEmsChopper.FunctionType.DCToDCConverter, typeof(MeterModeDutyCycleQ1))]
        public void EachFunctionTypeGetsItsDutyCycleModes(LVEmsChopper.FunctionType type, Type modes)
        {
            var meter = new Meter();
            meter.MeterType = new LVMeterType("DutyCycle", 0, new LVChopperCTRLDutyCycleFunction(type));

            // IsType needs the exact class, so a subclass of the expected modes would fail.
            Assert.IsType(modes, meter.Modes);
        }
    }
}
