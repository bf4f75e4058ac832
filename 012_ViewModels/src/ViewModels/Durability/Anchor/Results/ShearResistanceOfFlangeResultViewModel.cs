/*
 * Shows the flange shear resistance check as the resistance and the design force in kN or kips,
 * plus a pass/fail flag. Both constructors start with an empty check, so bindings have an object
 * to read before a real one is assigned. A new check appears on screen only after Update raises
 * the change notifications.
 */
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Unity;
using Business.Durability.Interface;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class ShearResistanceOfFlangeResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IShearResistanceOfFlangeResultViewModel
    {
        public ShearResistanceOfFlangeResultViewModel()
            : base(null, RegisterToken.None)
        {
            Result = new ShearResistanceFlangeCheck();
        }

        [InjectionConstructor]
        public ShearResistanceOfFlangeResultViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.All)
        {
            Result = new ShearResistanceFlangeCheck();
        }

        public IShearResistanceFlangeCheck Result { get; set; }

        public string RvfRd
        {
            // RVfRd is a method on the check, so it is evaluated again on every read. A value of
            // 0.5 is shown as 500 kN before unit conversion.
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.RVfRd() * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
        }

        public string Fed
        {
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.Fed * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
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

        public override void Update()
        {
            RaisePropertyChanged(() => RvfRd);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => Valid);
        }
    }
}
