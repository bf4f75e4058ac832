/*
 * Footnotes view model for the Durability module, registered under the Durability token.
 */
using Business.Durability.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    ///     Class DurabilityFootNotesViewModel.
    ///     Implements the <see cref="FootNotesViewModel{IDurabilityScenario}" />
    ///     Implements the <see cref="IDurabilityFootNotesViewModel" />
    /// </summary>
    /// <seealso cref="FootNotesViewModel{IDurabilityScenario}" />
    /// <seealso cref="IDurabilityFootNotesViewModel" />
    public class DurabilityFootNotesViewModel : FootNotesViewModel<IDurabilityScenario>,
        IDurabilityFootNotesViewModel
    {
        public DurabilityFootNotesViewModel()
        {
        }

        /// <summary>
        /// The Durability token limits this instance to messages for this module.
        /// </summary>
        [InjectionConstructor]
        public DurabilityFootNotesViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.Durability)
        {
        }

        /// <summary>
        /// Cancelling from these footnotes does nothing, whereas the Dralelia footnotes send a
        /// cancel message to their module.
        /// </summary>
        protected override void CancelCalculation()
        {
        }
    }
}
