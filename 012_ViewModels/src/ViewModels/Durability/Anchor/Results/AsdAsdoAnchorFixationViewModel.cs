/*
 * Common base for the ASDO anchor and bolt results. It reads the kernel check as an ASDO ASD check
 * and fills the thread-section strings, leaving the shaft values to the anchor subclass. Valid,
 * like the status, becomes false when the result is not of that type or has errors.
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
    public abstract class AsdAsdoAnchorFixationViewModel : AsdAnchorFixationResultViewModel
    {

        public AsdAsdoAnchorFixationViewModel()
            {}

        [Unity.InjectionConstructor]
        public AsdAsdoAnchorFixationViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result)
            : base(messenger, result)
        { }

        /// <summary>
        /// A cast of its own, separate from the base's private one; when the result is not an ASDO
        /// check, both thread values are zero.
        /// </summary>
        private IAbstractAsdoAsdCheck _asdResult => Result as IAbstractAsdoAsdCheck;


        private Force _allowableStressInThreadSection
        {
            get
            {
                if (_asdResult == null || HasErrors)
                    return Force.Zero;
                return Force.FromKilonewtons(_asdResult.AllowableStressInThreadSection);
            }
        }

        public override string AllowableStressInThreadSection => _allowableStressInThreadSection.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        
        private Force _allowableWorkingLoadInThreadSection
        {
            get
            {
                if (_asdResult == null || HasErrors)
                    return Force.Zero;
                // Multiplied by 1000 before being taken as kilonewtons, so 0.2 becomes 200 kN.
                return Force.FromKilonewtons(_asdResult.AllowableWorkingLoadInThreadSection * 1000);
            }
        }

        public override string AllowableWorkingLoadInThreadSection => _allowableWorkingLoadInThreadSection.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        

        public override bool Valid => _asdResult == null || HasErrors 
            ? false : _asdResult.Valid;
        #region Methods
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(AllowableWorkingLoadInThreadSection));
            RaisePropertyChanged(nameof(AllowableStressInThreadSection));
            // IsBolt is raised here because each subclass fixes its own value.
            RaisePropertyChanged(nameof(IsBolt));
        }
        #endregion
    }
}
