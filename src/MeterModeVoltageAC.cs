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
	public class MeterModeVoltageAC : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeVoltageAC object.
		/// </summary>
		public MeterModeVoltageAC()
		{
			// Despite its name, this class registers the DC mode label with voltage units.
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
