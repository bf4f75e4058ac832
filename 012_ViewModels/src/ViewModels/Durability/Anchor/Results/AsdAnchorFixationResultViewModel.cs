/*
 * Shared base for the ASD fixation results. It reads the kernel check as an ASD check and derives
 * the Nan, NotAdmissible or Admissible status from the error text and the check's Valid flag. It
 * also formats the working and allowable loads for the current unit system. Subclasses fill the
 * section-specific strings, which stay empty here. Language-change messages trigger Update, so the
 * translated labels refresh.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using System.Windows;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public abstract class AsdAnchorFixationResultViewModel : AbstractAnchorFixationResultViewModel, IASDAnchorFixationResultViewModel
    {

        public AsdAnchorFixationResultViewModel()
            {}

        public AsdAnchorFixationResultViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result) : base(messenger, result)
        {
            // Only this constructor registers, so an instance built with the parameterless one
            // does not follow language changes.
            Messenger.Register<OnChangeLanguageMessage>(this, x => Update());
        }

        private IAbstractAsdAnchorFixationCheck _asdResult => Result as IAbstractAsdAnchorFixationCheck;

        public override ResultsComputationType ResultsComputationType
        {
            get
            {
                // Any error text, or a result that is not an ASD check, gives Nan before Valid is
                // read, so _asdResult is non-null past this point.
                if ((Errors != null && !Errors.IsNullOrEmpty()) || _asdResult == null)
                    return ResultsComputationType.Nan;
                if (!_asdResult.Valid) return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// The load values below fall back to zero while this is true, so they never read a missing
        /// ASD check.
        /// </summary>
        protected bool HasErrors => ResultsComputationType == ResultsComputationType.Nan;

        #region Properties

        public string Allowable => LanguageProvider.Get("Allowable");

        public string Shaft => LanguageProvider.Get("Shaft");

        public string Thread => LanguageProvider.Get("Thread");

        public string NetArea => LanguageProvider.Get("NetArea");

        private Force _allowableWorkingLoad
        {
            get
            {
                if (HasErrors)
                    return Force.Zero;
                // The kernel value is multiplied by 1000 before being taken as kilonewtons, so 0.5
                // becomes 500 kN; WorkingLoad is built the same way.
                return Force.FromKilonewtons(_asdResult.AllowableWorkingLoad * 1000);
            }
        }

        public string AllowableWorkingLoad => _allowableWorkingLoad.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        private Force _workingLoad
        {
            get
            {
                if (HasErrors)
                    return Force.Zero;
                return Force.FromKilonewtons(_asdResult.WorkingLoad * 1000);
            }
        }

        public string WorkingLoad => _workingLoad.FromKNewtonsOrKips(
            UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public bool IsTorrevan
        {
            get
            {
                // Short-circuits on a missing result or on errors before walking the fixation
                // context.
                return Result != null && !HasErrors &&
                       Result.AnchorFixationContext.AnchorFixation.AnchorType == AnchorType.TORREVAN;
            }
        }

        /// <summary>
        /// Empty by default; the Torrevan and ASDO subclasses override the ones they fill.
        /// </summary>
        public virtual string AllowableStress => "";

        public virtual string AllowableWorkingLoadInThreadSection => "";

        public virtual string AllowableStressInThreadSection => "";

        public virtual string AllowableWorkingLoadInShaftSection => "";
        public virtual string AllowableStressInTheShaftSection => "";

        #endregion

        #region Sismical methods

        /// <summary>
        /// When the anchorage has the seismic check on, gives the constant with two decimals
        /// followed by the LaTeX \cdot multiplication sign; otherwise an empty string.
        /// </summary>
        public string SismicalValue =>
            _asdResult.Anchorage.SismicalCheck
                ? Constants.ASDSismicalValue.ToString("F2") + "\\cdot"
                : "";

        #endregion

        #region Methods
        /// <summary>
        /// Base notifications run first; the section strings are raised by the subclasses that fill
        /// them.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(Allowable));
            RaisePropertyChanged(nameof(Shaft));
            RaisePropertyChanged(nameof(Thread));
            RaisePropertyChanged(nameof(NetArea));
            RaisePropertyChanged(nameof(WorkingLoad));
            RaisePropertyChanged(nameof(SismicalValue));
            RaisePropertyChanged(nameof(AllowableWorkingLoad));
            RaisePropertyChanged(nameof(IsTorrevan));
        }

        #endregion

        #region Overrides of HandleConversionViewModel<IDurabilityScenario>

        /// <summary>
        /// Nothing to reset or sync, because each value is read from the kernel result.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        #endregion
    }
}
