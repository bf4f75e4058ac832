/*
 * Checks the project model: a copy of a Dralelia project holds new scenario objects in the same
 * order, and its current scenario points to the copy of the original's current one. Deleting from
 * the original leaves the copy's list as it was. A new Project starts with a Durability and a
 * Dralelia module whose scenario lists fill independently.
 */
using System.Linq;
using Business;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Durability;
using Xunit;

namespace FENLEREN.Tests.Parts.Business
{
    public class ScenarioManagerTests
    {
        [Fact]
        public void Scenarios_AreAdded_Copied_AndDeleted()
        {
            var project = new DraleliaProject();
            var first = new DraleliaScenario { Description = "A" };
            var second = new DraleliaScenario { Description = "B" };
            project.Add(first);
            project.Add(second);
            project.CurrentScenario = second;

            var copy = (IDraleliaProject)project.CopyFrom();
            Assert.Equal(new[] { "A", "B" }, copy.Scenarios.Select(x => x.Description));
            Assert.DoesNotContain(second, copy.Scenarios);
            // The original current scenario, second, sits at index 1, so the copy's current
            // scenario must be the very object at index 1 of the copy.
            Assert.Same(copy.Scenarios[1], copy.CurrentScenario);

            project.Delete(first);
            Assert.Equal(new IDraleliaScenario[] { second }, project.Scenarios);
            Assert.Equal(2, copy.Scenarios.Count);
        }

        [Fact]
        public void Project_HoldsBothModules_ReadyToBeFilled()
        {
            IProject project = new Project();
            Assert.IsType<DurabilityProject>(project.Durability);
            Assert.IsType<DraleliaProject>(project.Dralelia);

            project.Dralelia.Add(new DraleliaScenario());
            Assert.Single(project.Dralelia.Scenarios);
            Assert.Empty(project.Durability.Scenarios);
        }
    }
}
