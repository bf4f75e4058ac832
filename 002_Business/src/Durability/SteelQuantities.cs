/*
 * Holds the LWall and LSsp lengths, which EnableEPDForThisProject requires to be nonzero; CopyFrom
 * copies both into a new instance.
 */
using Business.Durability.Interface;

namespace Business.Durability
{
	public class SteelQuantities : ISteelQuantities
	{
		public SteelQuantities()
		{ }

		public ISteelQuantities CopyFrom()
		{
			return new SteelQuantities()
				{ LWall = LWall, LSsp = LSsp };
		}

		public double LWall { get; set; }
		public double LSsp { get; set; }
	}
}
