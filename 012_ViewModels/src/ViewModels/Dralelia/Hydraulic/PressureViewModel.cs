using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// One water pressure point: elevation Z and pressure U, checked against the side and hydraulic
    /// condition it belongs to.
    /// </summary>
    public class PressureViewModel : HandleConversionViewModel<IDraleliaScenario>, IPressureViewModel
    {
        #region Attributes

        private SideType _side;
        private IHydraulicCondition _hydraulicCondition;
        private PressureValidatable _validatable;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PressureViewModel"/> class.
        /// </summary>
        public PressureViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PressureViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="pressure">The pressure.</param>
        /// <param name="side"></param>
        /// <param name="hydraulicCondition"></param>
        [InjectionConstructor]
        public PressureViewModel(IMessenger messenger, IPressure pressure, SideType side, IHydraulicCondition hydraulicCondition)
            : base(messenger)
        {
            // Side and parent condition are kept only to build the validatable in
            // SetProjectContext.
            this._side = side;
            // Model is get-only and set once here, so a view model never switches to another
            // pressure point.
            this.Model = pressure;
            this._hydraulicCondition = hydraulicCondition;
        }

        #region IPressureViewModel Members

        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public IPressure Model { get; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public int Number
        {
            get { return Model.Number; }
            set
            {
                // Number changes bypass undo and send no data-changed message, unlike Z and U.
                if (value == Model.Number)
                    return;

                Model.Number = value;
                RaisePropertyChanged("Number");
            }
        }

        /// <summary>
        /// Model.Z is kept in meters; this wraps it as a Length for display in meters or feet.
        /// </summary>
        public Length _z
        {
            get { return Length.FromMeters(Model.Z); }
            set { Model.Z = value.Meters; }
        }

        /// <summary>
        /// Gets or sets the z.
        /// </summary>
        /// <value>
        /// The z.
        /// </value>
        public string Z
        {
            get
            {
                // Z and U getters use _validatable, so SetProjectContext must run before the view
                // binds them.
                CheckFieldInError("Z", _validatable.CheckZ(Model.Z), DataValueType.Z);
                return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry keeps the level as it was; validation uses meters to match the
                // stored value.
                _z = this.SetPropertyNew(value, _z, Z, "Z", DataValueType.Z, _z, x => _validatable.CheckZ(x.Meters));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the u.
        /// </summary>
        /// <value>
        /// The u.
        /// </value>
        public string U
        {
            get
            {
                // U error text comes from the language resources, so the message follows the
                // chosen language.
                CheckFieldInError("U", _validatable.CheckU(Model.U), DataValueType.PressureU, LanguageProvider.GetError("PressureUError"));
                // U is stored in kN/m²; only the display is converted to lbf/ft² in imperial.
                return Model.U.FromKiloNewtonPerm2OrLbfrFt2(UndoRedoViewModel.CurrentSystemUnit, "N2");
            }
            set
            {
                // Unlike Z, U is stored straight as a double, so the NaN fallback and check work
                // on the raw stored number.
                Model.U = this.SetPropertyNew(value, Model.U, U, "U", DataValueType.PressureU, double.NaN, x => _validatable.CheckU(x), LanguageProvider.GetError("PressureUError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Sets the project.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Built from the current scenario; a new validatable is needed whenever the project
            // context changes.
            this._validatable = new PressureValidatable(this.Model, this._scenarioManager.CurrentScenario, this._wall, _hydraulicCondition, _side, this._provider);
        }

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Updates from model.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Number");
            RaisePropertyChanged("ElevationDefinition");
            RaisePropertyChanged("Z");
            RaisePropertyChanged("U");
        }

        #endregion
    }
}
