/*
 * Presents a Eurocode anchor case. Title combines a sheet-pile letter with the case name, and
 * DisplayedTitle translates the case name. IsSwivelPresent and AcceptUPile are read straight from
 * the case cast to IEurocodeAnchorCase.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class EurocodeAnchorCaseViewModel : AnchorCaseViewModel, IEurocodeAnchorCaseViewModel
    {

        /// <summary>
        /// Gets the title of the case.
        /// </summary>
        public override string Title
        {
            get
            {
                // The letter defaults to "Z" when any link from scenario to sheet section is
                // missing.
                string sheetPileType = string.Empty;
                var s = _scenarioManager?.CurrentScenario?.HeadWall?.MainPicker?.SheetSection;
                if (s != null)
                {
                    // "U" applies only when the section is not a ZPile and the case does not have
                    // exactly two bolts. For example, a non-Z section with 2 bolts still gives
                    // "Z".
                    var type = _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection.Type != SheetPileType.ZPile &&
                                AnchorCase.NumberOfBolt != 2 ? "U" : "Z";
                    sheetPileType = type;
                }
                else
                    sheetPileType = "Z";

                // For example, a non-Z section, one bolt and case K give "Eurocode_U_K".
                return $"Eurocode_{sheetPileType}_{EurocodeAnchorCase.Case}";
            }
        }

        /// <summary>
        /// The cast is re-evaluated on each read, so it follows the base class's AnchorCase.
        /// </summary>
        public IEurocodeAnchorCase EurocodeAnchorCase => AnchorCase as IEurocodeAnchorCase;

        public EurocodeAnchorCaseViewModel()
        {
        }

        [InjectionConstructor]
        public EurocodeAnchorCaseViewModel(IMessenger messenger, IAnchorCase anchorCase)
            : base(messenger, anchorCase)
        {

        }


        /// <summary>
        /// Gets the translated title of the case.
        /// </summary>
        public override string DisplayedTitle => LanguageProvider.Get(EurocodeAnchorCase.Case.ToString());


        public bool IsSwivelPresent => EurocodeAnchorCase.IsSwivelPresent;

        public bool AcceptUPile => EurocodeAnchorCase.AcceptUPile;
    }
}
