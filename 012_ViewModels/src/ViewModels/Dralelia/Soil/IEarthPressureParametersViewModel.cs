/*
 * Holds four settable earth pressure parameters for one scenario, each read and written as a
 * string.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface IEarthPressureParametersViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string DeltaPhi { get; set; }
        string KGamma { get; set; }
        string KC { get; set; }
        string KMin { get; set; }
    }
}
