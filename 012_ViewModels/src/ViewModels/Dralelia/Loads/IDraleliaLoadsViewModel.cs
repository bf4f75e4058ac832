/*
 * Declares the base contract shared by Dralelia load view models, which are numbered through
 * IHasNumber.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using System.Collections.Generic;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public interface IDraleliaLoadsViewModel : IHandleDataViewModel<IDraleliaScenario>, IHasNumber
    {
        /// <summary>
        /// This read-only list pairs with LoadsTypeSelectedIndex, the settable index into it.
        /// </summary>
        List<SoilLoadsType> LoadsType { get; }
        int LoadsTypeSelectedIndex { get; set; }

        string Z { get; set; }
    }
}
