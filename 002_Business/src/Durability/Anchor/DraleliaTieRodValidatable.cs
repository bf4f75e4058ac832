/*
 * Validates the tie rod levels for a scenario with both a head wall and an anchor wall.
 * InternalValidated checks z1 against the head wall and z2 against the anchor wall, and adds a
 * localized error to Errors for each failing level. Both checks pass for any other project type.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// Class DraleliaTieRodValidatable
    /// </summary>
    public class DraleliaTieRodValidatable : DraleliaAnchorageValidatable
    {       
        public DraleliaTieRodValidatable(IAnchorage item, IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, scenario, provider)
        {
        }

        public override bool InternalValidated()
        {
            // The non-short-circuiting & runs both checks, so z1 and z2 errors are reported
            // together.
            return CheckZ1(Item.ZHeadWall, Errors) & CheckZ2(Item.ZAnchorWall, Errors);
        }

        public bool CheckZ1(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
                return true;

            var check = CheckField(DataValueType.Z, toCheck) && toCheck <= _scenario.HeadWall.Geometry.ZTopSheetPile;
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "z1"));
            }
            return check;
        }

        public bool CheckZ2(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
                return true;

            // z2 must lie inside the Z range and not above the anchor wall's top sheet-pile level.
            // z1 is bounded by the head wall's top instead.
            var check = CheckField(DataValueType.Z, toCheck) && toCheck <= _scenario.AnchorWall.Geometry.ZTopSheetPile;
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "z2"));
            }
            return check;
        }
    }
}
