namespace RaltaLia.Instruments.LVChopperCTRL
{
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.LVDacEms.LVEmsCommon;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Mode factory class to get DC value of the current at source and load.
	/// </summary>
	public class MeterModeCurrentDC : MeterMode
	{
		/// <summary>
		/// Instantiate a MeterModeCurrentDC object.
		/// </summary>
		public MeterModeCurrentDC()
		{
			// This constructor registers one DC mode that uses current units, with a 2.0 A graphic
			// range.
			InitMode();
		}
		
		/// <summary>
		/// Initializes the mode
		/// </summary> 
		protected override void InitMode()
		{
			base.AddMode(Resources.Translation.Strings.ModeDC, new MeterUnitsCurrent(), true);
		}
	}
}
