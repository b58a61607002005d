namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get DC value of the Source and load.
	/// </summary>
	public class MeterModeVoltage : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeVoltage object.
		/// </summary>
		public MeterModeVoltage()
		{
			// This constructor registers one DC mode with voltage units, the same as
			// MeterModeVoltageDC.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary>
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeDC, new MeterUnitsVoltage(), true);
		}
	}
}
