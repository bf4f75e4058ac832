/*
 * Contract for checking the sheet pile at the anchor point of an eccentric anchorage. It covers
 * the A/L and A/Lec ratios with their limit flags, bending, shear and load-transfer resistances
 * beside the design values at the anchor point, and Needed and Valid flags. Unlike
 * IAbstractEccentricSheetPileAnchorageItemsCheck, it does not extend ICheck. Three members are
 * writable: A, AnchorLevel and Ks.
 */
using Business.Durability.Anchor;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks
{
    public interface IEccentricSheetPileAtAnchorPointCheck
    {
        /// <summary>
        /// A is writable here but read-only on IAbstractEccentricSheetPileAnchorageItemsCheck.
        /// </summary>
        double A { get; set; }
        double ADividedByL { get; }
        double ADividedByLec { get; }
        bool ADividedByLecLessThan03 { get; }
        bool ADividedByLLessThan1 { get; }
        double AlphaEc { get; }
        IAnchorage AnchorLevel { get; set; }
        bool BendingReducedValid { get; }
        bool BendingReductionNeeded { get; }
        bool BendingShearValid { get; }
        bool BendingValid { get; }
        double BetaEc0AtAnchorPoint { get; }
        double Csym { get; }
        double Fec { get; }
        double Fed { get; }
        double FEdPrime { get; }
        double FinalSigma { get; }
        double Ks { get; set; }
        double L { get; }
        bool LoadTransfertValid { get; }
        double McRdAtAnchorPoint { get; }
        double MEdAtAnchorPoint { get; }
        double MvRd { get; }
        bool Needed { get; }
        bool ResistanceValid { get; }
        double Rho { get; }
        double RlRd { get; }
        double RRdEcAz { get; }
        double RrdEcAz355 { get; }
        double RRdEcAZTransfert { get; }
        double RtwRd { get; }
        double RVfRd { get; }
        double Rw { get; }
        EnumRw RwUsed { get; }
        bool ShearValid { get; }
        ISheetSection SheetSection { get; }
        bool ShowBendingReductionNeeded { get; }
        bool Valid { get; }
        double VEdAtanchorPoint { get; }
        double VEdDividedByVplRd { get; }
        double VplRd { get; }
        double Wnet { get; }
        double Wweb { get; }
    }
}
