/*
 * Shows the web tensile resistance check as the resistance RtwRd and the design force Fed in kN or
 * kips, plus an overall pass flag. The Unity constructor starts with an empty check, while the
 * parameterless one leaves Result null. With no result, both forces show "0" and Valid is false.
 * Values reach the view only when Update raises change notifications.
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
    public class TensileResistanceWebsResultViewModel : HandleConversionViewModel<IDurabilityScenario>, ITensileResistanceWebsResultViewModel
    {
        public TensileResistanceWebsResultViewModel()
            : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public TensileResistanceWebsResultViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.All)
        {
            Result = new TensileResistanceWebsCheck();
        }

        public ITensileResistanceWebsCheck Result { get; set; }

        public string RtwRd
        {
            // Stored forces are multiplied by 1000 into kilonewtons. An RtwRd of 0.8 shows as 800
            // kN, or as kips, depending on the current unit system.
            get { return Result == null ? "0" : Force.FromKilonewtons(Result.RtwRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); }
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
            RaisePropertyChanged(() => RtwRd);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => Valid);
        }
    }
}
