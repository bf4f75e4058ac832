/*
 * Exposes the loads of one sheet-pile wall to the view. It also exposes display flags derived from
 * the current scenario, the wall geometry and the configuration. Subclasses decide which wall is
 * used by overriding _wall, which this class also hands to the base as its model container. They
 * also choose which child view model wraps each ILoads. Update re-raises the derived flags after
 * the base refresh, so bindings re-read them.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.ViewModels.Durability.Results;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Shared;
using Unity;
using Business.Shared.Interface;
using Common.Extensions;
using Common.Configuration;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class LoadsViewModel : LoadsParentViewModel, ILoadsViewModel
    {
        public LoadsViewModel()
            : base()
        {

        }
        /// <summary>
        /// Unity resolves the view model through this constructor, which registers with the
        /// durability messenger token.
        /// </summary>
        [InjectionConstructor]
        public LoadsViewModel(IDataProvider dataProvider, IMessenger messenger)
            : base(messenger, RegisterToken.Durability)
        {
            _dataProvider = dataProvider;
        }

        #region Properties
        public bool AnchorMode
        {
            get { return ConfigurationHandler.DurabilityIsAnchorMode; }
        }

        /// <summary>
        /// Backing store for SelectedLoad; the public setter is the only path that raises change
        /// notifications.
        /// </summary>
        private IParentLoadsDataViewModel _selectedLoad { get; set; }
        public IParentLoadsDataViewModel SelectedLoad
        {
            get { return _selectedLoad; }
            set
            {
                // Assigning the same instance again is ignored, so no redundant notifications
                // fire. IsLoadSelected is raised alongside because it is computed from this value.
                if (value == _selectedLoad) return;
                _selectedLoad = value;
                RaisePropertyChanged(nameof(SelectedLoad));
                RaisePropertyChanged(nameof(IsLoadSelected));
            }
        }

        public bool IsLoadSelected
        {
            get { return SelectedLoad != null; }
        }

        public CalculationMethod CalculationMethod
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod; }
        }

        public bool IsCalculationMethodEC3
        {
            get { return CalculationMethod == CalculationMethod.EC3; }
        }

        /// <summary>
        /// True only when all three hold. For example, IsBucklingCommon false, CheckBuckling true
        /// and method EC3 gives true. With IsBucklingCommon true the result is false whatever the
        /// other two are.
        /// </summary>
        public bool IsBucklingVisible
        {
            get
            {
                return !_wall.Geometry.IsBucklingCommon &&
                    _wall.Geometry.CheckBuckling && IsCalculationMethodEC3;
            }
        }

        public bool IsBucklingNotVisible
        {
            get
            {
                return !IsBucklingVisible;
            }
        }

        /// <summary>
        /// The geometry stores the sheet-pile top level as a plain double in metres; this wraps it
        /// as a UnitsNet Length.
        /// </summary>
        public Length ZTop  {
            get { return Length.FromMeters(_wall.Geometry.ZTopSheetPile); } }
        #endregion

        #region Protected Methods

        protected override IParentLoadsDataViewModel CreateChildViewModel(ILoads load)
        {
            return new LoadsDataViewModel(load, Messenger);
        }

        /// <summary>
        /// Feeds the base the wall chosen by the subclass override of _wall, so one override
        /// redirects both.
        /// </summary>
        protected override IWall _modelContainer
        {
            get
            {
                return _wall;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Discards view-side edits by reloading from the model through the base synchronisation.
        /// </summary>
        public override void ResetValues()
        {
            SyncWithModel();
        }

        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(AnchorMode));
            RaisePropertyChanged(nameof(IsCalculationMethodEC3));
            RaisePropertyChanged(nameof(IsBucklingVisible));
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
        }


        #endregion
    }
}
