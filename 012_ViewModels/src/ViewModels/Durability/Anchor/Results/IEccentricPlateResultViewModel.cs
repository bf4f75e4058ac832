/*
 * Declares a read-only contract for an eccentric plate result view model over an
 * IDurabilityScenario. Every member is get-only, with quantities exposed as strings and checks
 * exposed as bools. Ba, Ha and Ta each come with their limit strings and a Valid flag. Ba splits
 * its check into separate min and max comparisons, and Ta has three minimum strings instead of
 * one.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEccentricPlateResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string Ba { get; }
        string BaMinValue { get; }
        string BaMaxValue { get; }
        bool BaMoreThanMinValue { get; }
        bool BaLessThanMaxValue { get; }
        bool BaValid { get; }
        string Ha { get; }
        string HaMaxValue { get; }
        bool HaValid { get; }
        string Ta { get; }
        string TaMinValue1 { get; }
        string TaMinValue2 { get; }
        string TaMinValue3 { get; }
        bool TaValid { get; }
        /// <summary>
        /// Case holds a single EnumCasePlate value. Next to it sit six single IsCase flags and
        /// three paired flags (A or B, C or D, E or F), all get-only.
        /// </summary>
        EnumCasePlate Case { get; }
        bool IsCaseA { get; }
        bool IsCaseB { get; }
        bool IsCaseC { get; }
        bool IsCaseD { get; }
        bool IsCaseE { get; }
        bool IsCaseF { get; }
        bool IsCaseAOrB { get; }
        bool IsCaseCOrD { get; }
        bool IsCaseEOrF { get; }
        string X { get; }
        string DPrime { get; }
        string N { get; }
        string S { get; }
        string FMVRd { get; }
        string D { get; }
        string Fy { get; }
        string Gamma0 { get; }
        string Fed { get; }
        /// <summary>
        /// PlateResistanceValid and PlatePunchingValid each end a group of strings: the resistance
        /// group ends with Fed, and the punching group runs from FrdL1 to FrdL.
        /// </summary>
        bool PlateResistanceValid { get; }
        string FrdL1 { get; }
        string FrdL2 { get; }
        string FrdL { get; }
        bool PlatePunchingValid { get; }
        bool Valid { get; }
    }
}
