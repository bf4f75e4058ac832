/*
 * Validates the soil on one side of a wall. When initAll is set, the constructor builds a
 * ground-level validator and one validator per layer, each given the full layer list. Its own
 * check needs at least one layer, and the highest layer top must reach the ground level. Each
 * failure adds a localized error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Language;

namespace Business.Dralelia
{
    public class SoilValidatable : Validatable<ISoil, IDraleliaScenario>
    {
        private IDraleliaScenario _scenario;
        private IWall _wall;
        private readonly SideType _side;

        public SoilValidatable(ISoil item, IDraleliaScenario scenario, IWall wall, SideType side, ISheetPileProvider provider, bool initAll) : base(item, provider)
        {
            _scenario = scenario;
            _wall = wall;
            _side = side;

            if (initAll)
            {
                Ngl = new NaturalGroundLevelValidatable(Item.GroundLevel, scenario, wall, Item, _side, provider);
                SoilLayers = new List<SoilLayerValidatable>();
                foreach (var layer in Item.SoilLayers)
                {
                    SoilLayers.Add(new SoilLayerValidatable(layer, scenario, wall, provider, _side, Item.SoilLayers, initAll));
                }
            }
        }

        public NaturalGroundLevelValidatable Ngl { get; private set; }
        public List<SoilLayerValidatable> SoilLayers { get; private set; }

        public override bool InternalValidated()
        {
            return CheckSoils(Errors);
        }

        /// <summary>
        /// Picks the missing-soil error key from side and wall by reference comparison. Any case
        /// not matched first falls through to the back anchor wall key, including the front side of
        /// a wall that is neither head nor anchor wall.
        /// </summary>
        public string GetSoilError()
        {
            if (_side == SideType.FrontSide && _wall == _scenario.HeadWall)
                return "NoiSoilDetectedErrorFrontHeadWall";
            if (_side == SideType.BackSide && _wall == _scenario.HeadWall)
                return "NoiSoilDetectedErrorBackHeadWall";
            if (_side == SideType.FrontSide && _wall == _scenario.AnchorWall)
                return "NoiSoilDetectedErrorFrontAnchorWall";
            return "NoiSoilDetectedErrorBackAnchorWall";
        }

        public bool CheckSoils(List<string> errors = null)
        {
            bool valid;

            // An empty layer list fails with the key that names this side and wall.
            if (Item.SoilLayers.Count == 0)
            {
                errors?.Add(LanguageProvider.GetError(GetSoilError()));
                valid = false;
            }
            else
            {
                // Takes the maximum over all layer tops, so the order of the list does not matter.
                var maxZTop = Item.SoilLayers.Max(x => x.ZTop);

                // The highest layer top must reach the ground level: Z0 normally, Z1 when the
                // ground level type is Embankment. For example, a top of 2 with Z0 3 fails.
                if (Item.GroundLevel.Type != NGLType.Embankment && maxZTop < Item.GroundLevel.Z0)
                {
                    errors?.Add(LanguageProvider.GetError("NoSoilAtNGLLevelError"));
                    valid = false;
                }
                else if (Item.GroundLevel.Type == NGLType.Embankment && maxZTop < Item.GroundLevel.Z1)
                {
                    errors?.Add(LanguageProvider.GetError("NoSoilAtNGLLevelError"));
                    valid = false;
                }
                else
                    valid = true;
            }

            return valid;
        }
    }
}
