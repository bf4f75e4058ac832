/*
 * Declares a read-only contract for an eccentric sheet pile check view model over an
 * IDurabilityScenario. All members are get-only: quantities are strings, and each check is a bool.
 * The checks are resistance, load transfer, bending, shear and combined bending with shear.
 * ShowWel is a get-only bool that sits just before the Rw and WNet strings.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEccentricSheetPileCheckViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string A { get; }
        string EI { get; }
        string Ks { get; }
        string L { get; }
        /// <summary>
        /// Each ratio string is paired with a bool comparison, and the threshold is carried only in
        /// the flag's name.
        /// </summary>
        bool ADividedByLLessThan1 { get; }
        string ADividedByL { get; }
        string CSym { get; }
        bool ADividedByLecLessThan03 { get; }
        string ADividedByLec { get; }
        string FinalSigma { get; }
        string AlphaEc { get; }
        string Fec { get; }
        string BetaEc0AtAnchorPoint { get; }
        string Fed { get; }
        string RlRd { get; }
        string RtWrd { get; }
        string RvfRd { get; }
        string RRdEcAz { get; }
        bool ResistanceValid { get; }
        string RRdEcAZTransfert { get; }
        bool LoadTransfertValid { get; }
        string Med { get; }
        string Ved { get; }
        bool ShowWel { get; }
        string Rw { get; }
        string WNet { get; }
        string McRd { get; }
        bool BendingValid { get; }
        string VplRd { get; }
        bool ShearValid { get; }
        string VEdDividedByVplRd { get; }
        /// <summary>
        /// BendingReductionNeeded is followed by Rho, MvRd and BendingReducedValid, which form the
        /// reduced bending check. BendingShearValid comes last, after that group.
        /// </summary>
        bool BendingReductionNeeded { get; }
        string Rho { get; }
        string MvRd { get; }
        bool BendingReducedValid { get; }
        bool BendingShearValid { get; }
    }
}
