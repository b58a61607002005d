/*
 * Picks the duty-cycle meter mode that fits the chopper topology, and defines three duty-cycle
 * modes as MeterMode subclasses. The function constructor adds exactly one mode under "D" and sets
 * CurrentFunctionIndex to 0. Each mode class registers its translated labels with duty-cycle units
 * in InitMode, which its constructor calls after the base constructor.
 */
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.LVChopperCTRL.Resources.Translation;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class LVChopperCTRLDutyCycleFunction:LVMeterFunction
    {

        public LVChopperCTRLDutyCycleFunction(RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType fctType)
        {
            
            switch(fctType)
            {
                // The two buck variants and the boost chopper share the Q4 mode. This is the only
                // case that passes 1 as the second AddFunction argument.
                case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckChopperHS: 
                case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BoostChopper:
                case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckChopperLS: this.AddFunction("D", 1, new MeterModeDutyCycleQ4()); CurrentFunctionIndex = 0; break;
                case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.BuckBoost: this.AddFunction("D", 0, new MeterModeDutyCycleQ1Q4()); CurrentFunctionIndex = 0; break;
                case RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper.FunctionType.FourQuadrantsChopper: this.AddFunction("D", 0, new MeterModeDutyCycleQ1Q4Q2Q5()); CurrentFunctionIndex = 0; break;
                // Any other chopper type, including values not listed above, falls back to the Q1
                // mode.
                default:this.AddFunction("D", 0, new MeterModeDutyCycleQ1()); CurrentFunctionIndex=0; break;
            }

        }

    }

    #region MeterModeDutyCycleQ1

    /// <summary>
    /// Single-label mode used by the default branch.
    /// </summary>
    public class MeterModeDutyCycleQ1 : RaltaLia.Windows.Forms.MeterMode
    {

        public MeterModeDutyCycleQ1()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion //MeterModeDutyCycleQ1

    #region MeterModeDutyCycleQ4

    public class MeterModeDutyCycleQ4 : RaltaLia.Windows.Forms.MeterMode
    {

        public MeterModeDutyCycleQ4()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion //MeterModeDutyCycleQ4

    #region MeterModeDutyCycleQ1Q4

    public class MeterModeDutyCycleQ1Q4 : RaltaLia.Windows.Forms.MeterMode
    {

        public MeterModeDutyCycleQ1Q4()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            // Unlike the single-label classes, this registers two modes, Q1 then Q4, each with its
            // own MeterUnitsDutyCycle instance.
            AddMode(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
            AddMode(RaltaLia.Instruments.LVChopperCTRL.Resources.Translation.Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion //MeterModeDutyCycleQ1Q4

}
