using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// ASD result view model for Torrevan anchors. It fills AllowableStress and always reports IsBolt
    /// as false.
    /// </summary>
    public class AsdTorrevanAnchorFixationResultViewModel : AsdAnchorFixationResultViewModel
    {

        public AsdTorrevanAnchorFixationResultViewModel()
            {}


        [Unity.InjectionConstructor]
        public AsdTorrevanAnchorFixationResultViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result)
            : base(messenger, result)
        { }

        private ITorrevanAsdCheck _asdResult => Result as ITorrevanAsdCheck;

        private Force _allowableStress
        {
            get
            {
                if (_asdResult == null || HasErrors)
                    return Force.Zero;
                // Unlike the working loads, the stress is taken as kilonewtons as given, without
                // the factor of 1000.
                return Force.FromKilonewtons(_asdResult.AllowableStressNetArea);
            }
        }

        public override string AllowableStress => _allowableStress.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// False when the result is not an Torrevan ASD check or there are errors.
        /// </summary>
        public override bool Valid => _asdResult == null || HasErrors 
            ? false : _asdResult.Valid;

        public override bool IsBolt => false;
        #region Methods
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(AllowableStress));
        }

        #endregion
    }
}
