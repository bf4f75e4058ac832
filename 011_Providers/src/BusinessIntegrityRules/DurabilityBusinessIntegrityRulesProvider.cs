using System;
using System.Linq;
using System.Collections.Generic;

using Business.Interfaces;
using Business.Durability.Interface;
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Durability;
using Business.Shared.Interface;

using Common.Enums;
using Common.Configuration;

using Providers.Calculation;

namespace Providers.BusinessIntegrityRules
{
    /// <summary>
    /// A provider giving methods to check the integrity of the business objects applying to the Durability calculation
    /// </summary>
    public class DurabilityBusinessIntegrityRulesProvider : IDurabilityBusinessIntegrityRulesProvider
    {
        /// <summary>
        /// The sheet pile provider
        /// </summary>
        private ISheetPileProvider _provider;

        /// <summary>
        /// The durability calculation provider
        /// </summary>
        private IDurabilityCalculationProvider _calculationprovider;

        /// <summary>
        /// The anchor provider
        /// </summary>
        protected IAnchorCalculationProvider _anchorProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DurabilityBusinessIntegrityRulesProvider"/> class.
        /// </summary>
        /// <param name="provider">The sheet pile provider.</param>
        /// <param name="calculationprovider">The durability calculation provider.</param>
        /// <param name="anchorProvider">The anchor provider.</param>
        public DurabilityBusinessIntegrityRulesProvider(ISheetPileProvider provider, IDurabilityCalculationProvider calculationprovider, IAnchorCalculationProvider anchorProvider)
        {
            _provider = provider;
            _calculationprovider = calculationprovider;
            _anchorProvider = anchorProvider;
        }

        #region IDurabilityBusinessIntegrityRulesProvider Members

        /// <summary>
        /// Checks the coherence of a scenario.
        /// </summary>
        /// <param name="scenario">The current scenario.</param>
        /// <param name="unitSystem">The  current system of units of measurement of the project.</param>
        public void CheckScenario(IDurabilityScenario scenario, UnitSystem unitSystem)
        {
            //we must check the parameters of the head wall and of the anchor wall
            this.CheckWall(scenario, scenario.HeadWall, false, unitSystem);
            // The anchor wall is always passed through CheckWall, even when absent; only the
            // service-life clamp is skipped for it, so its sheet pile pickers are still refreshed.
            this.CheckWall(scenario, scenario.AnchorWall, true, unitSystem);
            foreach (IAnchorage anchorage in scenario.Anchors)
                this.CheckAnchor(scenario, anchorage);
            // Without an anchor wall, the EPD calculation is forced onto the head wall.
            if (!scenario.IsAnchorWallPresent)
                scenario.CalculateEPDHeadWall = true;


            // Takes the calculation type the first compared EPD scenario will have once checked, or
            // null when none is compared. Only scenarios sharing that type may stay compared.
            EPDCalculationType? epdCalculationType = (from epdScenario in scenario.EPDScenarios
                                                     where epdScenario.IsCompared
                                                     select (EPDCalculationType?)(scenario.EnableEPDForThisProject ? epdScenario.RetainedCalculationType : EPDCalculationType.None)).FirstOrDefault();

            foreach (IEPDScenario epdScenario in scenario.EPDScenarios)
            {
                // Runs before the type comparison below, so the comparison sees the calculation
                // type after it has been reset from RetainedCalculationType or set to None.
                this.CheckEPDScenario(scenario, epdScenario);

                if (epdCalculationType.HasValue && 
                    epdScenario.IsCompared && 
                    epdScenario.CalculationType != epdCalculationType.Value)
                {
                    // A compared scenario whose type differs from the first compared one is
                    // dropped from the comparison. Example: compared types A, B, A leave only the
                    // two A scenarios compared.
                    epdScenario.IsCompared = false;
                }
            }
        }

        /// <summary>
        /// Checks the coherence of the wall parameters.
        /// </summary>
        /// <param name="scenario">The current scenario.</param>
        /// <param name="wall">The head wall or the anchor wall.</param>
        /// <param name="isAnchorWall">if set to <c>true</c> [is anchor wall].</param>
        /// <param name="unitSystem">The  current system of units of measurement of the project.</param>
        private void CheckWall(IDurabilityScenario scenario, IWall wall, bool isAnchorWall, UnitSystem unitSystem)
        {
            if (!isAnchorWall || scenario.IsAnchorWallPresent)
            {
                // Service life is clamped to the longest year in the wall's corrosion table.
                // Example: a 120-year life with a table ending at 100 becomes 100. Max throws if
                // the table has no years.
                if (scenario.ServiceLife > wall.CorrosionRates.Table.Years.Max())
                {
                    scenario.ServiceLife = wall.CorrosionRates.Table.Years.Max();
                }
            }
            this.CheckSheetPilePicker(scenario, wall, unitSystem);
        }

