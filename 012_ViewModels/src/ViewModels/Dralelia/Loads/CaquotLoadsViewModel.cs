/*
 * Base for the front and back Caquot soil-load view models. Concrete subclasses supply the loads
 * object, its location label, ground level and side. This class turns those into the soil-loads
 * pipeline and a Caquot validator. The validator is rebuilt whenever the project context is set or
 * the view model is synced with the model, so checks always run against the current scenario and
 * wall.
 */
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public abstract class CaquotLoadsViewModel : SoilLoadsViewModel, ICaquotLoadsViewModel
    {
        /// <summary>
        /// Supplied by each subclass, for example the front-side Caquot loads of the wall; the
        /// override of _loads exposes it to the base class.
        /// </summary>
        protected abstract ICaquotSoilLoads _caquotLoads { get; }
        public abstract string Location { get; }

        public CaquotLoadsViewModel() { }

        [InjectionConstructor]
        public CaquotLoadsViewModel(IMessenger messenger) : base(messenger) { }

        public override DataValueType QValueType { get { return DataValueType.LoadsQCaquot; } }

        /// <summary>
        /// Routes the base class's generic loads access to the subclass's Caquot loads, so base
        /// logic and the validator work on the same object.
        /// </summary>
        protected override IDraleliaLoads _loads { get { return _caquotLoads; } }

        /// <summary>
        /// True only when the current scenario uses the Eurocode 7 calculation method.
        /// </summary>
        public bool IsMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Built after the base call, so it reads the scenario, wall, ground level and provider
            // that the base call leaves in place.
            _validatable = new CaquotSoilLoadsValidatable(_caquotLoads, _scenarioManager.CurrentScenario, _wall, _groundlevel, _provider);
        }

        public override void ResetValues()
        {
            base.ResetValues();
        }

        public override void SyncWithModel()
        {
            base.SyncWithModel();
            // Rebuilt after syncing so validation follows the current scenario instead of the one
            // captured when the context was first set.
            _validatable = new CaquotSoilLoadsValidatable(_caquotLoads, _scenarioManager.CurrentScenario, _wall, _groundlevel, _provider);
        }

        public override void Update()
        {
            base.Update();
            // Location and IsMethodEurocode are computed, so bindings only refresh when they are
            // raised explicitly here.
            RaisePropertyChanged(nameof(Location));
            RaisePropertyChanged(nameof(IsMethodEurocode));
        }
    }
}
