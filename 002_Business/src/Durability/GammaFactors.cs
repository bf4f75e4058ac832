/*
 * Holds four gamma factors. The two-argument constructor leaves Gamma2 and GammaMtser at 0, the
 * parameterless one leaves all four at 0, and CopyFrom builds a new instance carrying all four
 * values.
 */
using Business.Durability.Interface;

namespace Business.Durability
{
	public class GammaFactors : IGammaFactors
	{
		public GammaFactors(double gamma0, double gamma1)
		{
			Gamma0 = gamma0;
			Gamma1 = gamma1;
		}

		public GammaFactors(double gamma0, double gamma1, double gamma2, double gammaMtser)
		{
			Gamma0 = gamma0;
			Gamma1 = gamma1;
			Gamma2 = gamma2;
			GammaMtser = gammaMtser;
		}

		public IGammaFactors CopyFrom()
		{
			return new GammaFactors()
				{ Gamma0 = Gamma0, Gamma1 = Gamma1, Gamma2 = Gamma2, GammaMtser = GammaMtser };
		}

		public GammaFactors()
		{ }

		public double Gamma0 { get; set; }
		public double Gamma1 { get; set; }
		public double Gamma2 { get; set; }
		public double GammaMtser { get; set; }
	}
}
