/*
 * Wraps one side's properties of a wall for validation. Its own check always passes. When initAll
 * is set, the constructor builds child validators for the soil, the hydraulic condition, the
 * Caquot loads and each Boussinesq load, and the actual checks sit in those. Without initAll the
 * child properties stay null, so callers must not read them.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;

namespace Business.Dralelia
{
    public class SideWallPropertiesValidatable : Validatable<ISideWallProperties, IDraleliaScenario>
    {
        private IDraleliaScenario _scenario;
        private IWall _wall;
        private SideType _side;

        public SideWallPropertiesValidatable(ISideWallProperties item, IDraleliaScenario scenario, IWall wall, SideType side, ISheetPileProvider provider, bool initAll) : base(item, provider)
        {
            _scenario = scenario;
            _wall = wall;
            _side = side;

            if (initAll)
            {
                // Compares against the scenario's head wall. Any other wall is shown as an anchor
                // wall when the Boussinesq loads are validated.
                var displayType = wall == scenario.HeadWall ? WallDisplayType.HeadWall : WallDisplayType.AnchorWall;

                Soil = new SoilValidatable(Item.Soil, scenario, wall, _side, provider, initAll);
                HydraulicCondition = new HydraulicConditionValidatable(Item.HydraulicCondition, scenario, wall, side, provider, initAll);
                // The Caquot and Boussinesq validators receive this side's own natural ground
                // level, so loads are checked against the soil of the same side.
                CaquotSoilLoads = new CaquotSoilLoadsValidatable(Item.CaquotLoads, scenario, wall, Item.Soil.GroundLevel, provider);

                BoussinesLoads = new List<BoussinesqLoadsValidatable>();
                // Builds one validator per load in list order. An empty list gives an empty
                // validator list rather than null.
                foreach (var load in Item.BoussinesqLoads)
                {
                    BoussinesLoads.Add(new BoussinesqLoadsValidatable(load, scenario, wall, displayType, Item.Soil.GroundLevel, provider));
                }
            }
        }

        public SoilValidatable Soil { get; private set; }
        public HydraulicConditionValidatable HydraulicCondition { get; private set; }
        public CaquotSoilLoadsValidatable CaquotSoilLoads { get; private set; }
        public List<BoussinesqLoadsValidatable> BoussinesLoads { get; private set; }

        public override bool InternalValidated()
        {
            return true;
        }
    }
}
