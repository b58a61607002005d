namespace RaltaLia.Instruments.LVChopperCTRL
{
	using System;
	
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Unit factory class to get the real power.
	/// </summary>
	public class MeterUnitsPower : MeterUnits
	{
		/// <summary>
		/// Instantiates a new object
		/// </summary>
		public MeterUnitsPower()
		{
			// Units should be order here from smaller one to bigger one.
			base.AddUnit("", "W", DeviceType.Static, true);
			// The graphic unit's first argument gives a graphic scale of 2.0 W.
			base.AddUnit("2.0", "W", DeviceType.Graphic, true);
		}
		
		/// <summary>
		/// Converts from one unit to another
		/// </summary>
		/// <param name="val">Value to convert</param>
		/// <param name="unitFrom">Original unit</param>
		/// <param name="unitTo">New unit</param>
		/// <returns><paramref name="val" /> converted from
		/// <paramref name="unitFrom" /> to <paramref name="unitTo" /></returns>
		public override double Convert(double val, int unitFrom, int unitTo)
		{
			// Convert always throws for power units, so no unit conversion is possible here.
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
