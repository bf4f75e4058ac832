/*
 * Stores the two partial factors GammaPhi and GammaC; CopyFrom returns an independent copy of
 * both.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;

	public class SoilParametersFactors : ISoilParametersFactors
	{
		public ISoilParametersFactors CopyFrom()
		{
			return new SoilParametersFactors { GammaPhi = GammaPhi, GammaC = GammaC };
		}

		public double GammaPhi { get; set; }

		public double GammaC { get; set; }
	}
}
