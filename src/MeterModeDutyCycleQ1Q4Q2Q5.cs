namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get Q1, Q4, Q2 and Q5 options of the Source and load.
	/// </summary>
	public class MeterModeDutyCycleQ1Q4Q2Q5 : MeterMode
	{
		/// <summary>
		/// Instantiates the mode
		/// </summary> 
		public MeterModeDutyCycleQ1Q4Q2Q5()
		{
			// This constructor registers four quadrant modes, Q1, Q4, Q2 and Q5, in that order.
			// Each mode gets its own duty cycle unit instance.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>   
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
			// The registration order fixes the order of the modes as the base class stores them.
			base.AddMode(Resources.Translation.Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
			base.AddMode(Resources.Translation.Strings.ModeQ2, new MeterUnitsDutyCycle(), true);
			base.AddMode(Resources.Translation.Strings.ModeQ5, new MeterUnitsDutyCycle(), true);
		}
	}
}
