/*
 * Declares the EPD wall parameters view model. It exposes an ICommand to import from steel grades
 * and a settable wall result child. WallParameters and RealWallParameters are both get-only;
 * DeltaL and ResultWallTitle are get-only strings, while InitialLength and RecyclingRate are
 * settable.
 */
using System.Windows.Input;
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDWallParametersViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ICommand ImportFromSteelGradesCommand { get; }
        IEPDWallResultViewModel WallResult { get; set; }

        IEPDWallParameters WallParameters { get; }
        IEPDWallParameters RealWallParameters { get;  }

        bool ShowEPDTransport { get; set; }
        bool ShowEPDTransportReal { get; }

        bool IsRecyclingAndReuse { get; set; }

        string DeltaL { get; }
        string InitialLength { get; set; }
        string RecyclingRate { get; set; }

        string ResultWallTitle { get; }
    }
}
