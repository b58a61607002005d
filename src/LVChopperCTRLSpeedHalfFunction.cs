/*
 * Meter function holding only the MeterModeSpeedHalf mode, added under "D" with
 * CurrentFunctionIndex set to 0.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLSpeedHalfFunction : LVMeterFunction
    {
        public LVChopperCTRLSpeedHalfFunction()
        {
            AddFunction("D", 0, new MeterModeSpeedHalf());
            CurrentFunctionIndex = 0;
        }
    }
}
