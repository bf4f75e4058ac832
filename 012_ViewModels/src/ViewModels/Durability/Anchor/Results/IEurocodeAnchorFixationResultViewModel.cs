/*
 * Extends IAbstractAnchorFixationResultViewModel rather than IHandleDataViewModel directly, adding
 * only get-only members. Partial factors, Fy, Kt and the sheet section come first. The Uls and Sls
 * checks each end with a result string and a bool flag.
 */
using Business.Shared.Interface;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEurocodeAnchorFixationResultViewModel : IAbstractAnchorFixationResultViewModel
    {
        string Gamma0 { get; }
        string Gamma1 { get; }
        string Gamma2 { get; }
        string GammaMtSer { get; }
        /// <summary>
        /// ISheetSection is the only member typed by a business interface rather than a string or
        /// bool.
        /// </summary>
        ISheetSection SheetSection { get; }

        string Fy { get; }
        string Kt { get; }
        
        string RUls { get; }
        string RSls { get; }

        string Fua { get; }
        string As { get; }
        string Ag { get; }
        string FttRed { get; }
        string FtgRed { get; }

        string FtRd { get; }
        bool UlsValid { get; }

        string FtSer { get; }
        bool SlsValid { get; }
    }
}
