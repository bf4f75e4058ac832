/*
 * Contract for the sheet-pile check against a local transverse force, reached through
 * IAnchorEurocodeAnchorageItemsCheck. Fed and Plate are writable. The rest covers the RcRd,
 * RcRdDiv2, ReRd, RpRd, Rcr and McRd resistances, two flags comparing Fed with half of RcRd, an
 * optional final addition with its need and validity flags, and Ss and Smin.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces
{
    public interface IShearResistanceToLocalTransverseForceCheck  
    {
        IBetaFactors BetaFactors { get; }
        double Fed { get; set; }
        bool FedGreaterThanHalfRcRd { get; }
        bool FedLesserThanHalfRcRd { get; }
        double FinalAdditionValue { get; }
        bool FinalAditionNeeded { get; }
        bool FinalAditionValid { get; }
        IGammaFactors GammaFactors { get; }
        double Lambda { get; }
        ILoads LoadsAtAnchorPoint { get; }
        double McRd { get; }
        IPlate Plate { get; set;}
        double Rcr { get; }
        double RcRd { get; }
        double RcRdDiv2 { get; }
        double ReRd { get; }
        double Rp0 { get; }
        double RpRd { get; }
        ISheetSection SheetSection { get; }
        IWalingContext WalingContext { get; }
        IWallAnchorParameters WallAnchorParameters { get; }
        bool Valid { get; }
        double Xi { get; }

        double Ss { get;}
        double Smin {get;}
    }
}
