/*
 * Declares the charts tab contract. It holds a settable section class child and exposes
 * CalculationMethod, Gamma0, BetaB and Fs as get-only values; the three numbers are doubles, not
 * strings.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Charts
{
    public interface IChartsTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ISectionClassViewModel SectionClassViewModel { get; set; }
        CalculationMethod CalculationMethod { get; }
        double Gamma0 { get; }
        double BetaB { get; }
        double Fs { get; }
    }
}
