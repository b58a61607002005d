/*
 * Builds a current meter function by choosing the AC, DC or general current mode from the
 * selector. Each branch adds exactly one mode under "D" and sets CurrentFunctionIndex to 0.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLCurrentFunction : LVMeterFunction
    {
        public LVChopperCTRLCurrentFunction(CurrentModeSel modeSel)
        {
           
            if (modeSel == CurrentModeSel.AC)
            {
                AddFunction("D", 0, new MeterModeCurrentAC());
                CurrentFunctionIndex = 0;
                
            }
            else if (modeSel == CurrentModeSel.DC)
            {
                AddFunction("D", 1, new MeterModeCurrentDC());
                CurrentFunctionIndex = 0;
            }
            else
            {
                // Any selector value other than AC or DC lands here.
                AddFunction("D", 0, new MeterModeCurrent());
                CurrentFunctionIndex = 0;
            }


        }

    }
}
