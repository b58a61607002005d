namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get AC value of the Source and load.
	/// </summary>
	public class MeterModeVoltageAC : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeVoltageAC object.
		/// </summary>
		public MeterModeVoltageAC()
		{
			// This constructor registers one AC mode that uses voltage units.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeAC, new MeterUnitsVoltage(), true);
		}
	}
}
