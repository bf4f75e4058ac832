/*
 * Turns one level's result values from the injected load object into display strings in the
 * current unit system, for the view to bind to. Every property is recomputed from _load on each
 * read, so Update only raises change notifications and bindings re-read the values. Most values
 * whose magnitude falls below a per-property threshold are shown as "0" rather than formatted.
 * ResetValues and SyncWithModel do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia.Interface;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Dralelia;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public class DraleliaLevelResultViewModel : HandleConversionViewModel<IDraleliaScenario>,
        IDraleliaLevelResultViewModel
    {
        private IDraleliaLevelResult _load;

        /// <summary>
        /// Passes no messenger and the default token, and leaves _load unset.
        /// </summary>
        public DraleliaLevelResultViewModel()
            : base(null, default(Common.Enums.RegisterToken))
        {
            
        }

        [InjectionConstructor]
        public DraleliaLevelResultViewModel(IMessenger messenger, IDraleliaLevelResult load)
            : base(messenger, Common.Enums.RegisterToken.Dralelia)
        {
            _load = load;
        }

        public UnitsNet.Length _z => UnitsNet.Length.FromMeters(_load.Z);
        public string Z => _z.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
        /// <summary>
        /// Displacements under 0.00001 m in magnitude show "0", so 0.000005 gives "0" while 0.002
        /// is converted to millimetres or inches.
        /// </summary>
        public string E => Math.Abs(_load.E) >= 0.00001 ? UnitsNet.Length.FromMeters(_load.E).FromMillimetersOrInches(CurrentSystemUnit, "N2", "F2") : "0";
        /// <summary>
        /// Magnitudes of at least 0.01, and exact zero, use N2; smaller nonzero values such as
        /// 0.005 use the scientific E2 format.
        /// </summary>
        public string Rotation => Math.Abs(_load.Rotation) >= 0.01 || Math.Abs(_load.Rotation) == 0 ? _load.Rotation.FromDouble("N2") : _load.Rotation.FromDouble("E2");

        /// <summary>
        /// Forces under 1 in magnitude show "0"; larger ones such as 12.7 reach GetFormat and get
        /// N0.
        /// </summary>
        public string NEd => Math.Abs(_load.NEd) >= 1 ? UnitsNet.Force.FromKilonewtons(_load.NEd).FromKNewtonsOrKipsByMetersOrFeet(CurrentSystemUnit, GetFormat(_load.NEd)) : "0";
        public string MEd => Math.Abs(_load.MEd) >= 1 ? UnitsNet.Force.FromKilonewtons(_load.MEd).FromKNewtonsOrKips(CurrentSystemUnit, GetFormat(_load.MEd)) : "0";
        public string VEd => Math.Abs(_load.VEd) >= 1 ? UnitsNet.Force.FromKilonewtons(_load.VEd).FromKNewtonsOrKipsByMetersOrFeet(CurrentSystemUnit, GetFormat(_load.VEd)) : "0";

        /// <summary>
        /// Total pressure is shown from 0.1 upward with one decimal; the other pressures use a 0.01
        /// threshold and two decimals.
        /// </summary>
        public string TotalPressure => Math.Abs(_load.TotalPressure) >= 0.1 ? _load.TotalPressure.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N1") : "0";
        public string PassiveEarthPressure => Math.Abs(_load.PassiveEarthPressure) >= 0.01 ? _load.PassiveEarthPressure.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2") : "0"; 
        public string ActiveEarthPressure => Math.Abs(_load.ActiveEarthPressure) >= 0.01 ? _load.ActiveEarthPressure.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2") : "0";
        public string LeftWaterPressure => Math.Abs(_load.LeftWaterPressure) >= 0.01 ? _load.LeftWaterPressure.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2") : "0";
        public string RightWaterPressure => Math.Abs(_load.RightWaterPressure) >= 0.01 ? _load.RightWaterPressure.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2") : "0";
        public string WaveLoad => Math.Abs(_load.WaveLoad) >= 0.01 ? _load.WaveLoad.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit,"N2") : "0";
        
        /// <summary>
        /// Yields null if _load or its list is null; each entry is converted with N2 and none is
        /// replaced by "0".
        /// </summary>
        public List<string> BoussinesLoads => _load?.BoussinesqLoads?.Select(x => x.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2")).ToList();

        /// <summary>
        /// Picks the format by magnitude: N0 for zero or at least 1, N2 for 0.01 up to 1 (0.5 gives
        /// N2), and E0 below 0.01 (0.003 gives E0).
        /// </summary>
        private string GetFormat(double value)
        {
          if (Math.Abs(value) == 0 || Math.Abs(value) >= 1) return "N0";
          if (Math.Abs(value) >= 0.01 && Math.Abs(value) < 1) return "N2";
          return "E0";
        }
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises a notification for all twelve string properties and the Boussinesq list.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => Z);
            RaisePropertyChanged(() => MEd);
            RaisePropertyChanged(() => VEd);
            RaisePropertyChanged(() => NEd);
            RaisePropertyChanged(() => E);
            RaisePropertyChanged(() => Rotation);
            RaisePropertyChanged(() => TotalPressure);
            RaisePropertyChanged(() => PassiveEarthPressure);
            RaisePropertyChanged(() => ActiveEarthPressure);
            RaisePropertyChanged(() => LeftWaterPressure);
            RaisePropertyChanged(() => RightWaterPressure);
            RaisePropertyChanged(() => WaveLoad);
            RaisePropertyChanged(() => BoussinesLoads);
        }
    }
}
