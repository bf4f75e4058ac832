/*
 * Builds the validator tree for a wall. When initAll is set, it wraps the beta factors, geometry,
 * both side properties, wave loads and every linear and distributed load in their own validators.
 * The base IsValidated then reaches these through public properties by reflection and collects
 * their messages along with the wall's own.
 */
using System.Windows.Media;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Business.Interfaces;
using Common;
using Common.Enums;

namespace Business.Shared
{
    public class DraleliaWallValidatable : WallValidatable<IDraleliaScenario>
    {
        public DraleliaWallValidatable(IWall item, IDraleliaScenario scenario, ISheetPileProvider provider, bool initAll = false)
            : base(item, provider)
        {
            // With initAll false, the properties declared here stay null, and IsValidated skips
            // them because a null value matches neither of its type tests.
            if (initAll)
            {
                BetaFactors = new DraleliaBetaFactorsValidatable(Item.BetaFactors, provider, Item);
                Geometry = new DraleliaGeometryValidatable(Item.Geometry, provider, Item.MainPicker);

                // Front and back get separate validators, each told its side, so one class serves
                // both.
                FrontWallProperties = new SideWallPropertiesValidatable(Item.FrontSideProperties, scenario, Item,
                    SideType.FrontSide, provider, initAll);
                BackWallProperties = new SideWallPropertiesValidatable(Item.BackSideProperties, scenario, Item,
                    SideType.BackSide, provider, initAll);
                WaveLoads = new WaveLoadsValidatable(Item.WaveLoads, scenario, Item, provider);

                LinearLoads = new System.Collections.Generic.List<LinearLoadsValidatable>();
                DistributedLoads = new System.Collections.Generic.List<DistributedLoadsValidatable>();

                // One validator is created per load, in the wall's list order, which is also the
                // order in which their messages appear.
                foreach (ILinearLoads loads in Item.LinearLoads)
                {
                    LinearLoads.Add(new LinearLoadsValidatable(loads, scenario, Item, provider));
                }
                foreach (IDistributedLoads loads in Item.DistributedLoads)
                {
                    DistributedLoads.Add(new DistributedLoadsValidatable(loads, scenario, Item, provider));
                }
            }
        }

        public SideWallPropertiesValidatable FrontWallProperties { get; private set; }

        public SideWallPropertiesValidatable BackWallProperties { get; private set; }

        public WaveLoadsValidatable WaveLoads { get; private set; }

        public System.Collections.Generic.List<LinearLoadsValidatable> LinearLoads { get; private set; }

        public System.Collections.Generic.List<DistributedLoadsValidatable> DistributedLoads { get; private set; }
    }
}
