/*
 * Describes the natural ground level through a settable NGLType with a read-only display name,
 * plus six settable string parameters.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface INaturalGroundLevelViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        NGLType NglType { get; set; }
        string NglTypeName { get; }
        string A { get; set; }
        string B { get; set; }
        string Z0 { get; set; }
        string Z1 { get; set; }
        string Beta { get; set; }
        string DeltaA { get; set; }
    }
}
