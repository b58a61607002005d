namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get Q7 option of the Source and load.
	/// </summary>
	public class MeterModeDutyCycleQ7 : MeterMode
	{
		/// <summary>
		/// Instantiates the mode
		/// </summary>
		public MeterModeDutyCycleQ7()
		{
			// This constructor registers the single Q7 mode, which uses the duty cycle units in
			// percent.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>    
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeQ7, new MeterUnitsDutyCycle(), true);
		}
	}
}
