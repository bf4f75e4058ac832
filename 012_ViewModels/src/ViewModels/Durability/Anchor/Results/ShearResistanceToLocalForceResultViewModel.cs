/*
 * Shows the steps of the sheet pile check for shear resistance to a local transverse force:
 * section and waling lengths, intermediate forces and factors, and the comparisons that lead to
 * the final flag. Getters read the check on each call, so a new Result or a recomputed check
 * reaches the view only after Update raises notifications for every property. Lengths are held in
 * meters, and forces are multiplied by 1000 into kilonewtons before conversion to the current unit
 * system. Values tied to the section also need SheetSection and fall back to "0" when it is
 * missing.
 */
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Unity;
using Business.Durability.Interface;
using ViewModels.Shared;
using Common.Language;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class ShearResistanceToLocalForceResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IShearResistanceToLocalForceResultViewModel
    {
        /// <summary>
        /// The parameterless constructor leaves Result null, so every value shows "0" and every
        /// flag is false. Only the Unity constructor creates an empty check.
        /// </summary>
        public ShearResistanceToLocalForceResultViewModel()
            : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public ShearResistanceToLocalForceResultViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.All)
        {
            Result = new ShearResistanceToLocalTransverseForceCheck();
        }

        public IShearResistanceToLocalTransverseForceCheck Result { get; set; }

        /// <summary>
        /// False when there is no result. Otherwise true unless the wall anchor case is
        /// Double_Case_E_A_E or Double_Case_F_A_E. Once Result is set, this getter expects
        /// WallAnchorParameters and its EurocodeCase to be present.
        /// </summary>
        public bool IsCaseNot75b
        {
            get
            {
                if (Result == null)
                    return false;

                return Result.WallAnchorParameters.EurocodeCase.Case != Business.Durability.Anchor.EnumEurocodeAnchoringCase.Double_Case_E_A_E &&
                       Result.WallAnchorParameters.EurocodeCase.Case != Business.Durability.Anchor.EnumEurocodeAnchoringCase.Double_Case_F_A_E;
            }
        }

        public string WalingTranslation
        {
            // Looks up the localized text for the "Waling_" key on each read instead of storing
            // it.
            get { return LanguageProvider.Get("Waling_"); }
        }

        public string Epsilon
        {
            // Falls back to "0" when Result, SheetSection or Epsilon is null. Otherwise the value
            // is formatted with "F3" and no unit conversion.
            get { return Result?.SheetSection?.Epsilon == null ? "0" : Result.SheetSection.Epsilon.FromDouble("F3", ""); }
        }

        public string Sec
        {
            get { return Result?.SheetSection == null ? "0" : Length.FromMeters(Result.SheetSection.Sec).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string SPrime
        {
            // Needs both SheetSection and the waling in WalingContext. If either is missing, it
            // shows "0".
            get { return Result?.SheetSection == null || Result.WalingContext?.Waling == null ? "0" : Length.FromMeters(Result.WalingContext.Waling.SPrime).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string SMin
        {
            // SMin and Ss are read from the check itself, but they still show "0" whenever
            // SheetSection is missing.
            get { return Result?.SheetSection == null ? "0" : Length.FromMeters(Result.Smin).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public bool SMoreThanSec
        {
            // True only when SheetSection exists and WalingContext.S is strictly greater than Sec,
            // so equal values give false. WalingContext is expected to be set whenever
            // SheetSection is.
            get { return Result?.SheetSection != null && Result.WalingContext.S > Result.SheetSection.Sec; }
        }

        public string Ss
        {
            get { return Result?.SheetSection == null ? "0" : Length.FromMeters(Result.Ss).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string E
        {
            get { return Result?.SheetSection == null ? "0" : Length.FromMeters(Result.SheetSection.Eccentricity).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string EccentricityValue1
        {
            get { return Result?.SheetSection == null ? "0" : Length.FromMeters(Result.SheetSection.EccentricityValue1).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string Rp0
        {
            // Rp0 is guarded by SheetSection like the lengths, while the forces below need only
            // Result. An Rcr of 1.2 shows as 1200 kN before unit conversion.
            get { return Result?.SheetSection == null ? "0" : Force.FromKilonewtons(Result.Rp0 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string Rcr
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.Rcr * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string Lambda
        {
            // Lambda, Xi and FinalAdditionValue are plain numbers with no unit conversion,
            // formatted with "N2".
            get { return Result == null ? "0" : Result.Lambda.FromDouble("N2", ""); }
        }

        public string Xi
        {
            get { return Result == null ? "0" : Result.Xi.FromDouble("N2", ""); }
        }

        public string RpRd
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.RpRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string ReRd
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.ReRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string RcRd
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.RcRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string RcRdDiv2
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.RcRdDiv2 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string Fed
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.Fed * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public bool FedLesserThanHalfRcRD
        {
            // Taken directly from the check's FedLesserThanHalfRcRd. False when there is no
            // result.
            get { return Result != null && Result.FedLesserThanHalfRcRd; }
        }

        public string FinalAdditionValue
        {
            get { return Result == null ? "0" : Result.FinalAdditionValue.FromDouble("N2", ""); }
        }

        public bool Valid
        {
            get { return Result != null && Result.Valid; }
        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises change notifications for every displayed property, including IsCaseNot75b and the
        /// translated waling label, so bindings re-read them after Result is set or the check is
        /// recomputed.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => Epsilon);
            RaisePropertyChanged(() => WalingTranslation);
            RaisePropertyChanged(() => Sec);
            RaisePropertyChanged(() => SPrime);
            RaisePropertyChanged(() => SMoreThanSec);
            RaisePropertyChanged(() => E);
            RaisePropertyChanged(() => EccentricityValue1);
            RaisePropertyChanged(() => SMin);
            RaisePropertyChanged(() => Ss);
            RaisePropertyChanged(() => Rp0);
            RaisePropertyChanged(() => Rcr);
            RaisePropertyChanged(() => Lambda);
            RaisePropertyChanged(() => Xi);
            RaisePropertyChanged(() => RpRd);
            RaisePropertyChanged(() => ReRd);
            RaisePropertyChanged(() => RcRd);
            RaisePropertyChanged(() => RcRdDiv2);
            RaisePropertyChanged(() => FedLesserThanHalfRcRD);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => FinalAdditionValue);
            RaisePropertyChanged(() => IsCaseNot75b);
        }
    }
}
