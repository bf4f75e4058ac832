/*
 * Declares a read-only contract for an eccentric swivel result view model over an
 * IDurabilityScenario. Every member is get-only, with values as strings and checks as bools. Bsp
 * and Hsp each carry a max and a min limit, two comparison flags and a Valid flag. Tsp has only a
 * min limit. Two punching groups follow, each closed by its own Valid flag, and Valid closes the
 * interface.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEccentricSwivelResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string Bsp { get; }
        string BspMaxValue { get; }
        string BspMinValue { get; }
        bool BspLessThanMaxValue { get; }
        bool BspMoreThanMinValue { get; }
        bool BspValid { get; }

        string Hsp { get; }
        string HspMaxValue { get; }
        string HspMinValue { get; }
        bool HspLessThanMaxValue { get; }
        bool HspMoreThanMinValue { get; }
        bool HspValid { get; }

        string Tsp { get; }
        string TspMinValue { get; }
        bool TspValid { get; }
        string Fed { get; }

        string FrdL1 { get; }
        string FrdL2 { get; }
        string FrdL { get; }
        bool PunchingBodyValid { get; }

        /// <summary>
        /// This group of strings, Ba through Gamma0, leads to FLocRd and is checked by
        /// PunchingSemiRoundValid.
        /// </summary>
        string Ba { get; }
        string C { get; }
        string DLoc { get; }
        string D { get; }
        string Dsp { get; }
        string Wsp { get; }
        string Fy { get; }
        string Gamma0 { get; }
        string FLocRd { get; }
        bool PunchingSemiRoundValid { get; }

        bool Valid { get; }
    }
}
