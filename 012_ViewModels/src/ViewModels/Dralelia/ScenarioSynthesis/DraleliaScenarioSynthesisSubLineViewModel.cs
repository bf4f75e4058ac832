/*
 * Abstract base for one sub-line of the scenario synthesis table, built around a scenario and its
 * wall result synthesis. Each result property is computed on every read. It returns "-" when there
 * is no model or the model has an error; otherwise it converts the stored metric value into the
 * current unit system and formats it. The check flags are false in the same no-result case.
 * Because nothing is cached, Update must raise change notifications for every property after the
 * model changes, or bound views keep showing old text.
 */
using System.Windows;
using System.Windows.Threading;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Validation;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Unity;
using ViewModels.Shared;
using Common.Extensions;
using GalaSoft.MvvmLight.Command;
using Business.Dralelia;
using Common.Utils;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    public abstract class DraleliaScenarioSynthesisSubLineViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaScenarioSynthesisSubLineViewModel
    {
        #region Fields

        protected IDraleliaWallResultSynthesis _model;
        protected IDraleliaScenario _scenario;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves _model and _scenario null, so every value property except SheetPile shows "-" and
        /// every flag is false.
        /// </summary>
        public DraleliaScenarioSynthesisSubLineViewModel() : base(null, RegisterToken.None) { }

        [InjectionConstructor]
        public DraleliaScenarioSynthesisSubLineViewModel(IMessenger messenger, IDraleliaScenario scenario, IDraleliaWallResultSynthesis model) : base(messenger)
        {
            _scenario = scenario;
            _model = model;
        }

        #endregion

        #region Properties

        public string SheetPile
        {
            // Unlike the other properties, this one does not look at _model, so it returns a name
            // even when there is no result.
            get { return _wall.MainPicker.GetName(); }
        }
        public string LSspMin
        {
            get
            {
                // A missing or errored result shows a placeholder, not a number.
                if (_model == null || _model.HasError)
                {
                    return "-";
                }
                // Reads the rounded minimum from the model in metres, converts it through
                // FromMetersOrFeet for the current unit system, and passes both format strings to
                // that helper.
                return UnitsNet.Length.FromMeters(_model.RoundedLSSPMin).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
        }
        public string Mass
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return "-";
                }
                // The mass is stored in kilograms and shown through the ton or short-ton helper,
                // chosen by the current unit system.
                return UnitsNet.Mass.FromKilograms(_model.Mass).FromTonOrShortTon(UndoRedoViewModel.CurrentSystemUnit);
            }
        }
        public string FAnchorMax
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return "-";
                }
                // Uses the per-length force helper (ByMetersOrFeet), as VMax does, while MMax uses
                // the plain force helper.
                return UnitsNet.Force.FromKilonewtons(_model.FAnchorMax).FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N1", "F2");
            }
        }
        public string MMax
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return "-";
                }
                return UnitsNet.Force.FromKilonewtons(_model.MMax).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }
        }
        public string VMax
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return "-";
                }
                return UnitsNet.Force.FromKilonewtons(_model.VMax).FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }
        }
        public bool IsVertEqToCheck
        {
            get
            {
                // True exactly when a usable result exists, the same condition under which
                // IsVertEqOk can return true.
                return _model != null && !_model.HasError;
            }
        }
        public bool IsVertEqOk
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return false;
                }
                return _model.IsVertOk;
            }
        }
        public bool IsKranzToCheck
        {
            get
            {
                // Short-circuit order matters: _scenario is read only after the model checks pass.
                // The check applies only with the Eurocode7 method and either of the two anchored
                // project types; for example, a Eurocode7 scenario of any other project type gives
                // false.
                return _model != null && !_model.HasError && 
                    _scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 &&
                    (_scenario.ProjectType == DraleliaProjectType.AnchoredWall || _scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall);
            }
        }
        public bool IsKranzOk
        {
            get
            {
                if (_model == null || _model.HasError)
                {
                    return false;
                }
                // Returns the model's flag without applying the method and project-type conditions
                // of IsKranzToCheck.
                return _model.IsKranzOk;
            }
        }

        #endregion

        #region Methods

        public override void ResetValues()
        {
            // nothing to reset
        }
        public override void SyncWithModel()
        {
            // nothing to sync
        }
        public override void Update()
        {
            // Covers all ten computed properties, since none of them notifies on its own.
            RaisePropertyChanged("SheetPile");
            RaisePropertyChanged("LSspMin");
            RaisePropertyChanged("Mass");
            RaisePropertyChanged("FAnchorMax");
            RaisePropertyChanged("MMax");
            RaisePropertyChanged("VMax");
            RaisePropertyChanged("IsVertEqOk");
            RaisePropertyChanged("IsVertEqToCheck");
            RaisePropertyChanged("IsKranzOk");
            RaisePropertyChanged("IsKranzToCheck");
        }

        #endregion
    }
}
