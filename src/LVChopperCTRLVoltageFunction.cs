/*
 * Builds a voltage meter function under "C" by choosing the AC, DC or general voltage mode from
 * the selector. Each branch adds exactly one mode and sets CurrentFunctionIndex to 0.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLVoltageFunction:LVMeterFunction
    {
        public LVChopperCTRLVoltageFunction(VoltageModeSel modeSel) 
        {
           
            if (modeSel == VoltageModeSel.AC)
            {
                AddFunction("C", 0, new MeterModeVoltageAC());
                CurrentFunctionIndex = 0;
                
            }
            else if (modeSel == VoltageModeSel.DC)
            {
                AddFunction("C", 1, new MeterModeVoltageDC());
                CurrentFunctionIndex = 0;
            }
            else
            {
                // Any selector value other than AC or DC lands here.
                AddFunction("C", 1, new MeterModeVoltage());
                CurrentFunctionIndex = 0;
            }
        }
    }
}
