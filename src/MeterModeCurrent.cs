namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get AC and DC value of the current at source and load.
	/// </summary>
	public class MeterModeCurrent : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeCurrent object.
		/// </summary>
		public MeterModeCurrent()
		{
			// This constructor registers two modes, AC first and then DC, and each one gets its
			// own current unit instance.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>        
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeAC, new MeterUnitsCurrent(), true);
			base.AddMode(Resources.Translation.Strings.ModeDC, new MeterUnitsCurrent(), true);
		}
	}
}
