namespace RaltaLia.Instruments.LVChopperCTRL
{
	using System;
	
	using RaltaLia;
	using RaltaLia.AcqInterfaces;
	using RaltaLia.Acq;
	using RaltaLia.Windows.Forms;
	using System.Windows.Forms;
	
	/// <summary>
	/// Unit factory class to get rotating speed.
	/// </summary>
	public class MeterUnitsSpeed : MeterUnits
	{
		/// <summary>
		/// Instantiates a new object
		/// </summary>
		public MeterUnitsSpeed()
		{
			// Units should be order here from smaller one to bigger one.
			base.AddUnit("", "r/min", DeviceType.Static, true);
			// The graphic unit's first argument gives a graphic scale of 5000 r/min.
			base.AddUnit("5000", "r/min", DeviceType.Graphic, true);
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
			// Convert always throws for speed units, so no unit conversion is possible here.
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
