/*
 * Shows the section check of an eccentric sheet pile at one point. Each string property reads one
 * raw value from the injected check, wraps it in a UnitsNet quantity and formats it for the
 * current unit system. Update re-raises every displayed property so bindings read them again after
 * the result or the unit system changes.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using UnitsNet;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class AnchorLoadResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorLoadResultViewModel
    {

        public AnchorLoadResultViewModel() : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Unity uses this constructor. The check is kept as given and read on demand, so the
        /// displayed values follow whatever the check holds when a binding reads them.
        /// </summary>
        [InjectionConstructor]
        public AnchorLoadResultViewModel(IMessenger messenger, IEccentricSheetPileAtSomePointCheck result) : base(messenger)
        {
            Result = result;
        }

        /// <summary>
        ///     The check result
        /// </summary>
        public IEccentricSheetPileAtSomePointCheck Result { get; }

        #region CheckResult
        private double _betaEc => Result.BetaEcAtSomePoint;
        public string BetaEc => _betaEc.FromDouble();

        private Force _mcRd => Force.FromKilonewtons(Result.McRdAtSomeSection * 1000);
        public string McRd => _mcRd.FromKNewtonsOrKips(CurrentSystemUnit);

        private Force _med => Force.FromKilonewtons(Result.MEdAtSomeSection * 1000);
        public string Med => _med.FromKNewtonsOrKips(CurrentSystemUnit);

        private Volume _wpl => Volume.FromCubicMeters(Result.W);
        public string Wpl => _wpl.FromCentimeters3OrInches3ByMetersOrFeet(CurrentSystemUnit);

        /// <summary>
        /// Yield strength in megapascals, shown with one decimal in either unit system.
        /// </summary>
        private Pressure _fy => Pressure.FromMegapascals(Result.Fy);
        public string Fy => _fy.FromMegaPascalOrKsi(CurrentSystemUnit, "F1", "F1");

        private double _gamma0 => Result.Gamma0;
        public string Gamma0 => _gamma0.FromDouble();

        public bool Valid => Result.Valid;
        #endregion

        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Valid is raised together with the numbers so a status display refreshes with them.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Gamma0");
            RaisePropertyChanged("Fy");
            RaisePropertyChanged("Wpl");
            RaisePropertyChanged("Med");
            RaisePropertyChanged("McRd");
            RaisePropertyChanged("BetaEc");
            RaisePropertyChanged("Valid");
        }
    }
}
