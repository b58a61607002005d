namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get AC value of the current at source and load.
	/// </summary>
	public class MeterModeCurrentAC : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeCurrentAC object.
		/// </summary>
		public MeterModeCurrentAC()
		{
			// This constructor registers one AC mode that uses current units, with a 2.0 A graphic
			// range.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeAC, new MeterUnitsCurrent(), true);
		}
	}
}
