/*
 * Anchor variant of the ASDO fixation result. On top of the thread-section values from its base,
 * it reads the kernel check as an anchor ASDO check to fill the shaft-section strings, and it
 * reports IsBolt as false. GetASdAnchorFixationViewModel builds it for non-Torrevan anchors when
 * isBolt is false.
 */
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class AsdAsdoAnchorViewModel : AsdAsdoAnchorFixationViewModel
    {

        public AsdAsdoAnchorViewModel()
            {}

        [Unity.InjectionConstructor]
        public AsdAsdoAnchorViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result)
            : base(messenger, result)
        { }

        /// <summary>
        /// A result that is not an anchor ASDO check makes both shaft values zero and Valid false.
        /// </summary>
        private IAnchorAsdoAsdCheck _asdResult => Result as IAnchorAsdoAsdCheck;
        
        private Force _allowableStressInTheShaftSection
        {
            get
            {
                if (_asdResult == null || HasErrors)
                    return Force.Zero;
                return Force.FromKilonewtons(_asdResult.AllowableStressInTheShaftSection);
            }
        }

        public override string AllowableStressInTheShaftSection => _allowableStressInTheShaftSection.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        private Force _allowableWorkingLoadInShaftSection
        {
            get
            {
                if (_asdResult == null || HasErrors)
                    return Force.Zero;
                // Multiplied by 1000 before being taken as kilonewtons, so 1.5 becomes 1500 kN.
                return Force.FromKilonewtons(_asdResult.AllowableWorkingLoadInShaftSection * 1000);
            }
        }

        public override string AllowableWorkingLoadInShaftSection => _allowableWorkingLoadInShaftSection.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        
        public override bool Valid => _asdResult == null
            || HasErrors ? false : _asdResult.Valid;

        public override bool IsBolt => false;
        #region Methods
        /// <summary>
        /// Base notifications run first, then the two shaft strings this subclass adds.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(AllowableWorkingLoadInShaftSection));
            RaisePropertyChanged(nameof(AllowableStressInTheShaftSection));
        }
        #endregion
    }
}
