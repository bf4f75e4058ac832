/*
 * Holds the EPD inputs for one wall: cutting settings, lengths, recycling rate and reuse, how many
 * times sheet piles are used, the calculation method and a list of transports. ShowTransportReal
 * decides whether transport is actually shown, and CopyFrom duplicates all of these settings.
 */
using System.Collections.Generic;
using System.Linq;
using Business.Durability.Enums;
using Common.Enums;

namespace Business.Durability.EPD
{
	public class EPDWallParameters : IEPDWallParameters
	{
		/// <summary>
		/// Transports get a new list that holds the same transport objects. SheetPileType and Reuse
		/// are copied as well.
		/// </summary>
		public IEPDWallParameters CopyFrom()
		{
			EPDWallParameters res = new EPDWallParameters();
			res.CuttingPilesPerUseType = CuttingPilesPerUseType;
			res.InitialLength = InitialLength;
			res.RecyclingRate = RecyclingRate;
			res.TimesSSpUsed = TimesSSpUsed;
			res.ShowTransport = ShowTransport;
			res.IsRecyclingAndReuse = IsRecyclingAndReuse;
			res.CuttingLength = CuttingLength;
			res.CuttingPercentage = CuttingPercentage;
			res.MinLength = MinLength;
			res.EpdCalculationMethod = EpdCalculationMethod;
			// Editing a distance on a transport in the copy therefore also changes the source's
			// entry.
			Transports.ForEach(x => res.Transports.Add(x));
			res.ExpectedTimesSSPAreUsed = ExpectedTimesSSPAreUsed;
			res.SheetPileType = SheetPileType;
			res.Reuse = Reuse;
			return res;
		}
		public EPDCuttingPilesPerUseType CuttingPilesPerUseType { get; set; }
		public EpdCalculationMethod EpdCalculationMethod { get; set; }
		public double CuttingLength { get; set; }
		public double CuttingPercentage { get; set; }
		public double InitialLength { get; set; }
		public double MinLength { get; set; }
		public double RecyclingRate { get; set; }
		public int TimesSSpUsed { get; set; }
		public int ExpectedTimesSSPAreUsed { get; set; }
		public bool ShowTransport { get; set; }
		public bool ShowTransportReal
		{
			get
			{
				// Transport shows only when ShowTransport is set and some transport has a distance
				// that is neither 0 nor NaN. Distances of only 0 and NaN give false, and so does
				// an empty list.
				if (ShowTransport && Transports.Count > 0)
				{
					return Transports.Any(x => x.Distance != 0 && !double.IsNaN(x.Distance));
				}
				return false;
			}
		}
		public bool IsRecyclingAndReuse { get; set; }
		public SheetPileTypeEnum SheetPileType { get; set; }
		public double Reuse { get; set; }
		public List<IEPDTransport> Transports { get; set; } = new List<IEPDTransport>();
	}
}
