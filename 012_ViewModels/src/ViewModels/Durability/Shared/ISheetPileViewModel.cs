/*
 * Declares the read-only text properties shown for a durability sheet pile, all backed by a
 * settable ISheetSection.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    public interface ISheetPileViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// SheetPile is the only settable member here, and every other member is a get-only string.
        /// </summary>
        ISheetSection SheetPile { get; set; }

        /// <summary>
        /// Many values come in pairs: a name with an Ini suffix next to the same name without it,
        /// such as WelIni and Wel or TfIni and Tf. Both members of each pair are strings.
        /// </summary>
        string Name { get; }
        string WelIni { get; }
        string Wel { get; }
        string LyIni { get; }
        string Ly { get; }
        string AIni { get; }
        string A { get; }
        string AvIni { get; }
        string Av { get; }
        string Sy { get; }
        string R0 { get; }
        string MassIni { get; }
        string Mass { get; }
        string WplIni { get; }
        string Wpl { get; }
        string TfIni { get; }
        string Tf { get; }
        string TwIni { get; }
        string Tw { get; }
        string HIni { get; }
        string H { get; }
        /// <summary>
        /// BTfEpsilon also has an Ini counterpart, listed right after it rather than before it.
        /// </summary>
        string BTfEpsilon { get; }
        string BTfEpsilonIni { get; }
        string Alpha { get; }
        string B { get; }
        string C { get; }
        string Bc { get; }
        string Fy { get; }
        string Cant { get; }
        string Lec { get; }
        string Kl { get; }
        string Fec355 { get;}
        string EI { get; }
        string Bd { get; }
    }
}
