/*
 * Sheet-pile part of an eccentric anchorage check, reached through
 * IAbstractEccentricAnchorageItemsCheck.SheetPileCheck. It extends ICheck with the A/L and A/Lec
 * ratios and their flags, and the loads, moment and shear at the anchor point. It also carries
 * resistances and flags for bending, shear, webs and load transfer, plus the Plate. SheetSection
 * is the only writable member, so the section can be replaced on an existing check.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces
{
    public interface IAbstractEccentricSheetPileAnchorageItemsCheck : ICheck
    {
        ISheetSection SheetSection { get; set; }
        double A { get; }
        double ADividedByL { get; }
        double ADividedByLec { get; }
        bool ADividedByLecLessThan03 { get; }
        bool ADividedByLLessThan1 { get; }
        double AlphaEc { get; }
        bool BendingReducedValid { get; }
        bool BendingReductionNeeded { get; }
        bool BendingShearValid { get; }
        bool BendingValid { get; }
        double BetaEc0AtAnchorPoint { get; }
        /// <summary>
        /// The only method here; it takes a level, so one check can report BetaEc at points other
        /// than the anchor point.
        /// </summary>
        double BetaEcAtSomePoint(double level);
        double Csym { get; }
        double Fec { get; }
        double Fed { get; }
        double FEdPrime { get; }
        double FinalSigma { get; }
        IPlate Plate { get; }
        double Ks { get; }
        double L { get; }
        ILoads LoadsAtAnchorPoint { get; }
        bool LoadTransfertValid { get; }
        double McRdAtAnchorPoint { get; }
        double MEdAtAnchorPoint { get; }
        double MvRd { get; }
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
        bool ShowBendingReductionNeeded { get; }
        double VEdAtanchorPoint { get; }
        double VEdDividedByVplRd { get; }
        double VplRd { get; }
        double Wnet { get; }
        double Wweb { get; }
    }
}
