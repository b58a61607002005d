/*
 * Meter function holding only the speed mode, added under "D" with CurrentFunctionIndex set to 0.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLSpeedFunction: LVMeterFunction
    {
        public LVChopperCTRLSpeedFunction()
        {
            AddFunction("D", 0, new MeterModeSpeed());
            CurrentFunctionIndex = 0;
        }
    }
}
