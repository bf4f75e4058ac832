/*
 * Holds the settings of one durability scenario: service life, calculation method, gamma factors,
 * the head and anchor walls, the EPD scenarios and the anchorage list with a selected index.
 * Helpers pick the Eurocode or eccentric case for bolts, swivels and walings from
 * AnchorCalculationMethod, and decide whether buckling applies. The corrosion methods turn a
 * wall's corrosion entries into millimetres of loss. GetTotalCorrosion works out the years left
 * after protection, then either reads an EC3 table through GetCorrosionEC3 and FindSurroundings or
 * uses a manual rate or total, and divides the result by the CIR.
 */
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Business.Durability
{
	public class DurabilityScenario : IDurabilityScenario, Business.Shared.IScenario
	{
		public string Description { get; set; } = "";
		public string PersonnalNotes { get; set; } = "";
		public int ServiceLife { get; set; }
		public CalculationMethod CalculationMethod { get; set; }
		public ResultsComputationType ResultType { get; set; } = ResultsComputationType.IntermediateStates;
		public IGammaStandard GammaStandard { get; set; } = new GammaStandard();
		public IGammaFactors SpecificGammaFactors { get; set; } = new GammaFactors();
		public double FS { get; set; }
		public double FSMax { get; set; }

		// EPD
		public bool IsAnchorWallPresent { get; set; }
		public IWall HeadWall { get; set; } = new Wall();
		public IWall AnchorWall { get; set; } = new Wall();
		public bool IsLCAComparisonActivated { get; set; }
		public bool SumEPDA4 { get; set; }
		public bool SumEPDC3AndD { get; set; }
		public ChartDisplayPropertyType ChartDisplayPropertyType { get; set; }
		public bool CalculateEPDHeadWall { get; set; }
		public bool CalculateEPDAnchorWall { get; set; }
		/// <summary>
		/// EPD results are allowed only when the head wall's LSsp and LWall are both nonzero and
		/// not NaN, and, when IsAnchorWallPresent is set, the anchor wall's as well. For example, a
		/// head wall with LWall 0 gives false whatever the anchor wall holds.
		/// </summary>
		public bool EnableEPDForThisProject
		{
			get
			{
				if (HeadWall.SteelQuantities.LSsp == 0 || double.IsNaN(HeadWall.SteelQuantities.LSsp) ||
					HeadWall.SteelQuantities.LWall == 0 || double.IsNaN(HeadWall.SteelQuantities.LWall))
				{
					return false;
				}
				if (IsAnchorWallPresent)
				{
					if (AnchorWall.SteelQuantities.LSsp == 0 || double.IsNaN(AnchorWall.SteelQuantities.LSsp) ||
						AnchorWall.SteelQuantities.LWall == 0 || double.IsNaN(AnchorWall.SteelQuantities.LWall))
					{
						return false;
					}
				}
				return true;
			}
		}
		public List<EPD.IEPDScenario> EPDScenarios { get; set; } = new List<EPD.IEPDScenario>();

		// Anchor
		public AnchorCalculationMethod AnchorCalculationMethod { get; set; }
		public IWalingSfFactor WalingSfFactor { get; set; } = new WalingSfFactor();
		public IAnchorSfFactors AnchorSfFactors { get; set; } = new AnchorSfFactors();
		public List<IAnchorage> Anchors { get; set; } = new List<IAnchorage>();
		public int SelectedAnchor { get; set; }
		public IAnchorage AnchorSelected
		{
			get
			{
				// SelectedAnchor -1 means nothing is selected; any other value must be a valid
				// index into Anchors.
				if (Anchors.Count <= 0 || SelectedAnchor == -1) return null;
				return Anchors[SelectedAnchor];
			}
		}
		public ElevationDefinitionType ElevationDefinition => ElevationDefinitionType.Elevation;
		public bool? AreAnchorResultsOk { get; set; }
		public bool IsRetained { get; set; }


		/// <summary>
		/// Gamma objects, anchorages and EPD scenarios are copied through CopyFrom when not null,
		/// and both walls are copied through CopyFrom with no null check. ResultType,
		/// SelectedAnchor, AreAnchorResultsOk and IsRetained are not set, so the copy keeps their
		/// defaults.
		/// </summary>
		public IDurabilityScenario CopyFrom()
		{
			IDurabilityScenario res = new DurabilityScenario();
			if (GammaStandard != null)
			{ res.GammaStandard = GammaStandard.CopyFrom(); }
			if (SpecificGammaFactors != null)
			{ res.SpecificGammaFactors = SpecificGammaFactors.CopyFrom(); }
			if (Anchors != null)
			{ res.Anchors = Anchors.ConvertAll(x => x.CopyFrom()); }
			res.CalculationMethod = CalculationMethod;
			res.ServiceLife = ServiceLife;
			res.Description = Description;
			res.IsAnchorWallPresent = IsAnchorWallPresent;
			res.SumEPDA4 = SumEPDA4;
			res.SumEPDC3AndD = SumEPDC3AndD;
			if (EPDScenarios != null)
			{ res.EPDScenarios = EPDScenarios.ConvertAll(x => x.CopyFrom()); }
			res.PersonnalNotes = PersonnalNotes;
			res.FS = FS;
			res.FSMax = FSMax;
			res.ChartDisplayPropertyType = ChartDisplayPropertyType;
			res.HeadWall = HeadWall.CopyFrom();
			res.AnchorWall = AnchorWall.CopyFrom();
			res.AnchorCalculationMethod = AnchorCalculationMethod;
			// The two safety factor objects are assigned rather than copied, so the source and the
			// copy refer to the same instances.
			res.AnchorSfFactors = AnchorSfFactors;
			res.WalingSfFactor = WalingSfFactor;
			res.CalculateEPDHeadWall = CalculateEPDHeadWall;
			res.CalculateEPDAnchorWall = CalculateEPDAnchorWall;
			res.IsLCAComparisonActivated = IsLCAComparisonActivated;
			return res;
		}

		/// <summary>
		/// Only EC35 reads the Eurocode case. Every other method falls through to the eccentric
		/// case. HasSwivel and HasWaling use the same rule.
		/// </summary>
		public bool HasBolt(IWallAnchorParameters wall)
		{
			switch (AnchorCalculationMethod)
			{
				case AnchorCalculationMethod.EC35:
					return wall.EurocodeCase.IsBoltPresent;
				default:
					return wall.EccentricCase.IsBoltPresent;
			}
		}
		public bool HasSwivel(IWallAnchorParameters wall)
		{
			switch (AnchorCalculationMethod)
			{
				case AnchorCalculationMethod.EC35:
					return wall.EurocodeCase.IsSwivelPresent;
				default:
					return wall.EccentricCase.IsSwivelPresent;
			}
		}
		public bool HasWaling(IWallAnchorParameters wall)
		{
			switch (AnchorCalculationMethod)
			{
				case AnchorCalculationMethod.EC35:
					return wall.EurocodeCase.IsWalingPresent;
				default:
					return wall.EccentricCase.IsWalingPresent;
			}
		}

		/// <summary>
		/// ASD never needs buckling. Other methods need it as soon as one load has a nonzero
		/// NEd.
		/// </summary>
		public bool BucklingNeeded(IWall wall)
		{
			if (CalculationMethod == CalculationMethod.ASD) return false;
			return wall.Loads.Any((x) => x.NEd != 0);
		}

		public override string ToString()
		{
			return Description;
		}

		/**
		 * @return the total corrosion in mm
		 */
		public double GetTotalCorrosion(IWall wall, ICorrosionValue corrosion, bool isFront)
		{
			int wallProtection = isFront ? corrosion.ProtectionFront : corrosion.ProtectionBack;
			double calculatedCIR = isFront ? corrosion.CIRFront : corrosion.CIRBack;
			ICorrosionTableLine corrosionType = isFront ? corrosion.CorrosionFrontType : corrosion.CorrosionBackType;
			// Protection cannot exceed the service life. With ServiceLife 50 and protection 15,
			// protectionYear is 15 and 35 years remain; with protection 80 it becomes 50 and 0
			// years remain.
			int protectionYear = Math.Min(wallProtection, ServiceLife);
			// A NaN, zero or negative CIR becomes 1. Under EC3, any CIR also becomes 1 when the
			// side's surroundings are not in Constants.CIRTypes. After this step the divisor is
			// always positive.
			if (double.IsNaN(calculatedCIR) || calculatedCIR <= 0 || (wall.CorrosionRates.CorrosionType == CorrosionEntryType.EC3 && !Constants.CIRTypes.Contains(corrosionType?.Surroundings)))
			{
				calculatedCIR = 1;
			}
			// A protection of int.MaxValue counts the whole service life as corrosion years; every
			// other value uses ServiceLife minus protectionYear.
			int yearRemaining = int.MaxValue == wallProtection ? ServiceLife : ServiceLife - protectionYear;

			// EC3 reads the table line for the remaining years. A manual rate multiplies the
			// side's rate by the remaining years. Otherwise the side's manual total is used. Each
			// result is divided by the CIR; for example, a rate of 0.012 over 35 years with CIR 1
			// gives 0.42.
			if (wall.CorrosionRates.CorrosionType == CorrosionEntryType.EC3)
			{
				return GetCorrosionEC3(corrosionType, calculatedCIR, yearRemaining);
			}
			if (wall.CorrosionRates.ManualCorrosionEntryType == ManualCorrosionEntryType.CorrosionRate)
			{
				if (isFront)
				{ return corrosion.CorrosionFrontRates * yearRemaining / calculatedCIR; }
				return corrosion.CorrosionBackRates * yearRemaining / calculatedCIR;
			}
			if (isFront)
			{ return corrosion.CorrosionFrontTotal / calculatedCIR; }
			return corrosion.CorrosionBackTotal / calculatedCIR;
		}
		/**
		 * @return the total corrosion in mm
		 */
		public double GetTotalCorrosion(IWall wall, ICorrosionValue corrosion)
		{
			// Front and back losses are added, each computed with its own protection years, CIR
			// and table line.
			return GetTotalCorrosion(wall, corrosion, true) + GetTotalCorrosion(wall, corrosion, false);
		}

		public double GetCorrosionEC3(ICorrosionTableLine corrosionTable, double cir, double serviceLife)
		{
			// A null table line gives NaN, which then also makes the front-plus-back sum NaN.
			if (corrosionTable == null)
			{ return double.NaN; }
			// The exact match compares table years with the remaining years. Without a match, the
			// value comes from Utils.LinearInterpolation over the pair FindSurroundings returns,
			// which needs at least two table entries.
			int idx = corrosionTable.Values.FindIndex(x => x.First == serviceLife);
			if (idx == -1)
			{
				Pair<Pair<int, double>, Pair<int, double>> surroundings = FindSurroundings(corrosionTable.Values, serviceLife);
				double val = Utils.LinearInterpolation(surroundings.Second.Second, surroundings.First.Second, surroundings.Second.First, surroundings.First.First, serviceLife);
				return val / cir;
			}
			return corrosionTable.Values[idx].Second / cir;
		}

		/// <summary>
		/// The list must be sorted by ascending year. Exact matches are handled by the caller. Below
		/// the first year, the pair runs from no loss at 0 years to the first entry. When no
		/// bracketing pair is found earlier, the last two entries are returned.
		/// </summary>
		private Pair<Pair<int, double>, Pair<int, double>> FindSurroundings(List<Pair<int, double>> list, double serviceLife)
		{
			if (list == null || list.Count <= 1) { return null; }
			if (serviceLife < list[0].First) { return new Pair<Pair<int, double>, Pair<int, double>>(new Pair<int, double>(0, 0), list[0]); }
			for (int i = 0; i < list.Count; i++)
			{
				// With years 10, 25 and 50, a life of 35 stops at i 1 and returns 25 and 50. A
				// life of 60 also returns 25 and 50, because i 1 is the last pair. A life of 5
				// never reaches the loop and gets 0 and 10.
				if (i + 2 == list.Count || (serviceLife > list[i].First && serviceLife < list[i + 1].First))
				{ return new Pair<Pair<int, double>, Pair<int, double>>(list[i], list[i + 1]); }
			}
			return null;
		}
	}
}
