/*
 * Combines scenario data access with file and validation dialog handling for the cut drawing. It
 * offers a PNG save command and four settable bottom levels, for the head wall and the anchor
 * wall, each in Uls and Sls form.
 */
using System.Windows.Input;
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public interface IDraleliaDrawingCutViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleOpenFileDialog, IHandleValidationDialog
    {
        ICommand SaveAsPngCommand { get; }
        double ZheadWallBottomUls { get; set; }
        double ZheadWallBottomSls { get; set; }
        double ZAnchorWallBottomUls { get; set; }
        double ZAnchorWallBottomSls { get; set; }
    }
}
