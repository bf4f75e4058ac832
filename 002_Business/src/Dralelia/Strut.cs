/*
 * Strut position Z and angle Alpha; CopyFrom returns an independent copy.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;

	public class Strut : IStrut
	{
		public IStrut CopyFrom()
		{
			return new Strut { Z = Z, Alpha = Alpha };
		}

		public double Z { get; set;  }
		public double Alpha { get; set;  }
	}
}
