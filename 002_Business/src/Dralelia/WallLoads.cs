/*
 * Wall load base class that adds an angle Alpha; CopyInto copies the base loads' fields and then
 * Alpha.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Common;
	using Common.Enums;
	using Common.Extensions;
	using Common.Language;

	public abstract class WallLoads :  DraleliaLoads, IWallLoads
	{
		protected void CopyInto(IWallLoads res)
		{
			base.CopyInto(res);
			res.Alpha = Alpha;
		}

		public double Alpha { get; set; }
	}
}
