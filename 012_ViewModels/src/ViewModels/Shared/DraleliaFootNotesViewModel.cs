using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages.Shared;
using ViewModels.ViewModels.Dralelia;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    ///     Class DraleliaFootNotesViewModel.
    ///     Implements the <see cref="FootNotesViewModel{IDraleliaScenario}" />
    ///     Implements the <see cref="ViewModels.ViewModels.Shared.IDraleliaFootNotesViewModel" />
    /// </summary>
    /// <seealso cref="FootNotesViewModel{IDraleliaScenario}" />
    /// <seealso cref="ViewModels.ViewModels.Shared.IDraleliaFootNotesViewModel" />
    public class DraleliaFootNotesViewModel : FootNotesViewModel<IDraleliaScenario>, IDraleliaFootNotesViewModel
    {
        public DraleliaFootNotesViewModel()
        {
        }

        /// <summary>
        /// The Dralelia token scopes this instance to messages for the design module.
        /// </summary>
        [InjectionConstructor]
        public DraleliaFootNotesViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.Dralelia)
        {
        }

        /// <summary>
        /// The cancel message goes only to recipients of type IDraleliaViewModel.
        /// </summary>
        protected override void CancelCalculation()
        {
            // Send a message to the view model
            Messenger.Send<OnCancelCalculationMessage, IDraleliaViewModel>(new OnCancelCalculationMessage());
        }
    }
}
