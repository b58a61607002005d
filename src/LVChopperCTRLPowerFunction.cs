/*
 * Meter function holding only the power mode, added under "D" with CurrentFunctionIndex set to 0.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLPowerFunction : LVMeterFunction
    {

        public LVChopperCTRLPowerFunction()
        {
            AddFunction("D", 0, new MeterModePower());
            CurrentFunctionIndex = 0;
        }

    }
}
