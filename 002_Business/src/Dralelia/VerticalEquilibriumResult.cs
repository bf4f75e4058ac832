/*
 * Vertical equilibrium result parts and their total; CopyFrom copies all six values.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;

	public class VerticalEquilibriumResult : IVerticalEquilibriumResults
	{
		public IVerticalEquilibriumResults CopyFrom()
		{
			return new VerticalEquilibriumResult { RvdLeft = RvdLeft, RvdRight = RvdRight, RvdCh = RvdCh, RvdExternal = RvdExternal, RvdDeadWeight = RvdDeadWeight, RvdTotal = RvdTotal };
		}

		public double RvdLeft { get; set; }

		public double RvdRight { get; set; }

		public double RvdCh { get; set; }

		public double RvdExternal { get; set; }

		public double RvdDeadWeight { get; set; }

		public double RvdTotal { get; set; }

		/// <summary>
		/// Valid only for a strictly positive total: zero, negative or NaN totals count as invalid.
		/// </summary>
		public bool Valid { get { return RvdTotal > 0; } }
	}
}
