namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get the rotating speed.
	/// </summary>
	public class MeterModeSpeed : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeSpeed object.
		/// </summary>
		public MeterModeSpeed()
		{
			// This constructor registers the speed units under the None mode label, so there is no
			// AC or DC distinction for speed.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary> 
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeNone, new MeterUnitsSpeed(), true);
		}
	}
}
