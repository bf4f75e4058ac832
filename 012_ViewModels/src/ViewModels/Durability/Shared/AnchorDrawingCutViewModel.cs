/*
 * Chooses which wall, head wall or anchor wall, a drawing cut shows, on top of the base
 * drawing-cut behaviour. The selected index points into WallTypes, and the overridden _wall
 * property turns that choice into a wall of the current scenario. The anchor wall is used only
 * when the scenario has one and anchor mode is off. Changing the selection triggers Update, which
 * redraws and refreshes whether the choice is shown.
 */
using System.Collections.Generic;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;
using Common.Configuration;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class AnchorDrawingCutViewModel : DrawingCutViewModel, IAnchorDrawingCutViewModel
    {
        private int _wallTypesSelectedIndex;

        /// <summary>
        /// The order matters because WallTypesSelectedIndex indexes this list: 0 is the head wall
        /// (the default) and 1 is the anchor wall.
        /// </summary>
        public List<WallDisplayType> WallTypes { get; } = new List<WallDisplayType>() { WallDisplayType.HeadWall, WallDisplayType.AnchorWall };

        public AnchorDrawingCutViewModel()
        {
            
        }

        [InjectionConstructor]
        public AnchorDrawingCutViewModel(IDurabilityCalculationProvider calculationProvider, IMessenger messenger)
            :base(calculationProvider,messenger)
        {
        }

        /// <summary>
        /// Gets wether the drawing type is visible or not.
        /// </summary>
        public bool ShowDrawingCutWallChoice => _scenarioManager.CurrentScenario.IsAnchorWallPresent && !ConfigurationHandler.DurabilityIsAnchorMode;

        public int WallTypesSelectedIndex {
            get => _wallTypesSelectedIndex;
            set {
                // A value of -1 (a selector with nothing picked) is ignored and keeps the previous
                // wall, and an unchanged value skips a redundant redraw.
                if (value == _wallTypesSelectedIndex || value == -1)
                    return;

                _wallTypesSelectedIndex = value;

                Update();

                RaisePropertyChanged(nameof(SelectedDrawingCutTypeIndex));
            }
        }

        protected override IWall _wall {
            get {
                // If the anchor wall is selected but absent, or anchor mode is on, the head wall
                // is used instead; for example, index 1 with no anchor wall yields HeadWall.
                if(WallTypes[WallTypesSelectedIndex] == WallDisplayType.AnchorWall && _scenarioManager.CurrentScenario.IsAnchorWallPresent && !ConfigurationHandler.DurabilityIsAnchorMode)
                {
                    return _scenarioManager.CurrentScenario.AnchorWall;
                }

                return _scenarioManager.CurrentScenario.HeadWall;
            } }

        /// <summary>
        /// Updates the viewmodel.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // The presence of an anchor wall can change between updates, so the visibility of the
            // wall choice is refreshed each time.
            RaisePropertyChanged(nameof(ShowDrawingCutWallChoice));
        }
    }
}
