/*
 * Three Eurocode anchorage-item contracts. The base adds the anchoring case, beta factors and the
 * plate check. It also adds flange-shear and web-tension checks, each paired with a NeedToCheck
 * flag. The anchor variant adds a swivel check and a flagged local transverse force check; the
 * bolt variant adds a back plate check.
 */
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces
{
	public interface IAbstractEurocodeAnchorageItemsCheck : IAbstractAnchorageItemsCheck
	{
		EnumEurocodeAnchoringCase EurocodeAnchoringCase { get; }
		bool NeedToCheckShearResistanceOfFlange { get; }
		IShearResistanceFlangeCheck ShearResistanceFlangeCheck { get; }
		bool NeedToCheckTensileResistanceWebs { get; }
		ITensileResistanceWebsCheck TensileResistanceWebsCheck { get; }
		/// <summary>
		/// EccentricPlateAnchorCheckWithEurocodeData also implements this type, so an eccentric
		/// plate can fill this slot.
		/// </summary>
		IEurocodePlateCheck PlateCheck { get; }
		IBetaFactors BetaFactors { get; }
	}

	public interface IAnchorEurocodeAnchorageItemsCheck : IAbstractEurocodeAnchorageItemsCheck
	{
		bool NeedToCheckShearResistanceToLocalTransverseForce { get; }
		IShearResistanceToLocalTransverseForceCheck ShearResistanceToLocalTransverseForceCheck { get; }
		IEurocodeSwivelCheck SwivelCheck { get; }
	}

	public interface IBoltEurocodeAnchorageItemsCheck : IAbstractEurocodeAnchorageItemsCheck
	{
		IEurocodePlateCheck BackPlateCheck { get; }
	}
}
