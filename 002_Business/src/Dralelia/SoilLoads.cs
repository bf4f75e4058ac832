/*
 * Soil load base class that adds a load value Q; CopyInto copies the base loads' fields and then
 * Q.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Common;
	using Common.Enums;
	using Common.Extensions;
	using Common.Language;

	public abstract class SoilLoads : DraleliaLoads, ISoilLoads
	{
		protected void CopyInto(ISoilLoads res)
		{
			base.CopyInto(res);
			res.Q = Q;
		}

		public double Q { get; set;  }
	}
}
