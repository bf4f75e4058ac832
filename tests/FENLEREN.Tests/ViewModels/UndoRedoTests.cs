/*
 * Each test builds a module's view model through the container on a UiThread, then passes every
 * edit, undo and redo to UiThread.Run. Run returns only after the background calculations each
 * action started have ended and their posted results have run, so the asserts that follow read
 * settled state. Tests that share process-wide state rely on running one at a time.
 */
using System.Collections.Generic;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.EPD;
using FENLEREN.Tests.Jobs;
using Xunit;

namespace FENLEREN.Tests.Parts.ViewModels
{
    /// <summary>
    /// Edits made through the container-built view models are undone and redone through the
    /// module's undo and redo commands.
    /// </summary>
    public class UndoRedoTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own UiThread.
        /// </summary>
        private readonly UiThread _ui = new UiThread();

        private IDraleliaViewModel NewDralelia()
        {
            return _ui.Start<IDraleliaViewModel>();
        }

        [Fact]
        public void EditOfAProjectField_IsUndoneAndRedone()
        {
            var dralelia = NewDralelia();
            var projectTab = dralelia.ProjectTab;
            var before = projectTab.Description;

            // The edit and the undo are two actions of one Run, so the edit's calculations finish
            // before the undo starts.
            _ui.Run(() => projectTab.Description = "Quay wall, berth 4",
                    () => dralelia.HandleUndo.Execute(null));
            Assert.Equal(before, projectTab.Description);

            _ui.Run(() => dralelia.HandleRedo.Execute(null));
            Assert.Equal("Quay wall, berth 4", projectTab.Description);
        }

        [Fact]
        public void AddedSoilLayer_IsUndone()
        {
            var dralelia = NewDralelia();
            var soilTab = (SoilTabViewModel)dralelia.SoilTab;
            var layers = soilTab.FrontSoilLayerList;
            var count = layers.ItemList.Count;

            // Taken after Run, the count includes any change made by the calculations the new line
            // started.
            _ui.Run(() => layers.AddLineCommand.Execute(null));
            Assert.Equal(count + 1, layers.ItemList.Count);

            _ui.Run(() => soilTab.HandleUndo.Execute(null));
            Assert.Equal(count, layers.ItemList.Count);
        }

        [Fact]
        public void PileTypeChosenForAnEpdWall_IsUndone()
        {
            var durability = _ui.Start<IDurabilityViewModel>();
            var epd = (EPDTabViewModel)durability.EPDTabViewModel;
            _ui.Run(() => ((DurabilityViewModel)durability).SwitchToEPD.Execute(null),
                    () => epd.AddScenarioCommand.Execute(null));
            var wall = (EPDWallParametersViewModel)epd.Scenarios[0].HeadWallParameters;
            Assert.True(wall.IsEcoSheetPilePlus);

            _ui.Run(() => wall.IsSteelSheetPile = true);
            // Subscribed after the switch to steel has settled, so the list holds only
            // notifications raised by the undo.
            var raised = new List<string>();
            wall.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            _ui.Run(() => epd.HandleUndo.Execute(null));
            Assert.True(wall.IsEcoSheetPilePlus);
            // Both pile type buttons show the type undone to.
            Assert.Contains(nameof(wall.IsEcoSheetPilePlus), raised);
            Assert.Contains(nameof(wall.IsSteelSheetPile), raised);
        }
    }
}
