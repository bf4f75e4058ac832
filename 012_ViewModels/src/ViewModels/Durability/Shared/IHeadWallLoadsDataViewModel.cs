/*
 * Declares head wall loads data, adding a settable corrosion text and a read-only print flag to
 * ILoadsDataViewModel.
 */
using Common.Enums;

namespace ViewModels.ViewModels.Durability.Shared
{
    public interface IHeadWallLoadsDataViewModel : ILoadsDataViewModel
    {
        string Corrosion { get; set; }
        bool IsEccentricToPrint { get; }
    }
}
