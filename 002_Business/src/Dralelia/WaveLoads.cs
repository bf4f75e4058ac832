/*
 * Wave input made of an on/off flag, the sea bed level ZSeaBed, period T, height H and angle
 * Theta; CopyFrom copies all five.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;

	public class WaveLoads : IWaveLoads
	{
		public IWaveLoads CopyFrom()
		{
			return new WaveLoads { IsActive = IsActive, ZSeaBed = ZSeaBed, T = T, H = H, Theta = Theta };
		}

		public bool IsActive{ get; set; }

		public double ZSeaBed { get; set; }

		public double T { get; set; }

		public double H { get; set; }

		public double Theta { get; set; }
	}
}