        /// <summary>
        /// Checks the coherence of the sheet pile picker.
        /// </summary>
        /// <param name="scenario">The current scenario.</param>
        /// <param name="wall">The wall (head or anchor).</param>
        /// <param name="unitSystem">The  current system of units of measurement of the project.</param>
        private void CheckSheetPilePicker(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem)
        {
            // In anchor mode the head wall is offered only AZ sheet piles when the anchor method
            // is not Eccentric, or when any anchorage uses Eurocode case 75b or 76, with or without
            // swivel.
            if (wall == scenario.HeadWall && ConfigurationHandler.DurabilityIsAnchorMode && (scenario.AnchorCalculationMethod != AnchorCalculationMethod.Eccentric || scenario.Anchors.Any(x => x.HeadWallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b || x.HeadWallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b_Swivel || x.HeadWallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76 || x.HeadWallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76_Swivel)))
            {
                wall.MainPicker.SheetPileTypes = this._provider.GetAzSheetPileTypes();
            }
            else
            {
                wall.MainPicker.SheetPileTypes = this._provider.GetSheetPileTypes();
            }

            // Refresh must follow the assignment above so that the picker works from the sheet
            // pile list just chosen.
            wall.MainPicker.Refresh(this._provider, this._calculationprovider, wall, scenario, wall.Filter, unitSystem);

            //we also must update the sheet pile types of the picker of the chart
            wall.ChartPicker.SheetPileTypes = this._provider.GetSheetPileTypes();

        }

        /// <summary>
        /// Checks the anchor.
        /// </summary>
        /// <param name="scenario">The current scenario.</param>
        /// <param name="anchorage">The anchor.</param>
        private void CheckAnchor(IDurabilityScenario scenario, IAnchorage anchorage)
        {
            anchorage.Refresh(this._provider, scenario);
            // The suggested anchorage is computed after Refresh and before the loads are filled,
            // so the load filling sees the refreshed and suggested anchorage.
            _anchorProvider.GetSuggestedAnchorage(scenario, anchorage);
            this.FillAnchorageLoad(scenario.HeadWall, anchorage, anchorage.HeadWallParameters, anchorage.ZHeadWall);
            this.FillAnchorageLoad(scenario.AnchorWall, anchorage, anchorage.AnchorWallParameters, anchorage.ZAnchorWall);
        }

        /// <summary>
        /// Fills the anchorage load with the wall anchor parameters.
        /// </summary>
        /// <param name="wall">The wall.</param>
        /// <param name="anchorage">The anchorage.</param>
        /// <param name="wallAnchorParameters">The wall anchor parameters.</param>
        /// <param name="z">The z.</param>
        private void FillAnchorageLoad(IWall wall, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, double z)
        {
            if (ConfigurationHandler.DurabilityIsAnchorMode)
            {
                // In anchor mode only the manual moment is used, and the shear and normal forces
                // are zeroed.
                wallAnchorParameters.Load.MEd = wallAnchorParameters.Load.MEdManual;
                wallAnchorParameters.Load.VEd = 0;
                wallAnchorParameters.Load.NEd = 0;
            }
            else
            {
                if (wall.Loads != null && wall.Loads.Count > 0)
                {
                    // Exact double equality: only loads recorded at exactly this anchor level are
                    // matched.
                    List<ILoads> loadList = wall.Loads.FindAll(x => x.Z == z);
                    if (loadList != null && loadList.Count > 0)
                    {
                        // Each effect takes the largest absolute value at that level, so opposite
                        // signs do not cancel. Example: MEd values -40 and 25 give 40.
                        wallAnchorParameters.Load.MEd = loadList.Max(x => Math.Abs(x.MEd));
                        wallAnchorParameters.Load.VEd = loadList.Max(x => Math.Abs(x.VEd));
                        wallAnchorParameters.Load.NEd = loadList.Max(x => Math.Abs(x.NEd));
                    }
                    else
                    {
                        // With no load at this level, or no loads at all, the code falls back to
                        // the manual moment with zero shear and zero normal force.
                        wallAnchorParameters.Load.MEd = wallAnchorParameters.Load.MEdManual;
                        wallAnchorParameters.Load.VEd = 0;
                        wallAnchorParameters.Load.NEd = 0;
                    }
                }
                else
                {
                    wallAnchorParameters.Load.MEd = wallAnchorParameters.Load.MEdManual;
                    wallAnchorParameters.Load.VEd = 0;
                    wallAnchorParameters.Load.NEd = 0;
                }
            }
        }

        /// <summary>
        /// Checks an EPD Scenario
        /// </summary>
        /// <param name="scenario">Current scenario</param>
        /// <param name="epdScenario">EPD Scenario to check</param>
        private void CheckEPDScenario(IDurabilityScenario scenario, IEPDScenario epdScenario)
        {
            if (!scenario.EnableEPDForThisProject)
            {
                // With EPD disabled for the project, the type is set to None; otherwise the
                // retained type is restored, so turning EPD back on brings back the user's choice.
                epdScenario.CalculationType = EPDCalculationType.None;
            }
            else
            {
                epdScenario.CalculationType = epdScenario.RetainedCalculationType;
            }
        }

        #endregion IDurabilityBusinessIntegrityRulesProvider Members

    }
}
