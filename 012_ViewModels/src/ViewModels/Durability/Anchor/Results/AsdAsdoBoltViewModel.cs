/*
 * Bolt variant of the ASDO fixation result; it adds nothing to its base's thread-section values
 * except reporting IsBolt as true.
 */
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class AsdAsdoBoltViewModel : AsdAsdoAnchorFixationViewModel
    {

        public AsdAsdoBoltViewModel()
            {}

        [Unity.InjectionConstructor]
        public AsdAsdoBoltViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result)
            : base(messenger, result)
        { }

        public override bool IsBolt => true;
    }
}
