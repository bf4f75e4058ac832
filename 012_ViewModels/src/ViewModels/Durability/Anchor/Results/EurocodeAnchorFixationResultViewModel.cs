/*
 * Formats a Eurocode anchor fixation check for display: partial safety factors, material
 * strengths, reduced areas, reactions and resistances, plus ULS and SLS validity flags. The result
 * supplied to the base is cast to the Eurocode check interface. HasErrors is derived from the
 * computed status, and each numeric property reads that flag first, returning zero when there is
 * nothing valid to show. Private or underscore-prefixed typed quantities feed public string
 * properties that format in the current unit system. Update raises notifications for every
 * displayed property after the base update.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using System;
using Unity;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EurocodeAnchorFixationResultViewModel : AbstractAnchorFixationResultViewModel, IEurocodeAnchorFixationResultViewModel
    {
        public EurocodeAnchorFixationResultViewModel()
        {
            // At design time a sample check is built with NaN Gamma0 and GammaMtser, which the NaN
            // guards below turn into zero.
            if (IsInDesignMode)
            {
                Result = new AnchorEurocodeCheck
                (
                    new DurabilityScenario(),
                    new Anchorage(),
                    new AnchorContext(),
                    new SheetSection(),
                    new GammaFactors { Gamma0 = double.NaN, GammaMtser = double.NaN }
                );
            }
        }

        [InjectionConstructor]
        public EurocodeAnchorFixationResultViewModel
        (
            IMessenger messenger,
            IAbstractAnchorFixationCheck result
        )
        : base(messenger, result)
        {

        }

        /// <summary>
        /// This is null when there is no result or when the result is not a Eurocode fixation
        /// check, and every such case is treated as Nan.
        /// </summary>
        private IAbstractEurocodeAnchorFixationCheck _ec35Result => Result as IAbstractEurocodeAnchorFixationCheck;

        public override ResultsComputationType ResultsComputationType
        {
            get
            {
                // && binds before ||, so any non-empty error text or a missing Eurocode result
                // gives Nan before validity is checked.
                if (Errors != null && !Errors.IsNullOrEmpty() || _ec35Result == null)
                {
                    return ResultsComputationType.Nan;
                }

                if (!_ec35Result.Valid)
                {
                    return ResultsComputationType.NotAdmissible;
                }

                return ResultsComputationType.Admissible;
            }
        }
        
        public override bool IsBolt
        {
            get
            {
                if (_ec35Result == null)
                {
                    return false;
                }

                return _ec35Result.IsBolt;
            }
        }

        /// <summary>
        /// Every property that dereferences _ec35Result without a null check relies on this being
        /// true whenever that cast returned null.
        /// </summary>
        private bool HasErrors => ResultsComputationType == ResultsComputationType.Nan;

        /// <summary>
        /// A NaN factor is shown as 0 instead of NaN. For example, the design-time GammaMtser of
        /// NaN yields 0 before F2 formatting.
        /// </summary>
        public double _gamma0 => HasErrors || Double.IsNaN(_ec35Result.GammaFactors.Gamma0) ? 0 : _ec35Result.GammaFactors.Gamma0;

        public string Gamma0 => _gamma0.FromDouble("F2", "");

        public double _gamma1 => HasErrors || Double.IsNaN(_ec35Result.GammaFactors.Gamma1) ? 0 : _ec35Result.GammaFactors.Gamma1;

        public string Gamma1 => _gamma1.FromDouble("F2", "");

        public double _gamma2 => HasErrors || Double.IsNaN(_ec35Result.GammaFactors.Gamma2) ? 0 : _ec35Result.GammaFactors.Gamma2;

        public string Gamma2 => _gamma2.FromDouble("F2", "");

        public double _gammaMtSer => HasErrors || Double.IsNaN(_ec35Result.GammaFactors.GammaMtser) ? 0 : _ec35Result.GammaFactors.GammaMtser;

        public string GammaMtSer => _gammaMtSer.FromDouble("F2", "");

        public ISheetSection SheetSection => _ec35Result?.SheetSection;

        private IAnchorFixationContext AnchorContext => _ec35Result?.AnchorFixationContext;

        /// <summary>
        /// Fy is taken as megapascals and converted by unit system, with one format given for each
        /// system.
        /// </summary>
        private Pressure _fy => AnchorContext?.AnchorFixation == null ? Pressure.Zero : Pressure.FromMegapascals(AnchorContext.AnchorFixation.Fy);

        public string Fy => _fy.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// This is formatted with two decimals directly, so it does not follow the unit system.
        /// </summary>
        public string Kt => AnchorContext == null ? "0" : AnchorContext.Kt.ToString("F2");

        /// <summary>
        /// The stored reaction is multiplied by 1000 before being read as kilonewtons, so a stored
        /// 0.5 becomes 500 kN. The same scaling applies to every force below.
        /// </summary>
        public Force _ruls => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.ReactionULS * 1000);

        public string RUls => _ruls.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _rsls => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.ReactionSLS * 1000);

        public string RSls => _rsls.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        private Pressure _fua => AnchorContext?.AnchorFixation == null ? Pressure.Zero : Pressure.FromMegapascals(AnchorContext.AnchorFixation.Fua);

        public string Fua => _fua.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// The null test is on AnchorFixation, but the area itself is read from the context's AsRed
        /// value.
        /// </summary>
        private Area _asRed => AnchorContext?.AnchorFixation == null ? Area.Zero : Area.FromSquareMeters(AnchorContext.AsRed);

        public string As => _asRed.FromMeters2OrFeet2ByMetersORFeet(UndoRedoViewModel.CurrentSystemUnit, "F4");

        private Area _agRed => AnchorContext?.AnchorFixation == null ? Area.Zero : Area.FromSquareMeters(AnchorContext.AgRed);

        public string Ag => _agRed.FromMeters2OrFeet2ByMetersORFeet(UndoRedoViewModel.CurrentSystemUnit, "F4");

        /// <summary>
        /// Compares the formatted area strings after parsing them back to numbers, with ties
        /// picking A_s. For example, "0.0012" against "0.0015" gives "A_s".
        /// </summary>
        public string SmallestAsOrAgInFormula => Convert.ToDouble(As) <= Convert.ToDouble(Ag) ? "A_s" : "A_g";

        public Force _fttRed => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.FttRd * 1000);

        public string FttRed => _fttRed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _ftgRed => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.FtgRd * 1000);

        public string FtgRed => _ftgRed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _ftRd => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.FtRd * 1000);

        public string FtRd => _ftRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Without a usable result the check is reported as failing, not passing.
        /// </summary>
        public bool UlsValid => HasErrors ? false : _ec35Result.UlsValid;

        public Force _ftSer => HasErrors ? Force.Zero : Force.FromKilonewtons(_ec35Result.Ftser * 1000);

        public string FtSer => _ftSer.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public bool SlsValid => HasErrors ? false : _ec35Result.SlsValid;

        /// <summary>
        /// Valid holds only for Admissible, so both Nan and NotAdmissible read as invalid.
        /// </summary>
        public override bool Valid => ResultsComputationType == ResultsComputationType.Admissible;

        /// <summary>
        /// The names raised here are plain strings and must match the property names exactly, or
        /// the bound views will not refresh.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged("ResultsComputationType");
            RaisePropertyChanged("Errors");
            RaisePropertyChanged("IsBolt");
            RaisePropertyChanged("AnchorOrBoltUnit");
            RaisePropertyChanged("Gamma0");
            RaisePropertyChanged("Gamma1");
            RaisePropertyChanged("Gamma2");
            RaisePropertyChanged("GammaMtSer");
            RaisePropertyChanged("Fy");
            RaisePropertyChanged("Kt");
            RaisePropertyChanged("RUls");
            RaisePropertyChanged("RSls");
            RaisePropertyChanged("Fua");
            RaisePropertyChanged("As");
            RaisePropertyChanged("Ag");
            RaisePropertyChanged("FttRed");
            RaisePropertyChanged("FtgRed");
            RaisePropertyChanged("FtRd");
            RaisePropertyChanged("UlsValid");
            RaisePropertyChanged("FtSer");
            RaisePropertyChanged("SlsValid");
            RaisePropertyChanged("Valid");
        }

        public override void ResetValues()
        {
            
        }

        public override void SyncWithModel()
        {
            
        }
    }
}
