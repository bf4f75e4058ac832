/*
 * Edits the force F of one linear load. Reading F validates it with LinearLoadsValidatable and
 * formats it in the current unit system. Writing F goes through SetPropertyNew and announces the
 * change. SetProjectContext creates the validator, so it must run before F is read.
 */
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class LinearLoadsViewModel : WallLoadsViewModel, ILinearLoadsViewModel
    {
        public LinearLoadsViewModel() { }

        [InjectionConstructor]
        public LinearLoadsViewModel(IMessenger messenger, ILinearLoads loads) : base(messenger, loads) { }

        public ILinearLoads Model => _loads as ILinearLoads;

        public string F
        {
            get
            {
                // Unlike the distributed-load fields, no custom error text is passed here.
                CheckFieldInError(nameof(F), _linearLoadsValidatable.CheckF(Model.F), DataValueType.LoadsF);

                return Model.F.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit);
            }
            set
            {
                // NaN is the fallback for SetPropertyNew. The data-changed message goes to
                // IDraleliaViewModel recipients.
                Model.F = SetPropertyNew(value, Model.F, F, nameof(F), DataValueType.LoadsF, double.NaN, x => _linearLoadsValidatable.CheckF(x));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Null until SetProjectContext has set a LinearLoadsValidatable.
        /// </summary>
        private LinearLoadsValidatable _linearLoadsValidatable => _validatable as LinearLoadsValidatable;

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Built after the base call, so it reads the scenario and wall that call leaves in
            // place.
            _validatable = new LinearLoadsValidatable(Model, _scenarioManager.CurrentScenario, _wall, _provider);
        }
        public override void Update()
        {
            base.Update();
            // F is raised again so it is reconverted to the current units and re-checked.
            RaisePropertyChanged(nameof(F));
        }
    }
}
