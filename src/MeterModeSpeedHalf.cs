namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get the rotating speed with a half-scale graphic range.
	/// </summary>
	public class MeterModeSpeedHalf : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeSpeedHalf object.
		/// </summary>
		public MeterModeSpeedHalf()
		{
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary> 
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeNone, new MeterUnitsSpeedHalf(), true);
		}
	}
}
