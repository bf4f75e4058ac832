/*
 * Result set of a Eurocode plate check: anchoring case, bolt flag, suggested dimensions, and many
 * resistances each paired with a validity flag, with LoadsCheck as a summary. For the Z-pile,
 * shear (Ved, VplRd) and moment (Med, MplRd) members, EccentricPlateAnchorCheckWithEurocodeData
 * returns 0 values and true flags.
 */
using Business.Durability.Anchor;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks
{
    public interface IEurocodePlateCheck : IPlateCheck
    {
        EnumEurocodeAnchoringCase EurocodeAnchoringCase { get; }
        IWallAnchorParameters WallAnchorParameters { get; }
        bool IsBolt { get; }
        /// <summary>
        /// Fills TaSuggested, BaSuggested and HaSuggested. In
        /// EccentricPlateAnchorCheckWithEurocodeData these read 0 until it runs, and its
        /// constructor runs it only when both fixation references exist.
        /// </summary>
        void CalculateSuggestedValues();
        double TaSuggested { get; }
        double BaSuggested { get; }
        double HaSuggested { get; }
        double FpEd { get; }
        double FwEd { get; }
        bool CGValid { get; }
        bool ShowFMRDAndFvRd { get; }
        double GDiffD { get; }
        double CDiffG { get; }
        bool GDiffDValid { get; }
        double FMVRd { get; }
        bool FMVRdValid { get; }
        double FWMVRd { get; }
        bool FWMVRdValid { get; }
        double FPMRd { get; }
        double FPVRd { get; }
        bool FRdL1Valid { get; }
        bool FRdL2Valid { get; }
        double FMRd { get; }
        bool FMRdValid { get; }
        double FVRd { get; }
        bool FVRdValid { get; }
        bool FPMRdValid { get; }
        bool FPVRdValid { get; }
        double ZpileA { get; }
        double ZpileCorbelSide { get; }
        double ZpileL { get; }
        double ZpileBaMin { get; }
        double ZpileE { get; }
        double C { get; }
        double ZpileF { get; }
        double ZpileG { get; }
        /// <summary>
        /// In EccentricPlateAnchorCheckWithEurocodeData, true only when FMVRdValid and plate
        /// punching both pass.
        /// </summary>
        bool LoadsCheck { get; }
        double FRdM { get; }
        double Ved { get; }
        bool VedValid { get; }
        double VplRd { get; }
        double VplRdDiv2 { get; }
        double Med { get; }
        bool MedValid { get; }
        double MplRd { get; }
    }
}
