/*
 * Presents the outcome of a Eurocode swivel plate check as text and pass/fail flags for binding.
 * Whoever owns the view model assigns Result and then calls Update, because Result is a plain
 * auto-property that raises no change notification of its own. Each getter reads straight from the
 * check on every call and caches nothing. Lengths held in meters are converted to the current unit
 * system, and forces are shown in kN or kips. While Result is null, every text property shows "0"
 * and every flag is false.
 */
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces;
using Business.Durability.Anchor;
using Business.Durability;
using Business.Shared;
using Unity;
using Business.Durability.Interface;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EurocodeSwivelResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEurocodeSwivelResultViewModel
    {
        /// <summary>
        /// The parameterless constructor passes no messenger and RegisterToken.None. It fills
        /// Result only in design mode, with a check built from default inputs, so the designer has
        /// values to show.
        /// </summary>
        public EurocodeSwivelResultViewModel() : base(null, RegisterToken.None)
        {
            if (IsInDesignMode)
                Result = new EurocodeSwivelCheck(new DurabilityScenario(), new SheetSection(), new Business.Durability.Anchor.Anchorage(), new WallAnchorParameters(), new AnchorContext(), new Plate(true), new GammaFactors());
        }

        /// <summary>
        /// Unity uses this constructor. It leaves Result null, so the view shows zeros until a
        /// check is assigned.
        /// </summary>
        [InjectionConstructor]
        public EurocodeSwivelResultViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {

        }

        /// <summary>
        /// Holds the check being shown. Replacing it changes nothing on screen until Update is
        /// called.
        /// </summary>
        public IEurocodeSwivelCheck Result { get; set; }

        public string Bsp
        {
            // Lengths come from the check in meters. For example, Bsp = 0.25 becomes a 0.25 m
            // Length, which FromMillimetersOrInches formats for the current unit system with one
            // of the two given format strings.
            get { return Result == null ? "0" : Length.FromMeters(Result.Bsp).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string BspMax
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.BspMax).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public bool BspValid
        {
            // Validity flags fall back to false, not true, when there is no result, so a missing
            // check is never shown as passed.
            get { return Result != null && Result.BspValid; }
        }

        public string Hsp
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.Hsp).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string HspMax
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.HspMax).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public bool HspValid
        {
            get { return Result != null && Result.HspValid; }
        }

        public string Dsg
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.Dsg).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string DsgMin
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.DsgMin).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public bool DsgValid
        {
            get { return Result != null && Result.DsgValid; }
        }

        public string Tsg
        {
            // The Tsg properties read the check's Tsp, TspMin and TspValid members.
            get { return Result == null ? "0" : Length.FromMeters(Result.Tsp).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public string TsgMin
        {
            get { return Result == null ? "0" : Length.FromMeters(Result.TspMin).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); }
        }

        public bool TsgValid
        {
            get { return Result != null && Result.TspValid; }
        }

        public string Fed
        {
            // Fed and the resistances are held in meganewtons and shown in kN or kips, like the
            // plate result models.
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.Fed * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string Frdl1
        {
            // Multiplying by 1000 turns the stored value into kilonewtons. A stored FRDL1 of 0.42
            // gives 420 kN before FromKNewtonsOrKips converts it for the current unit system.
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.FRDL1 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public bool Frdl1Valid
        {
            get { return Result != null && Result.FRDL1Valid; }
        }

        public string Frdl2
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.FRDL2 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public bool Frdl2Valid
        {
            get { return Result != null && Result.FRDL2Valid; }
        }

        public string Floc
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.Floc * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public bool FlocValid
        {
            get { return Result != null && Result.FlocValid; }
        }

        public bool Valid
        {
            // The overall result comes from the check itself, not from combining the separate
            // flags above.
            get { return Result != null && Result.Valid; }
        }

        /// <summary>
        /// Both overrides do nothing here, because the view model only reads from Result.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises a change notification for every displayed property so bindings re-read them from
        /// the current Result. Call it after assigning Result or after the check's values change.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => Bsp);
            RaisePropertyChanged(() => BspMax);
            RaisePropertyChanged(() => BspValid);
            RaisePropertyChanged(() => Hsp);
            RaisePropertyChanged(() => HspMax);
            RaisePropertyChanged(() => HspValid);
            RaisePropertyChanged(() => Dsg);
            RaisePropertyChanged(() => DsgMin);
            RaisePropertyChanged(() => DsgValid);
            RaisePropertyChanged(() => Dsg);
            RaisePropertyChanged(() => DsgMin);
            RaisePropertyChanged(() => DsgValid);
            RaisePropertyChanged(() => Tsg);
            RaisePropertyChanged(() => TsgMin);
            RaisePropertyChanged(() => TsgValid);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => Frdl1);
            RaisePropertyChanged(() => Frdl1Valid);
            RaisePropertyChanged(() => Frdl2);
            RaisePropertyChanged(() => Frdl2Valid);
            RaisePropertyChanged(() => Floc);
            RaisePropertyChanged(() => FlocValid);
            RaisePropertyChanged(() => Valid);
        }
    }
}
