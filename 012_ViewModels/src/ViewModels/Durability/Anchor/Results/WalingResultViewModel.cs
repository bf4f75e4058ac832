/*
 * Presents one waling check. Bending moments, the horizontal reaction and the allowable stress are
 * turned into UnitsNet quantities and formatted for the current unit system. The check's validity
 * and error list become a result category. A missing check gives zero quantities, an empty error
 * string and a Nan category instead of failing. Update re-raises all displayed properties.
 */
using Business.Durability;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using UnitsNet;
using Unity;
using Unity.Resolution;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class WalingResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IWalingResultViewModel
    {
        #region Attributes

        /// <summary>
        /// Null when the parameterless constructor is used outside the designer; every property
        /// below tests it before use.
        /// </summary>
        private IWalingCheck _result;
        #endregion

        #region Contructors

        public WalingResultViewModel() : base(null, RegisterToken.None)
        {
            // In the designer, a sample check is built from default business objects so that bound
            // views have data to show.
            if (IsInDesignMode)
            {
                _result = new WalingCheck(new DurabilityScenario(), new Business.Durability.Anchor.WalingContext(), new Business.Durability.Anchor.Anchorage(),
                    new Business.Shared.SheetSection(), new Business.Durability.Anchor.WalingSfFactor());
            }
        }

        [InjectionConstructor]
        public WalingResultViewModel(IMessenger messenger, IWalingCheck result) : base(messenger)
        {
            _result = result;
        }

        #endregion


        #region CheckResult

        private Torque _mWaling => _result == null ? Torque.Zero : Torque.FromKilonewtonMeters(_result.BendingApplied*1000);
        public string MWaling => _mWaling.FromKiloNewtonMeterOrKiloPoundForceFeet(CurrentSystemUnit);

        private Force _r => _result == null ? Force.Zero : Force.FromKilonewtons(_result.ReactionUlsHorizontalPerMeter * 1000);
        public string R => _r.FromKNewtonsOrKipsByMetersOrFeet(CurrentSystemUnit);

        private Torque _mAllowable => _result==null ? Torque.Zero : Torque.FromKilonewtonMeters(_result.BendingAllowable*1000);
        public string MAllowable => _mAllowable.FromKiloNewtonMeterOrKiloPoundForceFeet(CurrentSystemUnit);

        private Pressure _sigmaAllowable => _result==null ? Pressure.Zero :  Pressure.FromMegapascals(_result.AllowableStress);
        /// <summary>
        /// Takes separate format strings for the two unit systems, "F2" and "N2"; in .NET
        /// formatting, "N2" also adds group separators.
        /// </summary>
        public string SigmaAllowable => _sigmaAllowable.FromMegaPascalOrKsi(CurrentSystemUnit, "F2", "N2");

        public bool SeismicCondition => _result?.WalingContext.IsSeismic == true;

        public bool IsUPN => _result?.WalingContext.IsUPN == true;

        public ResultsComputationType ResultsComputationType
        {
            get
            {
                // Errors is never null here, since it is empty when there is no error list. Any
                // error text therefore gives Nan before the check's own validity is consulted.
                if (_result == null || !Errors.IsNullOrEmpty()) return ResultsComputationType.Nan;
                if (!_result.Valid) return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }

        public bool Valid
        {
            get
            {
                if (_result == null || !Errors.IsNullOrEmpty()) return false;
                return _result.Valid;
            }
        }

        public string Errors => _result?.Errors != null ? _result.Errors.ToMultiLineString() : "";
        /// <summary>
        /// When the error list is null, the lifted comparison null &gt; 0 is false, so HasErrors
        /// reads false; an empty list also reads false.
        /// </summary>
        public bool HasErrors => _result?.Errors?.Count > 0;
        #endregion

        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        public override void Update()
        {
            RaisePropertyChanged("Valid");
            RaisePropertyChanged("ResultsComputationType");
            RaisePropertyChanged("Errors");

            RaisePropertyChanged("MWaling");
            RaisePropertyChanged("SigmaAllowable");
            RaisePropertyChanged("SeismicCondition");

            RaisePropertyChanged("MAllowable");
            RaisePropertyChanged("R");
            RaisePropertyChanged("IsUPN");
        }

    }
}
