/*
 * Holds one wall's EPD result: reuse, recycle and landfill values, expected length, percentage and
 * use count, plus its lines. HasCuttingError is always false.
 */
using Business.Shared;
using System.Collections.Generic;

namespace Business.Durability.EPD
{
	public class EPDWallResult : IEPDWallResult
	{
		public IEPDWallResult CopyFrom()
		{
			EPDWallResult res = new EPDWallResult();
			res.Reuse = Reuse;
			res.Recycle = Recycle;
			res.LandFill = LandFill;
			res.ExpectedLength = ExpectedLength;
			res.ExpectedPercentage = ExpectedPercentage;
			res.ExpectedTimesSSPAreUsed = ExpectedTimesSSPAreUsed;
			// The copy gets its own list, but the line objects are shared with the source.
			Lines.ForEach(x => res.Lines.Add(x));
			return res;
		}
		public double Reuse { get; set; }
		public double Recycle { get; set; }
		public double LandFill { get; set; }
		public double ExpectedLength { get; set; }
		public double ExpectedPercentage { get; set; }
		public int ExpectedTimesSSPAreUsed { get; set; }
		public bool HasCuttingError { get => false; }

		public List<IEPDLine> Lines { get; set; } = new List<IEPDLine>();
	}
}
