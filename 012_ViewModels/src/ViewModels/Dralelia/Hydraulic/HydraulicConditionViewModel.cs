using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// Hydraulic Condition view model
    /// </summary>
    public abstract class HydraulicConditionViewModel : HandleListViewModel<IPressureViewModel, IDraleliaViewModel, IPressure, IHydraulicCondition, IDraleliaScenario>, IHydraulicConditionViewModel
    {
        #region Attributes

        /// <summary>
        /// Created in SetProjectContext, so the Zw getter throws until a project context has been
        /// set.
        /// </summary>
        private HydraulicConditionValidatable _validatable;

        #endregion

        /// <summary>
        /// Gets the side.
        /// </summary>
        protected abstract SideType _side { get; }

        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        public abstract string GroupName { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HydraulicConditionViewModel"/> class.
        /// </summary>
        public HydraulicConditionViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HydraulicConditionViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="dataProvider">The data provider.</param>
        [InjectionConstructor]
        public HydraulicConditionViewModel(IMessenger messenger, IDataProvider dataProvider)
            : base(messenger, dataProvider)
        {
        }

        /// <summary>
        /// Determines whether [is condition custom].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is condition custom]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsConditionCustom
        {
            get { return _modelContainer.Condition == HydraulicConditionType.HydrogeologicalCondition; }
        }

        /// <summary>
        /// Gets Hydraulic condition name.
        /// </summary>
        public string ConditionTypeName
        {
            get { return LanguageProvider.Get(ConditionType.GetDescription()); }
        }

        /// <summary>
        /// Gets or sets the type of the condition.
        /// </summary>
        /// <value>
        /// The type of the condition.
        /// </value>
        public HydraulicConditionType ConditionType
        {
            get { return _modelContainer.Condition; }
            set
            {
                if (_modelContainer.Condition == value)
                    return;

                // Recorded before the model is changed, so the undo entry holds the old value and
                // the new one as a pair.
                DefaultChangeFactory.Current.OnChanging(this, "ConditionType", _modelContainer.Condition, value, "ConditionType Changed");
                _modelContainer.Condition = value;

                // Sent only when the value really changed, because the equality check above
                // returns early.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Model stores Zw as a plain double in meters; this wraps it as a UnitsNet Length so unit
        /// conversion happens in one place.
        /// </summary>
        public Length _zw
        {
            get { return Length.FromMeters(_modelContainer.Zw); }
            set { _modelContainer.Zw = value.Meters; }
        }

        /// <summary>
        /// Gets or sets the zw.
        /// </summary>
        /// <value>
        /// The zw.
        /// </value>
        public string Zw
        {
            get
            {
                // The error state is refreshed on every read, so a value made invalid by edits
                // elsewhere is flagged the next time the view reads it.
                CheckFieldInError("Zw", _validatable.CheckZw(_modelContainer.Zw), DataValueType.ZW);
                // Shown in meters or feet by the current unit system with two decimals, e.g. 3 m
                // reads "3.00" in metric and about "9.84" in imperial.
                return _zw.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry keeps the level as it was (UnitsNet holds no NaN); the check
                // lambda converts to meters because the validatable works on the stored meter value.
                _zw = this.SetPropertyNew(value, _zw, Zw, "Zw", DataValueType.ZW, _zw, x => _validatable.CheckZw(x.Meters));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #region IHydraulicConditionViewModel Members

        /// <summary>
        /// Creates the child view model.
        /// </summary>
        /// <param name="pressure">The pressure.</param>
        /// <returns></returns>
        protected override IPressureViewModel CreateChildViewModel(IPressure pressure)
        {
            // Each pressure row gets the wall side and the parent condition so its own validation
            // can judge Z and U against this side's settings.
            return new PressureViewModel(Messenger, pressure, _side, _modelContainer);
        }

        /// <summary>
        /// Sets the project.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Built after base.SetProjectContext because it needs the model container, current
            // scenario, wall and provider that the base sets up.
            _validatable = new HydraulicConditionValidatable(this._modelContainer, this._scenarioManager.CurrentScenario, this._wall, this._side, this._provider, false);
        }

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
            base.ResetValues();
        }

        /// <summary>
        /// Initialize current view model
        /// </summary>
        public override void SyncWithModel()
        {
            base.SyncWithModel();
        }

        /// <summary>
        /// Updates from model.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // ElevationDefinition is raised with no matching property in this class; bindings to
            // it rely on a member defined higher up the hierarchy.
            RaisePropertyChanged("ElevationDefinition");
            RaisePropertyChanged("ConditionType");
            RaisePropertyChanged("Zw");
            // IsConditionCustom depends on ConditionType, so it must be raised with it or
            // custom-only controls stay stale.
            RaisePropertyChanged("IsConditionCustom");
        }
        #endregion
    }
}
