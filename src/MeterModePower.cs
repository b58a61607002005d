namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get real power value of the field or load.
	/// </summary>
	public class MeterModePower : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModePower object.
		/// </summary>
		public MeterModePower()
		{
			// This constructor registers the power mode label with power units in watts.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary> 
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeP, new MeterUnitsPower(), true);
		}
	}
}
