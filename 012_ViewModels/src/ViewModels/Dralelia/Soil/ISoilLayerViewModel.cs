/*
 * Wraps one ISoilLayer model, numbered through IHasNumber, and exposes its values as strings. The
 * four theta values, PhiD and CD are read-only. It also holds four earth pressure parameter view
 * models, covering static and seismic, active and passive cases.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface ISoilLayerViewModel :
        IHandleDataViewModel<IDraleliaScenario>,
        IContainsModel<ISoilLayer>,
        IHasNumber
    {
        string Name { get; set; }
        string ZTop { get; set; }
        string PhiK { get; set; }
        string Gamma { get; set; }
        string GammaPrime { get; set; }
        string CK { get; set; }
        string CD { get; }
        /// <summary>
        /// The only boolean input on a layer; all other inputs are strings or the behavior index.
        /// </summary>
        bool Drained { get; set; }
        string ThetaLeftUp { get;}
        string ThetaLeftDown { get;}
        string ThetaRightUp { get;}
        string ThetaRightDown { get;}
        string PhiD { get; }
        /// <summary>
        /// BehaviorType has no setter, so within this contract the seismic behavior changes only
        /// through this index into BehaviorTypes.
        /// </summary>
        int BehaviorTypeSelectedIndex { get; set; }
        List<SeismicBehaviorType> BehaviorTypes { get; }
        SeismicBehaviorType BehaviorType { get; }
        IEarthPressureParametersViewModel StaticActive { get; set; }
        IEarthPressureParametersViewModel SeismicActive { get; set; }
        IEarthPressureParametersViewModel StaticPassive { get; set; }
        IEarthPressureParametersViewModel SeismicPassive { get; set; }
    }
}
