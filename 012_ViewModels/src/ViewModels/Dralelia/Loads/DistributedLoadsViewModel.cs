/*
 * Edits one distributed load, made of Q1, Q2 and the level Z2. Each property reads its value from
 * the model and converts it to the current unit system. Reading a property also checks it and
 * flags the field, and writing it goes through SetPropertyNew, then sends a data-changed message.
 * Checks use a DistributedLoadsValidatable that SetProjectContext creates. That call must come
 * before any property is read.
 */
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class DistributedLoadsViewModel : WallLoadsViewModel, IDistributedLoadsViewModel
    {
        public DistributedLoadsViewModel() { }

        [InjectionConstructor]
        public DistributedLoadsViewModel(IMessenger messenger, IDistributedLoads loads) : base(messenger, loads) { }

        public IDistributedLoads Model => _loads as IDistributedLoads;

        public string Q1
        {
            get
            {
                // Reading the property re-runs the check, so the field's error state updates every
                // time the view binds.
                CheckFieldInError("Q1", _distributedLoadsValidatable.CheckQ(Model.Q1), DataValueType.DistributedLoadsQ, LanguageProvider.GetError("LoadsQ1Error"));
                return Model.Q1.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit);
            }
            set
            {
                // The result of SetPropertyNew is stored in Q1, with NaN as the fallback. Once it
                // is stored, a data-changed message goes to IDraleliaViewModel recipients.
                Model.Q1 = SetPropertyNew(value, Model.Q1, Q1, nameof(Q1), DataValueType.DistributedLoadsQ, double.NaN, x => _distributedLoadsValidatable.CheckQ(x), LanguageProvider.GetError("LoadsQ1Error"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Picks the elevation-style message or the depth-style message from the scenario's
        /// elevation definition. Both embed the base level _z in the current unit, and the depth
        /// form also goes through ToStrDepth.
        /// </summary>
        protected string _z2Error
        {
            get
            {
                if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                {
                    return string.Format(LanguageProvider.GetError("LoadsZ2Error"), _z.FromMetersOrFeet(CurrentSystemUnit));
                }
                else
                {
                    return string.Format(LanguageProvider.GetError("LoadsZ2ErrorDepth"), _z.FromMetersOrFeet(CurrentSystemUnit).ToStrDepth());
                }
            }
        }

        /// <summary>
        /// The model stores Z2 in meters; this wraps it as a Length so unit conversion can be
        /// applied on display.
        /// </summary>
        public Length _z2
        {
            get { return Length.FromMeters(Model.Z2); }
            set { Model.Z2 = value.Meters; }
        }

        public string Z2
        {
            get
            {
                CheckFieldInError("Z2", _distributedLoadsValidatable.CheckZ2(Model.Z2), DataValueType.Z, _z2Error);
                return _z2.FromMetersOrFeet(CurrentSystemUnit);
            }
            set
            {
                // Unlike Q1 and Q2, the fallback here is the current _z2, not NaN, and the check
                // receives the value converted to meters.
                _z2 = SetPropertyNew(value, _z2, Z2, nameof(Z2), DataValueType.Z, _z2, x => _distributedLoadsValidatable.CheckZ2(x.Meters), _z2Error);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string Q2
        {
            get
            {
                CheckFieldInError("Q2", _distributedLoadsValidatable.CheckQ(Model.Q2), DataValueType.DistributedLoadsQ, LanguageProvider.GetError("LoadsQ2Error"));
                return Model.Q2.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit);
            }
            set
            {
                Model.Q2 = SetPropertyNew(value, Model.Q2, Q2, nameof(Q2), DataValueType.DistributedLoadsQ, double.NaN, x => _distributedLoadsValidatable.CheckQ(x), LanguageProvider.GetError("LoadsQ2Error"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Null when _validatable is not a DistributedLoadsValidatable, for example before
        /// SetProjectContext has run.
        /// </summary>
        private DistributedLoadsValidatable _distributedLoadsValidatable => _validatable as DistributedLoadsValidatable;

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Built after the base call, so it uses the scenario and wall that call leaves in
            // place.
            _validatable = new DistributedLoadsValidatable(Model, _scenarioManager.CurrentScenario, _wall, _provider);
        }
        public override void Update()
        {
            base.Update();
            // Q1, Z2 and Q2 are raised again so their getters reconvert them to the current units
            // and re-check them.
            RaisePropertyChanged(nameof(Q1));
            RaisePropertyChanged(nameof(Z2));
            RaisePropertyChanged(nameof(Q2));
        }
    }
}
