/*
 * Describes one anchorage of a durability scenario: its elevations, lengths, reactions per unit
 * length, check flags, and nested anchor, bolt and wall parameter objects. For the main wall or
 * the other wall, the Calculate methods say whether each plate, bolt plate and swivel check
 * applies. Refresh passes the provider and scenario down to the nested contexts.
 */
using Business.Durability.Enums;
using Business.Shared;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Anchor
{
	public class Anchorage : IAnchorage
	{
		public IAnchorage CopyFrom()
		{
			// The bolt and anchor contexts and both wall parameter objects are copied through
			// their own CopyFrom. Every other member is a number, flag, enum or string and is
			// assigned directly.
			return new Anchorage()
			{
				Number = Number,
				ExcelId = ExcelId,
				ZHeadWall = ZHeadWall,
				ZAnchorWall = ZAnchorWall,
				NumberOfAnchor = NumberOfAnchor,
				ReactionUlsAxialPerUnitLength = ReactionUlsAxialPerUnitLength,
				ReactionSlsAxialPerUnitLength = ReactionSlsAxialPerUnitLength,
				Beta = Beta,
				BoltContext = BoltContext.CopyFrom(),
				AnchorContext = AnchorContext.CopyFrom(),
				AnchorWallVerification = AnchorWallVerification,
				PlateVerification = PlateVerification,
				SismicalCheck = SismicalCheck,
				HeadWallParameters = HeadWallParameters.CopyFrom(),
				AnchorWallParameters = AnchorWallParameters.CopyFrom(),
				LEmbedded = LEmbedded,
				LFree = LFree,
				AnchorFixationType = AnchorFixationType,
				IsToPrint = IsToPrint
			};
		}

		public EccentricDetailsDisplayType AnchorFixationType { get; set; }
		public string ExcelId { get; set; }
		public bool IsToPrint { get; set; }
		public int Number { get; set; }
		public double LFree { get; set; }
		public double LEmbedded { get; set; }
		public double ZHeadWall { get; set; }
		public double ZAnchorWall { get; set; }
		public int NumberOfAnchor { get; set; }
		
		public double Beta { get; set; }
		public bool AnchorWallVerification { get; set; }
		public bool PlateVerification { get; set; }
		public bool SismicalCheck { get; set; }
		
		public double ReactionUlsAxialPerUnitLength { get; set; }
		public double ReactionSlsAxialPerUnitLength { get; set; }
		
		/// <summary>
		/// These four start as new instances, so a freshly built Anchorage can be refreshed or
		/// copied before anything is assigned to them.
		/// </summary>
		public IAnchorFixationContext BoltContext { get; set; } = new BoltContext();
		public IAnchorFixationContext AnchorContext { get; set; } = new AnchorContext();
		public IWallAnchorParameters HeadWallParameters { get; set; } = new WallAnchorParameters();
		public IWallAnchorParameters AnchorWallParameters { get; set; } = new WallAnchorParameters();

		// ReSharper disable once UnusedParameter.Global
		public bool CalculateFrontPlate(bool IsMainWall)
		{
			// front plate uses the truss tension anyway, doesn't matter
			return IsMainWall;
		}
		// ReSharper disable once UnusedParameter.Global
		public bool CalculateBoltFrontPlate(bool IsMainWall)
		{
			// boltfront plate uses the anchor wall tension, wherever it is
			return IsMainWall;
		}
		/// <summary>
		/// The back plate is checked only on the wall that is not the main wall, and only when
		/// AnchorWallVerification is on. For example, IsMainWall false with verification off gives
		/// false.
		/// </summary>
		public bool CalculateBackPlate(bool IsMainWall)
		{
			return !IsMainWall && AnchorWallVerification;
		}
		/// <summary>
		/// The bolt back plate is the mirror case: it applies only to the main wall, and again only
		/// with AnchorWallVerification on.
		/// </summary>
		public bool CalculateBoltBackPlate(bool IsMainWall)
		{
			return IsMainWall && AnchorWallVerification;
		}

		// ReSharper disable once UnusedParameter.Global
		public bool CalculateFrontSwivel(bool IsMainWall)
		{
			return IsMainWall;
		}
		public bool CalculateBackSwivel(bool IsMainWall)
		{
			return !IsMainWall && AnchorWallVerification;
		}

		/// <summary>
		/// True when the head wall has no waling for the chosen method. Any method other than
		/// Eccentric or EC35 gives false.
		/// </summary>
		public bool IsNEqualTo1(AnchorCalculationMethod anchorCalculationMethod)
		{
			return (anchorCalculationMethod == AnchorCalculationMethod.Eccentric && !HeadWallParameters.EccentricCase.IsWalingPresent)
				|| (anchorCalculationMethod == AnchorCalculationMethod.EC35 && !HeadWallParameters.EurocodeCase.IsWalingPresent);
		}

		/// <summary>
		/// The anchor and bolt contexts receive this anchorage along with the provider and
		/// scenario, while the waling contexts of both walls need only the provider.
		/// </summary>
		public void Refresh(Interfaces.ISheetPileProvider provider, Interface.IDurabilityScenario scenario)
		{
			AnchorContext.Refresh(provider, scenario, this);
			BoltContext.Refresh(provider, scenario, this);
			HeadWallParameters.WalingContext.Refresh(provider);
			AnchorWallParameters.WalingContext.Refresh(provider);
		}
	}
}
